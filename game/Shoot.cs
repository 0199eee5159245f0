/*
 * Moves a projectile each frame along its local x at spd after setting its z rotation to angle,
 * sets M.hurt when the player is within dist and destroys itself beyond destdist.
 */
using UnityEngine;

[System.Serializable]
public class Shoot : MonoBehaviour {
	public float spd;
	public float angle;
	public float dist = 1.3f;
	public float destdist = 30;
	public Vector3 goal;

public void Update () {
	if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < dist) M.hurt = 1;
	
	if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) > destdist) Destroy(gameObject);
	
	goal = transform.position;
	
	
	Quaternion rot;
	rot = transform.rotation;
	rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, angle);
	transform.rotation = rot;
	transform.Translate(spd * Time.deltaTime,0,0);

	int layerMask = 1 << 8;
	layerMask = ~layerMask;
	RaycastHit hit;
	// Linecast from the last to the new position, skipping layer 8, so a fast shot cannot pass
	// through thin colliders.
	if (Physics.Linecast(goal,transform.position, out hit, layerMask)){
		M.Effect("whack1",transform.position,0);
		PlaySFX.Play(M.player, "spit1");
		Destroy(gameObject);
	}
}
}
