/*
 * Turns a child model to face left or right and, when the player stands within a distance band on
 * the matching side, shows a talk prompt and starts dialogue on an UP press. Awake builds four
 * facing rotations by setting the model's yaw, reading the result back and restoring the original
 * rotation. Update eases the model toward the current facing. It can also hold the player back
 * from a vertical line at nogox while the value named by nogoval is zero or below.
 */
using UnityEngine;

[System.Serializable]
public class NPC : MonoBehaviour {

	public Quaternion lefty;
	public Quaternion righty;
	public Quaternion fronty;
	public Quaternion backy;
	public int dir;
	public GameObject ani;
	public string aniname="bigfairy";
	public int diag=60;
	public float dist=4.5f;
	public float nogox;
	public string nogoval;
	
	public virtual void Awake () {
		ani = transform.FindChild(aniname).gameObject;
		// The original rotation is kept so the yaw probes below do not leave the model turned.
		Quaternion oldrot = ani.transform.rotation;
		Quaternion rot = ani.transform.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = 137;
		rot.eulerAngles = euler;
		ani.transform.rotation = rot;
		righty = ani.transform.rotation;
		rot = ani.transform.rotation;
		euler = rot.eulerAngles;
		euler.y = -137;
		rot.eulerAngles = euler;
		ani.transform.rotation = rot;
		lefty = ani.transform.rotation;
		
		// The rotation is restored before the front and back probes, so those two start from the
		// original pitch and roll.
		ani.transform.rotation = oldrot;

		rot = ani.transform.rotation;
		euler = rot.eulerAngles;
		euler.y = 180;
		rot.eulerAngles = euler;
		ani.transform.rotation = rot;
		fronty = ani.transform.rotation;
		rot = ani.transform.rotation;
		euler = rot.eulerAngles;
		euler.y = 0;
		rot.eulerAngles = euler;
		ani.transform.rotation = rot;
		backy = ani.transform.rotation;
		ani.transform.rotation = oldrot;
		M.Animate(ani,.2f,.2f,"stopped");
	}
	public virtual void Update () {
		// The blend factor 10*deltaTime is about 0.17 at 60 fps, so the model covers roughly a
		// sixth of the remaining angle each frame. A dir other than 0 or 1 leaves the rotation
		// alone.
		if(dir==1)ani.transform.rotation=Quaternion.Lerp(ani.transform.rotation,righty,10*Time.deltaTime);
		if(dir==0)ani.transform.rotation=Quaternion.Lerp(ani.transform.rotation,lefty,10*Time.deltaTime);
		// The player's xy distance must lie strictly between dist/4 and dist. With the default
		// 4.5, that is between 1.125 and 4.5 units.
		if(M.motor.grounded )if(!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y))>=dist))if(!(Vector2.Distance(new Vector2(M.player.position.x, M.player.position.y), new Vector2(transform.position.x, transform.position.y))<=dist/4))
		{
			// The player must be more than 1 unit to the right with M.dir at 0. Talking then sets
			// dir to 1, so the model turns right toward the player.
			if(!(M.player.position.x<=transform.position.x+1) && M.dir==0){
				M.bgtimer = 4;
				M.dtext = "Press UP to talk!";
				// Dialogue only starts while M.diag is 0, so a nonzero value is never overwritten
				// by this NPC's diag id.
				if(M.diag==0)
					if(Input.GetButton("up")||M.input=="up"){
						M.diag=diag;
						M.dtimer = 60;
						dir=1;
					}
			}
			if(!(M.player.position.x>=transform.position.x-1) && M.dir==1){
				M.bgtimer = 4;
				M.dtext = "Press UP to talk!";
				if(M.diag==0)
					if(Input.GetButton("up")||M.input=="up"){
						M.diag=diag;
						M.dtimer = 60;
						dir=0;
					}
			}
		}
		// A nogox of 0 disables the barrier. The barrier also needs the player to be less than 16
		// units above this object.
		if(nogox!=0)if(M.GetVal(nogoval)<=0)if(!(M.player.position.y>=transform.position.y+16))
		{
			// With nogox 50, a player at 49.3 is snapped back to 48 and stopped. A player at
			// exactly 50 matches neither band.
			if(!(M.player.position.x<=nogox-2))if(!(M.player.position.x>=nogox))
			{
				Vector3 pos = M.player.position;
				pos.x = nogox-2;
				M.player.position = pos;
				M.mspeed = 0;
			}
			if(!(M.player.position.x>=nogox+2))if(!(M.player.position.x<=nogox))
			{
				Vector3 pos = M.player.position;
				pos.x = nogox+2;
				M.player.position = pos;
				M.mspeed = 0;
			}
		}
	}
	/// <summary>
	/// A reset only faces the model left again.
	/// </summary>
	virtual public void Main () {
		dir=0;
	}

}
