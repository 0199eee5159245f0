/*
 * Each physics step, lowers the object by speed×0.2 and wraps it back to ytop once it reaches
 * ybot, giving an endless downward loop.
 */
using UnityEngine;

[System.Serializable]
public class DownAndTop : MonoBehaviour
{
    public float ytop;
    public float ybot;
    public float speed;

    public DownAndTop()
    {
        ytop = 60;
        speed = 0.2f;
    }
    public virtual void FixedUpdate ()
    {
        Vector3 pos = transform.position;
        // With the default speed of 0.2 that is 0.04 units per fixed step, whatever the frame
        // rate.
        pos.y = transform.position.y - speed * 0.2f;
        transform.position = pos;
     if (transform.position.y <= ybot)
     {
      pos = transform.position;
      pos.y = ytop;
      transform.position = pos;
     }
    }
     public virtual void Main () 
     {
     }
}
