/*
 * Places the player at this level entry point and walks them in from it. M.enterlvl chooses which
 * instance acts, and each other instance removes itself within the first 0.3 s. The matching
 * instance snaps the player, and at first the camera, onto its position for up to eleven frames.
 * It then holds control of the shared M movement flags while a wtim countdown runs, and clears
 * those flags when the countdown ends or when M.diag goes above zero.
 */
using UnityEngine;

[System.Serializable]
public class EnterLVL : MonoBehaviour
{
    public int id;
    public float xset = 0.5f;
    public int put;
    public float wtim;
    public int wasdir;
    public int okgo;

	public void Update ()
    {
        // Destroy is deferred to the end of the frame, so the resets on the next line still run
        // and release any hold this entry had on M.
        if (M.loaded > 0)
        {
            Destroy(gameObject);
            wtim = -200; M.cont = 0; M.gospd = 0; M.cdir = 0; M.cmov = 0; M.enterlvl = 0;
        }

        if (M.enterlvl != id && Time.timeSinceLevelLoad < 0.3f) Destroy(gameObject);

        // put counts the snap frames: it runs for put 0 through 10, which is eleven frames. The
        // camera only follows during the first four of them.
        if (M.enterlvl == id && put <= 10 && M.debug == 0 && Time.timeSinceLevelLoad < 1)
        {
            if (put < 4)
            {
                M.MainCamera.position = new Vector3(M.MainCamera.position.x, M.player.position.y, M.MainCamera.position.z);
                M.MainCamera.position = new Vector3(M.player.position.x, M.MainCamera.position.y, M.MainCamera.position.z);
            }
            M.motor.djump = -1;
            M.player.position = new Vector3(transform.position.x, M.player.position.y, M.player.position.z);
            M.player.position = new Vector3(M.player.position.x, transform.position.y, M.player.position.z);
            put++;
            okgo = 1;
        }

        if (okgo == 1)
        {
            // With wtim = 20, as Main sets it, losing 20 per second gives about one second of
            // forced walking. On the frame the countdown crosses zero, the walk block below is
            // skipped.
            if (wtim > 0) { wtim -= Time.deltaTime * 20;
                M.cont = 1;
            }

            if (wtim > 0)
            {
                M.motor.djump = -5;
                M.mspeed = xset; M.gospd = xset;
                // A zero xset leaves M.dir unchanged.
                if (xset > 0) M.dir = 1;
                if (xset < 0) M.dir = 0;
                M.cdir = 11;
            }

            // The -200 sentinel sits below the -100 guard, so this reset and the diag abort each
            // fire only once.
            if (wtim <= 0 && wtim > -100)
            {
                wtim = -200; M.cont = 0; M.gospd = 0; M.cdir = 0; M.cmov = 0; M.enterlvl = 0;
            }

            if (M.diag > 0 && wtim > -100)
            {
                // Setting put to 11 also stops the position snapping above.
                put = 11; wtim = -200; M.gospd = 0; M.mspeed = 0; M.cdir = 0; M.enterlvl = 0;
            }
        }
    }

	public void Main ()
    {
        put = 0; wtim = 20; okgo = 0;
    }
}
