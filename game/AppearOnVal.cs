/*
 * Within 0.8 seconds of level load, this sends the object to y = -1000 if M.GetVal(val) is zero or
 * below.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AppearOnVal : MonoBehaviour
{
	public string val;

	public AppearOnVal()
	{
		val = string.Empty;
	}

	public virtual void Update()
	{
		if (!(Time.timeSinceLevelLoad > 0.8f) && M.GetVal(val) <= 0)
		{
			Vector3 position = transform.position;
			position.y = -1000;
			transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
