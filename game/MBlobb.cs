/*
 * Drifts right at 7 units per second and, after one second, is destroyed once over 40 units past
 * M.MainCamera.
 */
using UnityEngine;

[System.Serializable]
public class MBlobb : MonoBehaviour {
	void Update () {
		var pos = transform.position;pos.x = transform.position.x+7f*Time.deltaTime;transform.position = pos;

		if(transform.position.x > M.MainCamera.position.x+40 && Time.timeSinceLevelLoad > 1)Destroy(gameObject);
	}
}
