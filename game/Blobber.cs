/*
 * An animated blob. On Awake it records four facing rotations of the child "blobber" from y Euler
 * angles of 160, -160, 180 and 0, then restores the start rotation. Each frame the child spins
 * about z at rot degrees per second and alternates between the "stopped" and "grow" animations on
 * a timer. While cdir is 0, dir follows the sign of mspeed.
 */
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

	public virtual void Awake()
	{
		ani = transform.FindChild("blobber").gameObject;
		// Each facing is made by writing the angle through the transform and reading the rotation
		// back, so the stored quaternion is the one the transform holds.
		Quaternion startrot = ani.transform.rotation;
		Quaternion rightrot = ani.transform.rotation;
		Vector3 righteuler = rightrot.eulerAngles;
		righteuler.y = 160;
		rightrot.eulerAngles = righteuler;
		ani.transform.rotation = rightrot;
		righty = ani.transform.rotation;
		Quaternion leftrot = ani.transform.rotation;
		Vector3 lefteuler = leftrot.eulerAngles;
		lefteuler.y = -160;
		leftrot.eulerAngles = lefteuler;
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

	public virtual void Update()
	{
		ani.transform.Rotate(0f, 0f, rot * Time.deltaTime);
		// tim rises by 10 per second. The "stopped" animation plays for the first 3 seconds and
		// "grow" for the next 3, then tim wraps to 0, giving a 6-second cycle.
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
		if (cdir == 0)
		{
			// An mspeed of exactly zero leaves dir unchanged.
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
