/*
 * Collapses a structure once the player walks between xl and xr, with both bounds excluded. It
 * shakes the screen while fall climbs from 1 to 10, about 1.8 s at 5 per second. After that it
 * tips clockwise ever faster and keeps sinking at 1 unit per second.
 */
using UnityEngine;

[System.Serializable]
public class FallOver : MonoBehaviour
{
    public float fall;
    public int xl = 212; 
    public int xr = 216;

    public void Update ()
    {
        if (M.player.position.x > xl) if (M.player.position.x < xr) if (fall == 0) fall = 1;
        
        // fall stops growing once it passes 20, which caps the tilt rate at about (20-10)*0.85 =
        // 8.5 degrees per second.
        if (fall >= 1 && fall <= 20) fall += Time.deltaTime * 5;

        if (fall >= 1 && fall < 10) M.shake = 5;

        if (fall >= 10)
        {
            transform.Rotate(0, 0, (fall-10) * Time.deltaTime * .85f * -1);

            Vector3 pos = transform.position;
            pos.y = transform.position.y - 1 * Time.deltaTime;
            transform.position = pos;
        }
    }

	public void Main ()
    {
        fall = 0;
    }
}
