/*
 * An invisible zone: while the player's x,y lies within its collider's bounds, it sets M.mookcall
 * to 5 and M.mookwhat to this zone's action.
 */
using UnityEngine;

[System.Serializable]
public class MookCall : MonoBehaviour {
	public Vector3 colsize;
	public string mookwhat = "shoot";

		void Awake(){
			// The size is read before the collider is disabled; Update then tests the bounds by
			// hand.
			colsize = collider.bounds.size;
			collider.enabled = false;
			renderer.enabled = false;
		}
	
		void Update () {
			if(M.player.position.x > transform.position.x-colsize.x/2)if(M.player.position.x < transform.position.x+colsize.x/2)if(M.player.position.y < transform.position.y+colsize.y/2)if(M.player.position.y > transform.position.y-colsize.y/2){
				M.mookcall = 5;
				M.mookwhat = mookwhat;
			}
		}
}
