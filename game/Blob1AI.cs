/*
 * Runs a ground enemy that patrols, turns at walls and ledges, reacts to the player's attacks and
 * dies when squeezed, caught in an explosion or out of hp. Awake bakes facing rotations once;
 * Update then does everything each frame, but only while the enemy is within range of M.player's
 * position. The fields cmov, cani and cdir gate movement, animation and facing: 0 is normal
 * patrol, -1 a knockback after a side whack, -2 a stun after a bomb whack, and -20 dying. Once hp
 * is at or below 0, Update calls Kill every frame until Kill destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class Blob1AI : MonoBehaviour
{
public CharacterMotor motor;
public float xray = 0.8f;
public float yray = 0.6f;
/// <summary>
/// Builds each facing rotation by setting the child model's yaw (125 right, -125 left, 180 front, 0
/// back), copying the result and restoring the start rotation in between.
/// </summary>
public virtual void Awake () {

	ani = transform.FindChild("blob1").gameObject;
// Random start of 0, 1 or 2 for the ledge check counter, so enemies spawned together check on
// different frames.
up = Random.Range(0,3);

motor = (CharacterMotor)transform.GetComponent("CharacterMotor");
Quaternion startrot = ani.transform.rotation;
Quaternion rot = ani.transform.rotation;
Vector3 euler = rot.eulerAngles;
euler.y = 125;
rot.eulerAngles = euler;
ani.transform.rotation = rot;


righty = ani.transform.rotation;

rot = ani.transform.rotation;
euler = rot.eulerAngles;
euler.y = -125;
rot.eulerAngles = euler;
ani.transform.rotation = rot;


lefty = ani.transform.rotation;

ani.transform.rotation = startrot;

rot = ani.transform.rotation;
euler = rot.eulerAngles;
euler.y = 180;
rot.eulerAngles = euler;
ani.transform.rotation = rot;

fronty = ani.transform.rotation;

rot = ani.transform.rotation;
euler = rot.eulerAngles;
euler.y = 0;
rot.eulerAngles = euler;
ani.transform.rotation = rot;

backy = ani.transform.rotation;

ani.transform.rotation = startrot;
}

public Quaternion lefty;
public Quaternion righty;
public Quaternion fronty;
public Quaternion backy;
public float mspeed;

public int dir;
public int cdir;
public int cmov;
public int cani;
public GameObject ani;
public int hitx;
public int fground;
public float whack;
public float wtim;
public float hp;
public int water;
public int up;
public float ai1;
public int wallkill;
public virtual void Update ()
{
GameObject[] ignores;
// Turns off collisions with every IgnoreMe object except this one.
ignores = GameObject.FindGameObjectsWithTag("IgnoreMe");
for(int x = 0;x < ignores.Length; x++){
if(transform.gameObject != ignores[x]){
Physics.IgnoreCollision(ignores[x].collider, transform.collider);}
}


// Water state changes only on results 1 or 2; any other result keeps the previous state.
int wat = M.WaterCheck(transform.position.x, (int)transform.position.y);
if(wat == 1){water  = 0;}
if(wat == 2){water  = 1;}
if(water == 0)
{
	motor.movement.gravity = 20;
	motor.movement.maxFallSpeed = 20;
	motor.movement.maxGroundAcceleration = 30;
	motor.movement.maxAirAcceleration = 20;
}
if(water == 1)
{
	motor.movement.gravity = 10;
	motor.movement.maxFallSpeed = 10;
	motor.movement.maxGroundAcceleration = 20;
	motor.movement.maxAirAcceleration = 10;
}

// More than 25 units away horizontally or 22 vertically, the rest of Update is skipped, and the
// motor is disabled unless it is riding a moving platform.
if(transform.position.x < M.player.position.x - 25 || transform.position.x > M.player.position.x + 25 || transform.position.y > M.player.position.y + 22 || transform.position.y < M.player.position.y - 22)
{
if(motor.movingPlatform.platformVelocity.x == 0 && motor.movingPlatform.platformVelocity.y == 0)
{
motor.enabled = false;
}


}
else
{
motor.enabled = true;

Vector3 pos = transform.position;
// Pins the enemy to the z = 0 plane.
pos.z = 0;
transform.position = pos;
if(cmov == 0)
{
// ai1 rises 20 per second; from 0 it passes 80 after 4 seconds, and the enemy stands still while
// grounded until ai1 passes 120 about 2 seconds later and restarts at a random 0 to 39.
ai1 += Time.deltaTime*20; if(ai1 > 120){ai1 = Random.Range(0,40);}
if(mspeed == 0)
{
mspeed = Random.Range(-1,1); if(mspeed > 0.2f){mspeed = 0.2f;} if(mspeed < -0.2f){mspeed = -0.2f;}
if(mspeed > 0.2f){mspeed -= 2*Time.deltaTime;}
if(mspeed < -0.2f){mspeed += 2*Time.deltaTime;}
}
if(ai1 > 80 && motor.grounded){mspeed = 0;}

// A wall hit (hitx) or a missing floor ahead (fground) on the side the enemy walks toward reverses
// its speed.
if(hitx == 1 && mspeed > 0){mspeed *= -1;}
if(hitx == -1 && mspeed < 0){mspeed *= -1;}

if(fground == 1 && mspeed > 0){mspeed*= -1;}
if(fground == -1 && mspeed < 0){mspeed*= -1;}


if(mspeed > 0 ){dir = 1;}
if(mspeed < 0 ){dir = 0;}

}
// mspeed is scaled by 15, so a patrol speed of 0.2 gives 3 units per second and the 0.5 knockback
// speed gives 7.5.
motor.movement.velocity.x = mspeed*15;



// wtim falls 10 per second, so the cooldown of 4 set by a side whack lasts 0.4 seconds and the 2
// set by a stomp lasts 0.2 seconds.
if(wtim > 0){wtim -= 10*Time.deltaTime;}
if(cani == 0)
{
	if(!motor.grounded && motor.isvel.y >= -3)
	{
	M.Animate(ani,0.25f,0.15f, "jumping");
	}
	if(!motor.grounded&& motor.isvel.y < -3)
	{
	M.Animate(ani,0.25f,0.35f, "jumping");
	}

if(motor.grounded && !motor.IsSliding() && motor.isvel.x == 0)
{
M.Animate(ani,0.2f,0.2f, "stopped");
}

if(motor.grounded && !motor.IsSliding() && motor.isvel.x != 0)
{
M.Animate(ani,0.55f,0.2f, "walking");
}

}
// Eases the model toward the baked left or right rotation; state -20 freezes the facing so Kill's
// spin is not undone.
if(cdir == 0)
{
	if(dir == 1){ani.transform.rotation = Quaternion.Lerp( ani.transform.rotation,  righty, 10*Time.deltaTime);}
	if(dir == 0){ani.transform.rotation = Quaternion.Lerp( ani.transform.rotation,  lefty, 10*Time.deltaTime);}
}

// Stunned state after a bomb whack: whack starts at 2 and rises 10 per second, so it ends after
// 0.2 seconds.
if(cmov == -2)
{
	mspeed = 0;
motor.djump = -0.001f;
M.Animate(ani,0.4f,0.2f, "ouch");
whack += 10*Time.deltaTime;
if(whack > 4)
{
whack = 0;
hp -=1;

hp -=1;
cani = 0;
cmov = 0;
cdir = 0;

}

}

// Knockback state. whack is 1 or -1 only on the first frame after a side whack, which throws the
// enemy away from the player and takes hp.
if(cmov == -1)
	{
	
M.Animate(ani,0.4f,0.2f, "ouch");
if(whack == -1)
{
motor.movement.velocity.x = -10;
motor.jumping.jumping = true;
motor.grounded = false;
motor.djump = 8;
mspeed = -0.5f;
dir = 0;
hp -=1;
}

if(whack == 1)
{
motor.movement.velocity.x = 10;
motor.jumping.jumping = true;
motor.grounded = false;
motor.djump = 8;
mspeed = 0.5f;
dir = 1;
hp -=1;
}

// Raising whack to 2 makes the impulse above run only once.
if(whack < 2){whack = 2;}



if(motor.grounded){whack += 20*Time.deltaTime;}

if(hitx == 1 && mspeed > 0){mspeed *= -0.5f; dir = 0; motor.movement.velocity.x = -5;}
if(hitx == -1 && mspeed < 0){mspeed *= -0.5f; dir = 1;  motor.movement.velocity.x = 5;}

// whack grows only while grounded, so recovery needs about 0.05 seconds on the ground after
// landing.
if(motor.grounded && whack > 3){cmov = 0;cani = 0; mspeed = 0;}

	}
// The player is within 2.4 units to the left, so the player is pushed left and the enemy is
// knocked right on the next frame.
if(M.cmov == 1 && wtim <= 0)
{
//Front Whack
if(M.player.position.x > transform.position.x - 2.4f && M.player.position.x < transform.position.x + 0)
	{
	if(M.player.position.y > transform.position.y - 2 && M.player.position.y < transform.position.y + 3.5f)
	{
	M.mspeed = -0.7f;
M.motor.movement.velocity.x = -8; 
M.Effect("whack1",  new Vector3(transform.position.x,transform.position.y + 1, transform.position.z),0);
PlaySFX.Play(M.player, "ouch1");
	whack = 1;
	cmov = -1;
	cani = -1;
	wtim = 4;
	}
	}
}


if(M.cmov == 1 && wtim <= 0)
{
//Back Whack
if(M.player.position.x > transform.position.x - 0 && M.player.position.x < transform.position.x + 2.4f)
	{
	if(M.player.position.y > transform.position.y - 2 && M.player.position.y < transform.position.y + 3.5f)
	{
	M.mspeed = 0.7f;
M.motor.movement.velocity.x = 8; 
M.Effect("whack1",  new Vector3(transform.position.x,transform.position.y + 1, transform.position.z),0);
PlaySFX.Play(M.player, "ouch1");
	whack = -1;
	cmov = -1;
	cani = -1;
	wtim = 4;
	}
	}
}	



if(wtim <= 0)
{
//Bomb Whack
if(M.cmov == 2)
{
if(!M.motor.grounded)
{
if(M.player.position.x > transform.position.x -1.4f && M.player.position.x < transform.position.x + 1.4f)
	{
		if(M.player.position.y > transform.position.y + 1 && M.player.position.y < transform.position.y + 3)
		{
		wtim = 2;
		M.Effect("whack1",  new Vector3(transform.position.x,transform.position.y + 1, transform.position.z),0);
						PlaySFX.Play(M.player, "bang1");
M.cani = 0; M.cdir = 0; M.cmov = 0;

M.fulljump = 1;
M.motor.djump = 18;
M.motor.jumping.jumping = true;
M.motor.grounded = false;
cani = -2;
cmov = -2;
whack = 2;
M.nodown = 0;
		}

	}
}
}
}




if(wtim <= 0)
{
//Down Whack
if(M.cmov == 0 && M.motor.djump == 0 && M.motor.isvel.y <= 3 && !M.motor.grounded)
{
if(M.player.position.x > transform.position.x -1.4f && M.player.position.x < transform.position.x + 1.4f)
	{
		if(M.player.position.y > transform.position.y + 1 && M.player.position.y < transform.position.y + 3)
		{
		wtim = 2;
		M.Effect("whack1",  new Vector3(transform.position.x,transform.position.y + 1, transform.position.z),0);
						PlaySFX.Play(M.player, "ouch1");

M.fulljump = 1;
M.motor.djump = 18;
M.motor.jumping.jumping = true;
M.motor.grounded = false;
M.cani = 0; M.cdir = 0;

M.nodown = 0;
		}

	}
}
}

	// Contact damage stops once hp reaches 0, and waits out the stomp cooldown.
	if(hp > 0 && M.ouch <= 0 && wtim <= 0 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y - 0.3f),new Vector2(transform.position.x,transform.position.y)) < 1.2f)
	{
	M.hurt = 1;
M.Effect("whack1",  M.player.position,0);
	}

if(hp <= 0)
{
// Setting every state to -20 stops the patrol, animation and facing branches from running while
// Kill plays.
cani = -20; cmov = -20; cdir = -20;

Kill();
}
if(M.explode >= 1)
{
			if(Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(M.epos.x,M.epos.y)) <= M.edist*1){hp = 0;}
}

	if(wallkill >= 3 && hp > 0){hp = 0;}


if(wallkill > 0){wallkill -= 1;}


// Inverting 1 << 8 makes the raycasts hit every layer except layer 8.
int layerMask = 1 << 8;
layerMask = ~layerMask;
hitx = 0;
	RaycastHit hit;

// Each ray that hits moves the enemy back so it stays xray or yray from the hit point.
if (Physics.Linecast(transform.position, new Vector3(transform.position.x + xray, transform.position.y, transform.position.z) , out hit, layerMask))
{

pos = transform.position;
pos.x = hit.point.x - xray;
transform.position = pos;
// wallkill drops by 1 per frame and each hitting ray adds 1: one steady contact settles at 1, but
// two rays hitting each frame give 2, then 3, and the next check sets hp to 0.
wallkill +=1;
				if(dir == 1){hitx = 1;}
}

if (Physics.Linecast(transform.position, new Vector3(transform.position.x - xray, transform.position.y, transform.position.z) , out hit, layerMask))
{

pos = transform.position;
pos.x = hit.point.x + xray;
transform.position = pos;
				if(dir == 0){hitx = -1;}
	wallkill +=1;
}


fground = 0;
up += 1; if(up >= 3)
{
up = 0;
if(dir == 1 && motor.grounded)
{
if(!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x + 1.5f, transform.position.y - 1.8f, transform.position.z) , out hit, layerMask))
{
fground  = 1;


}
}

if(dir == 0 && motor.grounded)
{
if(!Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(transform.position.x - 1.5f, transform.position.y - 1.8f, transform.position.z) , out hit, layerMask))
{

fground  = -1;

}
}
}

if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y + yray, transform.position.z) , out hit, layerMask))
{

pos = transform.position;
pos.y = hit.point.y - yray;
transform.position = pos;
wallkill +=1;
}

if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - yray, transform.position.z) , out hit, layerMask))
{

pos = transform.position;
pos.y = hit.point.y + yray;
transform.position = pos;
wallkill +=1;
}

}
}
/// <summary>
/// Called each frame once hp is at or below 0: hp drains 20 per second while the model spins, so
/// from 0 it passes -6 after 0.3 seconds and the object is destroyed.
/// </summary>
public virtual void Kill()
{
M.Animate(ani,0.4f,0.2f, "ouch");
hp -= 20*Time.deltaTime;
transform.Rotate( 0, 800*Time.deltaTime, 0);
mspeed = 0;
motor.djump = 0.0001f;
if(hp < -6)
{
M.Effect("whack1",  new Vector3(transform.position.x,transform.position.y + 1, transform.position.z),0);
						PlaySFX.Play(M.player, "bang2");
Destroy(transform.gameObject);
}
}



/// <summary>
/// Starting state: idle, facing right, no cooldowns, 2 hp.
/// </summary>
public virtual void Main () {
mspeed = 0;
dir = 1;
cdir = 0;
cmov = 0;
cani = 0;
hitx = 0;
fground = 0;
whack = 0;
wtim = 0;
hp = 2;
ai1 = 0;
wallkill = 0;

}
}
