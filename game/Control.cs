/*
 * Runs a player character each frame. It turns buttons, and the input strings and flags read
 * through M, into a horizontal speed (M.mspeed) that drives a CharacterMotor, and it handles
 * jumps, spins, ground pounds, carrying and throwing, damage and death, and pushing out of walls.
 * The shared triple M.cmov / M.cani / M.cdir selects the mode for movement, animation and facing:
 * 0 is normal, 1 is spin, 2 is pound, 3 is carry and -10 is hurt. Awake must run before Update
 * because it caches the facing rotations. LateUpdate re-places the carried object and the camera
 * after Update moves the body, and FixedUpdate spawns wind effects and flickers the model; Main
 * resets every counter field.
 */
using System;
using UnityEngine;

[Serializable]
public class Control : MonoBehaviour
{
	/// <summary>
	/// Half-lengths of the collision linecasts at the end of Update: 0.8 to each side and 0.6 up or
	/// down.
	/// </summary>
	public Control()
	{
		xray = 0.8f;
		yray = 0.6f;
	}
	
	
	// Virtual methods
	public virtual void Awake ()
	{
		motor = transform.GetComponent("CharacterMotor") as CharacterMotor;
		UnityEngine.Resources.LoadAll("SFX");
		// The probes below turn this transform, so the starting rotation is saved and restored
		// afterwards.
		Quaternion startRot = transform.rotation;
		
		// Each facing is built by overwriting only the Euler y of the current rotation, which
		// keeps its x and z tilt, and then reading the result back.
		Quaternion rot = transform.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = 125;
		rot.eulerAngles = euler;
		transform.rotation = rot;
		righty = transform.rotation;
		
		rot = transform.rotation;
		euler = rot.eulerAngles;
		euler.y = -125;
		rot.eulerAngles = euler;
		transform.rotation = rot;
		lefty = transform.rotation;
		// Restored before the front probe so that fronty and backy use the same x and z tilt as
		// righty and lefty.
		transform.rotation = startRot;
		
		rot = transform.rotation;
		euler = rot.eulerAngles;
		euler.y = 180;
		rot.eulerAngles = euler;
		transform.rotation = rot;
		fronty = transform.rotation;
		
		rot = transform.rotation;
		euler = rot.eulerAngles;
		euler.y = 0;
		rot.eulerAngles = euler;
		transform.rotation = rot;
		backy = transform.rotation;
		// The body ends Awake at its starting rotation. Later code applies the cached rotations to
		// M.HerbObject, not to this transform.
		transform.rotation = startRot;
	}
	
	
	// Virtual methods
	public virtual void Update ()
	{
		// Explosion range is measured in the x-y plane only. Example: body at (3,4), blast at
		// (0,0), edist 5 gives a distance of 5, which is not greater than 5, so the hit counts.
		if (M.explode >= 1)
		{
			
			if (!(Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(M.epos.x, M.epos.y)) > M.edist * 1f))
			{
				M.hurt = 1;
			}
		}
		
		
		// Only results 1 and 2 change the water flag. Any other result keeps last frame's value,
		// so the state lasts until a crossing is reported.
		int  waterdir = M.WaterCheck(transform.position.x, (int)transform.position.y);
		
		if (waterdir == 1)
		{
			water = 0;
		}
		
		if (waterdir == 2)
		{
			water = 1;
		}
		// Land values are written every frame before the overrides, so leaving water or losing the
		// bubble restores them at once. Later writes win: water, then bubble on land, then the
		// ground-pound fall caps.
		motor.movement.gravity = 35;
		motor.movement.maxFallSpeed = 20f;
		motor.movement.maxGroundAcceleration = 50;
		motor.movement.maxAirAcceleration = 30;
		
		if (water == 1)
		{
			motor.movement.gravity = 22f;
			motor.movement.maxFallSpeed = 10;
			motor.movement.maxGroundAcceleration = 20f;
			motor.movement.maxAirAcceleration = 18;
		}
		if ((M.bubble != null && water == 0))
		{
			motor.movement.gravity = 20;
			motor.movement.maxFallSpeed = 6.5f;
			motor.movement.maxGroundAcceleration = 20f;
			motor.movement.maxAirAcceleration = 18;
		}
		if (((M.bubble != null && water == 0) && M.cmov == 2))
		{
			motor.movement.maxFallSpeed = 20f;
		}
		if (((M.bubble == null && water == 0) && M.cmov == 2))
		{
			motor.movement.maxFallSpeed = 24f;
		}
		
		// goup is a rise speed added straight to y. Out of water it decays at 10 per second and
		// clamps at 0. In water without a bubble it holds its value, and with a bubble it grows at
		// 20 per second to about 90.
		if ((water != 1 && !(goup <= 0)))
		{
			goup -= 10 * Time.deltaTime;
		}
		
		if ((water != 1 && !(goup >= 0)))
		{
			goup = 0;
		}
		
		if (((M.bubble != null && water == 1)))
		{
			if (!(goup >= 90))
			{
				goup += 20 * Time.deltaTime;
			}
			// Floating up in a bubble re-arms the air spin.
			djumped = 0;
		}
		Vector3 pos = transform.position;
		pos.y = transform.position.y + goup * Time.deltaTime;
		transform.position = pos;
		
		// Horizontal wind always moves the body; vertical wind moves it only while airborne.
		if (M.blowx != 0)
		{
			pos = transform.position;
			pos.x = transform.position.x + M.blowx * Time.deltaTime;
			transform.position = pos;
		}
		
		if ((M.blowy != 0 && !motor.grounded && grounded2 <= 0))
		{
			pos = transform.position;
			pos.y = transform.position.y + M.blowy * Time.deltaTime;
			transform.position = pos;
		}
		
		// Wind decays toward 0 at 11 per second. While M.InWind is set, the ±0.8 snap to 0 is
		// skipped; M.InWind is cleared every frame, so a wind source must set it again each frame.
		if (!(M.blowy <= 0))
		{
			M.blowy -= 11 * Time.deltaTime;
		}
		
		if (!(M.blowy >= 0))
		{
			M.blowy += 11 * Time.deltaTime;
		}
		
		if (!(M.blowx <= 0))
		{
			M.blowx -= 11 * Time.deltaTime;
		}
		
		if (!(M.blowx >= 0))
		{
			M.blowx += 11 * Time.deltaTime;
		}
		
		if ((!(M.blowx >= 0.8f) && !(M.blowx <= -0.8f) && M.InWind == 0))
		{
			M.blowx = 0;
		}
		
		if ((!(M.blowy >= 0.8f) && !(M.blowy <= -0.8f) && M.InWind == 0))
		{
			M.blowy = 0;
		}
		
		M.InWind = 0;
		
		// Explosion checks, water, buoyancy and wind are applied before this return, so they still
		// act while paused. A hurt flag set at the top stays set until an unpaused frame reaches
		// the hit check.
		if (M.pause >= 1)
		{
			return;
		}
		
		
		// The fire-button name is swapped from the "Fire2" set in Main, so every fire check below
		// reads the "Dummy" axis instead.
		if (Application.platform == RuntimePlatform.Android)
		{
			fire1 = "Dummy";
		}
		
		
		// Keeps the body on the z = 0 plane.
		pos = transform.position;
		pos.z = 0;
		transform.position = pos;
		
		// M.fulljump is cleared on landing, and a nonzero value blocks the early-release djump cut
		// below.
		if (motor.grounded)
		{
			M.fulljump = 0;
		}
		
		
		// An air-spin pose left over from the air (cani 1, cmov 0) ends on the first grounded
		// frame, before the movement branches read M.cani.
		if ((M.cani == 1 && M.cmov == 0 && M.cani == 1 && motor.grounded && M.cmov == 0))
		{
			M.cani = 0;
			M.cdir = 0;
		}
		
		
		if (((Input.GetButton(fire1) || M.Button2Press > 0)))
		{
			// runny changes only while grounded, so a run charged on the ground keeps its cap
			// through a jump. Above 11 the else branch drains it, so a held button hovers near 11.
			if ((!(runny > 11) && motor.grounded && M.cont == 0))
			{
				runny += 25 * Time.deltaTime;
			}
			
			else if ((!(runny <= 0) && motor.grounded))
			{
				runny -= 20 * Time.deltaTime;
			}
		}
		
		else if ((!(runny <= 0) && motor.grounded))
		{
			runny -= 20 * Time.deltaTime;
		}
		
		// A nonzero M.cont zeroes the charge, so the walk branch below is always the one taken
		// under M.cont.
		if (M.cont > 0)
		{
			runny = 0;
		}
		
		// runny below 3 uses the walk cap of 0.55. Holding fire while grounded charges runny at 25
		// per second, up to about 11, and at 3 or more the branch below applies a run cap of 0.8.
		// The charge drains at 20 per second once fire is released.
		if ((M.cmov == 0 && !(runny >= 3)))
		{
			// Ground jump: setting Button1Hold and Button1Press to 3 marks the buffered press as
			// used, so a held value of 1 cannot fire again. jumpy 3 blocks the air spin for three
			// frames.
			if ((M.cont == 0 && motor.grounded && !motor.IsSliding() && (Input.GetButtonDown("Jump") || M.Button1Hold == 1)))
			{
				PlaySFX.Play(transform, "jump1");
				M.Button1Hold = 3;
				M.Button1Press = 3;
				motor.djump = 21.3f;
				motor.jumping.jumping = true;
				motor.grounded = false;
				jumpy = 3;
			}
			// Acts only while airborne and rising faster than 7, with Jump and M.Button1Hold both
			// released and M.fulljump 0; it then lowers motor.djump to 7.
			if ((!Input.GetButton("Jump") && M.Button1Hold == 0 && !motor.grounded && !motor.IsSliding() && !(motor.isvel.y <= 7) && M.fulljump == 0))
			{
				motor.djump = 7;
			}
			// Acceleration is 5 per second in the air plus 12 more on the ground, up to the 0.55
			// walk cap. The cap is checked before the add, so one step can overshoot it. Example:
			// grounded from rest, 17 per second reaches 0.55 in about 0.03 s.
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if (!(M.mspeed <= -0.55f))
				{
					M.mspeed -= 5 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if (!(M.mspeed >= 0.55f))
				{
					M.mspeed += 5 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if ((!(M.mspeed <= -0.55f) && motor.grounded))
				{
					M.mspeed -= 12 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if ((!(M.mspeed >= 0.55f) && motor.grounded))
				{
					M.mspeed += 12 * Time.deltaTime;
				}
			}
			
			// Speed above the cap, for example 0.82 left by a spin, bleeds off at 1.5 per second.
			// From 0.82 to 0.55 takes about 0.18 s.
			if (!(M.mspeed <= 0.55f))
			{
				M.mspeed -= 1.5f * Time.deltaTime;
			}
			
			if (!(M.mspeed >= -0.55f))
			{
				M.mspeed += 1.5f * Time.deltaTime;
			}
			
			// With no direction held, friction is 1.4 per second in the air plus 7 on the ground,
			// 8.4 in total.
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0)))
			{
				M.mspeed -= 1.4f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0)))
			{
				M.mspeed += 1.4f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0) && motor.grounded))
			{
				M.mspeed -= 7 * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0) && motor.grounded))
			{
				M.mspeed += 7 * Time.deltaTime;
			}
			
			// The dead zone of ±0.1 snaps small residual speed to 0 so the stopped animation
			// below can match exactly.
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed > 0.1f) && !(M.mspeed < -0.1f)))
			{
				M.mspeed = 0;
			}
			
			if (M.cont > 0)
			{
				M.mspeed = 0;
			}
			
			// M.gospd is added on top of the player's own speed.
			motor.inputMoveDirection = new Vector3(M.mspeed + M.gospd, 0, 0);
		}
		
		else if ((M.cmov == 0 && !(runny < 3) && M.cont == 0))
		{
			if ((M.cont == 0 && motor.grounded && !motor.IsSliding() && (Input.GetButtonDown("Jump") || M.Button1Hold == 1)))
			{
				PlaySFX.Play(transform, "jump1");
				M.Button1Hold = 3;
				M.Button1Press = 3;
				motor.djump = 21.3f;
				motor.jumping.jumping = true;
				motor.grounded = false;
				jumpy = 3;
			}
			if ((!Input.GetButton("Jump") && M.Button1Hold == 0 && !motor.grounded && !motor.IsSliding() && !(motor.isvel.y <= 7) && M.fulljump == 0))
			{
				motor.djump = 7;
			}
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if (!(M.mspeed <= -0.8f))
				{
					M.mspeed -= 5 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if (!(M.mspeed >= 0.8f))
				{
					M.mspeed += 5 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if ((!(M.mspeed <= -0.8f) && motor.grounded))
				{
					M.mspeed -= 12 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if ((!(M.mspeed >= 0.8f) && motor.grounded))
				{
					M.mspeed += 12 * Time.deltaTime;
				}
			}
			
			if (!(M.mspeed <= 0.8f))
			{
				M.mspeed -= 1.5f * Time.deltaTime;
			}
			
			if (!(M.mspeed >= -0.8f))
			{
				M.mspeed += 1.5f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0)))
			{
				M.mspeed -= 1.4f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0)))
			{
				M.mspeed += 1.4f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0) && motor.grounded))
			{
				M.mspeed -= 0.8f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0) && motor.grounded))
			{
				M.mspeed += 0.8f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed > 0.1f) && !(M.mspeed < -0.1f)))
			{
				M.mspeed = 0;
			}
			
			if (M.cont > 0)
			{
				M.mspeed = 0;
			}
			
			motor.inputMoveDirection = new Vector3(M.mspeed + M.gospd, 0, 0);
		}
		
		// Applies in every mode, including carry and spin.
		if (M.cont > 0)
		{
			M.mspeed = 0;
		}
		
		
		// In any special pose the motor gets only M.mspeed, and M.gospd is dropped from it.
		if (M.cani != 0)
		{
			motor.inputMoveDirection = new Vector3(M.mspeed, 0, 0);
		}
		
		
		// Nonzero M.gospd overrides every earlier inputMoveDirection this frame, because it is
		// written last.
		if (M.gospd != 0)
		{
			motor.inputMoveDirection = new Vector3(M.gospd, 0, 0);
		}
		
		
		if (M.cani == 0)
		{
			// Vertical speed -3 splits jumping from falling.
			if ((!motor.grounded && !(motor.isvel.y < -3)))
			{
				M.Animate(M.HerbObject, 0.25f, 0.15f, "jumping");
			}
			
			if ((!motor.grounded && !(motor.isvel.y >= -3)))
			{
				M.Animate(M.HerbObject, 0.25f, 0.35f, "falling");
			}
			
			if ((motor.grounded && !motor.IsSliding() && M.mspeed == 0 && M.gospd == 0))
			{
				M.Animate(M.HerbObject, 0.2f, 0.2f, "stopped");
			}
			
			if ((motor.grounded && !motor.IsSliding()))
			{
				// The walk/run split is at |mspeed| 0.68. The walk cap of 0.55 keeps normal
				// walking on "walking", and "running" needs the run cap, a spin, or leftover
				// speed. Example: mspeed 0.7 plays "running".
				if ((((M.mspeed != 0 && !(M.mspeed <= -0.68f) && M.mspeed < 0.68f) || M.gospd != 0)))
				{
					M.Animate(M.HerbObject, 0.75f, 0.2f, "walking");
				}
			}
			
			if ((motor.grounded && !motor.IsSliding() && M.mspeed != 0))
			{
				if ((M.mspeed <= -0.68f || !(M.mspeed < 0.68f)))
				{
					M.Animate(M.HerbObject, 0.85f, 0.2f, "running");
				}
			}
		}
		
		
		// Carry mode uses a single airborne clip for both rising and falling.
		if (M.cani == 3)
		{
			if ((!motor.grounded && !(motor.isvel.y < -3)))
			{
				M.Animate(M.HerbObject, 0.25f, 0.55f, "carryjumping");
			}
			
			if ((!motor.grounded && !(motor.isvel.y >= -3)))
			{
				M.Animate(M.HerbObject, 0.25f, 0.55f, "carryjumping");
			}
			
			if ((motor.grounded && !motor.IsSliding() && M.mspeed == 0))
			{
				M.Animate(M.HerbObject, 0.2f, 0.2f, "carrystopped");
			}
			
			if ((motor.grounded && !motor.IsSliding() && M.mspeed != 0))
			{
				M.Animate(M.HerbObject, 0.65f, 0.2f, "carrywalking");
			}
		}
		
		// Facing changes only when M.cdir is 0. An input string wins; with both buttons held and
		// no string, neither check passes and M.dir is kept.
		if (M.cdir == 0)
		{
			if ((M.input == "right" || Input.GetButton("right") && !Input.GetButton("left")))
			{
				M.dir = 1;
			}
			
			if ((M.input == "left" || Input.GetButton("left") && !Input.GetButton("right")))
			{
				M.dir = 0;
			}
		}
		
		
		// Each frame closes a fixed share of the gap, 12 × deltaTime, which is about 0.2 at 60
		// fps, so the turn eases out. runny 6 puts the next grounded steps in run mode.
		if (M.cdir == -15)
		{
			M.HerbObject.transform.rotation = Quaternion.Lerp(M.HerbObject.transform.rotation, backy, 12 * Time.deltaTime);
			jumpy = 5;
			djumped = 0;
			runny = 6;
		}
		
		if (M.cani == -5)
		{
			djumped = 0;
		}
		
		// Non-negative M.cdir, including 1 while hurt, turns the model toward the cached side
		// facings. Negative values leave the model rotation to their own modes.
		if (M.cdir >= 0)
		{
			if (M.dir == 1)
			{
				M.HerbObject.transform.rotation = Quaternion.Lerp(M.HerbObject.transform.rotation, righty, 12 * Time.deltaTime);
			}
			
			if (M.dir == 0)
			{
				M.HerbObject.transform.rotation = Quaternion.Lerp(M.HerbObject.transform.rotation, lefty, 12 * Time.deltaTime);
			}
		}
		
		
		// Glide: in the air-spin pose with M.aglide, holding any action button makes the body fall
		// no faster than 5. In that pose it also turns 150 degrees per second here, plus 300
		// below, for 450 in total.
		if (((M.cont == 0 && M.aglide >= 1 && M.cani == 1)))
		{
			if (((Input.GetButton(fire1) || M.Button2Press == 1 || M.Button1Press == 1 || Input.GetButton("Jump"))))
			{
				if (!(motor.isvel.y >= -5))
				{
					motor.djump = -5;
				}
				
				if (M.cmov == 0)
				{
					if (M.dir == 1)
					{
						transform.Rotate(0, 150 * Time.deltaTime, 0);
					}
					
					if (M.dir == 0)
					{
						transform.Rotate(0, -150 * Time.deltaTime, 0);
					}
				}
			}
		}
		
		
		// Ends the spin pose that the spin's ground jump (fromground 9) left in the air, once the
		// spin timer is empty.
		if ((M.HerbObject.animation.IsPlaying("spin") && fromground >= 1 && M.cani == 1 && M.cmov == 0 && !(spin > 0)))
		{
			M.cani = 0;
			M.cdir = 0;
			fromground = 0;
		}
		
		
		// jumpy counts frames, not time, so the air-spin block lasts longer at low frame rates.
		if ((M.cont == 0 && jumpy > 0 && grounded2 == 0))
		{
			jumpy--;
		}
		
		// The air spin is re-armed only when standing, not rising faster than 0.2, and with no
		// pending motor.djump.
		if ((grounded2 > 0 || motor.grounded))
		{
			if ((!(motor.isvel.y > 0.2f) && motor.djump == 0))
			{
				djumped = 0;
			}
		}
		
		if ((jumpy <= 0 && djumped == 0 && M.cmov == 0 && M.cani == 0))
		{
			// Because && binds tighter than ||, a fresh Jump press or a buffered M.Button1Hold of
			// 1 triggers the air spin without M.adjump. M.adjump is needed only for the buffered
			// M.Button1Press path, which also requires falling faster than 4, and for the 12.5
			// boost below.
			if ((M.cont == 0 && M.climby == 0 && (((Input.GetButtonDown("Jump") || M.Button1Hold == 1 || M.Button1Press > 0 && !(motor.isvel.y >= -4) && M.adjump > 0) && (M.cmov == 0 && M.cani == 0 && grounded2 == 0 && !motor.grounded && !motor.IsSliding() && jumpy == 0)) || grounded2 == 0 && !motor.grounded && M.Button1Press > 0 && !(motor.isvel.y >= -4) && M.adjump > 0)))
			{
				djumped = 1;
				fromground = 0;
				M.Button1Hold = 3;
				M.Button1Press = 3;
				PlaySFX.Play(transform, "woosh1");
				
				if ((!motor.grounded && M.adjump >= 1 && !motor.IsSliding()))
				{
					motor.djump = 12.5f;
				}
				
				M.cmov = 1;
				M.cani = 1;
				M.cdir = -1;
				M.Animate(M.HerbObject, 0.7f, 0.2f, "spin");
				
				// 0.82 exceeds both movement caps, so the spin starts with a burst that the spin
				// branch then limits.
				if (M.dir == 1)
				{
					M.mspeed = 0.82f;
				}
				
				if (M.dir == 0)
				{
					M.mspeed = -0.82f;
				}
				
				spin = 10;
			}
		}
		
		
		if (M.cont == 0 && (Input.GetButtonDown(fire1) || (M.Button2Hold == 1)) && M.cmov == 0 && M.cani == 0)
		{
			fromground = 0;
			M.Button2Hold = 3;
			M.Button2Press = 3;
			PlaySFX.Play(transform, "woosh1");
			M.cmov = 1;
			M.cani = 1;
			M.cdir = -1;
			M.Animate(M.HerbObject, 0.7f, 0.2f, "spin");
			
			if (M.dir == 1)
			{
				M.mspeed = 0.82f;
			}
			
			if (M.dir == 0)
			{
				M.mspeed = -0.82f;
			}
			
			spin = 10;
			
			// When spinning underwater while sinking, the vertical pull is replaced with a small
			// 1.
			if ((!motor.grounded && water == 1 && !(motor.isvel.y >= 0)))
			{
				motor.djump = 1;
			}
		}
		
		// The spin turns the body 700 degrees per second. The timer starts at 10 and drains at 20
		// per second, so a spin lasts 0.5 s.
		if (M.cmov == 1)
		{
			if (M.dir == 1)
			{
				transform.Rotate(0, 700 * Time.deltaTime, 0);
			}
			
			if (M.dir == 0)
			{
				transform.Rotate(0, -700 * Time.deltaTime, 0);
			}
			
			if (!(spin <= 0))
			{
				spin -= 20 * Time.deltaTime;
			}
			
			// When the spin timer runs out the body goes back to normal, but if still in the air
			// it keeps the spin pose (cani 1) until it lands (see below).
			if (!(spin > 0))
			{
				spin = 0;
				M.mspeed = 0;
				M.cmov = 0;
				M.cani = 0;
				M.cdir = 0;
				
				if (!motor.grounded)
				{
					M.cani = 1;
					M.cdir = -1;
				}
			}
			// With no direction held, speed bleeds 1.5 per second toward ±0.2, plus 1 per second
			// on the ground all the way toward 0.
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0.2f)))
			{
				M.mspeed -= 1.5f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= -0.2f)))
			{
				M.mspeed += 1.5f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0) && motor.grounded))
			{
				M.mspeed -= 1 * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0) && motor.grounded))
			{
				M.mspeed += 1 * Time.deltaTime;
			}
			
			// Steering during a spin is weaker, 3 per second, but may reach 0.8.
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if (!(M.mspeed <= -0.8f))
				{
					M.mspeed -= 3 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if (!(M.mspeed >= 0.8f))
				{
					M.mspeed += 3 * Time.deltaTime;
				}
			}
			
			// Keeps the run charge full, so run mode follows the spin.
			runny = 6;
			
			// Together with the next check this covers every mspeed, so a grounded spin can be
			// jumped out of at any speed, without the jump sound. The first sets motor.grounded
			// false, so the second cannot fire in the same frame.
			if ((!(M.mspeed > 0.6f) && !(M.mspeed < -0.6f) && motor.grounded && !motor.IsSliding() && (Input.GetButtonDown("Jump") || M.Button1Hold == 1)))
			{
				M.Button1Hold = 3;
				M.Button1Press = 3;
				motor.djump = 21.3f;
				motor.jumping.jumping = true;
				motor.grounded = false;
				jumpy = 3;
				fromground = 9;
			}
			
			// A fast spin (|mspeed| above 0.6) still allows a ground jump. fromground 9 marks it
			// so the spin pose can be cleared above.
			if ((M.mspeed > 0.6f || !(M.mspeed >= -0.6f)))
			{
				if ((motor.grounded && !motor.IsSliding()))
				{
					if ((Input.GetButtonDown("Jump") || (M.Button1Hold == 1)))
					{
						M.Button1Hold = 3;
						M.Button1Press = 3;
						motor.djump = 21.3f;
						motor.jumping.jumping = true;
						motor.grounded = false;
						jumpy = 3;
						fromground = 9;
					}
				}
			}
		}
		
		// The air-spin pose keeps the body turning at 300 degrees per second.
		if ((M.cani == 1 && M.cmov == 0))
		{
			if (M.dir == 1)
			{
				transform.Rotate(0, 300 * Time.deltaTime, 0);
			}
			
			if (M.dir == 0)
			{
				transform.Rotate(0, -300 * Time.deltaTime, 0);
			}
		}
		
		if ((M.cani == 1 && motor.grounded && M.cmov == 0))
		{
			M.cani = 0;
			M.cdir = 0;
		}
		
		if ((M.cani == 1 && M.cmov == 0 && water == 1 && !(spin > 0)))
		{
			M.cani = 0;
			M.cdir = 0;
		}
		
		// LateUpdate adds 2 to M.downing per frame while down is held, after subtracting 1. Update
		// sees 0, then 2, then 3, so the pound starts only in the first two frames of a press;
		// holding down from the ground and jumping does not pound.
		if (M.cont == 0 && M.abash == 1 && M.downing <= 2 && M.nodown == 0)
		{
			if ((Input.GetButton("down") || M.input == "down"))
			{
				if ((M.cmov >= 0 && M.cmov <= 1 && !motor.grounded && !motor.IsSliding()))
				{
					M.cmov = 2;
					M.cani = 2;
					M.cdir = -2;
					M.btimer = 29;
					M.Animate(M.HerbObject, 0.75f, 0.3f, "spin");
				}
			}
		}
		
		// btimer falls from 29 at 55 per second to 7, which takes 0.4 s. It then snaps to 6 and
		// counts down one per frame.
		if ((!(M.btimer <= 7)))
		{
			M.btimer -= 55 * Time.deltaTime;
		}
		
		if ((!(M.btimer > 7) && !(M.btimer <= 6)))
		{
			M.btimer = 6;
		}
		
		if ((!(M.btimer > 6) && !(M.btimer <= 0)))
		{
			M.btimer--;
		}
		
		// Hover phase, above 10: motor.djump is held at 0.1 while the model turns to face front
		// and sideways drift is limited to ±0.15.
		if ((M.cmov == 2 && !(M.btimer <= 10)))
		{
			motor.djump = 0.1f;
			M.HerbObject.transform.rotation = Quaternion.Lerp(M.HerbObject.transform.rotation, fronty, 14 * Time.deltaTime);
			
			if (!(M.mspeed <= 0))
			{
				M.mspeed -= 1.2f * Time.deltaTime;
			}
			
			if (!(M.mspeed >= 0))
			{
				M.mspeed += 1.2f * Time.deltaTime;
			}
			
			if ((!(M.mspeed >= 0.15f)))
			{
				if ((M.input == "right" || Input.GetButton("right")))
				{
					M.mspeed += 3.5f * Time.deltaTime;
				}
			}
			
			if ((!(M.mspeed <= -0.15f)))
			{
				if ((M.input == "left" || Input.GetButton("left")))
				{
					M.mspeed -= 3.5f * Time.deltaTime;
				}
			}
		}
		
		// Dive phase, at 5 or below. Between 5 and 10 neither phase runs. While airborne btimer is
		// held at 5, so the countdown to 0 runs only after landing.
		if ((M.cmov == 2 && !(M.btimer > 5)))
		{
			
			if (!(M.mspeed <= 0))
			{
				M.mspeed -= 1.2f * Time.deltaTime;
			}
			
			if (!(M.mspeed >= 0))
			{
				M.mspeed += 1.2f * Time.deltaTime;
			}
			
			if ((!(M.mspeed >= 0.15f)))
			{
				if ((M.input == "right" || Input.GetButton("right")))
				{
					M.mspeed += 3.5f * Time.deltaTime;
				}
			}
			
			if ((!(M.mspeed <= -0.15f)))
			{
				if ((M.input == "left" || Input.GetButton("left")))
				{
					M.mspeed -= 3.5f * Time.deltaTime;
				}
			}
			
			if ((!motor.grounded))
			{
				M.btimer = 5;
			}
			
			motor.djump = -24;
			// The model spins at 900 degrees per second during the dive.
			M.HerbObject.transform.Rotate(0, 900 * Time.deltaTime, 0);
			
			// From 4 down to 0, M.downbash is refreshed to 4 each frame and the bubble is removed.
			if (!(M.btimer > 4))
			{
				M.downbash = 4;
				M.bubble = null;
			}
			
			// On reaching 0 (after landing), the pound ends with a small bounce (djump 9). nodown
			// blocks another pound until the body is grounded again (see below).
			if (!(M.btimer > 0))
			{
				PlaySFX.Play(transform, "bang1");
				M.Effect("whack1", new Vector3(transform.position.x, transform.position.y - 0.7f, transform.position.z), 0);
				M.btimer = 0;
				M.cani = 0;
				M.cmov = 0;
				M.cdir = 0;
				motor.djump = 9;
				motor.jumping.jumping = true;
				motor.grounded = false;
				M.nodown = 1;
			}
		}
		
		// Counts down one per frame after the landing phase stops refreshing it.
		if (M.downbash > 0)
		{
			M.downbash--;
		}
		
		if (motor.grounded)
		{
			M.nodown = 0;
		}
		
		// upp2 remembers an "up" input string for 6 frames, so a recent tap still counts for a
		// throw.
		if (upp2 > 0)
		{
			upp2--;
		}
		
		if (M.input == "up")
		{
			upp2 = 6;
		}
		
		// Leaves carry mode once the carried reference has been cleared elsewhere.
		if ((M.carry == null && M.cani == 3 && M.cmov == 3))
		{
			M.cani = 0;
			M.cdir = 0;
			M.cmov = 0;
		}
		
		// While carrying, the mode is forced to 3 every frame. The jump is weaker (14 against
		// 21.3), the cap is 0.4, and speed above it bleeds off at 2 per second.
		if (M.carry != null)
		{
			M.cani = 3;
			M.cmov = 3;
			
			if ((M.cont == 0 && M.cdir != -4 && motor.grounded && !motor.IsSliding() && (Input.GetButtonDown("Jump") || (M.Button1Hold == 1))))
			{
				PlaySFX.Play(transform, "jump1");
				M.Button1Hold = 3;
				M.Button1Press = 3;
				motor.djump = 14;
				motor.jumping.jumping = true;
				motor.grounded = false;
				jumpy = 3;
			}
			
			if ((!Input.GetButton("Jump") && M.Button1Hold == 0 && !motor.grounded && !motor.IsSliding() && !(motor.isvel.y <= 7) && M.fulljump == 0))
			{
				motor.djump = 7;
			}
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if (!(M.mspeed <= -0.4f))
				{
					M.mspeed -= 5 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if (!(M.mspeed >= 0.4f))
				{
					M.mspeed += 5 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("left") || M.input == "left"))
			{
				if ((!(M.mspeed <= -0.4f) && motor.grounded))
				{
					M.mspeed -= 12 * Time.deltaTime;
				}
			}
			
			if ((Input.GetButton("right") || M.input == "right"))
			{
				if ((!(M.mspeed >= 0.4f) && motor.grounded))
				{
					M.mspeed += 12 * Time.deltaTime;
				}
			}
			
			if (!(M.mspeed <= 0.4f))
			{
				M.mspeed -= 2 * Time.deltaTime;
			}
			
			if (!(M.mspeed >= -0.4f))
			{
				M.mspeed += 2 * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0)))
			{
				M.mspeed -= 0.9f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0)))
			{
				M.mspeed += 0.9f * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed <= 0) && motor.grounded))
			{
				M.mspeed -= 7 * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed >= 0) && motor.grounded))
			{
				M.mspeed += 7 * Time.deltaTime;
			}
			
			if ((M.input != "left" && M.input != "right" && !Input.GetButton("right") && !Input.GetButton("left") && !(M.mspeed > 0.1f) && !(M.mspeed < -0.1f)))
			{
				M.mspeed = 0;
			}
			
			// M.cdir -4 pins the body with a tiny speed and pull, and it also disables jumping and
			// throwing.
			if ((M.cdir == -4))
			{
				M.mspeed = 0.0001f;
				motor.djump = -0.001f;
			}
			
			if (M.cont > 0)
			{
				M.mspeed = 0;
			}
			
			motor.inputMoveDirection = new Vector3(M.mspeed + M.gospd, 0, 0);
			
			
			CharacterMotor carryMotor = null;
			carryMotor = M.carry.GetComponent("CharacterMotor") as CharacterMotor;
			
			Picky picky = null;
			picky = M.carry.GetComponent("Picky") as Picky;
			
			// The carried object's own motor is switched off, so only the placement below moves
			// it.
			carryMotor.djump = -0.01f;
			
			carryMotor.enabled = false;
			
			// Placement is done in the player's frame: take the player's rotation, move to bone3,
			// translate 0.3 up and 0.7 forward plus the Picky offsets, then restore the object's
			// own rotation.
			Quaternion carryRot = M.carry.rotation;
			M.carry.rotation = M.HerbObject.transform.rotation;
			M.carry.position = bone3.transform.position;
			M.carry.Translate(0, 0.3f + picky.cyoff, 0.7f + picky.czoff);
			
			M.carry.rotation = carryRot;
			
			if (M.cont == 0 && M.cdir != -4)
			{
				if ((Input.GetButtonDown(fire1) || (M.Button2Hold == 1)))
				{
					M.Button2Hold = 3;
					M.Button2Press = 3;
					M.carry.rotation = M.HerbObject.transform.rotation;
					M.carry.position = bone3.transform.position;
					
					
					// A thrown object starts 0.5 forward, and the Picky offsets are not used.
					M.carry.Translate(0, 0.3f, 0.5f);
					M.carry.rotation = carryRot;
					carryMotor.enabled = true;
					// Throw table: moving gives ±14 sideways and height 8; standing gives ±4. Down
					// gives ±3 and height 4. Up, a recent up, or being airborne gives ±3, or ±6
					// while moving, and height 16. Up is checked last, so it wins. Example: moving
					// right in the air gives (6,0,0) and height 16.
					if (M.dir == 0 && M.mspeed != 0)
					{
						picky.govel = new Vector3(-14, 0, 0);
					}
					if (M.dir == 1 && M.mspeed != 0)
					{
						picky.govel = new Vector3(14, 0, 0);
					}
					if (M.dir == 0 && M.mspeed == 0)
					{
						picky.govel = new Vector3(-4, 0, 0);
					}
					if (M.dir == 1 && M.mspeed == 0)
					{
						picky.govel = new Vector3(4, 0, 0);
					}
					picky.goheight = 8;
					
					
					if ((M.input == "down" || Input.GetButton("down")))
					{
						if (M.dir == 0)
						{
							picky.govel = new Vector3(-3, 0, 0);
						}
						
						if (M.dir == 1)
						{
							picky.govel = new Vector3(3, 0, 0);
						}
						picky.goheight = 4;
					}
					
					if ((M.input == "up" || Input.GetButton("up") || M.upping >= 1 || upp2 > 0 || !motor.grounded))
					{
						if (M.dir == 0)
						{
							picky.govel = new Vector3(-3, 0, 0);
						}
						
						if (M.dir == 1)
						{
							picky.govel = new Vector3(3, 0, 0);
						}
						
						if (M.dir == 0 && M.mspeed != 0)
						{
							picky.govel = new Vector3(-6, 0, 0);
						}
						
						if (M.dir == 1 && M.mspeed != 0)
						{
							picky.govel = new Vector3(6, 0, 0);
						}
						
						picky.goheight = 16;
					}
					
					M.carry = null;
					M.cani = 0;
					M.cmov = 0;
				}
			}
		}
		
		// ouch drains at 25 per second.
		if (!(M.ouch <= 0))
		{
			M.ouch -= 25 * Time.deltaTime;
		}
		
		
		// A hit only lands once ouch has decayed to 0, so ouch doubles as an invulnerability
		// timer. M.hurt is cleared every frame below whether or not the hit landed.
		if ((M.hurt == 1 && !(M.ouch > 0)))
		{
			// A landed hit pops the bubble and drops any carried object with a small hop, moving 3
			// forward.
			if (M.bubble != null)
			{
				M.bubble = null;
			}
			
			if (M.carry != null)
			{
				
				CharacterMotor carryMotor = null;
				carryMotor = M.carry.GetComponent("CharacterMotor") as CharacterMotor;
				
				
				
				carryMotor.enabled = true;
				carryMotor.djump = 3;
				
				if (M.dir == 1)
				{
					carryMotor.movement.velocity.x = 3;
				}
				
				if (M.dir == 0)
				{
					carryMotor.movement.velocity.x = -3;
				}
				
				M.carry = null;
			}
			
			M.hpis--;
			PlaySFX.Play(transform, "ouch1");
			M.ouch = 60;
			M.cani = -10;
			M.cmov = -10;
			M.cdir = 1;
			M.Animate(M.HerbObject, 0.6f, 0.2f, "ouch");
			
			// The knockback of 7 is opposite the facing.
			if (M.dir == 1)
			{
				motor.movement.velocity.x = -7;
			}
			
			if (M.dir == 0)
			{
				motor.movement.velocity.x = 7;
			}
		}
		
		M.hurt = 0;
		// Control is frozen while ouch is above 40: from 60, that is the first 0.8 s. With no
		// health left, ouch jumps to 400 once; the check against 100 stops it from being reset
		// every frame.
		if (!(M.ouch <= 40))
		{
			motor.djump = 0.01f;
			M.mspeed = 0;
			if ((M.hpis <= 0 && !(M.ouch >= 100)))
			{
				M.ouch = 400;
			}
		}
		
		// The hurt mode ends once ouch drops below 40.
		if ((!(M.ouch >= 40) && M.cani == -10))
		{
			M.cani = 0;
			M.cdir = 0;
			M.cmov = 0;
		}
		
		// Keeps the FixedUpdate flicker going until ouch falls to 5.
		if (!(M.ouch <= 5))
		{
			blink = 6;
		}
		
		// A value above 200 happens only on the death path: the model tumbles on all three axes.
		if (!(M.ouch <= 200))
		{
			M.cdir = -10;
			M.HerbObject.transform.Rotate(390 * Time.deltaTime, 600 * Time.deltaTime, 240 * Time.deltaTime);
		}
		
		if ((!(M.ouch <= 200) && !(M.ouch >= 380)))
		{
			if (!(M.HerbObject.transform.localScale.x <= 0))
			{
				// Each frame removes 3 × deltaTime of the current scale, so the model shrinks
				// toward zero without passing it.
				M.HerbObject.transform.localScale = M.HerbObject.transform.localScale - M.HerbObject.transform.localScale * Time.deltaTime * 3;
			}
		}
		
		// Reached only while the death value set above (400) has decayed into the 201 to 349
		// band, about 2 seconds later at 25 per second; health is refilled and the menu loaded, so
		// no further hit can land on this path.
		if ((!(M.ouch <= 200) && !(M.ouch >= 350)))
		{
			M.hpis = M.HpMax;
			M.ouch = 0;
			M.cani = 0;
			M.cdir = 0;
			M.cmov = 0;
			Application.LoadLevel("menu");
		}
		
		// The mask excludes layer 8 only, so every other layer blocks.
		int  layerMask = 1 << 8;
		
		layerMask = ~layerMask;
		RaycastHit hit = new RaycastHit();
		
		// Four linecasts push the body back so each blocking hit sits exactly xray or yray away. A
		// hit on the side casts also cancels the run charge.
		if (Physics.Linecast(transform.position, new Vector3(transform.position.x + xray, transform.position.y, transform.position.z), out hit, layerMask))
		{
			pos = transform.position;
			pos.x = hit.point.x - xray;
			transform.position = pos;
			
			xkill++;
			runny = 0;
		}
		
		
		if (Physics.Linecast(transform.position, new Vector3(transform.position.x - xray, transform.position.y, transform.position.z), out hit, layerMask))
		{
			pos = transform.position;
			pos.x = hit.point.x + xray;
			transform.position = pos;
			
			xkill++;
			runny = 0;
		}
		
		
		float  yscale = 1;
		if (M.bubble != null)
		{
			yscale = 1.3f;
		}
		
		// With a bubble the upward probe is 1.3 times longer: 0.78 instead of 0.6.
		if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y + yray * yscale, transform.position.z), out hit, layerMask))
		{
			pos = transform.position;
			pos.y = hit.point.y - yray * yscale;
			transform.position = pos;
			
			ykill++;
		}
		
		
		if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - yray, transform.position.z), out hit, layerMask))
		{
			pos = transform.position;
			pos.y = hit.point.y + yray;
			transform.position = pos;
			
			ykill++;
		}
		
		
		// Hits are counted over a 4-frame window, since chk goes 1, 2, 3, 4 and then resets. Six
		// or more hits on one axis count as crushed. Example: walls on both sides every frame give
		// xkill 8. The hurt flag is set after this frame's clear, so it lands next frame.
		chk++;
		if (chk > 3)
		{
			chk = 0;
			if (xkill >= 6)
			{
				M.hpis = 0;
				M.hurt = 1;
			}
			if (ykill >= 6)
			{
				M.hpis = 0;
				M.hurt = 1;
			}
			ykill = 0;
			xkill = 0;
		}
		
		wonk++;
		if (wonk >= 6)
		{
			wonk = 0;
			grounded2 = 0;
			if ((Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - 1.1f, transform.position.z), out hit, layerMask) && !(motor.isvel.y <= -6) && motor.djump == 0))
			{
				motor.grounded = true;
				motor.jumping.jumping = false;
				motor.djump = -5;
				grounded2 = 1;
			}
		}
		
		// wonk is reset here each time it reaches 3, so every third frame grounded2 is cleared and
		// M.lastplat becomes whatever lies within 2 below, or null.
		if (wonk == 3)
		{
			wonk = 0;
			grounded2 = 0;
			M.lastplat = null;
			if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - 2, transform.position.z), out hit, layerMask))
			{
				M.lastplat = hit.transform;
			}
		}
	}
	
	
	// Virtual methods
	public virtual void LateUpdate ()
	{
		// M.upping gains 2 and loses 1 each frame while up is held, settling at 4 to 5. After
		// release it counts down one per frame.
		if (M.upping > 0)
		{
			M.upping--;
		}
		
		if ((M.input == "up" || Input.GetButton("up")))
		{
			if (M.upping < 4)
			{
				M.upping += 2;
			}
		}
		
		if (M.downing > 0)
		{
			M.downing--;
		}
		
		if ((M.input == "down" || Input.GetButton("down")))
		{
			if (M.downing < 4)
			{
				M.downing += 2;
			}
		}
		
		// Re-placed after animation with the same offsets as in Update. The yaw is then zeroed, so
		// the carried object keeps a fixed world facing instead of turning with the player.
		if ((M.carry != null))
		{
			
			
			
			Picky picky = null;
			picky = M.carry.GetComponent("Picky") as Picky;
			
			
			M.carry.rotation = M.HerbObject.transform.rotation;
			M.carry.position = bone3.transform.position;
			M.carry.Translate(0, 0.3f + picky.cyoff, 0.7f + picky.czoff);
			
			Quaternion carryRot = M.carry.rotation;
			Vector3 carryEuler = carryRot.eulerAngles;
			carryEuler.y = 0;
			carryRot.eulerAngles = carryEuler;
			M.carry.rotation = carryRot;
		}
		
		// For M.loaded frames after a load, the camera snaps to M.player's x and y, and this body
		// is moved to the saved "pos" vector.
		if ((!Application.isLoadingLevel && M.loaded > 0))
		{
			Vector3 camPos = M.MainCamera.position;
			camPos.x = M.player.position.x;
			M.MainCamera.position = camPos;
			
			camPos = M.MainCamera.position;
			camPos.y = M.player.position.y;
			M.MainCamera.position = camPos;
			
			transform.position = PlayerPrefsX.GetVector3("pos");
			M.loaded--;
		}
	}
	
	
	// Virtual methods
	public virtual void FixedUpdate ()
	{
		
		int  windnum = 0;
		
		if (!(M.blowy <= 0))
		{
			windnum = 0;
			// The loop runs once, so one wind effect spawns per fixed step. The integer Range
			// excludes its upper bound, giving x offsets of -20 to 19 and y offsets of -16 to 15
			// around the camera.
			while (windnum < 1)
			{
				M.Effect("windup", new Vector3(M.MainCamera.position.x + UnityEngine.Random.Range((-20), 20), M.MainCamera.position.y + UnityEngine.Random.Range((-16), 16), -1), 0);
				windnum++;
			}
		}
		
		if (!(M.blowy >= 0))
		{
			windnum = 0;
			while (windnum < 1)
			{
				M.Effect("winddown", new Vector3(M.MainCamera.position.x + UnityEngine.Random.Range((-20), 20), M.MainCamera.position.y + UnityEngine.Random.Range((-16), 16), -1), 0);
				windnum++;
			}
		}
		
		// Flicker: bl1 cycles through 1 to 8 and then 0. The model is hidden by moving its local x
		// to -1000 for values 0 to 3 and shown for 4 to 8, so it is hidden 4 of every 9 steps.
		if (blink > 0)
		{
			blink--;
		}
		
		if (blink > 1)
		{
			
			bl1++;
		}
		
		if (bl1 > 8)
		{
			bl1 = 0;
		}
		
		if ((bl1 < 4 && blink > 1))
		{
			Vector3 aniPos = M.HerbObject.transform.localPosition;
			aniPos.x = -1000;
			M.HerbObject.transform.localPosition = aniPos;
		}
		
		if ((bl1 >= 4 && blink > 1))
		{
			Vector3 aniPos = M.HerbObject.transform.localPosition;
			aniPos.x = 0;
			M.HerbObject.transform.localPosition = aniPos;
		}
		
		// The last step of the flicker puts the model back at local x 0.
		if (blink == 1)
		{
			blink = 0;
			
			Vector3 aniPos = M.HerbObject.transform.localPosition;
			aniPos.x = 0;
			M.HerbObject.transform.localPosition = aniPos;
		}
	}
	
	
	// Virtual methods
	public virtual void Main ()
	{
		jumpy = 0;
		upp2 = 0;
		djumped = 0;
		blink = 0;
		bl1 = 0;
		runny = 0;
		spin = 0;
		// The default fire button name. Update swaps it on Android.
		fire1 = "Fire2";
		water = 0;
		goup = 0;
		wonk = 0;
		ykill = 0;
		xkill = 0;
		chk = 0;
		fromground = 0;
		grounded2 = 0;
	}
	
	public CharacterMotor motor;
	
	public float xray;
	
	public float yray;
	
	public Quaternion lefty;
	
	public Quaternion righty;
	
	public Quaternion fronty;
	
	public Quaternion backy;
	
	/// <summary>
	/// Frames left before the air spin is allowed; set to 3 by ground jumps.
	/// </summary>
	public int jumpy;
	
	public int upp2;
	
	/// <summary>
	/// 1 once the air spin has been used; cleared on standing or in a bubble.
	/// </summary>
	public int djumped;
	
	public int blink;
	
	public int bl1;
	
	/// <summary>
	/// Run charge: 3 or more selects run mode, which has the 0.8 cap.
	/// </summary>
	public float runny;
	
	/// <summary>
	/// Anchor where the carried object is placed.
	/// </summary>
	public Transform bone3;
	
	/// <summary>
	/// Spin timer, from 10 down to 0 at 20 per second.
	/// </summary>
	public float spin;
	
	public string fire1;
	
	/// <summary>
	/// 1 while in water; changed only by WaterCheck results 1 and 2.
	/// </summary>
	public int water;
	
	public float goup;
	
	public int wonk;
	
	/// <summary>
	/// Wall hits per axis counted since the last crush check.
	/// </summary>
	public int ykill;
	
	public int xkill;
	
	public int chk;
	
	/// <summary>
	/// 9 after jumping out of a spin; lets the leftover spin pose end early in the air.
	/// </summary>
	public int fromground;
	
	public int grounded2;
}
