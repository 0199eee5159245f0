/*
 * Moves a thrown or falling body under its own velocity. It spins toward its horizontal heading
 * and gains gravity up to a fall speed cap. Line casts decide its bounces. The first floor hit
 * launches it upward once, and after that it falls through everything. Side hits turn it away from
 * walls until that first floor hit. The object is destroyed once it drops 20 units below the
 * camera.
 */
using UnityEngine;

[System.Serializable]
public class FallBye : MonoBehaviour
{
    public float xx;
    public float yy;
    public int bonk;

    public void Update ()
    {
        Vector3 pos = transform.position;
        pos.x = transform.position.x + xx * Time.deltaTime;
        transform.position = pos;

        pos = transform.position;
        pos.y = transform.position.y + yy * Time.deltaTime;
        transform.position = pos;
        
        if (xx > 0) transform.Rotate(0,0, 200 * Time.deltaTime);
        if (xx < 0) transform.Rotate(0,0, -200 * Time.deltaTime);

        // Gravity of 18 per second squared applies only while yy is above -10, so the fall speed
        // settles near -10. The last step can overshoot it slightly.
        if (yy > -10) yy -= 18 * Time.deltaTime;

        RaycastHit hit = new RaycastHit();
        
        // Every cast runs at z = 0, whatever the object's depth. The downward probe reaches 1.5
        // units.
        if (bonk == 0) if (Physics.Linecast (new Vector3(transform.position.x,transform.position.y,0), 
        new Vector3(transform.position.x,transform.position.y-1.5f,0), out hit))
        { bonk = 1; yy = 8; M.shake = 4; PlaySFX.Play(M.player, "bang1"); }

        if (bonk == 0) if (Physics.Linecast (new Vector3(transform.position.x,transform.position.y,0), 
        new Vector3(transform.position.x-1.2f,transform.position.y,0), out hit))
        { if (xx < 0) xx *= -1; M.shake = 4; PlaySFX.Play(M.player, "bang1"); }

        if (bonk == 0) if (Physics.Linecast (new Vector3(transform.position.x,transform.position.y,0), 
        new Vector3(transform.position.x+1.2f,transform.position.y,0), out hit))
        { if (xx > 0) xx *= -1; M.shake = 4; PlaySFX.Play(M.player, "bang1"); }

        if (transform.position.y < M.MainCamera.position.y-20) Destroy(gameObject);
    }

	public void Main ()
    {
        bonk = 0;
    }
}
