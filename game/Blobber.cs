using System;
using UnityEngine;

[System.Serializable]
public class Blobber : MonoBehaviour
{
	public float mspeed;

	public float djump;

	public float xray;

	public float yray;

	public int hitx;

	public int hity;

	public int grounded;

	public Transform lasttrans;

	public Vector3 last;

	public Vector3 vel;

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

	public float hp;

	public float wtim;

	public int water;

	public Transform glow;

	public Transform shot1;

	public float tim;

	public float spd;

	public float rot;

	public Blobber()
	{
		xray = 0.7f;
		yray = 0.6f;
		hp = 2f;
		rot = 20f;
	}

	/// <summary>
	/// Builds four facings by setting ani's Y euler to 160, -160, 180 and 0, keeping X and Z, then
	/// restores the start rotation.
	/// </summary>
	public virtual void Awake()
	{
		// Needs a child named blobber; otherwise this throws.
		ani = transform.FindChild("blobber").gameObject;
		Quaternion rotation = ani.transform.rotation;
		int num = 160;
		Quaternion quaternion = ani.transform.rotation;
		Vector3 eulerAngles = quaternion.eulerAngles;
		eulerAngles.y = num;
		quaternion.eulerAngles = eulerAngles;
		ani.transform.rotation = quaternion;
		righty = ani.transform.rotation;
		int num2 = -160;
		Quaternion quaternion2 = ani.transform.rotation;
		Vector3 eulerAngles2 = quaternion2.eulerAngles;
		eulerAngles2.y = num2;
		quaternion2.eulerAngles = eulerAngles2;
		ani.transform.rotation = quaternion2;
		lefty = ani.transform.rotation;
		ani.transform.rotation = rotation;
		int num3 = 180;
		Quaternion quaternion3 = ani.transform.rotation;
		Vector3 eulerAngles3 = quaternion3.eulerAngles;
		eulerAngles3.y = num3;
		quaternion3.eulerAngles = eulerAngles3;
		ani.transform.rotation = quaternion3;
		fronty = ani.transform.rotation;
		int num4 = 0;
		Quaternion quaternion4 = ani.transform.rotation;
		Vector3 eulerAngles4 = quaternion4.eulerAngles;
		eulerAngles4.y = num4;
		quaternion4.eulerAngles = eulerAngles4;
		ani.transform.rotation = quaternion4;
		backy = ani.transform.rotation;
		ani.transform.rotation = rotation;
	}

	public virtual void Update()
	{
		// Spins rot degrees per second about Z.
		ani.transform.Rotate(0f, 0f, rot * Time.deltaTime);
		// tim runs at 10 per second: stopped for 3 s, grow for 3 s, then restarts; exactly 30
		// counts as grow.
		tim += Time.deltaTime * 10;
		if (!(tim >= 30))
		{
			M.Animate(ani, 0.3f, 0.4f, "stopped");
		}
		if (!(tim < 30))
		{
			M.Animate(ani, 0.3f, 0.4f, "grow");
		}
		if (!(tim <= 60))
		{
			tim = 0;
		}
		// With cdir 0, dir follows mspeed's sign (positive 1, negative 0); zero leaves it
		// unchanged.
		if (cdir == 0)
		{
			if (!(mspeed <= 0))
			{
				dir = 1;
			}
			if (!(mspeed >= 0))
			{
				dir = 0;
			}
		}
	}

	public virtual void Main()
	{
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
		tim = 0;
		spd = 0;
	}
}
