/*
 * Launcher that, once the player comes within dist, counts tim up from 50 and, each time it
 * reaches 90, spawns the create prefab from its top and/or bottom edge and restarts the count at a
 * random 0 to 19. From 60 it jitters its own z rotation; with nobombnear set, a Bomb-tagged object
 * within 12 units at the 59 mark sends the count back. type only picks the explode flag given to
 * each spawned Bomb, alongside its CharacterMotor launch settings.
 */
using UnityEngine;

[System.Serializable]
public class ShootBomb : MonoBehaviour {
	public float dist = 14;
	public float tim;
	public float tmulti = 1.0f;
	public Transform create;
	public int type;
	public int top = 1;
	public int bottom;
	public int nobombnear;
	public float btime = 1.0f;

public void Awake () {
	// 50 leaves 9 units to the 59 mark: 0.45 s of player proximity at tmulti 1.
	tim = 50;
}

public void Update () {
	// Once tim reaches 59 it keeps counting even if the player leaves range; the rate is 20 per
	// second times tmulti.
	if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y),new Vector2(transform.position.x,transform.position.y)) < dist || tim >= 59){
		tim += Time.deltaTime * 20 * tmulti;
	}

	// Locals are reset each frame and only set in a frame where a launch happens.
	Transform topbomb = null;
	CharacterMotor topmotor = null;
	Bomb topscript = null;
	Transform bottombomb = null;
	CharacterMotor bottommotor = null;
	Bomb bottomscript = null;

	// Moving tim to 61.2 leaves the 59-61 window so this check runs once per cycle; a nearby bomb
	// rolls tim back to an integer 0 to 14.
	if (tim >= 59) if (tim < 61) if (nobombnear == 1) {
		tim = 61.2f;
		GameObject[] fActors = null;
		fActors = GameObject.FindGameObjectsWithTag("Bomb");
		foreach (GameObject fActor in fActors){
			// Only distance is checked, so any Bomb-tagged object counts, including clones from
			// this launcher.
			if (Vector2.Distance(new Vector2(fActor.transform.position.x,fActor.transform.position.y),new Vector2(transform.position.x,transform.position.y)) < 12) tim = Random.Range(0,15);
		}
	}
	
	// Integer Random.Range excludes 181, so the angle flips between 179 and 180 each frame.
	if (tim >= 60) transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Random.Range(179,181));
	
	// Types 0 and 2 set the same values, with explode 1; type 1 differs only by explode 0.
	if (tim >= 90) if (type == 0){
		tim = Random.Range(0,20);
		if (top == 1){
			// The launcher's own z is fixed at 180 before cloning; the clone then gets z 0.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
			topbomb = (Transform)Instantiate(create, transform.position, transform.rotation);
		
			// Half the launcher's collider height above its position, the top edge.
			topbomb.position = new Vector3(topbomb.position.x, topbomb.position.y + collider.bounds.size.y / 2, topbomb.position.z);
			
			topbomb.eulerAngles = new Vector3(topbomb.eulerAngles.x, topbomb.eulerAngles.y, 0);
			
			topmotor = (CharacterMotor)topbomb.GetComponent("CharacterMotor");
			topscript = (Bomb)topbomb.GetComponent("Bomb");
			
			// Upward launch: djump 16 with grounded cleared and jumping set on the clone's
			// CharacterMotor.
			topmotor.djump = 16;
			topmotor.grounded = false;
			topmotor.jumping.jumping = true;
			
			topscript.explode = 1;
			// timey copies btime, so every clone from this launcher gets the same timey.
			topscript.timey = btime;
			
			// Integer Random.Range: x velocity from -3 to 2.
			topmotor.movement.velocity.x = Random.Range(-3,3);
			
			// Collisions between the bomb and the player's collider are ignored.
			Physics.IgnoreCollision(topbomb.collider, M.player.collider);
			Physics.IgnoreCollision(M.player.collider, topbomb.collider );
			
		}
		if (bottom == 1){
			// When both edges fire, this second roll decides tim.
			tim = Random.Range(0,20);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
			bottombomb = (Transform)Instantiate(create, transform.position, transform.rotation);
			
			bottombomb.position = new Vector3(bottombomb.position.x, bottombomb.position.y - collider.bounds.size.y / 2, bottombomb.position.z);
			
			bottombomb.eulerAngles = new Vector3(bottombomb.eulerAngles.x, bottombomb.eulerAngles.y, 0);
			
			bottommotor = (CharacterMotor)bottombomb.GetComponent("CharacterMotor");
			bottomscript = (Bomb)bottombomb.GetComponent("Bomb");
			
			// Bottom bombs get djump -4 and x velocity -1 or 0, as the integer range excludes 1.
			bottommotor.djump = -4;
			bottommotor.grounded = false;
			bottommotor.jumping.jumping = true;
			
			bottomscript.explode = 1;
			bottomscript.timey = btime;
			
			bottommotor.movement.velocity.x = Random.Range(-1,1);
			
			Physics.IgnoreCollision(bottombomb.collider, M.player.collider);
			Physics.IgnoreCollision(M.player.collider, bottombomb.collider );
			
		}
	}
	
	// Same spawn as type 0 except both clones get explode 0.
	if (tim >= 90) if (type == 1){
		tim = Random.Range(0,20);
		if (top == 1){
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
			topbomb = (Transform)Instantiate(create, transform.position, transform.rotation);
		
			topbomb.position = new Vector3(topbomb.position.x, topbomb.position.y + collider.bounds.size.y / 2, topbomb.position.z);
			
			topbomb.eulerAngles = new Vector3(topbomb.eulerAngles.x, topbomb.eulerAngles.y, 0);
			
			topmotor = (CharacterMotor)topbomb.GetComponent("CharacterMotor");
			topscript = (Bomb)topbomb.GetComponent("Bomb");
			
			topmotor.djump = 16;
			topmotor.grounded = false;
			topmotor.jumping.jumping = true;
			
			topscript.explode = 0;
			topscript.timey = btime;
			
			topmotor.movement.velocity.x = Random.Range(-3,3);
			
			Physics.IgnoreCollision(topbomb.collider, M.player.collider);
			Physics.IgnoreCollision(M.player.collider, topbomb.collider );
			
		}
		if (bottom == 1){
			tim = Random.Range(0,20);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
			bottombomb = (Transform)Instantiate(create, transform.position, transform.rotation);
			
			bottombomb.position = new Vector3(bottombomb.position.x, bottombomb.position.y - collider.bounds.size.y / 2, bottombomb.position.z);
			
			bottombomb.eulerAngles = new Vector3(bottombomb.eulerAngles.x, bottombomb.eulerAngles.y, 0);
			
			bottommotor = (CharacterMotor)bottombomb.GetComponent("CharacterMotor");
			bottomscript = (Bomb)bottombomb.GetComponent("Bomb");
			
			bottommotor.djump = -4;
			bottommotor.grounded = false;
			bottommotor.jumping.jumping = true;
			
			bottomscript.explode = 0;
			bottomscript.timey = btime;
			
			bottommotor.movement.velocity.x = Random.Range(-1,1);
			
			Physics.IgnoreCollision(bottombomb.collider, M.player.collider);
			Physics.IgnoreCollision(M.player.collider, bottombomb.collider );
			
		}
	}
	
	// Matches type 0 apart from statement order.
	if (tim >= 90) if (type == 2){
		tim = Random.Range(0,20);
		if (top == 1){
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
			topbomb = (Transform)Instantiate(create, transform.position, transform.rotation);
		
			topbomb.position = new Vector3(topbomb.position.x, topbomb.position.y + collider.bounds.size.y / 2, topbomb.position.z);
			
			topbomb.eulerAngles = new Vector3(topbomb.eulerAngles.x, topbomb.eulerAngles.y, 0);
			
			topmotor = (CharacterMotor)topbomb.GetComponent("CharacterMotor");
			topscript = (Bomb)topbomb.GetComponent("Bomb");
			
			topmotor.djump = 16;
			topmotor.grounded = false;
			topmotor.jumping.jumping = true;
			
			topscript.explode = 1;
			
			topmotor.movement.velocity.x = Random.Range(-3,3);
			topscript.timey = btime;
			
			Physics.IgnoreCollision(topbomb.collider, M.player.collider);
			Physics.IgnoreCollision(M.player.collider, topbomb.collider );
			
		}
		if (bottom == 1){
			tim = Random.Range(0,20);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 180);
			bottombomb = (Transform)Instantiate(create, transform.position, transform.rotation);
			
			bottombomb.position = new Vector3(bottombomb.position.x, bottombomb.position.y - collider.bounds.size.y / 2, bottombomb.position.z);
			
			bottombomb.eulerAngles = new Vector3(bottombomb.eulerAngles.x, bottombomb.eulerAngles.y, 0);
			
			bottommotor = (CharacterMotor)bottombomb.GetComponent("CharacterMotor");
			bottomscript = (Bomb)bottombomb.GetComponent("Bomb");
			
			bottommotor.djump = -4;
			bottommotor.grounded = false;
			bottommotor.jumping.jumping = true;
			
			bottomscript.explode = 1;
			
			bottommotor.movement.velocity.x = Random.Range(-1,1);
			bottomscript.timey = btime;
			
			Physics.IgnoreCollision(bottombomb.collider, M.player.collider);
			Physics.IgnoreCollision(M.player.collider, bottombomb.collider );
			
		}
	}
	
}

public void Main(){
}
}
