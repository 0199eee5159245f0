/*
 * Runs a boss fight as one per-frame state machine. Update reads the shared "boss2" progress value
 * through M and starts the fight when the player enters a zone. While that value is 2, it steps
 * the move chosen by cmov, and ai1 is the timer each move reads and resets. Moves only set mspeed
 * and djump; the shared tail of Update then applies gravity, moves the body, clamps it to the
 * floor gy and turns the "beep" child toward the facings Awake stored. Damage flows both ways
 * through M: stomps lower M.BossHp and send the boss into cmov -1, while close contact sets
 * M.hurt.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[System.Serializable]
public class BotBoss : MonoBehaviour {

/// <summary>
/// Animation override: 1 while a move plays its own clip, 0 lets the tail of Update play "stopped".
/// </summary>
public int cani;
public int cmov;
public int cdir;
/// <summary>
/// Move timer; it rises 10 per second at the top of the fight block, and moves -1, 1 and 2 add
/// another 10, so their thresholds pass twice as fast.
/// </summary>
public float ai1;
public int boss;
public Transform wall;

public int dir;

public Transform bomb;

public Quaternion lefty;
public Quaternion righty;
public Quaternion fronty;
public Quaternion backy;
public int grounded;

public float djump;
public float mspeed;
/// <summary>
/// Floor height; when the body is at or below it while falling or still, it is snapped onto it.
/// </summary>
public float gy;
/// <summary>
/// Horizontal bounds: at or past el a leftward mspeed is flipped, and at or past er a rightward
/// one.
/// </summary>
public float el;
public float er;
/// <summary>
/// Height the boss rises toward: while below it, djump is pushed up by 60 per second to about 5,
/// which counters gravity and makes it hover.
/// </summary>
public float yb;
public Transform hit;
public float t1;
public int mov;
public int yflag;

public GameObject ani;
public GameObject anio;

/// <summary>
/// Blink time after a stomp; set to 45 and lowered 10 per second, so for about 4.5 seconds there is
/// no new stomp and no contact damage.
/// </summary>
public float hitblink;
public float t2;

public void Awake() {
	// Lowers the starting hover height before any move sets its own.
	yb -= 4;
	ani = transform.FindChild("beep").gameObject;
	anio = ani.transform.FindChild("Bone01").gameObject;
	// Each facing is made by setting the child's yaw, saving the result, and restoring startrot, so
	// the child ends Awake with its starting rotation.
	Quaternion startrot = ani.transform.rotation;

	Quaternion rightrot = ani.transform.rotation;
	Vector3 euler = rightrot.eulerAngles;
	euler.y = 150;
	rightrot.eulerAngles = euler;
	ani.transform.rotation = rightrot;
	righty = ani.transform.rotation;
	
	Quaternion leftrot = ani.transform.rotation;
	euler = leftrot.eulerAngles;
	euler.y = -150;
	leftrot.eulerAngles = euler;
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


public void Update () {

	// In the first half second of the level, a fight already finished (value 3 or more) removes
	// the boss so it stays gone.
	if (Time.timeSinceLevelLoad <= 0.5f) {
		if (M.GetVal("boss2") >= 3) {
			Destroy(gameObject);
		}
	}

	// Entering the zone with x in (292, 310] and y at most 18 starts the fight once: the value
	// becomes 1, so the check does not repeat, and the boss gets 4 hit points.
	if (M.player.position.x > 292) {
		if (M.player.position.x <= 310) {
			if (M.player.position.y <= 18) {
				if (M.GetVal("boss2") <= 0) {
					M.SetVal("boss2", 1);
					M.diag = 80;
					M.dtimer = 80;
					M.BossHp = 4;
				}
			}
		}
	}
	
	
	if (this.transform.position.y < yb) {
		if (djump < 5) {
			djump += 60 * Time.deltaTime;
		}
	}

	
	// Everything from here to the gravity step runs only at value 2; at other values the boss only
	// hovers and falls.
	if (M.GetVal("boss2") == 2) {
	
	
	ai1 += Time.deltaTime * 10;
	
	if (cmov == 0) { // jumping bomb roll moves
		if (yb <= 7) {
			yb = 11;
		}
	if (mspeed == 0) {
		// Integer Random.Range excludes the upper bound, so this yields -1 or 0, which the two
		// checks turn into -0.4 or 0.4.
		mspeed = Random.Range(-1,1);
		
		if (mspeed >= 0) {
			mspeed = 0.4f;
		}
		if (mspeed <= 0) {
			mspeed = -0.4f;
		}
	}
	
	if (transform.position.x <= el) {
		if (mspeed < 0) {
			mspeed *= -1;
		}
	}
	if (transform.position.x >= er) {
		if (mspeed > 0) {
			mspeed *= -1;
		}
	}
	// After ai1 passes 32, about 3.2 seconds, the next move is taken from mov, which cycles 1, 2,
	// 3, 1. Clearing mspeed makes the next idle phase pick a new direction.
	if (ai1 > 32) {
		ai1 = 0;
		cmov = mov;
		mov ++;
		mspeed = 0;
		if (mov >= 4) {
			mov = 1;
		}
	}
	}
	
	// Contact while M.cmov is 1 knocks the player away from the boss and starts the spin; cmov >=
	// 0 excludes the hurt and defeat states, and the spin is excluded so it does not restart.
	if (M.Dist(transform.position, M.player.position) <= 3.6f) {
		
		if (M.cmov == 1) {
			if (cmov >= 0) {
				if (cmov != 2) {
			if (M.player.position.x <= transform.position.x) {
			M.mspeed = -0.7f;
			M.motor.movement.velocity.x = -8;
		
			M .Effect("whack1" , new Vector3 (transform.position.x, transform.position.y, transform.position.z - 3) , 0);
			PlaySFX.Play(M.player , "ouch1");
			}
			if (M.player.position.x >= transform.position.x) {
			M.mspeed = 0.7f;
			M.motor.movement.velocity.x = 8;
		
			M .Effect("whack1" , new Vector3 (transform.position.x, transform.position.y, transform.position.z - 3) , 0);
			PlaySFX.Play(M.player , "ouch1");
			}
			
			cmov = 2;
			ai1 = 0;
		}
		}
		}
	}
	
	// A stomp counts only outside the blink time, with M.cmov at 2, the player airborne, within
	// 1.9 either side and between 1 and 4.2 above the boss.
	if (hitblink <= 0) {
		if (M.cmov == 2) {
			if (!M.motor.grounded) {
				if (M.player.position.x > transform.position.x - 1.9f) {
					if (M.player.position.x < transform.position.x + 1.9f) {
						if (M.player.position.y > transform.position.y + 1) {
							if (M.player.position.y < transform.position.y + 4.2f) {
								M.BossHp --;
								
								M .Effect("whack1" , new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z) , 0);
								PlaySFX.Play(M.player , "bang1");
							
							// Resets the player's state and launches it upward, so the bounce
							// carries it off the boss.
							M.cani = 0;
							M.cdir = 0;
							M.cmov = 0;
							M.fulljump = 1;
							M.motor.djump = 18;
							M.motor.jumping.jumping = true;
							M.motor.grounded = false;
							cmov = -1;
							ai1 = 0;
							cdir = 0;
							M.nodown = 0;
							hitblink = 45;
							M.bgtimer = 50;
							M.dtext = "Beep Boop Robot:\nBLAAP!!!";
							}
						}
					}
				}
			}
		}
	}

	
	// Hurt state: movement stops, the boss pops up once ai1 passes 10, and it returns to idle when
	// ai1 reaches 30; with no hit points left it switches to defeat in the same frame.
	if (cmov == -1) {
		mspeed = 0;
		if (this.transform.position.y < yb) {
			if (ai1 > 10) {
				djump = 6;
			}
		}
		cani = 1;
		M.Animate(ani, 0.5f, 0.2f, "ouch");
		ai1 += 10 * Time.deltaTime;
		if (ai1 >= 30) {
			cani = 0;
			cmov = 0;
			ai1 = 0;
		}
		if (M.BossHp <= 0) {
			cmov = -2;
		}
		// Each frame picks a new hover height from 8 to 11, since the integer range excludes 2.
		yb = 10 + Random.Range(-2, 2);
	}
	
	
	// hurt code
	if (M.Dist(transform.position, M.player.position) <= 2.7f) {
		// Touching within 2.7 hurts the player except during blink.
		if (cani >= 0) {
			if (hitblink <= 0) {
				M.hurt = 1;
			}
		}
	}
	if (hitblink > 0) {
	hitblink -= 10 * Time.deltaTime;
	}
	// t2 cycles from 0 to 4 at 30 per second; during blink the model is hidden while t2 is above
	// 2, which gives about 7.5 flickers per second.
	t2 += Time.deltaTime * 30;
	if (t2 > 4) {
		t2 = 0;
	}
	if (M.BossHp > 0) {
		anio.renderer.enabled = true;
	}
	if (hitblink > 0) {
		if (t2 > 2) {
			if (M.BossHp > 0) {
				anio.renderer.enabled = false;
			}
		}
	}
	
	// Defeat: the first frame sets ai1 to 6 so the taunt shows once. ai1 then climbs at 10 per
	// second and t1 cycles to 4 to space out effects. Past 40, about 3.4 seconds, the music
	// changes, the wall is removed and the value is saved as 3 before the boss destroys itself.
	if (cmov == -2) {
	if (ai1 < 5) {
		ai1 = 6;
		M.bgtimer = 100;
		M.dtext = "Beep Boop Robot:\nBOOP! My master will scoff at you! SCOFF!!";
	}
	t1 += Time.deltaTime * 30;
	if (ai1 > 30) {
		if (t1 >= 3) {
			M.Effect("poof1" , new Vector3 (transform.position.x + Random.Range(-5, 5), transform.position.y + 1 + Random.Range(-4, 4), transform.position.z - 3) , 0);
		}
	}
	if (ai1 > 0) {
		if (t1 >= 4) {
			t1 = 0;
		M.Effect("whack1" , new Vector3 (transform.position.x + Random.Range(-5, 5), transform.position.y + 2 + Random.Range(-4, 5), transform.position.z - 3) , 0);
	}
	}
		if (ai1 > 40) {
		M .PlayMusic(7);
			Destroy(wall.gameObject);
			M.SetVal("boss2", 3);
			Destroy(gameObject);
		}
		
		// Flickers the model while t1 is at least 2.5 of its 0 to 4 cycle.
		anio.renderer.enabled = true;
		if (t1 >= 2.5f) {
			anio.renderer.enabled = false;
		}
	}
	
	// Jump attack; it is entered with ai1 at 0, so facing toward the player is set only on the
	// first frame. At 20 per second the phases run as follows: wind-up from 5, rise from 16, hold
	// from 25, dive from 30 until y reaches 3, and back to idle after 60, about 3 seconds.
	if (cmov == 1) {
		if (ai1 <= 0) {
		if (transform.position.x <= M.player.position.x) {
		dir = 1;
		}
		}
		if (ai1 <= 0) {
		if (transform.position.x >= M.player.position.x) {
		dir = 0;
		}
		}
		ai1 += Time.deltaTime * 10;
		if (ai1 > 5) {
		if (ai1 <= 16) {
		cani = 1;
		M.Animate(ani, 0.3f, 0.2f, "prep1");
		}
		}
		if (ai1 > 16) {
		if (ai1 <= 25) {
		M.Animate(ani, 0.3f, 0.2f, "prep2");
		djump = 7;
		}
		}
		
		if (ai1 > 25) {
		if (ai1 <= 28) {
		M.Animate(ani, 0.3f, 0.2f, "prep2");
		djump = 0;
		}
		}
		if (ai1 > 30) {
		if (ai1 <= 56) {
		djump = -10;
		}
		}
		
		if (ai1 > 30) {
		if (ai1 <= 56) {
		if (transform.position.y <= 3) {
		M.Animate(ani, 0.3f, 0.2f, "stopped");
		djump = 0;
		}
		}
		}

		if (ai1 > 60) {
		if (ai1 <= 66) {
		cani = 0;
		cmov = 0;
		ai1 = 0;
		cdir = 0;
		}
		}
	}
	
	
	// Spin; it is entered with ai1 at 0 in the contact frame, so the line shows once. Between 9
	// and 12 it heads away from the player and jumps ai1 to 12 so this happens only once. It then
	// bounces between heights 3 and 16 at djump ±7 until ai1 passes 80, about 4 seconds.
	if (cmov == 2) {
		if (ai1 > 9) {
		if (ai1 < 12) {
		if (transform.position.x <= M.player.position.x) {
		mspeed = -1.1f;
		ai1 = 12;
		yflag = 1;
		}
		}
		}
		if (ai1 > 9) {
		if (ai1 < 12) {
		if (transform.position.x >= M.player.position.x) {
		mspeed = 1.1f;
		ai1 = 12;
		yflag = 1;
		}
		}
		}
		
		if (ai1 <= 0) {
			M.bgtimer = 70;
			M.dtext = "Beep Boop Robot:\nSpinning commenced!! Uagh...!";
		}
		
		if (transform.position.x <= el) {
		if (mspeed < 0) {
		mspeed *= -1;
		}
		}
		if (transform.position.x >= er) {
		if (mspeed > 0) {
		mspeed *= -1;
		}
		}
		ai1 += Time.deltaTime * 10;
		cani = 1;
		M.Animate(ani, 0.3f, 0.2f, "ouch");
		
		// cdir 1 stops the tail of Update from steering the rotation, so the free spin below is
		// kept.
		cdir = 1;
		if (ai1 > 12) {
		ani.transform.Rotate(0, 600 * Time.deltaTime, 0);
		}
		
		
		if (yflag == 1) {
		djump = 7;
		}
		if (yflag == 0) {
		djump = -7;
		}
		
		if (ai1 < 9) {
		djump = 0;
		}
		
		if (transform.position.y < 3) {
			yflag = 1;
		}
		if (transform.position.y > 16) {
			yflag = 0;
		}
		
		if (ai1 > 80) {
		cani = 0;
		cmov = 0;
		ai1 = 0;
		cdir = 0;
		mspeed = 0;
		// Random.Range(0, 1) on integers returns 0, so the hover height becomes 8.
		yb = 8 + Random.Range(0, 1);
		}
	}
	
	// Bomb move, timed by the shared 10 per second only. Each drop window is 2 wide and adding 2
	// to ai1 moves past it, so one bomb falls near each of ai1 10, 32 and 64.
	if (cmov == 3) {
	yb = 15;
	if (ai1 == 0) {
	if (transform.position.x <= M.player.position.x) {
	mspeed = 0.8f;
	}
	}
	
	if (ai1 == 0) {
	if (transform.position.x >= M.player.position.x) {
	mspeed = -0.8f;
	}
	}
	
	Transform newbomb;
	CharacterMotor motor;
	Bomb bscript;

	if (ai1 > 10) {
	if (ai1 < 12) {
			ai1 += 2;
			// Spawns a bomb 3 below the boss with roll and yaw cleared, then launches it through
			// its motor with a small hop and an x speed of -1 or 0.
			newbomb = (Transform)Instantiate(bomb, this.transform.position, this.transform.rotation);
			Vector3 bpos = newbomb.position;
			bpos.y = newbomb.position.y - 3;
			newbomb.position = bpos;
			Quaternion rollrot = newbomb.rotation;
			Vector3 rolleuler = rollrot.eulerAngles;
			rolleuler.z = 0;
			rollrot.eulerAngles = rolleuler;
			newbomb.rotation = rollrot;
			Quaternion yawrot = newbomb.rotation;
			Vector3 yaweuler = yawrot.eulerAngles;
			yaweuler.y = 0;
			yawrot.eulerAngles = yaweuler;
			newbomb.rotation = yawrot;
			
			M.Effect("whack1" , newbomb.transform.position , 0);
			
			motor = (CharacterMotor)newbomb.GetComponent("CharacterMotor");
			bscript = (Bomb)newbomb.GetComponent("Bomb");
			motor.djump = 0.2f;
			motor.grounded = false;
			motor.jumping.jumping = true;
			
			
			bscript.explode = 30;
			
			
			motor.movement.velocity.x = Random.Range(-1, 1);
			
			bscript.timey = 1.6f;
	}
	}
	
	if (ai1 > 32) {
	if (ai1 < 34) {
			ai1 += 2;
			newbomb = (Transform)Instantiate(bomb, this.transform.position, this.transform.rotation);
			Vector3 bpos = newbomb.position;
			bpos.y = newbomb.position.y - 3;
			newbomb.position = bpos;
			Quaternion rollrot = newbomb.rotation;
			Vector3 rolleuler = rollrot.eulerAngles;
			rolleuler.z = 0;
			rollrot.eulerAngles = rolleuler;
			newbomb.rotation = rollrot;
			Quaternion yawrot = newbomb.rotation;
			Vector3 yaweuler = yawrot.eulerAngles;
			yaweuler.y = 0;
			yawrot.eulerAngles = yaweuler;
			newbomb.rotation = yawrot;
			
			M.Effect("whack1" , newbomb.transform.position , 0);
			
			motor = (CharacterMotor)newbomb.GetComponent("CharacterMotor");
			bscript = (Bomb)newbomb.GetComponent("Bomb");
			motor.djump = 0.2f;
			motor.grounded = false;
			motor.jumping.jumping = true;
			bscript.explode = 30;
			
			motor.movement.velocity.x = Random.Range(-1, 1);
			bscript.timey = 1.6f;
	}
	}
	
	if (ai1 > 64) {
	if (ai1 < 66) {
			ai1 += 2;
			newbomb = (Transform)Instantiate(bomb, this.transform.position, this.transform.rotation);
			Vector3 bpos = newbomb.position;
			bpos.y = newbomb.position.y - 3;
			newbomb.position = bpos;
			Quaternion rollrot = newbomb.rotation;
			Vector3 rolleuler = rollrot.eulerAngles;
			rolleuler.z = 0;
			rollrot.eulerAngles = rolleuler;
			newbomb.rotation = rollrot;
			Quaternion yawrot = newbomb.rotation;
			Vector3 yaweuler = yawrot.eulerAngles;
			yaweuler.y = 0;
			yawrot.eulerAngles = yaweuler;
			newbomb.rotation = yawrot;
			
			M.Effect("whack1" , newbomb.transform.position , 0);			
			
			motor = (CharacterMotor)newbomb.GetComponent("CharacterMotor");
			bscript = (Bomb)newbomb.GetComponent("Bomb");
			motor.djump = 0.2f;
			motor.grounded = false;
			motor.jumping.jumping = true;
			bscript.explode = 30;
			
			motor.movement.velocity.x = Random.Range(-1, 1);
			bscript.timey = 1.6f;
	}
	}
	
	
	if (transform.position.x <= el) {
		if (mspeed < 0) {
		mspeed *= -1;
		}
		}
		if (transform.position.x >= er) {
		if (mspeed > 0) {
		mspeed *= -1;
		}
		}
		
		if (ai1 > 80) {
			cani = 0;
			cmov = 0;
			ai1 = 0;
			cdir = 0;
			
			mspeed = 0;
			yb = 8 + Random.Range(0, 1);
		}
	}
	
	}
	
	// Gravity lowers djump by 15 per second until it is just below -9; the vertical step is scaled
	// by 1.2.
	if (djump >= -9) {
	djump -= 15 * Time.deltaTime;
	}
	this.transform.Translate(mspeed * Time.deltaTime * 10, djump * Time.deltaTime * 1.2f, 0);
	grounded = 0;
	
	// Snaps to the floor only while falling or still, so an upward djump can lift off.
	if (this.transform.position.y <= gy) {
		if (djump <= 0) {
			grounded = 1;
			
			Vector3 pos = this.transform.position;
			pos.y = gy;
			this.transform.position = pos;
		}
	}
	
	if (cani == 0) {
			M.Animate(ani, 0.4f, 0.3f, "stopped");
	}
	// direction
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
}

//		boss2	modder master
//		0	   not seen
//		1	   seen
//		2	   beep boop
//		3	   finished

// 		cmov
//		0		random jumping bomb roll moves
//		-1	   	ouch
//		1		jumping on player
//		2		circle spin
//		3		spit bombs

public void Main () {
	// Resets the fight state; mov starts at 1, so the first move after idle is the jump attack.
	cani = 0;
	cmov = 0;
	cdir = 0;
	ai1 = 0;
	boss = 0;
	dir = 0;
	
	grounded = 0;
	
	djump = 0;
	mspeed = 0;
	t1 = 0;
	mov = 1;
	yflag = 0;
	
	hitblink = 0;
	t2 = 0;
}

}
