/*
 * Hidden marker that holds the camera back near itself. In each LateUpdate it does nothing while
 * M.overstop is positive or while the main camera is outside the xl..xr, yd..yu box. Otherwise it
 * sets the camera targets M.GoX and M.GoY to 14 units left or right, or 8 units above or below,
 * the marker. Each side is switched on by its own flag.
 */
using UnityEngine;


// STOP CAM 
[System.Serializable]
public class StopCam : MonoBehaviour
{
public int left = 1;
public int right = 1;
public int up = 1;
public int down = 1;
public int nogopast = 0;

public int xl=-1000;
public int xr=1000;
public int yu=1000;
public int yd=-1000;

public void Awake()
{
	// Hides the marker's own renderer; only its position is used.
	transform.renderer.enabled = false;
}

public void LateUpdate()
{

if(M.overstop >0)
{
	return;
}

// around location
if(M.MainCamera.position.x < xl)
{	return;}

if(M.MainCamera.position.x > xr)
{	return;}

if(M.MainCamera.position.y > yu)
{	return;}

if(M.MainCamera.position.y < yd)
{	return;}



// Example: with the marker at x=100, left==1 and the player at x=95, GoX becomes 86. With the
// player at x=85, nothing is set.
if(nogopast == 0)
{ // on right side

// left side
if(left == 1)
 if(M.player.position.x <= transform.position.x)
  if(M.player.position.x > transform.position.x-14)
    M.GoX = transform.position.x-14;


// right side
if(right == 1)
 if(M.player.position.x >= transform.position.x)
  if(M.player.position.x < transform.position.x+14)
    M.GoX = transform.position.x+14;
  
 // top side
if(up == 1)
 if(M.player.position.y >= transform.position.y)
  if(M.player.position.y <= transform.position.y+8)
    M.GoY = transform.position.y+8;
 
 // bottom side
if(down == 1)
 if(M.player.position.y <= transform.position.y)
  if(M.player.position.y >= transform.position.y-8)
    M.GoY = transform.position.y-8;

}




// The player's side of the marker is not checked here. With left and right both 1 and the player
// between the limits, GoX is set twice and the right limit wins.
if(nogopast == 1)
{ // a cam area

// left side
if(left == 1)
  if(M.player.position.x > transform.position.x-14)
    M.GoX = transform.position.x-14;


// right side
if(right == 1)
  if(M.player.position.x < transform.position.x+14)
    M.GoX = transform.position.x+14;
  
 // top side
if(up == 1)
  if(M.player.position.y <= transform.position.y + 8)
    M.GoY = transform.position.y+ 8;
 
 // bottom side
if(down == 1)
  if(M.player.position.y >= transform.position.y-8)
    M.GoY = transform.position.y-8;

}


}
public void Main () {}
}
