/*
 * Bounces the player off a balloon whose center is the child named Cube. The bounce triggers while
 * the player's upward velocity is at most 3, they are at or above the center and they are within
 * dist of it. It sets djump to height and resets the player's double jump. The bounce animation
 * goes back to "stopped" at 80% of its length.
 */
using UnityEngine;

[System.Serializable]
public class Jumpalloon : MonoBehaviour
{
    public Transform cent;
    public float dist = 2;
    public float height = 35;

	public void Awake ()
    {
        // Awake caches the child so the per-frame distance test does not search for it again.
        cent = transform.FindChild("Cube").transform;
        M.Animate(transform.gameObject,.4f,.3f,"stopped");
    }

	public void Update ()
    {
        if (animation["bounce"].normalizedTime >= .8f) M.Animate(transform.gameObject,.4f,.3f,"stopped");

        if (M.motor.isvel.y <= 3)
        {
            if (M.player.position.y >= cent.position.y)
            if (Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(cent.position.x,cent.position.y)) <= dist)
            {
                PlaySFX.Play(M.player, "jump1");
                Control controlsc = (Control) M.player.GetComponent("Control");
                // Clearing djumped gives back the air jump after each bounce.
                controlsc.djumped = 0;
                M.Animate(transform.gameObject,.8f,.05f,"bounce");
                M.motor.djump = height; M.motor.grounded = false; M.motor.jumping.jumping = true; M.fulljump = 1;
                
                if (M.cani == 1)  if (M.cmov == 0) { M.cani = 0; M.cdir = 0; }
                // When cmov is 2 the launch is height*1.3, which is 45.5 with the default of 35.
                if (M.cmov == 2) { M.cani = 0; M.cmov = 0; M.cdir = 0; M.motor.djump = height*1.3f; }
            }
        }
    }

	public void Main ()
    {
    }
}
