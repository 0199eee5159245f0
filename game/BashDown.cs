/*
 * A block that a downward bash pushes lower. Each hit bounces M.player upward and moves the block
 * down by down, for at most times hits.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BashDown : MonoBehaviour
{
	public int times;

	public float down;

	public float dist;

	public BashDown()
	{
		times = 2;
		down = 2f;
		dist = 5f;
	}

	public virtual void Update()
	{
		int layer_mask = 2048;
		RaycastHit raycastHit = default(RaycastHit);
		// A hit needs the player within 3*dist, a 1.6-unit downward linecast on the masked layers
		// that strikes this block, and M.btimer in (0, 5]. Resetting btimer to 0 stops one bash
		// from counting twice.
		if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) >= dist * 3) && Physics.Linecast(M.player.position, new Vector3(M.player.position.x, M.player.position.y - 1.6f, M.player.position.z), out raycastHit, layer_mask) && !(M.btimer > 5) && !(M.btimer <= 0) && raycastHit.transform == transform && times > 0)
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
			Vector3 position = transform.position;
			position.y = transform.position.y - down;
			transform.position = position;
			times = checked(times - 1);
		}
	}

	public virtual void Main()
	{
	}
}
