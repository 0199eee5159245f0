/*
 * A wind zone. The collider's size is read once and the collider is then disabled. Each frame,
 * while M.player's position lies strictly inside that box, the shared M.blowx and M.blowy are
 * pushed toward this zone's blowx and blowy, and M.InWind is set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AirDetect : MonoBehaviour
{
	public Vector3 colsize;

	public float blowx;

	public float blowy;

	public virtual void Awake()
	{
		// The bounds must be read before the collider is disabled, because a disabled collider
		// reports empty bounds.
		colsize = collider.bounds.size;
		collider.enabled = false;
	}

	public virtual void Update()
	{
		if (!(M.player.position.x <= transform.position.x - colsize.x / 2))
		{
			if (!(M.player.position.x >= transform.position.x + colsize.x / 2))
			{
				if (!(M.player.position.y >= transform.position.y + colsize.y / 2))
				{
					if (!(M.player.position.y <= transform.position.y - colsize.y / 2))
					{
						if (blowx != 0)
						{
							// The value ramps toward the target at 55 per second, and the clamps
							// below snap any overshoot. For example, with a target of 10, a
							// current 9.8 and a 0.01 s frame, it reaches 10.35 and is clamped to
							// 10.
							if (!(M.blowx >= blowx) && !(blowx <= 0))
							{
								M.blowx = M.blowx + 55 * Time.deltaTime;
							}
							if (!(M.blowx <= blowx) && !(blowx >= 0))
							{
								M.blowx = M.blowx - 55 * Time.deltaTime;
							}
							if (!(M.blowx <= blowx) && !(blowx <= 0))
							{
								M.blowx = blowx;
							}
							if (!(M.blowx >= blowx) && !(blowx >= 0))
							{
								M.blowx = blowx;
							}
							M.InWind = 1;
						}
						if (blowy != 0)
						{
							if (!(M.blowy >= blowy) && !(blowy <= 0))
							{
								M.blowy = M.blowy + 55 * Time.deltaTime;
							}
							if (!(M.blowy <= blowy) && !(blowy >= 0))
							{
								M.blowy = M.blowy - 55 * Time.deltaTime;
							}
						}
						if (!(M.blowy <= blowy) && !(blowy <= 0))
						{
							M.blowy = blowy;
						}
						if (!(M.blowy >= blowy) && !(blowy >= 0))
						{
							M.blowy = blowy;
						}
						M.InWind = 1;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
