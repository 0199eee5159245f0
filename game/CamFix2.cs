/*
 * Works like CamFix without outer bounds, but moves M.MainCamera itself to this object's x, y or
 * both while the player is inside the zone, and sets overstop to 2. It runs in LateUpdate, so it
 * writes after every Update of the frame.
 */
using UnityEngine;

[System.Serializable]
public class CamFix2 : MonoBehaviour {
public float inx = 14f ;
public float iny = 8f ;

    public virtual void Awake (  )
   {
	renderer.enabled = ( false );
   }
	public virtual void LateUpdate () {
 if ( !( ( inx == 0 ) ) )
 if ( ( iny == 0 ) ) 
 if ( !( ( M.player.position.x <= ( transform.position.x - inx ) ) ) )
 if ( !( ( M.player.position.x >= ( transform.position.x + inx ) ) ) ) {
  // position returns a copy, so the changed copy must be assigned back for the camera to move.
  Vector3 camPos = M.MainCamera.position;
 camPos.x = transform.position.x ;
M.MainCamera.position = camPos ;
  M.overstop = 2;
 }
 


 if ( !( ( iny == 0 ) ) )
 if ( ( inx == 0 ) ) 
 if ( !( ( M.player.position.y <= ( transform.position.y - iny ) ) ) )
 if ( !( ( M.player.position.y >= ( transform.position.y + iny ) ) ) ) {
 Vector3 camPos = M.MainCamera.position;
 camPos.y = transform.position.y ;
 M.MainCamera.position = camPos;
  M.overstop = 2;
  }
 


 if ( !( ( iny == 0 ) ) )
 if ( !( ( inx == 0 ) ) ) 
 if ( !( ( M.player.position.y <= ( transform.position.y - iny ) ) ) )
 if ( !( ( M.player.position.y >= ( transform.position.y + iny ) ) ) )
 if ( !( ( M.player.position.x <= ( transform.position.x - inx ) ) ) )
 if ( !( ( M.player.position.x >= ( transform.position.x + inx ) ) ) ) {
  // Y and x are written in two steps, and position is read again after the first write so the
  // second keeps the new y.
  Vector3 camPosY = M.MainCamera.position;
camPosY.y = transform.position.y ;
 M.MainCamera.position = camPosY;
  Vector3 camPosX = M.MainCamera.position;
 camPosX.x = transform.position.x ;
 M.MainCamera.position = camPosX;
  M.overstop = 2;
 }
 }
	
	public virtual void Main () {
}
}
