/*
 * Rolls an object under its own gravity, using four axis linecasts for contact. Once the player
 * comes within dist it activates for good, speeds up downhill up to 8 units per second, reverses
 * on walls and spins in proportion to speed. Each Update moves it by mspeed and djump, then casts
 * down, up, right and left to snap out of geometry. These casts record the floor normal, the
 * grounded countdown and the motion of the floor underneath. Every third frame it also probes
 * diagonally ahead for missing floor in direction dir.
 */
using UnityEngine;
[System.Serializable]
public class Roller : MonoBehaviour {
	
	public int hitx;
	public int hity;
	public float djump;
	public int grounded;
	public int wallkill;
	public int wallkill2;
	public Vector3 vel;
	public int fground;
	public int up;
	public float yray=2;
	public float xray=2;
	public Transform lasttrans;
	public Vector3 last;
	public int dir;
	public Vector3 normal;
	public float mspeed;
	public float dist=12;
	public int act;
	public int alwaysroll;
	
	public virtual void Update () {
		// act is never cleared by Update or Main, so activation is permanent.
		if(!(M.Dist(transform.position,M.player.position)>dist))act =1;
		if(act == 1){
			// A floor normal with negative x means the surface descends to the left, so speed
			// falls by 9 per second toward -8. A flat normal with y of 1 adds nothing. A nonzero
			// alwaysroll freezes the speed.
			if(!(normal.x>=0) && normal.y!=1)if(!(mspeed<=-8))if(alwaysroll==0)mspeed-=Time.deltaTime*9;
			if(!(normal.x<=0) && normal.y!=1)if(!(mspeed>=8))if(alwaysroll==0)mspeed+=Time.deltaTime*9;
		}
		if(act==1){
			
			if(mspeed>8)mspeed=8;
			if(mspeed<-8)mspeed=-8;
			
			// hitx still holds the previous frame's wall contact here. Speed only flips when
			// moving into that wall.
			if(!(mspeed<=0))if(hitx==1)mspeed*=-1;
			if(!(mspeed>=0))if(hitx==-1)mspeed*=-1;
			
			// The spin is 30 degrees per second per unit of speed, so 240 degrees per second at
			// top speed.
			transform.Rotate(0,0,30*Time.deltaTime*mspeed*-1);
		}
		Vector3 pos = transform.position;
		pos.x = transform.position.x+mspeed*Time.deltaTime;
		transform.position = pos;
		// Gravity is 20 units per second squared, down to a terminal speed of -14.
		if(!(djump<=-14))djump -= Time.deltaTime*20;
		pos = transform.position;
		pos.y = transform.position.y+djump*Time.deltaTime*1;
		transform.position = pos;
		
		int layerMask = 1 << 8;layerMask = ~layerMask;
		hitx=0;
		RaycastHit hit;
		// grounded counts down from 3, so it stays positive for two frames after leaving the
		// floor.
		if(grounded>0)grounded--;
		normal = Vector3.zero;
	
	
		// The snap leaves the centre 0.005 closer than yray, so next frame's cast still reaches
		// the floor. Landing only counts when not rising, and djump is clamped to -1 to keep
		// contact.
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x,transform.position.y-yray,transform.position.z), out hit, layerMask))
		{
			normal = hit.normal;
			if(!(djump>0))
				grounded=3;
			Vector3 snap = transform.position;
			snap.y = hit.point.y+yray-.005f;
			transform.position = snap;
			if(!(djump>=-1)) djump=-1;
			// On the same floor as last frame, vel is that floor's movement since then. On a new
			// floor vel keeps its old value.
			if(lasttrans==hit.transform)
				{
					vel = Vector3.zero;
					vel = hit.transform.position-last;
				}
				lasttrans=hit.transform;
				last = hit.transform.position;
				wallkill2++;
		}
		// Hitting a ceiling caps upward speed at 0.2.
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x,transform.position.y+yray,transform.position.z), out hit, layerMask))
		{
			Vector3 snap = transform.position;
			snap.y = hit.point.y-yray;
			transform.position = snap;
			if(!(djump<=0.2f))djump=0.2f;
			wallkill2++;
		}
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x+xray,transform.position.y,transform.position.z), out hit, layerMask))
		{
			Vector3 snap = transform.position;
			snap.x = hit.point.x-xray;
			transform.position = snap;
			hitx=1;
			wallkill++;
		}
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x-xray,transform.position.y,transform.position.z), out hit, layerMask))
		{
			Vector3 snap = transform.position;
			snap.x = hit.point.x+xray;
			transform.position = snap;
			hitx=-1;
		wallkill++;
		}
		fground=0;
		// Only every third frame probes from 1 above the centre to 1.5 ahead and 1.8 below.
		// fground stays 0 on the other frames and whenever the object is not grounded.
		up++;if(up>=3){ up=0;

			if(dir==1)if(grounded>0)if(!Physics.Linecast(new Vector3(transform.position.x,transform.position.y+1f,transform.position.z), new Vector3(transform.position.x+1.5f,transform.position.y-1.8f,transform.position.z), out hit, layerMask))
				fground=1;
			if(dir==0)if(grounded>0)if(!Physics.Linecast(new Vector3(transform.position.x,transform.position.y+1f,transform.position.z), new Vector3(transform.position.x-1.5f,transform.position.y-1.8f,transform.position.z), out hit, layerMask))
				fground=-1;
		}
	}
	/// <summary>
	/// mspeed, act, vel and the contact state are kept through a reset.
	/// </summary>
	virtual public void Main () {
		djump = 0;
		grounded=0;
		wallkill=0;
		wallkill2=0;
		fground=0;
		up=0;
		dir=0;
	}

}
