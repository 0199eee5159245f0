/*
 * Acts as an invisible zone that sets GoX, GoY or both on M to this object's position, and
 * overstop to 2, while the player is inside it. Update runs three mutually exclusive cases, chosen
 * by which of inx and iny is zero; if both are zero, nothing happens.
 */
using UnityEngine;

[System.Serializable]
public class CamFix : MonoBehaviour {
public float inx ;
public float iny ;
public int bl ;
public int br ;
public int bu ;
public int bd ;

	// Use this for initialization
	public CamFix() {
inx = 14;
iny = 8;
// These are outer bounds: any case applies only while the player's x is above bl and at most br,
// and y is below bu and above bd.
bl = -1000;
br = 1000;
bu = 1000;
bd = -1000;
}
	
    public virtual void Awake (  )
   {
	renderer.enabled = ( false );
   }
	// Update is called once per frame
	public virtual void Update () {
 if ( !( M.player.position.x <= bl ) )
 if ( !( M.player.position.x > br ) )
 if ( !( M.player.position.y >= bu ) )
 if ( !( M.player.position.y <= bd ) )
 if ( !( ( inx == 0 ) ) )
 if ( ( iny == 0 ) ) 
 if ( !( ( M.player.position.x <= ( transform.position.x - inx ) ) ) )
  if ( !( ( M.player.position.x >= ( transform.position.x + inx ) ) ) ) {
   M.GoX = transform.position.x;
    M.overstop = 2;
  }
 

 if ( !( M.player.position.x <= bl ) )
 if ( !( M.player.position.x > br ) )
 if ( !( M.player.position.y >= bu ) )
 if ( !( M.player.position.y <= bd ) )
 if ( !( ( iny == 0 ) ) )
 if ( ( inx == 0 ) ) 
 if ( !( ( M.player.position.y <= ( transform.position.y - iny ) ) ) )
  if ( !( ( M.player.position.y >= ( transform.position.y + iny ) ) ) ) {
   M.GoY = transform.position.y;
    M.overstop = 2;
  }
 

 // With the defaults inx 14 and iny 8, the zone is the open box 28 wide and 16 tall centred on
 // this object.
 if ( !( M.player.position.x <= bl ) )
 if ( !( M.player.position.x > br ) )
 if ( !( M.player.position.y >= bu ) )
 if ( !( M.player.position.y <= bd ) )
 if ( !( ( iny == 0 ) ) )
 if ( !( ( inx == 0 ) ) ) 
 if ( !( ( M.player.position.y <= ( transform.position.y - iny ) ) ) )
 if ( !( ( M.player.position.y >= ( transform.position.y + iny ) ) ) )
 if ( !( ( M.player.position.x <= ( transform.position.x - inx ) ) ) )
  if ( !( ( M.player.position.x >= ( transform.position.x + inx ) ) ) ) {
   M.GoY = transform.position.y;
    M.GoX = transform.position.x;
    M.overstop = 2;
  }

}
	
	public virtual void Main () {
}
}
