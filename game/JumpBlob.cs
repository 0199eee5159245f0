/*
 * Drives a hopping enemy that idles while far from the player. Otherwise, each frame it applies
 * gravity (slowed in water), hops near the player, hurts on contact and dies after an explosion or
 * hit-point loss. Four linecasts against every layer but 8 resolve floor, ceiling and walls. A
 * floor hit on the same transform as last frame carries the blob by that transform's movement
 * through vel. Awake stores the facings that Update's rotation lerp turns toward, and Kill, called
 * each frame once hp is gone, spins the body until it is destroyed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[System.Serializable]
public class JumpBlob : MonoBehaviour {

public float mspeed;
public float djump;
/// <summary>
/// Half-lengths of the side and vertical probe rays; the body is kept this far from any surface
/// they hit.
/// </summary>
public float xray = 0.7f;
public float yray = 0.6f;
public int hitx;
public int hity;
public int grounded;
public Transform lasttrans;
public Vector3 last;
public Vector3 vel;
/// <summary>
/// Upward djump of the full jump, and the distance from the player within which jumps happen.
/// </summary>
public float height = 16;
public float disty = 19;

public int cani;
public int cmov;
public int cdir;
public float ai1;
public int dir;
public Quaternion lefty;
public Quaternion righty;
public Quaternion fronty;
public Quaternion backy;

public GameObject ani;


public int fground;
public int up;

public float whack;
/// <summary>
/// Hit points; at 0 or below the blob dies through Kill, and an explosion within M.edist of M.epos
/// sets them to 0.
/// </summary>
public float hp = 2;
public float wtim;

public int water;

public int wallkill;
public int wallkill2;

public void Awake() {
 // The blob turns itself rather than a child; facings of ±170 yaw are saved and the start rotation
 // is restored.
 ani = transform.gameObject;
Quaternion startrot = ani.transform.rotation;
Quaternion rightrot = ani.transform.rotation;
Vector3 sideeuler = rightrot.eulerAngles;
sideeuler.y = 170;
rightrot.eulerAngles = sideeuler;
ani.transform.rotation = rightrot;
righty = ani.transform.rotation;
	
	Quaternion leftrot = ani.transform.rotation;
	sideeuler = leftrot.eulerAngles;
	sideeuler.y = -170;
	leftrot.eulerAngles = sideeuler;
	ani.transform.rotation = leftrot;
	lefty = ani.transform.rotation;
	
	ani.transform.rotation = startrot;
	
	Quaternion frontrot = ani.transform.rotation;
	Vector3 fronteuler = frontrot.eulerAngles;
	fronteuler.y = 180;
	frontrot.eulerAngles = fronteuler;
	ani.transform.rotation = frontrot;
	fronty = ani.transform.rotation;
	
	Quaternion backrot = ani.transform.rotation;
	Vector3 backeuler = backrot.eulerAngles;
	backeuler.y = 0;
	backrot.eulerAngles = backeuler;
	ani.transform.rotation = backrot;
	backy = ani.transform.rotation;

	ani.transform.rotation = startrot;
}

public void Update()
{
		// After the first second, a blob that is at rest, alive and more than 35 from the player
		// skips the whole frame, including gravity and collision.
		if (Time.timeSinceLevelLoad > 1) {
		if (vel.x == 0) {
		if (vel.y == 0) {
		if (Vector2.Distance(new Vector2 (M.player.position.x, M.player.position.y), new Vector2 (transform.position.x, transform.position.y)) > 35) {
			if (hp > 0) {
				return;
			}
		}
		}
		}
		}
	
	Vector3 zpos = transform.position;
	zpos.z = 0;
	transform.position = zpos;
	
	// Results 1 and 2 clear or set the water flag, and any other result keeps the last one; in
	// water, gravity and horizontal speed are scaled by 0.7.
	int wat = M.WaterCheck(transform.position.x, (int)transform.position.y);
	
	if (wat == 1) {
		water = 0;
	}
	if (wat == 2) {
		water = 1;
	}
	float wscale = 0;
	
	if (water == 0) {
		wscale = 1;
	}
	if (water == 1) {
		wscale = 0.7f;
	}
	
	
	
	if (djump >= -9) {
	djump -= 25 * Time.deltaTime * wscale;
	}
	transform.Translate((mspeed) * Time.deltaTime * 10 * wscale, djump * Time.deltaTime * 1.2f, 0);
	// Adds the platform motion measured in the previous frame's collision step.
	transform.Translate(vel);
	
	// AI
	
	if (cmov == 0) {
	
// ai1 rises 20 per second only while grounded, stopping just above 30.
if (grounded > 0) {

if (ai1 < 30) {
ai1 += Time.deltaTime * 20;
}
}


if (Vector2.Distance(new Vector2 (M.player.position.x, M.player.position.y), new Vector2 (transform.position.x, transform.position.y)) < disty) {


// Near the player, at ai1 20 it makes the full jump. Landing with ai1 still at most 1 triggers a
// hop of 5 and sets ai1 to 2, so after about 0.9 seconds on the ground the next full jump follows.
if (ai1 >= 20) {
ai1 = 0;
grounded = 0;

djump = height;
}

if (ai1 <= 1) {
if (grounded > 0) {
ai1 = 2;
djump = 5 ;
}
}
}



// Far from the player the timer wraps here, so no jump happens.
if (ai1 >= 20) {
ai1 = 0;
}

	if (M.player.position.x < transform.position.x - 2) {
		dir = 0;
	}
	if (M.player.position.x > transform.position.x + 2) {
		dir = 1;
	}
	}
	
	if (hp > 0) {
	if (M.ouch <= 0) {
	// Contact is measured to a point 0.4 below the player and skipped while M.ouch is above 0.
	if (Vector2.Distance(new Vector2 (M.player.position.x, M.player.position.y - 0.4f), new Vector2 (transform.position.x, transform.position.y)) < 1.82f) {
		M.hurt = 1;
		
			M .Effect("whack1" , M.player.position  , 0);
		}
	}
}

	if (hp <= 0) {
		cani = -20;
		cmov = -20;
		cdir = -20;
		Kill();
	}
	
	if (M.explode >= 1) {
	if (!(Vector2.Distance(new Vector2 (transform.position.x, transform.position.y), new Vector2 (M.epos.x, M.epos.y)) > M.edist * 1f)) {
	hp = 0;
	}
	}
	if (cani == 0) {
		if (grounded == 0) {
			M.Animate(ani, 0.3f, 0.2f, "jumping");
		}
		if (grounded > 0) {
			M.Animate(ani, 0.3f, 0.2f, "stopped");
		}
	}
	if (cdir == 0) {
		if (mspeed > 0) {
			dir = 1;
		}
		if (mspeed < 0) {
			dir = 0;
		}
		if (dir == 1) {
			ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, righty, 10 * Time.deltaTime);
		}
		if (dir == 0) {
			ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation, lefty, 10 * Time.deltaTime);
		}
	}
	
	// game collisions
	
RaycastHit hit;

// 256 is the bit of layer 8; inverting it lets the casts hit every other layer.
int viewMask = 256;

	viewMask = ~viewMask;


	hitx = 0;
	
	// grounded counts down, so a floor hit keeps it above 0 for two more frames after contact is
	// lost.
	if (grounded > 0) {
		grounded --;
	}
	
	// No platform motion carries the blob unless the ray below finds the same one again.
	vel = Vector3.zero;
	if (Physics.Linecast(transform.position, new Vector3(transform.position.x,  transform.position.y - yray, transform.position.z), out hit, viewMask)) {
		if (djump <= 0) {
			grounded = 3;
		}
		
	Vector3 pos = this.transform.position;
	// Snaps slightly less than yray above the hit, so the next frame's ray still reaches the
	// floor.
	pos.y = hit.point.y + yray - 0.005f;
	this.transform.position = pos;
		
		if (djump < -1) {
			djump = -1;
		}
		
		// Only when the floor is the same transform as last frame is its movement taken as vel.
		if (lasttrans == hit.transform) {
			vel = hit.transform.position - last;
		}
		lasttrans = hit.transform;
		last = hit.transform.position;
		
		
		// collesion
		wallkill2 ++;
		
	}
	
	// ceiling
	
	if (Physics.Linecast(transform.position, new Vector3(transform.position.x,  transform.position.y + yray, transform.position.z), out hit, viewMask)) {
	
	Vector3 pos = this.transform.position;
	pos.y = hit.point.y - yray;
	this.transform.position = pos;
	
		if (djump > 0.2f) {
			djump = 0.2f;
		}
	
	// collesion
		wallkill2 ++;
	}
	
	// xray right
	
	if (Physics.Linecast(transform.position, new Vector3(transform.position.x + xray,  transform.position.y, transform.position.z), out hit, viewMask)) {
		Vector3 pos = this.transform.position;
		pos.x = hit.point.x - (xray);
		this.transform.position = pos;
		hitx = 1;
		// collesion
		wallkill ++;
	}
	
	// xrayleft
		if (Physics.Linecast(transform.position, new Vector3(transform.position.x - xray,  transform.position.y, transform.position.z), out hit, viewMask)) {
		
		Vector3 pos = this.transform.position;
		pos.x = hit.point.x + (xray);
		this.transform.position = pos;
		
		hitx = -1;
		// collesion
	wallkill ++;
	}
	
	// fall things
	fground = 0;
	// The edge check runs on every third frame: if a diagonal ray from 1 above to 1.5 ahead and
	// 1.8 below finds nothing, fground marks a drop as ±1; it is cleared on the other frames.
	up ++;
	if (up >= 3) {
		up = 0;
		
		if (dir == 1) {
		if (grounded > 0) {
			if (!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x + 1.5f, transform.position.y - 1.8f,  transform.position.z), out hit, viewMask)) {
				fground = 1;
			}
		}
		}
		if (dir == 0) {
		if (grounded > 0) {
			if (!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x - 1.5f, transform.position.y - 1.8f,  transform.position.z), out hit, viewMask)) {
				fground = -1;
			}
		}
		}
	}
}

public void Kill() {
	
	// hp drains 20 per second from 0 or below, so the spin lasts about half a second before the
	// effect, sound and destroy.
	hp -= 20 * Time.deltaTime;
	transform.Rotate(0, 800 * Time.deltaTime, 0);
	mspeed = 0;
	djump = 0;
	if (hp < -10) {
	M .Effect("whack1" , new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z) , 0);
	PlaySFX.Play(M.player , "bang2");
		Destroy(gameObject);
	}
}

public void Main () {
	// Resets movement, AI and collision counters to their starting values, with dir facing right.
	mspeed = 0;
	djump = 0;

	hitx = 0;
	hity = 0;
	
	grounded = 0;
	
	cani = 0;
	cmov = 0;
	cdir = 0;
	ai1 = 0;
	dir = 1;
	
	fground = 0;
	
	up = 0;
	
	whack = 0;
	wtim = 0;
	
	wallkill = 0;
	wallkill2 = 0;
}

}
