/*
 * Makes a CharacterMotor-driven object that can be carried and thrown. Each Update it ignores
 * collisions with IgnoreMe-tagged objects and the player, applies any pending throw, and flattens
 * z. It also lets the player pick it up with UP within pdist, and pushes it out of walls on either
 * side with a bounce. Picking it up stores this transform in M.carry and detaches the motor from
 * moving platforms until it is no longer carried.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class Picky : MonoBehaviour {
	public float xray = .6f;
	public float yray = .6f;
	public float pdist = 1;
	public float throwy = 1;
	public float czoff;
	public float cyoff;
	public object hitx;
	public float bounce = .7f;
	public CharacterMotor mot;
	public float goheight;
	public Vector3 govel;
	public int thruw;
	
	public virtual void Awake () {
		mot=(CharacterMotor)(transform.GetComponent("CharacterMotor"));
	}
	
	public virtual void Update () {
		GameObject[]ignore=null;
		// The tag search runs every frame, so objects tagged later are ignored too.
		ignore = GameObject.FindGameObjectsWithTag("IgnoreMe");
		foreach(GameObject obj in ignore){
			Physics.IgnoreCollision(obj.collider, transform.collider);
		}
		// A nonzero goheight starts a three-frame sequence. From the first frame djump takes
		// goheight, and on the third frame the velocity becomes govel and both counters clear.
		if(goheight!=0)thruw++;
		if(thruw>=1)mot.djump=goheight;
		if(thruw>2){
			mot.djump=goheight;
			mot.movement.velocity=govel;
			goheight=0;
			thruw=0;
		}
		Vector3 newPosition = transform.position;
		// Pinning z to 0 keeps the object in the play plane.
		newPosition.z = 0;
		 transform.position =newPosition;

		Physics.IgnoreCollision(M.player.collider, collider);
		Physics.IgnoreCollision(collider, M.player.collider);
		// Pick-up needs M.upping at most 2, nothing carried, UP held, M.cmov at 0 and the player
		// closer than pdist in xy.
		if(M.upping<=2)if(M.carry==null)if(M.input=="up"||Input.GetButton("up"))if(!RuntimeServices.EqualityOperator(M.carry, 0))if(M.cmov==0)if(!(Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(M.player.position.x, M.player.position.y))>=pdist))
		{
			M.upping=4;
			M.carry=transform;
			mot.movement.velocity=Vector3.zero;
			mot.movingPlatform.enabled=false;
			mot.movingPlatform.platformVelocity=Vector3.zero;
			mot.movingPlatform.activePlatform=null;
		}
		if(M.carry!=transform)
			mot.movingPlatform.enabled=true;
		// The mask covers every layer except layer 8.
		int layerMask = 1 << 8;layerMask = ~layerMask;
		hitx=0;
		RaycastHit hit;
		// A hit on the right snaps the object xray left of the hit point. It only counts as a
		// bounce when moving right faster than 0.5.
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x+xray,transform.position.y,transform.position.z), out hit, layerMask))
		{
			Vector3 pos = transform.position;
			pos.x = hit.point.x-xray;
			transform.position = pos;
			if(!(mot.movement.velocity.x<=0.5f))
				hitx=1;
		}
		
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x-xray,transform.position.y,transform.position.z), out hit, layerMask))
		{
			Vector3 pos = transform.position;
			pos.x = hit.point.x+xray;
			transform.position = pos;
			if(!(mot.movement.velocity.x>=-0.5f))
				hitx=-1;
		}
		// A bounce reverses and damps the velocity: 4 with bounce 0.7 becomes -2.8.
		if(RuntimeServices.EqualityOperator(hitx, 1))
			mot.movement.velocity.x=mot.movement.velocity.x*-1*bounce;
		if(RuntimeServices.EqualityOperator(hitx, -1))
			mot.movement.velocity.x=mot.movement.velocity.x*-1*bounce;
	}
	virtual public void Main () {
		hitx=0;
		goheight=0;
		thruw=0;
	}

}
