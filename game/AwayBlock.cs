/*
 * A block that gets knocked away when M.player moves into it sideways, strikes it from below, or
 * bashes down onto it. A hit sets a launch velocity in xx and yy. The block then flies, spins and
 * falls until yy reaches -30, when it is destroyed. A nonzero xx marks it as hit and blocks every
 * later hit.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AwayBlock : MonoBehaviour
{
	public float dist;

	public float xx;

	public float yy;

	public int t1;

	public AwayBlock()
	{
		dist = 5f;
	}

	public virtual void Update()
	{
		float top = transform.position.y + dist / 2;
		float bottom = transform.position.y - dist / 2;
		// The side hits need a distance under dist, the player's y strictly within dist/2 of the
		// centre, and M.cmov equal to 1.
		if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) >= dist))
		{
			if (!(M.player.position.y >= top))
			{
				if (!(M.player.position.y <= bottom))
				{
					if (xx == 0 && M.cmov == 1)
					{
						if (!(M.player.position.x <= transform.position.x - dist))
						{
							if (!(M.player.position.x >= transform.position.x + 0))
							{
								// The player is left of centre, so the player is pushed back left
								// and the block is launched right with xx = 10.
								M.mspeed = -0.7f;
								M.motor.movement.velocity.x = -8;
								M.Effect("whack1", new Vector3(transform.position.x - dist / 2, transform.position.y, transform.position.z), 0);
								PlaySFX.Play(M.player, "ouch1");
								xx = 10;
								yy = 10;
							}
						}
					}
					if (xx == 0 && M.cmov == 1)
					{
						if (!(M.player.position.x >= transform.position.x + dist))
						{
							if (!(M.player.position.x <= transform.position.x + 0))
							{
								M.mspeed = 0.7f;
								M.motor.movement.velocity.x = 8;
								M.Effect("whack1", new Vector3(transform.position.x + dist / 2, transform.position.y, transform.position.z), 0);
								PlaySFX.Play(M.player, "ouch1");
								xx = -10;
								yy = 10;
							}
						}
					}
				}
			}
		}
		// In flight the collider is off, yy falls by 20 per second down to -30, the spin direction
		// follows the sign of xx, and z is pinned to 0.2.
		if (xx != 0)
		{
			collider.enabled = false;
			if (!(yy <= -30))
			{
				yy = yy - 20 * Time.deltaTime;
			}
			Vector3 xpos = transform.position;
			xpos.x = transform.position.x + xx * Time.deltaTime * 1;
			transform.position = xpos;
			Vector3 ypos = transform.position;
			ypos.y = transform.position.y + yy * Time.deltaTime * 2;
			transform.position = ypos;
			if (!(xx <= 0))
			{
				transform.Rotate(0, 0, 400 * Time.deltaTime);
			}
			if (!(xx >= 0))
			{
				transform.Rotate(0, 0, -400 * Time.deltaTime);
			}
			Vector3 zpos = transform.position;
			zpos.z = 0.2f;
			transform.position = zpos;
		}
		// With yy starting at 10 and falling 20 per second, removal comes about 2 seconds after a
		// side hit.
		if (!(yy > -30))
		{
			M.Effect("whack1", new Vector3(transform.position.x, transform.position.y, transform.position.z), 0);
			UnityEngine.Object.Destroy(gameObject);
		}
		int layer_mask = 2048;
		if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) >= dist * 3))
		{
			RaycastHit hitInfo = default(RaycastHit);
			// A 1.2-unit downward linecast that hits this block while M.btimer is in (0, 5] counts
			// as a bash. The player bounces up, and the block drops away with xx = 0.1 and yy = 5.
			if (Physics.Linecast(M.player.position, new Vector3(M.player.position.x, M.player.position.y - 1.2f, M.player.position.z), out hitInfo, layer_mask) && xx == 0 && !(M.btimer > 5) && !(M.btimer <= 0) && hitInfo.transform == transform)
			{
				M.Effect("whack1", M.player.position, 0);
				PlaySFX.Play(M.player, "bang1");
				M.btimer = 0;
				M.downbash = 0;
				M.motor.djump = 15;
				M.motor.grounded = false;
				M.motor.jumping.jumping = true;
				M.cani = 0;
				M.cmov = 0;
				M.cdir = 0;
				M.fulljump = 1;
				xx = 0.1f;
				yy = 5f;
			}
			// A 1.6-unit upward linecast that hits this block while the player is airborne and not
			// falling faster than 0.5 counts as a head hit. The block is knocked away from the
			// player with xx = ±4.
			if (Physics.Linecast(M.player.position, new Vector3(M.player.position.x, M.player.position.y + 1.6f, M.player.position.z), out hitInfo, layer_mask) && xx == 0 && !M.motor.grounded && !(M.motor.isvel.y < -0.5f) && hitInfo.transform == transform)
			{
				M.motor.djump = -1;
				M.Effect("whack1", M.player.position, 0);
				PlaySFX.Play(M.player, "ouch1");
				if (!(transform.position.x < M.player.position.x))
				{
					xx = 4;
				}
				if (!(transform.position.x >= M.player.position.x))
				{
					xx = -4;
				}
				yy = 11;
			}
		}
	}

	public virtual void FixedUpdate()
	{
		// t1 caps at 7. While flying, each step past 5 spawns a puff and restarts the count,
		// giving about one puff every sixth physics step.
		if (t1 < 7)
		{
			t1 = checked(t1 + 1);
		}
		if (xx != 0 && t1 > 5)
		{
			t1 = 0;
			M.Effect("poof1", new Vector3(transform.position.x, transform.position.y, transform.position.z), 0);
		}
	}

	public virtual void Main()
	{
		xx = 0;
		yy = 0;
		t1 = 0;
	}
}
