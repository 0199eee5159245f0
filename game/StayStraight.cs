using UnityEngine;

// A simple class that keeps the rotation in z-axis at a constant value
[System.Serializable]
public class StayStraight : MonoBehaviour
{
/// <summary>
/// Runs after each physics step and zeroes only the z angle, so x and y rotation stay as they are.
/// </summary>
public void FixedUpdate()
{
	var rot= transform.rotation;
	var angles = rot.eulerAngles;
	angles.z=0;
	rot.eulerAngles = angles;
	transform.rotation=rot;	
}

public void Main () {}
}
