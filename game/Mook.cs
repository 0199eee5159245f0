/*
 * An enemy that waits until M.mookcall is positive, charges up, and then carries out the action
 * named in M.mookwhat: taunt, fly or shoot. Each action teleports it near the player and shows the
 * glow first, then the body, then the glow again, and finally resets. The single timer tim drives
 * both the charge-up and every action phase. While the body renderer is visible, being close to
 * the player sets M.hurt to 1.
 */
using UnityEngine;

[System.Serializable]
public class Mook : MonoBehaviour {
	/// <summary>
	/// 0 lets Update play the idle "stopped" animation; actions set it to 1 while they control the
	/// animation.
	/// </summary>
	public int cani = 0;
	public int cmov = 0;
	/// <summary>
	/// While 0, the model turns toward the side given by dir each frame.
	/// </summary>
	public int cdir = 0;
	public float ai1 = 0;
	/// <summary>
	/// 1 faces right, 0 faces left.
	/// </summary>
	public int dir = 1;
	public Quaternion lefty;
	public Quaternion righty;
	public Quaternion fronty;
	public Quaternion backy;
	public GameObject ani;
	public GameObject anio;
	public Transform glow;
	/// <summary>
	/// Horizontal speed used by fly, held within -9 to 9.
	/// </summary>
	public float mspeed = 0;
	public string action = "";
	/// <summary>
	/// At 30 per second while charging; during actions it rises 20 per second, so 20 equals one
	/// second.
	/// </summary>
	public float tim = 0;
	public Transform shot1;
	public Transform bomb1;
	public Transform bomb2;

	/// <summary>
	/// Builds four facing rotations by changing only the y Euler angle of the model's rotation: 160
	/// for right, -160 for left, 180 for front and 0 for back. x and z keep the starting pose. The
	/// start rotation is put back at the end so the model still shows its original orientation.
	/// </summary>
	public void Awake () {
		ani = transform.FindChild("mook").gameObject;
		anio = ani.transform.FindChild("Cylinder01").gameObject;
		glow = transform.FindChild("Glow").transform;
		var startrot = ani.transform.rotation;
		
		var rot = ani.transform.rotation;
		
		var eul = rot.eulerAngles;
		eul.y = 160;
		rot.eulerAngles = eul;
		
		ani.transform.rotation = rot;
		righty = ani.transform.rotation;
		
		rot = ani.transform.rotation;
		
		eul = rot.eulerAngles;
		eul.y = -160;
		rot.eulerAngles = eul;
		
		ani.transform.rotation = rot;
		lefty = ani.transform.rotation;
		ani.transform.rotation = startrot;
		
		rot = ani.transform.rotation;
		
		eul = rot.eulerAngles;
		eul.y = 180;
		rot.eulerAngles = eul;
		
		ani.transform.rotation = rot;
		fronty = ani.transform.rotation;

		rot = ani.transform.rotation;
		
		eul = rot.eulerAngles;
		eul.y = 0;
		rot.eulerAngles = eul;
		
		ani.transform.rotation = rot;
		backy = ani.transform.rotation;
		
		ani.transform.rotation = startrot;

	}

	void Update(){
		// A MookCall zone sets this to 5 every frame while the player is inside it, so the call
		// ends a few frames after the player leaves.
		if(M.mookcall >	0)M.mookcall -= 1;
		if(cani == 0)M.Animate(ani,0.2f,0.3f,"stopped");
		if(cdir == 0){
			if(mspeed > 0)dir = 1;
			if(mspeed < 0)dir = 0;
			if(dir == 1)ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation,righty,10*Time.deltaTime);
			if(dir == 0)ani.transform.rotation = Quaternion.Lerp(ani.transform.rotation,lefty,10*Time.deltaTime);
		}
		// Charging adds 30 per second while the call is active, and keeps going on its own once
		// past 30. Example: with a steady call, tim passes 30 after about a second.
		if(M.mookcall > 0 || tim > 30)if(action == "" && tim < 32)tim += Time.deltaTime*30;
		// Picks up the current M.mookwhat on the frame the charge passes 30, and resets tim to 0
		// so the action starts at its first step.
		if(tim > 30 && tim < 34 && action == ""){tim = 0;action = M.mookwhat;
		}
		
		if(action == "taunt"){
			// At tim 0 it appears within 5 units of the player's x and 2 units above, showing only
			// the glow, and faces the player.
			if(tim <= 0){
				var pos = transform.position;pos.x = M.player.position.x+Random.Range(-5,5);transform.position = pos;
				var abovepos = transform.position;abovepos.y = M.player.position.y+2;transform.position = abovepos;
				anio.renderer.enabled = false;
				glow.renderer.enabled = true;

				if(M.player.position.x > transform.position.x)dir = 1;
				if(M.player.position.x <= transform.position.x)dir = 0;
			}
			tim += Time.deltaTime*20;
			
				// Body appears after 0.9 seconds.
				if(tim >= 18){
					glow.renderer.enabled = false;
					anio.renderer.enabled = true;
				}

				// Setting tim to 26 shuts this window, so exactly one line is chosen. Random.Range
				// with int bounds gives 0 to 3.
				if(tim >= 25 && tim < 26){
					tim = 26;
					var line = Mathf.RoundToInt(Random.Range(0,4));

					if(line == 0){M.bgtimer = 80;M.dtext = "The Mook:\nThe mook thinks your pants are silly!";}
					if(line == 1){M.bgtimer = 80;M.dtext = "The Mook:\nYour poopiness knows no bounds!";}
					if(line == 2){M.bgtimer = 80;M.dtext = "The Mook:\nYou consist of mostly nostrils!";}
					if(line == 3){M.bgtimer = 80;M.dtext = "The Mook:\nYou are quite overweight and should probably mind your calorie intake.";}
				}

				if(tim >= 95){
					anio.renderer.enabled = false;
					glow.renderer.enabled = true;
				}

				// Hides and clears the action after about 4.85 seconds, which lets the charge
				// start over.
				if(tim >= 97){
					tim = 0;action = "";cani = 0;
					glow.renderer.enabled = false;
				}
			
		}
		if(action == "fly"){
			// Places itself 9 units to the side of the player it landed nearer to, at the player's
			// height, and faces inward with zero speed.
			if(tim <= 0){
				var pos = transform.position;pos.x = M.player.position.x+Random.Range(-5,5);transform.position = pos;
				if(transform.position.x <= M.player.position.x){
					var leftpos = transform.position;leftpos.x = M.player.position.x-9;transform.position = leftpos;
					dir = 1;
				}
				if(transform.position.x > M.player.position.x){
					var rightpos = transform.position;rightpos.x = M.player.position.x+9;transform.position = rightpos;
					dir = 0;
				}
				var levelpos = transform.position;levelpos.y = M.player.position.y;transform.position = levelpos;
				anio.renderer.enabled = false;
				glow.renderer.enabled = true;

				if(M.player.position.x > transform.position.x)dir = 1;
				if(M.player.position.x <= transform.position.x)dir = 0;
				mspeed = 0;
			}
				// Checked before tim advances, so the attack animation starts on the frame after
				// tim reaches 17 and then repeats every frame.
				if(tim >= 17){
					cani = 1;
					M.Animate(ani,0.5f,0.4f,"atk1");
				}

			tim += Time.deltaTime*20;

				if(tim >= 13){
					glow.renderer.enabled = false;
					anio.renderer.enabled = true;
				}

				// Jumping tim to 17 makes the throw sound play once.
				if(tim >= 16 && tim < 17){
					tim = 17;
					PlaySFX.Play(M.player,"throw1");
				}

				// From 1 to 3 seconds it accelerates at 15 per second toward the facing side. The
				// clamp below keeps the speed at 9 even when one frame's step overshoots.
				if(tim >= 20 && tim < 60){
					if(dir == 1){
						if(mspeed < 9)mspeed += Time.deltaTime*15;
					}
					if(dir == 0){
						if(mspeed > -9)mspeed -= Time.deltaTime*15;
					}
				}
				
				if(mspeed > 9)mspeed = 9;
				if(mspeed < -9)mspeed = -9;
				
				// Motion goes on after 60, until the reset, with whatever speed remains.
				var movepos = transform.position;movepos.x = transform.position.x+mspeed*Time.deltaTime;transform.position = movepos;

				if(tim >= 60){
					anio.renderer.enabled = false;
					glow.renderer.enabled = true;
				}

				// Leaves mspeed as it was, so the facing logic in the cdir block keeps using the
				// last direction of travel.
				if(tim >= 62){
					tim = 0;action = "";cani = 0;
					glow.renderer.enabled = false;
				}
		}
		if(action == "shoot"){
			// Appears within 9 units of the player's x and 3 units above.
			if(tim <= 0){
				var pos = transform.position;pos.x = M.player.position.x+Random.Range(-9,9);transform.position = pos;
				var abovepos = transform.position;abovepos.y = M.player.position.y+3;transform.position = abovepos;
				anio.renderer.enabled = false;
				glow.renderer.enabled = true;

				if(M.player.position.x > transform.position.x)dir = 1;
				if(M.player.position.x <= transform.position.x)dir = 0;
			}
			tim += Time.deltaTime*20;

				if(tim >= 18){
					glow.renderer.enabled = false;
					anio.renderer.enabled = true;
				}

				if(tim >= 24 && tim <= 26){
					M.Animate(ani,0.5f,0.2f,"prep1");
					cani = 1;
				}
				
				// Setting tim to 36.4 shuts this window, so the volley fires once: four shots at
				// spd 7 and angles 45, -45, 135 and -135. Each is scaled to 1.7, placed at z 0 and
				// raised 2 units.
				if(tim >= 34 && tim <= 36){
					M.Animate(ani,0.2f,0.2f,"stopped");
					tim = 36.4f;
					
					Transform pshot = null;
					Shoot shoot = null;
					
					pshot = ((Transform) Instantiate(shot1,transform.position,transform.rotation));
					pshot.localScale = new Vector3(1.7f,1.7f,1.7f);
					var pos = pshot.position;
					pos.z = 0;
					pshot.position = pos;
					
					var raisedpos = pshot.position;
					raisedpos.y = pshot.position.y+2;
					pshot.position = raisedpos;
					
					
					
					shoot = ((Shoot) pshot.GetComponent("Shoot"));
					shoot.spd = 7;
					shoot.angle = 45;
					PlaySFX.Play(M.player,"magic3");
					
					pshot = null;
					shoot = null;
					
					pshot = ((Transform) Instantiate(shot1,transform.position,transform.rotation));
					pshot.localScale = new Vector3(1.7f,1.7f,1.7f);
					pos = pshot.position;
					pos.z = 0;
					pshot.position = pos;
					
					raisedpos = pshot.position;
					raisedpos.y = pshot.position.y+2;
					pshot.position = raisedpos;
					
					
					
					shoot = ((Shoot) pshot.GetComponent("Shoot"));
					shoot.spd = 7;
					shoot.angle = -45;
					
					pshot = null;
					shoot = null;
					
					pshot = ((Transform) Instantiate(shot1,transform.position,transform.rotation));
					pshot.localScale = new Vector3(1.7f,1.7f,1.7f);
					pos = pshot.position;
					pos.z = 0;
					pshot.position = pos;
					
					raisedpos = pshot.position;
					raisedpos.y = pshot.position.y+2;
					pshot.position = raisedpos;
					
					
					
					shoot = ((Shoot) pshot.GetComponent("Shoot"));
					shoot.spd = 7;
					shoot.angle = 135;
					
					pshot = null;
					shoot = null;
					
					pshot = ((Transform) Instantiate(shot1,transform.position,transform.rotation));
					pshot.localScale = new Vector3(1.7f,1.7f,1.7f);
					pos = pshot.position;
					pos.z = 0;
					pshot.position = pos;
					
					raisedpos = pshot.position;
					raisedpos.y = pshot.position.y+2;
					pshot.position = raisedpos;
					
					
					
					shoot = ((Shoot) pshot.GetComponent("Shoot"));
					shoot.spd = 7;
					shoot.angle = -135;

				}

				if(tim >= 45){
					anio.renderer.enabled = false;
					glow.renderer.enabled = true;
				}
				
				// Ends the shoot action about 2.35 seconds in.
				if(tim >= 47){
					tim = 0;action = "";cani = 0;
					glow.renderer.enabled = false;
				}
			
		}


		// Contact only hurts while the body renderer is on: the reach is 2 during a fly and 1.5
		// otherwise.
		if(anio.renderer.enabled && M.Dist(transform.position,M.player.position) <= 2 && action == "fly")M.hurt = 1;
		if(anio.renderer.enabled && M.Dist(transform.position,M.player.position) <= 1.5f && action != "fly")M.hurt = 1;
	}
}
