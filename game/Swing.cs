/*
 * Rocks a transform between two poses zdelta degrees either side of its start, around z. It eases
 * with Quaternion.Lerp at a speed that ramps up from 0 by spdup per second until it passes spd.
 */
using UnityEngine;

// A simple class that swings a transform  from side to side
[System.Serializable]
public class Swing : MonoBehaviour
{
public float dir = 0;
public float spd = 2;
public float zdelta = 20;
public float spdup = 0.5f;
public Quaternion rot1; // side 1
public Quaternion rot2; // side 2
public Quaternion gorot; // going to 
public float delta = 0;
public float fspd = 0;

public void Awake()
{
	var rot = new Quaternion();
	rot =transform.rotation;
	
	transform.Rotate(0,0,zdelta); // rotate z-deg around z
	rot1 = transform.rotation;
	
	transform.rotation = rot;
	transform.Rotate(0,0,zdelta*-1);
	rot2 = transform.rotation;
	
	transform.rotation = rot;
	
	gorot= rot1;
	if(dir == 1) gorot= rot2;
}


public void Update ()
{
	if(fspd <= spd)
		fspd += Time.deltaTime*spdup;

	transform.rotation = Quaternion.Lerp (transform.rotation, gorot, Time.deltaTime*fspd);


	delta = Quaternion.Angle(transform.rotation,gorot);

		// Quaternion.Angle is never negative. Setting delta to 5 stops the second test from
		// flipping back in the same frame.
		if(delta < 0.7) if(delta > -0.7) if(dir == 0)
		{
			dir = 1;
			gorot = rot2;
			delta = 5;
			fspd = 0;
		}

		if(delta < 0.7) if(delta > -0.7) if(dir == 1)
		{
			dir = 0;
			gorot = rot1;
			delta = 5;
			fspd = 0;
		}

}

public void Main () {fspd = 0;}
}
