/*
 * Breaks this object into debris on one of three triggers, checked in order each frame: a recorded
 * explosion close by, the player running into its side, or the player landing on it from above.
 * Each trigger ends in Destro, which spawns four debris copies and destroys this GameObject. A
 * nonzero justbomb leaves only the explosion trigger active.
 */
using UnityEngine;

[System.Serializable]
public class Breakme1 : MonoBehaviour {
public float dist;
public Transform debris;
public float dmulti ;
public int justbomb ;

	// Use this for initialization
	public Breakme1() {
// These are only defaults; values serialized in the inspector are applied after construction and
// replace them.
dist = 3;
dmulti = 1;
}
	
	// Update is called once per frame
	public virtual void Update () {
var layerMask= 2048;
// The 1.1 factor widens the blast radius by ten percent, measured in x and y only; with edist 4,
// anything within 4.4 units breaks.
if ( ( M.explode >= 1 ) )
if ( !/*Explode collision*/( Vector2.Distance( new Vector2(transform.position.x , transform.position.y), new Vector2(M.epos.x , M.epos.y ) ) > ( M.edist * 1.1f ) ) )
{ Destro (); return; }
           
 if ( justbomb == 0 ) {
 var posx = transform.position.x;
 
 var posy = transform.position.y;
 
 // Side hit: with dmulti 1 and posx 10, this fires when mspeed is at least zero, the player's x is
 // strictly between 7 and 10, and y is strictly between posy-1.5 and posy+1.7; the player is
 // knocked back with negative speed and velocity.
 if ( M.cmov == 1 )
if ( !( M.mspeed < 0 ) )
 if ( !( M.player.position.x >= posx ) )
 if ( !( M.player.position.x <= ( posx - ( 3 * dmulti ) ) ) )
 if ( !( M.player.position.y <= ( posy - ( 1.5f * dmulti ) ) ) )
  if ( !( M.player.position.y >= ( posy + ( 1.7f * dmulti ) ) ) ) {
 M.mspeed = -0.9f;
 M.motor.movement.velocity.x = -8;
 M.Effect ( "whack1" , new Vector3( transform.position.x , ( transform.position.y + 1 ) , transform.position.z ) , 0 );
 PlaySFX.Play ( M.player , "ouch1" );
 Destro (  );
 return;
  }
 
 // This is the mirror case for negative mspeed, with the player's x strictly between posx and
 // posx+3*dmulti, knocking the player the other way.
 if ( M.cmov == 1 )
if ( !( M.mspeed >= 0 ) )
 if ( !( M.player.position.x <= posx ) )
 if ( !( M.player.position.x >= ( posx + ( 3 * dmulti ) ) ) )
 if ( !( M.player.position.y <= ( posy - ( 1.5f * dmulti ) ) ) )
  if ( !( M.player.position.y >= ( posy + ( 1.7f * dmulti ) ) ) ) {
 M.mspeed = 0.9f;
 M.motor.movement.velocity.x = 8;
 M.Effect ( "whack1" , new Vector3( transform.position.x , ( transform.position.y + 1 ) , transform.position.z ) , 0 );
 PlaySFX.Play ( M.player , "ouch1" );
 Destro (  );
 return;
  }

 if ( !( Vector2.Distance( new Vector2(M.player.position.x , M.player.position.y), new Vector2(transform.position.x , transform.position.y ) ) >= ( dist * dmulti ) ) )
 {
   RaycastHit hit = new RaycastHit(  );
 // Casts 1.2 units straight down from the player against layer mask 2048. It counts only a hit on
 // this object while btimer is above 0 and at most 5, then clears the movement state and sets
 // djump to 15 before breaking.
 if ( Physics.Linecast (  M.player.position , new Vector3(M.player.position.x , ( M.player.position.y- 1.2f ) , M.player.position.z ), out hit , layerMask ) )
 if ( !( M.btimer > 5 ) )
 if ( !( M.btimer <= 0 ) )
 if ( hit.transform == transform ) {
 M.btimer = 0;
 M.downbash = 0;
 M.motor.djump = 15;
 M.motor.grounded = false;
 M.motor.jumping.jumping = true;
 M.cani = 0;
 M.cmov = 0;
 M.cdir = 0;
 M.fulljump = 1;
 Destro (  );
 }
 }
 }
     }
	
	public virtual void Destro () {
  GameObject piece = null;
  Debris script = null;
 M.Effect ( "whack1" , transform.position , 0 );
 PlaySFX.Play ( M.player , "bang1" );
  // All four copies share this position and rotation and get yoff 20; xoff is -3, 3, -6 and 6 in
  // turn.
  piece = (GameObject)Object.Instantiate(debris.gameObject, transform.position , transform.rotation);
 // The debris prefab needs a Debris component, otherwise script is null here.
 script = (Debris)piece.transform.GetComponent("Debris") ;
 script.xoff = -3;
 script.yoff = 20;
  piece = (GameObject)Object.Instantiate(debris.gameObject, transform.position , transform.rotation);
 script = (Debris)piece.transform.GetComponent("Debris") ;
 script.xoff = 3;
 script.yoff = 20;
  piece = (GameObject)Object.Instantiate(debris.gameObject, transform.position , transform.rotation);
 script = (Debris)piece.transform.GetComponent("Debris") ;
 script.xoff = -6;
 script.yoff = 20;
  piece = (GameObject)Object.Instantiate(debris.gameObject, transform.position , transform.rotation);
 script = (Debris)piece.transform.GetComponent("Debris") ;
 script.xoff = 6;
 script.yoff = 20;
Destroy ( gameObject ) ;
}
	
	public virtual void Main () {
}
}
