/*
 * Sets M.hurt to 1 on each frame that M.player, shifted up by pyoff, is strictly closer than dist
 * (default 2) to this object in x and y.
 */
using UnityEngine;

[System.Serializable]
public class Disthurt : MonoBehaviour
{
    public float dist;
    public float pyoff;

    public Disthurt() { dist = 2; }
    public virtual void Update ()
    {
        if (Vector2.Distance (new Vector2(M.player.position.x,M.player.position.y+pyoff),new Vector2(transform.position.x,transform.position.y)) < dist)
         M.hurt = 1;
    }
     public virtual void Main () 
     {
     }
}
