/*
 * Moves the object between p1 and p2. It eases toward the current target with a lerp factor that
 * starts at zero and grows by spdinc per second up to spd. Once within enddist of the target it
 * switches to the other end and resets the factor.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BackForth : MonoBehaviour
{
	public Vector3 p1;

	public Vector3 p2;

	public bool p1objpos;

	public bool p2isoffset;

	public float spd;

	public float moveto;

	public float spdinc;

	public float gspd;

	public float enddist;

	public int setted;

	public BackForth()
	{
		p1objpos = true;
		p2isoffset = true;
		spd = 5f;
		spdinc = 0.4f;
		enddist = 0.5f;
	}

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
		// The endpoints are resolved on the first Update. p1 may take the current position, which
		// also makes p2 the first target, and p2 may be an offset added to the position.
		if (setted == 0)
		{
			if (p1objpos)
			{
				p1 = transform.position;
				moveto = 2;
			}
			if (p2isoffset)
			{
				p2 = transform.position + p2;
			}
			setted = 1;
		}
		if (!(gspd >= spd))
		{
			gspd += spdinc * Time.deltaTime;
		}
		if (!(Vector3.Distance(transform.position, p1) <= enddist) && moveto == 1)
		{
			transform.position = Vector3.Lerp(transform.position, p1, gspd * Time.deltaTime);
		}
		if (!(Vector3.Distance(transform.position, p1) > enddist) && moveto == 1)
		{
			moveto = 2;
			gspd = 0;
		}
		if (!(Vector3.Distance(transform.position, p2) <= enddist) && moveto == 2)
		{
			transform.position = Vector3.Lerp(transform.position, p2, gspd * Time.deltaTime);
		}
		if (!(Vector3.Distance(transform.position, p2) > enddist) && moveto == 2)
		{
			moveto = 1;
			gspd = 0;
		}
	}

	public virtual void Main()
	{
		moveto = 1;
		gspd = 0;
		setted = 0;
	}
}
