/*
 * A gate that stays at its start point until M.bellcount minus M.bellpaid reaches minbells. After
 * that it rises by yoff while M.player is within 7 units of the start, and it eases back down once
 * the player leaves.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BCheck : MonoBehaviour
{
	public int minbells;

	public float yoff;

	public Vector3 p1;

	public Vector3 p2;

	public Vector3 olock;

	public BCheck()
	{
		minbells = 25;
		yoff = 6f;
	}

	public virtual void Awake()
	{
		p1 = transform.position;
		p2 = p1;
		p2.y = p2.y + yoff;
		olock = transform.position;
	}

	public virtual void Update()
	{
		// With M.debug at 1 the count is forced to 45, which meets the default threshold of 25.
		if (M.debug == 1)
		{
			M.bellcount = 45;
        }

		if (checked(M.bellcount - M.bellpaid) < minbells)
		{
			transform.position = Vector3.Lerp(transform.position, p1, 10 * Time.deltaTime);
		}
		if (checked(M.bellcount - M.bellpaid) >= minbells)
		{
			if (!(M.Dist(M.player.position, olock) > 7))
			{
				transform.position = Vector3.Lerp(transform.position, p2, 5 * Time.deltaTime);
			}
			if (!(M.Dist(M.player.position, olock) <= 7))
			{
				transform.position = Vector3.Lerp(transform.position, p1, 5 * Time.deltaTime);
			}
		}
	}

	public virtual void Main()
	{
	}
}
