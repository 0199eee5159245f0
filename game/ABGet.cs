/*
 * A pickup that grants one ability or health slot, chosen by abil, when M.player's position comes
 * within 1.3 units of it in the x-y plane. Early in a level it removes itself if that flag is
 * already set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ABGet : MonoBehaviour
{
	public string abil;

	public virtual void Update()
	{
		// The already-owned check runs only from 0.2 to 1.2 seconds after level load. After that
		// window, a flag that is already set no longer removes the pickup.
		if (!(Time.timeSinceLevelLoad <= 0.2f) && !(Time.timeSinceLevelLoad >= 1.2f))
		{
			if (M.adjump >= 1 && abil == "adjump")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			if (M.abash >= 1 && abil == "abash")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			if (M.aglide >= 1 && abil == "aglide")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			if (M.HpSlot1 >= 1 && abil == "hp1")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			if (M.HpSlot2 >= 1 && abil == "hp2")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		if (!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y)) >= 1.3f))
		{
			if (abil == "adjump")
			{
				M.adjump = 1;
				M.diag = 20;
			}
			if (abil == "abash")
			{
				M.abash = 1;
				M.diag = 30;
			}
			if (abil == "aglide")
			{
				M.aglide = 1;
				M.diag = 40;
			}
			if (abil == "hp1")
			{
				M.HpSlot1 = 1;
				// checked makes this throw OverflowException if HpMax is already int.MaxValue,
				// instead of wrapping.
				M.HpMax = checked(M.HpMax + 1);
				M.diag = 50;
			}
			if (abil == "hp2")
			{
				M.HpSlot2 = 1;
				M.HpMax = checked(M.HpMax + 1);
				M.diag = 50;
			}
			M.Effect("poof1", transform.position, 0);
			PlaySFX.Play(M.player, "harp1");
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
