/*
 * Animates a collectible bell and records it in M.bells. Each level owns ten slots, so level 3
 * with bellid 2 uses index 32. On pickup, got rises by 20 per second and drives the animation
 * stages. Between 0 and 6 the bell sinks and grows, above 6 it rises faster, and above 12 it
 * shrinks. Past 28, about 1.35 s after pickup, the bell is recorded and removed.
 */
using UnityEngine;

[System.Serializable]
public class GetBell : MonoBehaviour
{
    public int bellid;
    public float got;

    public void Update ()
    {
        // Far bells skip all work, but only after the first second, so the check for already
        // collected bells below still runs for them.
        if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x,transform.position.y)) > 20)
        if (Time.timeSinceLevelLoad > 1) if (got <= 0) return;
        
        if (Time.timeSinceLevelLoad <= 1) if (M.CurrentLevel >= 0) if (M.CurrentLevel < 60) if (M.bells[M.CurrentLevel*10+bellid] >= 1) Destroy(gameObject);
        
        transform.Rotate(0, 0, 100 * Time.deltaTime);

        // got is set to 1 only from 0, so the pickup sound plays once.
        if (got == 0) if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x,transform.position.y)) <= 1.3f)
        { got = 1; PlaySFX.Play(M.player, "harp1"); }

        if (got > 0) got += 20 * Time.deltaTime;

        if (got > 0 && got < 6)
        {
            Vector3 pos = transform.position;
            // The sink speed (6-got) fades to zero as got nears 6, which gives a dip before the
            // rise.
            pos.y = transform.position.y - (6-got) * Time.deltaTime;
            transform.position = pos;
        }

        if (got > 0 && got > 6)
        {
            Vector3 pos = transform.position;
            pos.y = transform.position.y + (got-6) * Time.deltaTime * 2;
            transform.position = pos;
        }

        if (got > 28)
        {
            M.bells[M.CurrentLevel*10+bellid] = 1;
            Destroy(gameObject);
        }

        if (got > 0) transform.Rotate(0, 0, 300 * Time.deltaTime);

        if (got > 0) if (got > 12) transform.localScale -= (transform.localScale * 0.8f * Time.deltaTime);
        if (got > 0) if (got < 6) transform.localScale += (transform.localScale * 0.8f * Time.deltaTime);
    }

	public void Main ()
    {
        got = 0;
    }
}
