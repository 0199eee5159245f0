/*
 * Sinks and shakes a platform while M.lastplat refers to it, and can raise it back afterwards.
 * Awake records the starting x and y. Update resets x to xis when the platform is not referenced,
 * lowers and jitters it when it is, and with goback set lifts it at spd×1.2×upmod back to the
 * recorded height. With keepgoing set, once triggered it keeps falling to y -50 whatever
 * M.lastplat is.
 */
using UnityEngine;

[System.Serializable]
public class DownStand : MonoBehaviour
{
    public int down;
    public int keepgoing;
    public float spd;
    public float xis;
    public float wasy;
    public int goback;
    public float upmod;

    public DownStand()
    {
        spd = 1.5f;
        upmod = 1;
    }
    public virtual void Awake ()
    {
        xis = transform.position.x;
        wasy = transform.position.y;
    }
    public virtual void Update ()
    {
     Vector3 pos;
     // Putting x back undoes the shake as soon as the platform is no longer M.lastplat.
     if (M.lastplat != transform)
      if (keepgoing == 0)
      {
       pos = transform.position;
       pos.x = xis;
       transform.position = pos;
      }

        if (M.lastplat == transform)
         if (keepgoing == 0)
         {
          pos = transform.position;
          pos.y = transform.position.y - spd * Time.deltaTime;
          transform.position = pos;
          pos = transform.position;
          // The jitter is ±0.05 around xis, not added to the current x, so the shake never drifts
          // sideways.
          pos.x = xis + Random.Range(-0.05f,0.05f);
          transform.position = pos;
         }
      if (goback == 1)
       if (M.lastplat != transform)
       {
        down = 0;
        if (transform.position.y < wasy)
        {
         pos = transform.position;
         pos.y = transform.position.y + spd * Time.deltaTime * 1.2f * upmod;
         transform.position = pos;
        }
        // This clamp stops overshoot: from 4.9, with wasy at 5, rising 1.8 units per second over a
        // 0.1 s frame gives 5.08, which is set back to 5.
        if (transform.position.y > wasy)
        {
         pos = transform.position;
         pos.y = wasy;
         transform.position = pos;
        }
       }
        if (M.lastplat == transform)
         if (down == 0)
          down = 1;
        // With keepgoing 1 the first sink block is skipped and this one drives the fall; it goes
        // on after M.lastplat changes because down stays 1 unless goback clears it.
        if (down == 1)
         if (transform.position.y > -50)
          if (keepgoing == 1)
          {
          pos = transform.position;
          pos.y = transform.position.y - spd * Time.deltaTime;
          transform.position = pos;
          pos = transform.position;
          pos.x = xis + Random.Range(-0.05f,0.05f);
          transform.position = pos;
          }
    }
     public virtual void Main () 
     {
      down = 0;
     }
}
