/*
 * After 1.5 seconds, lifts the object 2 units per second until y reaches 17.5.
 */
using UnityEngine;

[System.Serializable]
public class LavaUp : MonoBehaviour {
	void Update () {
		if(Time.timeSinceLevelLoad > 1.5f){
			if(transform.position.y < 17.5f){
				var pos = transform.position;pos.y = transform.position.y+2f*Time.deltaTime;transform.position = pos;
			}
		}
	}
}
