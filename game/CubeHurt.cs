/*
 * Each frame, sets M.hurt to 1 while M.player lies inside this object's bounding box, compared in
 * x and y only.
 */
using UnityEngine;

[System.Serializable]
public class CubeHurt : MonoBehaviour
{
    public Vector3 colsize;
    public virtual void Awake ()
   {
    // The size is read once, before the collider is disabled, so a box 4 wide centred at x=10
    // spans 8 to 12 from then on.
    colsize = collider.bounds.size;
    collider.enabled = false;
   }
    public virtual void Update ()
    {
     if (M.player.position.x > transform.position.x-colsize.x/2)
      if (M.player.position.x < transform.position.x+colsize.x/2)
       if (M.player.position.y < transform.position.y+colsize.y/2)
        if (M.player.position.y > transform.position.y-colsize.y/2)
         M.hurt = 1;
    }
    public virtual void Main () 
    {
    }
}
