/*
 * A switch the player triggers by landing on it from above. While the player is airborne, not
 * rising and within 2.3 units, it bounces them up with djump 6 and marks itself hit. It also
 * stores saveval and shows msg. A saved value of at least 1 in the first 0.8 s starts it hit.
 */
using UnityEngine;

// switch val
// on hit perm or block
[System.Serializable]
public class SwitchHit : MonoBehaviour
{
public Transform up;
public Transform down;

public int hit;
public string saveval = "";

public string msg = "";
public int bgtimer = 90;

public void Awake()
{
 up = transform.FindChild("up");
 down = transform.FindChild("down");
}

 public void Update()
 {
    if(Time.timeSinceLevelLoad < 0.8)
       if( M.GetVal(saveval) >= 1)
          hit = 1;
        
	if(hit == 0)
	if(M.cmov == 0 || M.cmov == 3 || M.cmov == 2)
	 if(!M.motor.grounded)
       if(M.motor.isvel.y <= 0)
	   if(M.motor.djump <= 0)
	   if(M.Dist(M.player.position,transform.position) <= 2.3)
        {
		 // From cmov 2, the player's movement and animation state reset to 0 with a sound.
		 if(M.cmov == 2)
		 {
		  M.cmov = 0;
		  M.cani = 0;
		  M.cdir = 0;
		  PlaySFX.Play(M.player,"bang1");
		 }

		 M.motor.jumping.jumping = true;
		 M.motor.grounded = false;
		 M.motor.djump = 6;
		 hit = 1;
		 
		 if(saveval.Length > 1)
		   M.SetVal(saveval,1);
         
		 if(msg.Length > 2)
		 {
		  M.bgtimer = bgtimer;
		  M.dtext = msg;
		 }
		 
		} 
        
        
		if(hit == 0)
		{
		 up.renderer.enabled = true;
		 down.renderer.enabled = false;
		}
		
		if(hit == 1)
		{
		 down.renderer.enabled = true;
		 up.renderer.enabled = false;
		}
 }
 
 public void Main(){hit=0;}
}
