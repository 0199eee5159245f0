/*
 * Each frame, turns up to two target objects on or off, depending on whether M.player is within
 * that target's own planar distance, ignoring z.
 */
using UnityEngine;

[System.Serializable]
public class DeactFar : MonoBehaviour
{
    public Transform t1;
    public Transform t2;
    public float dist1;
    public float dist2;

    public DeactFar()
    {
        // The radii are inclusive: a target exactly 25 units away stays active.
        dist1 = 25;
        dist2 = 25;
    }
    public virtual void Update ()
    {
     // An empty slot is skipped, and the two targets are checked independently of each other.
     if (t1 != null)
        if (Vector2.Distance (new Vector2(M.player.position.x,M.player.position.y),new Vector2(t1.transform.position.x,t1.transform.position.y)) <= dist1)
         t1.gameObject.active = true;
        else
         t1.gameObject.active = false;
     if (t2 != null)
        if (Vector2.Distance (new Vector2(M.player.position.x,M.player.position.y),new Vector2(t2.transform.position.x,t2.transform.position.y)) <= dist2)
         t2.gameObject.active = true;
        else
         t2.gameObject.active = false;
    }
     public virtual void Main () 
     {
     }
}
