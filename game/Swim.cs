/*
 * Moves an enemy with its own gravity, swim lift and collision instead of rigidbody physics. Each
 * Update it pushes the player away when near, applies friction, and picks air or water gravity
 * from M.WaterCheck. It then moves y before x and corrects the position with five linecasts
 * against every layer but layer 8. The hitx set in one frame drives the wall bounce at the start
 * of the next.
 */
using UnityEngine;

// swim physics for enemies
[System.Serializable]
 public class Swim : MonoBehaviour
 {
 /// <summary>
 /// Vertical speed, positive up. Gravity lowers it until it drops past -9 in air, and water lift
 /// raises it until it passes 4.
 /// </summary>
 public float djump;
 public int water = 0;
 public float xray = 0.7f;
 public float yray = 0.6f;
 /// <summary>
 /// Set to 1 or -1 by the right or left side casts and cleared before them each frame.
 /// </summary>
 public int hitx = 0;
 public int hity = 0;
 /// <summary>
 /// A landing sets this to 3, and each frame lowers it by 1 before the downcast. Friction and the
 /// full stop, which need a value above 1, therefore last one frame after contact is lost.
 /// </summary>
 public int grounded = 0;

 /// <summary>
 /// lasttrans and last hold the ground object and its position from the previous downcast. vel is
 /// how far that object moved between two hits on it in a row.
 /// </summary>
 public Transform lasttrans;
 public Vector3 last;
 public Vector3 vel;
 public float mspeed;
 public float wtim = 0;
 public float dist = 3; // watch it s dist
 public int deactfar = 1; // auto deact when far

 public void Update ()
 {
	// deactivate if far away
	if(deactfar == 1)
	 if(Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) > 30)
	  return;


// area
var ytop = transform.position.y+dist/2;
// The player must be inside this band, dist high and centred on the enemy, to be pushed.
var ybot = transform.position.y-dist/2;

// bounce against
if(mspeed != 0)
{
	// A wall hit reverses and halves speed still heading into the wall, e.g. mspeed 5 against a
	// right wall becomes -2.5.
	if(hitx == 1) if(mspeed > 0) mspeed = mspeed*-1/2;
	if(hitx == -1) if(mspeed < 0) mspeed = mspeed*-1/2;
}
		// A push sets wtim to 2, and it drains at 5 per second, so the next push comes about 0.4 s
		// later.
		if(wtim <= 0)
		  if(Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < dist)
	        if(M.player.position.y < ytop) if(M.player.position.y > ybot) // in area
		     {
		  
    		        // push back away
		         if(M.cmov == 1)
 	              if(M.player.position.x > transform.position.x- dist)
 	               if(M.player.position.x < transform.position.x+0)
              	      { 
	                      // The player, on the left, is thrown left while the enemy recoils right
	                      // with an upward hop.
	                      M.mspeed = -0.7f; M.motor.movement.velocity.x = -8;
	                      M.Effect("whack1",new Vector3(transform.position.x-dist/2,transform.position.y,transform.position.z),0);
                      PlaySFX.Play(M.player,"ouch1");   
		    		      mspeed = 5;
		    		      djump = 5;
	                      grounded = 0;
		                  wtim = 2;
                      } 
	
	           // Mirror case. At exactly equal x neither branch fires, since both comparisons are
	           // strict.
	           if(M.cmov == 1)
 	            if(M.player.position.x < transform.position.x+dist)
 	             if(M.player.position.x > transform.position.x+0)
              	   { 
	                        M.mspeed = 0.7f; M.motor.movement.velocity.x = 8;
	                        M.Effect("whack1",new Vector3(transform.position.x+dist/2,transform.position.y,transform.position.z),0);
                        PlaySFX.Play(M.player,"ouch1");   
		    		        mspeed = -5;
		    		        djump = 5;
	                        grounded = 0;
		                    wtim = 2;
                   }  
	  
	
                }
		 

      if(wtim > 0)       
	    wtim -= 5*Time.deltaTime;
		
		
 if(grounded > 1)
 if(mspeed > 0)mspeed -= 8*Time.deltaTime;
 if(grounded > 1)
 if(mspeed < 0)mspeed += 8*Time.deltaTime;
   
 // Water drag adds to ground friction, so a grounded enemy in water slows by 12 per second.
 if(water == 1)if(mspeed > 0)mspeed -= 4*Time.deltaTime; // wtr  friction
 if(water == 1)if(mspeed < 0)mspeed += 4*Time.deltaTime; // wtr  friction
 
  // really stop
 if(grounded > 1)
 if(mspeed < 0.2)if(mspeed > -0.2)mspeed = 0;
 

// A result of 1 leaves water and 2 enters it; any other value keeps the previous state.
int wat = M.WaterCheck(transform.position.x,(int)transform.position.y);
 if(wat==1) water = 0; // up
 if(wat==2) water = 1; // wtr pos 
 
 if(djump > -9) if(water == 0)
         djump -= 15*Time.deltaTime; // gravity 
		 
 if(djump < 4) if(water == 1)
        djump += 20*Time.deltaTime; // wtr grav
 
  int layerMask = 256; // reg light
  layerMask = ~layerMask; // regular
    
    	// do jump !
		// y moves before x, and both are scaled by 1.2, e.g. djump -9 gives 10.8 units/s down.
		Vector3 posy = transform.position;
		posy.y = transform.position.y + djump*Time.deltaTime*1.2f;
		transform.position = posy;
		
		Vector3 posx = transform.position;
		posx.x = transform.position.x + mspeed*Time.deltaTime*1.2f;
		transform.position = posx;
		
 hitx = 0;
RaycastHit hit;
 // Lowered before the downcast, so a hit below resets it to 3 and a miss lets it keep counting
 // down.
 if(grounded>0)grounded -= 1; // skip downcast

 if(Physics.Linecast(transform.position, new Vector3(transform.position.x,transform.position.y-yray,transform.position.z),out hit, layerMask)) // down
 {

 // Touching ground while still rising does not set grounded.
 if(djump <= 0)grounded = 3;
 
	Vector3 pdown = transform.position;
	// Puts the centre yray above the hit, less 0.005, so next frame's downcast still reaches the
	// ground.
	pdown.y = hit.point.y+yray-0.005f;
	transform.position = pdown;
	
	// Caps downward speed at -1 while on ground, so djump stops growing toward -9.
	if(djump < -1)
	   djump = -1;
	   

	     // On a new ground object vel keeps its old value; it updates only on a repeat hit.
	     if(lasttrans == hit.transform)
	     {
	       vel = Vector3.zero;
	       vel=hit.transform.position-last;
	    }
	    lasttrans = hit.transform;
	   last = hit.transform.position;
 }

 // A ceiling hit pushes it down to yray below the hit and limits upward speed to 0.2.
 if(Physics.Linecast(transform.position, new Vector3(transform.position.x,transform.position.y+yray,transform.position.z),out hit, layerMask)) // up
 {
	Vector3 pup = transform.position;
	pup.y = hit.point.y-yray;
	transform.position = pup;
	
		if(djump > 0.2f)
	   djump = 0.2f;
 }
 
 // The side casts aim half of yray above and below centre, catching walls at two heights.
 if(Physics.Linecast(transform.position, new Vector3(transform.position.x+xray,transform.position.y+yray/2,transform.position.z),out hit, layerMask)) // right
 {
	Vector3 phighright = transform.position;
	phighright.x = hit.point.x-xray;
	transform.position = phighright;
	   hitx = 1;
 }

 if(Physics.Linecast(transform.position, new Vector3(transform.position.x-xray,transform.position.y+yray/2,transform.position.z),out hit, layerMask)) // left
 {
	Vector3 phighleft = transform.position;
	phighleft.x = hit.point.x+xray;
	transform.position = phighleft;
	   hitx = -1;
 }

 if(Physics.Linecast(transform.position, new Vector3(transform.position.x+xray,transform.position.y-yray/2,transform.position.z),out hit, layerMask)) // right
 {
	Vector3 plowright = transform.position;
	plowright.x = hit.point.x-xray;
	transform.position = plowright;
	   hitx = 1;
 }

 if(Physics.Linecast(transform.position, new Vector3(transform.position.x-xray,transform.position.y-yray/2,transform.position.z),out hit, layerMask)) // left
 {
	Vector3 plowleft = transform.position;
	plowleft.x = hit.point.x+xray;
	transform.position = plowleft;
	   hitx = -1;
 }
		
 }
 
 /// <summary>
 /// Clears motion and contact state; mspeed, water and vel keep their values.
 /// </summary>
 public void Main ()
 {
   djump = 0;
   hitx = 0;
   hity = 0;
   grounded = 0; // ground
   wtim = 0;
 }
 }// end class
