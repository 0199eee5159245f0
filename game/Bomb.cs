/*
 * A bomb whose fuse, explode, starts at 1 when the bomb is carried or bumped sideways by M.player,
 * then climbs each frame and grows the flame. Past 85 it explodes: it publishes its position and
 * blast radius in M.epos and M.edist and destroys itself. A side bump also knocks the player and
 * the bomb apart through their motors, with wtim acting as a cooldown.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Bomb : MonoBehaviour
{
	public Transform flame;

	public Vector3 scalef;

	public Vector3 scaleb;

	public float explode;

	public float timey;

	public float range;

	public int me;

	public CharacterMotor mot;

	public float wtim;

	public Bomb()
	{
		timey = 1f;
		range = 3.5f;
	}

	public virtual void Awake()
	{
		flame = transform.FindChild("Flame");
		scalef = flame.localScale;
		scaleb = transform.localScale;
		mot = (CharacterMotor)transform.GetComponent("CharacterMotor");
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.z = 0.8f;
		transform.position = position;
		// Collision between the bomb and the player's collider is turned off in both directions
		// every frame.
		Physics.IgnoreCollision(M.player.collider, collider);
		Physics.IgnoreCollision(collider, M.player.collider);
		if (!(explode < 1))
		{
			// Once lit, the fuse climbs by 20*timey per second. With timey at 1 it goes from 1
			// past 85 in about 4.2 seconds.
			explode += Time.deltaTime * 20 * timey;
		}
		flame.renderer.enabled = false;
		if (!(explode < 1))
		{
			flame.renderer.enabled = true;
			flame.localScale = scalef * UnityEngine.Random.Range(0.7f, 1.2f);
		}
		if (!(explode < 50))
		{
			flame.renderer.enabled = true;
			flame.localScale = scalef * UnityEngine.Random.Range(1.4f, 2f);
		}
		// A bomb claims M.explode only when it finds it at 0, setting it to 5. If the fuse passes
		// 85 while M.explode is nonzero, the bomb does not explode until it reads 0.
		if (!(explode <= 85) && M.explode == 0)
		{
			M.explode = 5;
			me = 1;
		}
		if (me == 1)
		{
			Explode();
		}
		if (M.carry == transform && explode == 0)
		{
			explode = 1;
		}
		// wtim falls by 10 per second from 4, so further bumps are ignored for 0.4 seconds.
		if (!(wtim <= 0))
		{
			wtim -= Time.deltaTime * 10;
		}
		if (M.cmov == 1 && !(wtim > 0))
		{
			// This is the left bump zone: the player is up to 2.4 units left of the bomb and
			// within 2.5 vertically. The player is pushed left and the bomb hops right. The
			// mirrored block below handles the right side.
			if (!(M.player.position.x <= transform.position.x - 2.4f))
			{
				if (!(M.player.position.x >= transform.position.x + 0))
				{
					if (!(M.player.position.y <= transform.position.y - 2.5f))
					{
						if (!(M.player.position.y >= transform.position.y + 2.5f))
						{
							M.mspeed = -0.7f;
							M.motor.movement.velocity.x = -8;
							mot.movement.velocity.x = 5;
							mot.djump = 5;
							mot.jumping.jumping = true;
							mot.grounded = false;
							M.Effect("whack1", new Vector3(transform.position.x, transform.position.y, transform.position.z), 0);
							PlaySFX.Play(M.player, "ouch1");
							wtim = 4;
							if (!(explode > 0))
							{
								explode = 1;
							}
						}
					}
				}
			}
		}
		if (M.cmov != 1 || wtim > 0)
		{
			return;
		}
		if (!(M.player.position.x <= transform.position.x - 0))
		{
			if (!(M.player.position.x >= transform.position.x + 2.4f))
			{
				if (!(M.player.position.y <= transform.position.y - 2.5f))
				{
					if (!(M.player.position.y >= transform.position.y + 2.5f))
					{
						M.mspeed = 0.7f;
						M.motor.movement.velocity.x = 8;
						mot.movement.velocity.x = -5;
						mot.djump = 5;
						mot.jumping.jumping = true;
						mot.grounded = false;
						M.Effect("whack1", new Vector3(transform.position.x, transform.position.y, transform.position.z), 0);
						PlaySFX.Play(M.player, "ouch1");
						wtim = 4;
						if (!(explode > 0))
						{
							explode = 1;
						}
					}
				}
			}
		}
	}

	public virtual void Explode()
	{
		// Clearing the carry reference first keeps M.carry from pointing at the destroyed object.
		if (M.carry == transform)
		{
			M.carry = null;
		}
		M.epos = new Vector2(transform.position.x, transform.position.y);
		M.edist = range;
		M.Effect("whack1", transform.position, 0);
		M.Effect("poofbig", new Vector3(transform.position.x, transform.position.y, transform.position.z), 0);
		M.Effect("poof1", new Vector3(transform.position.x - 2, transform.position.y, transform.position.z), 0);
		M.Effect("poof1", new Vector3(transform.position.x + 2, transform.position.y, transform.position.z), 0);
		M.Effect("poof1", new Vector3(transform.position.x, transform.position.y - 2, transform.position.z), 0);
		M.Effect("poof1", new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), 0);
		// A range of 4 or more adds four diagonal puffs to the ring. The sound plays only when the
		// player is within 24 units.
		if (!(range < 4))
		{
			M.Effect("poof1", new Vector3(transform.position.x - 3, transform.position.y - 3, transform.position.z), 0);
			M.Effect("poof1", new Vector3(transform.position.x + 3, transform.position.y - 3, transform.position.z), 0);
			M.Effect("poof1", new Vector3(transform.position.x - 3, transform.position.y + 3, transform.position.z), 0);
			M.Effect("poof1", new Vector3(transform.position.x + 3, transform.position.y + 3, transform.position.z), 0);
		}
		if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) > 24))
		{
			PlaySFX.Play(M.player.transform, "bang3");
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
		me = 0;
		wtim = 0;
	}
}
