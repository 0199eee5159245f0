/*
 * Once M.lastplat refers to this platform, it sinks at 1.5 units per second until y is no longer
 * above 1, and it moves the object named Lock to y 47 one time.
 */
using UnityEngine;

[System.Serializable]
public class DownPlat : MonoBehaviour
{
    public int down;

    public virtual void Update ()
    {
        // down stays at 1, so sinking goes on after M.lastplat changes, and the Lock moves only on
        // the first contact.
        if (M.lastplat == transform)
         if (down == 0)
         {
          down = 1;
          Vector3 lpos = GameObject.Find ("Lock").transform.position;
          lpos.y = 47;
          GameObject.Find ("Lock").transform.position = lpos;
         }
        if (down == 1)
         if (transform.position.y > 1)
         {
          Vector3 pos = transform.position;
          pos.y = transform.position.y - (1.5f * Time.deltaTime);
          transform.position = pos;
         }
    }
     public virtual void Main () 
     {
      down = 0;
     }
}
