/*
 * Moves the object along a ballistic arc, spins it in the direction of its horizontal drift, and
 * destroys it once it is falling fast enough.
 */
using UnityEngine;

[System.Serializable]
public class Debris : MonoBehaviour
{
    public float yoff;
    public float xoff;
    public float rot;

    public Debris()
    {
        yoff = 10;
        xoff = -10;
    }
    public virtual void Update ()
    {
     Vector3 pos = transform.position;
     pos.x = transform.position.x + xoff * Time.deltaTime;
     transform.position = pos;
     pos = transform.position;
     pos.y = transform.position.y + yoff * Time.deltaTime;
     transform.position = pos;
     // Gravity of 40 per second lowers yoff, so from the default 10 it passes -35 after about 1.1
     // seconds and the object is destroyed.
     yoff = yoff - 40 * Time.deltaTime;
     // A rot of 0 means no spin rate is set yet, so one is picked at random on the first frame.
     if (rot == 0)
      rot = Random.Range(100,500);
     // With xoff exactly 0, neither branch runs and the object does not spin.
     if (xoff > 0)
      transform.Rotate(0,0,rot*Time.deltaTime);
     if (xoff < 0 )
      transform.Rotate (0,0,rot*-1*Time.deltaTime);
     if (yoff < -35)
      Destroy (gameObject);
    }
     public virtual void Main () 
     {
      rot = 0;
     }
}
