using UnityEngine;

// A simple class that swings a transform  from side to side
[System.Serializable]
public class StepSwing : MonoBehaviour
{
public float dir = 0;
public float spd = 2;
public float zdelta = 20;
public float spdup = 0.5f;
public Quaternion rot0;
public Quaternion rot1; // side 1
public Quaternion rot2; // side 2
public Quaternion gorot; // going to 
public int diff = 0;
public float fspd = 0;

public void Awake()
{
	// Stored before any Rotate call, so it is the untouched starting angle.
	rot0= transform.rotation; // remember original direction
	
	var rot = new Quaternion();
	rot =transform.rotation;
	
	transform.Rotate(0,0,zdelta); // rotate z-deg around z
	rot1 = transform.rotation;
	
	// Restoring first makes rot2 zdelta the other way from the start, not 2*zdelta from rot1.
	transform.rotation = rot;
	transform.Rotate(0,0,zdelta*-1);
	rot2 = transform.rotation;
	
	transform.rotation = rot;
	
	gorot= rot1;
}


public void Update ()
{
	if(fspd <= spd)
		fspd += Time.deltaTime*spdup;

	transform.rotation = Quaternion.Lerp (transform.rotation, gorot, Time.deltaTime*fspd);


	
	// Once this is no longer the last platform, it eases back to rot0, and diff makes fspd halve
	// only once per departure.
	if(M.lastplat != transform) // go back to original rot
	{
		gorot = rot0;
		if(diff == 0)
		{
			diff = 1;
			fspd /= 2;
		}
	}
	
	if(M.lastplat == transform)
	{
		// Both tests include equality, so with the player at exactly the pivot's x the second
		// block runs last and rot1 wins.
		if(M.player.position.x >= transform.position.x)
		{
			dir = 1;
			gorot = rot2;
			diff = 0;
		}
		
		if(M.player.position.x <= transform.position.x)
		{
			dir = 0;
			gorot = rot1;
			diff = 0;
		}
	}

}

public void Main ()
{
 dir = 0;
 diff = 0;
 fspd = 0;
}
}
