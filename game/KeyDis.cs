/*
 * Returns a moved object to its start when it is left behind. btim gains 10 per second while the
 * object is over 1 unit from opos and not held in M.carry, and goes back to 0 otherwise.
 */
using UnityEngine;

[System.Serializable]
public class KeyDis : MonoBehaviour
{
    public Vector3 opos;
    public float btim;
    public float bl;

	public void Awake ()
    {
        opos = transform.position;
    }

	public void Update ()
    {
        if (Vector2.Distance(new Vector2(opos.x, opos.y), new Vector2(transform.position.x,transform.position.y)) > 1 && M.carry != transform) btim += Time.deltaTime * 10; else btim = 0;
        
        if (btim <= 40) renderer.enabled = true;
        
        // Past 4 s the object blinks. bl cycles through 0 to 5 at 16 per second, about 0.31 s, and
        // the object is hidden for the part from 3 to 5.
        if (btim > 40)
        {
            renderer.enabled = true;
            bl += Time.deltaTime * 16;
            if (bl >= 3) renderer.enabled = false;
            if (bl >= 5) bl = 0;
        }

        // At 6 s the object goes back to opos, with an effect at both ends.
        if (btim > 60)
        {
            M.Effect("whack1", transform.position,0);
            transform.position = opos;
            M.Effect("whack1", transform.position,0);
            btim = 0;
        }
    }

	public void Main ()
    {
        btim = 0;bl = 0;
    }
}
