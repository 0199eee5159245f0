/*
 * Runs a bubble that the player carries. M.bubble holds the one transform being carried. A bubble
 * attaches when its cooldown has run out, the player is within 2 units and nothing else is held.
 * While attached it rides 0.5 above the player. When M.bubble is no longer this transform, it
 * plays effects, jumps back to orig and starts a 0.5 s cooldown.
 */
using UnityEngine;

[System.Serializable]
public class GetBubble : MonoBehaviour
{
    public Vector3 orig;
    public int at;
    public float wtim;
    public int xl;
    public int xr;

	public void Awake ()
    {
        orig = transform.position;
    }

	public void LateUpdate ()
    {
        // at records that this bubble was the held one, so losing M.bubble is detected here on the
        // next frame.
        if (at == 1) if (transform != M.bubble)
        { wtim = 5; at = 0;
            M.Effect("whack1", transform.position,0);
            transform.position = orig;
            M.Effect("whack1", transform.position,0);
        }
        
        if (wtim <= 0) if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x,transform.position.y)) < 2) if (M.bubble == null)
        { M.bubble = transform; at = 1; }
        
        if (M.bubble == transform)
        {
            transform.position = M.player.position;
            Vector3 pos = transform.position;
            pos.y = transform.position.y + 0.5f;
            transform.position = pos;
        }

        // 5 at 10 per second gives half a second before the bubble can be picked up again.
        if (wtim > 0) wtim -= 10 * Time.deltaTime;

        // A zero bound is disabled. Crossing a bound only clears M.bubble, and the check at the
        // top then sends the bubble home.
        if (xl != 0) if (transform.position.x < xl) if (transform == M.bubble) M.bubble = null;
        if (xr != 0) if (transform.position.x > xr) if (transform == M.bubble) M.bubble = null;
    }

	public void Main ()
    {
        at = 0; wtim = 0;
    }
}
