/*
 * Runs a boss fight as a state machine inside Update. A trigger zone first flags the encounter,
 * and while the shared value "boss3" equals 2 the field cmov picks the current move: 0 is the idle
 * patrol, 1 to 5 are the special moves, and -1 is the hurt or defeat reaction. Each move steers
 * the boss through the speeds djump and mspeed, or by lerping its position directly, and uses ai1
 * and ai2 mostly as timers. After the moves, Update checks player contact against the scene
 * objects Hurt, HC1 and HC2, and a hit from above lowers M.BossHp. Awake must run first, because
 * it caches the child models, the four facing rotations and those scene objects, which Update
 * reads every frame.
 */
using UnityEngine;

[System.Serializable]
public class LastBoss : MonoBehaviour
{
	public int cani;
	/// <summary>
	/// Current move: 0 is patrol, 1 to 5 are the special moves taken in turn, and -1 is hurt or
	/// defeated. The branches in Update test cmov in order, so a move that changes it can let a
	/// later branch run in the same frame.
	/// </summary>
	public int cmov;
	/// <summary>
	/// While this is nonzero the facing code at the end of Update is skipped, so the spinning moves
	/// 3 and 4 can rotate the boss freely.
	/// </summary>
	public int cdir;
	/// <summary>
	/// Main move timer, usually advanced by 10 per second, so a value of 55 means about 5.5
	/// seconds.
	/// </summary>
	public float ai1;
	public int boss;
	public Transform wall;
	/// <summary>
	/// Facing chosen from the sign of mspeed: 1 is right, 0 is left and -1 is front.
	/// </summary>
	public int dir;
	public Transform shot1;
	public Transform shot2;
	public Transform bomb;
	
	/// <summary>
	/// World rotations captured in Awake from the child "dad" with y set to -160, 160, 180 and 0.
	/// The facing code lerps the boss's own rotation toward them.
	/// </summary>
	public Quaternion lefty;
	public Quaternion righty;
	public Quaternion fronty;
	public Quaternion backy;
	
	public int grounded;
	/// <summary>
	/// Side chosen on the first frame of move 5: 1 sends the boss to x 130 and -1 sends it to x 60.
	/// </summary>
	public float eh;
	
	/// <summary>
	/// Vertical speed in units per second, added to y at the end of every Update. The moves lower
	/// it each frame to act as gravity.
	/// </summary>
	public float djump;
	/// <summary>
	/// Horizontal speed in units per second, added to x at the end of every Update.
	/// </summary>
	public float mspeed;
	public float gy;
	
	/// <summary>
	/// Left and right x limits. Moves 0 and 4 flip mspeed when it carries the boss past them.
	/// </summary>
	public float el;
	public float er;
	
	public float yb;
	
	public Transform hit;
	/// <summary>
	/// Scene objects HC1 and HC2: the player is hurt within 1.6 units of the first or 5.6 units of
	/// the second while the boss has health.
	/// </summary>
	public Transform h1;
	public Transform h2;
	
	public float t1;
	
	public int mov;
	public int yflag;
	public GameObject ani;
	public GameObject anio;
	/// <summary>
	/// Invulnerability time, counting down by 10 per second. The value 45 set after a hit gives 4.5
	/// seconds, and 2000 on defeat outlasts the whole defeat sequence.
	/// </summary>
	public float hitblink;
	/// <summary>
	/// Saw-tooth running from 0 to 4 at 35 per second that drives the blink.
	/// </summary>
	public float t2;
	/// <summary>
	/// bf swings between -2 and 2 at 5 per second, with bfd giving the direction (0 down, 1 up). It
	/// squashes and stretches the boss around size.
	/// </summary>
	public float bf;
	public float bfd;
	
	public float ai2;
	
	/// <summary>
	/// Scale captured in Awake. The squash code rebuilds localScale from it every frame, so the
	/// scale cannot drift.
	/// </summary>
	public Vector3 size;
	/// <summary>
	/// Cooldown after a harmless bounce or a knockback: set to 3 and lowered by 5 per second, so
	/// about 0.6 seconds.
	/// </summary>
	public float wtim;
	/// <summary>
	/// Next special move. Patrol copies it into cmov, then advances it from 1 to 5 and wraps.
	/// </summary>
	public int cyc;
	
	
	public virtual void Awake(){
		
	size=transform.localScale;
	yb=yb-4;
		
	// "dad" is the animated model, and the facing rotations are measured on it. "Sphere01" under
	// it is the part hidden during the blink.
	ani = this.transform.FindChild("dad").gameObject;
anio = ani.transform.FindChild("Sphere01").gameObject;
	
// startrot keeps the starting rotation so the four facing quaternions can be captured on the child
// "dad" and the child can then be put back as it was.
Quaternion startrot;
startrot=ani.transform.rotation;
//righty
Quaternion rot = ani.transform.rotation;

Vector3 euler  = rot.eulerAngles;
// Only the y angle changes, and x and z keep the child's current world values, so all four facings
// share the same tilt.
euler.y = 160;
rot.eulerAngles =  euler;


ani.transform.rotation = rot;
righty=ani.transform.rotation;
//lefty

rot = ani.transform.rotation;

euler  = rot.eulerAngles;
euler.y = -160;
rot.eulerAngles =  euler;


ani.transform.rotation = rot;
lefty=ani.transform.rotation;


ani.transform.rotation = startrot;

//fronty
rot = ani.transform.rotation;

euler  = rot.eulerAngles;
euler.y = 180;
rot.eulerAngles =  euler;


ani.transform.rotation = rot;
fronty=ani.transform.rotation;
//backy
rot = ani.transform.rotation;

euler  = rot.eulerAngles;
euler.y = 0;
rot.eulerAngles =  euler;


ani.transform.rotation = rot;
backy=ani.transform.rotation;

ani.transform.rotation = startrot;

// GameObject.Find searches the whole scene by name, so these objects must exist when Awake runs or
// the .transform access throws.
hit=GameObject.Find("Hurt").transform;
	h1=GameObject.Find("HC1").transform;
h2=GameObject.Find("HC2").transform;
	
	M.Animate(ani,0.2f,0.2f,"stopped");

	}
	
	public virtual void Update(){
		
		// Trigger zone: a player with x in (80, 90] and y at most 20, while "boss3" is still 0 or
		// less, sets it to 1 and health to 6. The moves below run only once "boss3" is 2.
		if(M.player.position.x>80&&M.player.position.x<=90&&M.player.position.y<=20&&M.GetVal("boss3")<=0){
			M.SetVal("boss3",1);
				M.diag=110;
				M.dtimer=80;
				M.BossHp=6;
			}
		
if(M.GetVal("boss3")==2){

	  // Patrol: walk at 3.5 units per second between el and er while bouncing. A landing below y
	  // 10 while falling faster than -1 shakes the screen.
	  if(cmov==0){
		  if(djump>-6){
			  djump=djump-5*Time.deltaTime;
		  }
		  
		  if(transform.position.y<10){
			  if(djump<-1){
				  M.shake=10;
				  PlaySFX.Play(transform,"bang1");
			  }
			  
		  }
		  
		  // The bounce sets djump to 6 on every frame below y 10, which is why the shake check
		  // must come before it.
		  if(transform.position.y<10){
			  djump=6;
			  
		  }
		  
		  if(mspeed<0){
			  if(transform.position.x<el){
				  
				  mspeed=mspeed*-1;
			  }
			  
		  }
		  
		  if(mspeed>0){
			  if(transform.position.x>er){
				  
				  mspeed=mspeed*-1;
			  }
			  
		  }
		  
		  // Integer Random.Range excludes its maximum, so this gives -1 or 0. On 0 the boss stays
		  // still and tries again next frame; otherwise the next lines snap the speed to 3.5
		  // either way.
		  if(mspeed==0){
			  mspeed=Random.Range(-1,1);
		  }
		   if(mspeed<0){
			  mspeed=-3.5f;
		  }
		   if(mspeed>0){
			  mspeed=3.5f;
		  }
		  
		  ai1=ai1+Time.deltaTime*10;
		  // After 5.5 seconds, and only while at y 13 or higher, the next move starts. For
		  // example, cyc 5 gives cmov 5 and cyc wraps back to 1.
		  if(ai1>55){
			  if(transform.position.y>=13){
			  cmov=cyc;
				  cyc=cyc+1;
				  if(cyc>5){
					  cyc=1;
				  }
			  ai1=0;
				  ai2=0;
				  mspeed=0;
		  }
		  }
		  
		  
	  }
		
		  // Move 1, stomp: hover low and accelerate toward the player at 35 per second up to 9.
		  // The boss shakes while ai1 is between 40 and 50, then dives at -25 and lands on y 3.8.
		  if(cmov==1){
		  // The facing code overrides this while mspeed is nonzero, so the boss turns to the front
		  // only once mspeed is zeroed after ai1 passes 46.
		  dir=-1;
		  if(djump>-6){
			  djump=djump-5*Time.deltaTime;
		  }
		  
		  if(transform.position.y<14){
			  djump=3;
			  
		  }
		  
		  
		  if(transform.position.x<M.player.position.x-1){
			  if(mspeed<9){
			  mspeed=mspeed+35*Time.deltaTime;
		  }
		  }
		   
		  if(transform.position.x>M.player.position.x+1){
			  if(mspeed>-9){
			  mspeed=mspeed-35*Time.deltaTime;
		  }
		  }
		  ai1=ai1+10*Time.deltaTime;
		  if(ai1>40){
		  if(ai1<50){
			Quaternion rot=   transform.rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=Random.Range(-5,5);
			rot.eulerAngles=euler;
			transform.rotation=rot;
		  }
		  }
		  if(ai1>=50){
			  djump=-25;
			  
		  }
		  
		  
		  if(transform.position.y>=3.8f){
				  
		  }
		  else{
			  // ai2 makes the landing shake and sound play once, and the clamp keeps the dive from
			  // sinking below y 3.8.
			  if(ai2==0&&ai1>=50){
				  ai2=1;
				  M.shake=10;
			  PlaySFX.Play(transform,"bang2");
		  }
				  if(ai1>=50){
					  transform.position=new Vector3(transform.position.x,3.8f,transform.position.z);
				  }
		  }
		  
		  if(ai1>46 ){
			  mspeed=0;
		  }
		  
		  if(ai1>70){
			  cmov=0;
			  ai1=0;
			  djump=1;
		  }
	  }
	  
		
		// Move 3: spin while drifting toward x 98. Outside x 96 to 100 the boss bounces at y 15;
		// inside that band it drops to y 3. Time spent below y 9 in the band fills ai2, which
		// tilts Cylinder01 above 13 and fires shot2 above 16.
		if(cmov==3){
			
			Transform drop;
			FallBye fall;
			
			ai1=ai1+10*Time.deltaTime;
	  M.Animate(ani,0.2f,0.4f,"falling");
			if(djump>-6){
			  djump=djump-10*Time.deltaTime;
		  }
		  if(transform.position.y<15){
		  if(transform.position.x<96||transform.position.x>100){
			  djump=3;
		  }
			  
		  }
		  if(transform.position.y<3){
			  if(transform.position.x>=96){
				  if(transform.position.x<=100){
			  djump=6;
				  }
		  }
			  
		  }
		  cdir=1;
		  transform.Rotate(0,100*Time.deltaTime,0);
		  
		  
		  
				  
		    if(transform.position.x<98){
			  if(mspeed<6){
			  mspeed=mspeed+10*Time.deltaTime;
		  }
		  }
		   
		if(transform.position.x>98){
			  if(mspeed>-6){
			  mspeed=mspeed-10*Time.deltaTime;
		  }
		  }
		  if(transform.position.x>=96){
			  if(transform.position.x<=100){
			  if(transform.position.y<9){
		  ai2=ai2+10*Time.deltaTime;
			  }}}
		  
		  if(ai2>13){
			  float tilt=Random.Range(-20,20);
			Quaternion rot=   transform.FindChild("Cylinder01").rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=tilt;
			rot.eulerAngles=euler;
			transform.FindChild("Cylinder01").rotation=rot;
		  }
		  
		  
		  if(ai2>16){
			   if(transform.position.x>=96){
				  if(transform.position.x<=100){
			  // The shot starts 5 units above Cylinder01. Its xx is negative when the player is
			  // left of x 98 and positive otherwise, and its yy is 10 to 15.
			  drop = (Transform)Instantiate(shot2,transform.FindChild("Cylinder01").position,Quaternion.Euler(0,0,180));
				 drop.position=new Vector3(drop.position.x,drop.position.y+5,drop.position.z);
				 fall = (FallBye)drop.GetComponent("FallBye");
				if(M.player.position.x<98){
			  fall.xx=Random.Range(-2,-8);
				}
			  
	       if(M.player.position.x>=98){
			  fall.xx=Random.Range(2,8);
		  }
			   fall.yy=Random.Range(10,16);
			  M.Effect("whack1",drop.position,0);
				PlaySFX.Play(transform,"bang2");
				  ai2=0;
				  }}}
		  
		  
		   // After 12 seconds the boss returns to patrol. Clearing cdir hands facing back to the
		   // code at the end of Update.
		   if(ai1>=120){
			  ai1=0;
				  cdir=0;
				  ai2=0;
			  cmov=0;
			   M.Animate(ani,0.2f,0.2f,"glasses");
		  }
		  
		}
		
		
	Transform shot;
			Shoot shoot;
		// Move 2: five rounds spaced 10 ai1 units apart. Each round picks a target x, lerps to y
		// 15 there, shakes, then fires shot1 3 units below, pointing down.
		if(cmov==2){
			
		  ai1=ai1+10*Time.deltaTime;
		  if(ai1>0){
		  if(ai1<1){
		  // The target is repicked every frame while ai1 is under 1, so the last pick wins.
		  // Integer Range gives 76 to 119.
		  ai2=Random.Range(76,120);
		  }}
		  if(ai1>1){
		  if(ai1<5){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(ai2,15,transform.position.z),7*Time.deltaTime);
		  }}
		  if(ai1>5){
		  if(ai1<9){
			Quaternion rot=   transform.rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=Random.Range(-5,5);
			rot.eulerAngles=euler;
			transform.rotation=rot;
		  }
		  }
		  // Setting ai1 to 9.5 closes the window (9, 9.5), so each round fires a single shot.
		  if(ai1>9){
		  if(ai1<9.5f){
			  ai1=9.5f;
			  shot  = (Transform)Instantiate(shot1,transform.position,transform.rotation);
			  shot.position=new Vector3(shot.position.x,shot.position.y-3,shot.position.z);
			  shot.eulerAngles=new Vector3(shot.eulerAngles.x,0,shot.eulerAngles.z);
			  shot.eulerAngles=new Vector3(0,shot.eulerAngles.y,shot.eulerAngles.z);
			  shot.localScale=new Vector3(2.1f,2.1f,2.1f);
			  shoot = (Shoot)shot.GetComponent("Shoot");
			  shoot.spd=10;
			  shoot.dist=1.7f;
			  shoot.angle=-90;
		  PlaySFX.Play(M.player,"magic3");
		  }
		  }
		  
		  
		  if(ai1>10){
		  if(ai1<11){
		  ai2=Random.Range(76,120);
		  }}
		  if(ai1>11){
		  if(ai1<15){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(ai2,15,transform.position.z),7*Time.deltaTime);
		  }}
		  if(ai1>15){
		  if(ai1<19){
			Quaternion rot=   transform.rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=Random.Range(-5,5);
			rot.eulerAngles=euler;
			transform.rotation=rot;
		  }
		  }
		  if(ai1>19){
		  if(ai1<19.5f){
			  ai1=19.5f;
			  shot  = (Transform)Instantiate(shot1,transform.position,transform.rotation);
			  shot.position=new Vector3(shot.position.x,shot.position.y-3,shot.position.z);
			  shot.eulerAngles=new Vector3(shot.eulerAngles.x,0,shot.eulerAngles.z);
			  shot.eulerAngles=new Vector3(0,shot.eulerAngles.y,shot.eulerAngles.z);
			  shot.localScale=new Vector3(2.1f,2.1f,2.1f);
			  shoot = (Shoot)shot.GetComponent("Shoot");
			  shoot.spd=10;
			  shoot.dist=1.7f;
			  shoot.angle=-90;
		  PlaySFX.Play(M.player,"magic3");
		  }
		  }
		  
		   if(ai1>20){
		  if(ai1<21){
		  ai2=Random.Range(76,120);
		  }}
		  if(ai1>21){
		  if(ai1<25){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(ai2,15,transform.position.z),7*Time.deltaTime);
		  }}
		  if(ai1>25){
		  if(ai1<29){
			Quaternion rot=   transform.rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=Random.Range(-5,5);
			rot.eulerAngles=euler;
			transform.rotation=rot;
		  }
		  }
		  if(ai1>29){
		  if(ai1<29.5f){
			  ai1=29.5f;
			  shot  = (Transform)Instantiate(shot1,transform.position,transform.rotation);
			  shot.position=new Vector3(shot.position.x,shot.position.y-3,shot.position.z);
			  shot.eulerAngles=new Vector3(shot.eulerAngles.x,0,shot.eulerAngles.z);
			  shot.eulerAngles=new Vector3(0,shot.eulerAngles.y,shot.eulerAngles.z);
			  shot.localScale=new Vector3(2.1f,2.1f,2.1f);
			  shoot = (Shoot)shot.GetComponent("Shoot");
			  shoot.spd=10;
			  shoot.dist=1.7f;
			  shoot.angle=-90;
		  PlaySFX.Play(M.player,"magic3");
		  }
		  }
		  
		   if(ai1>30){
		  if(ai1<31){
		  // The fourth round aims at the player's current x and lerps twice as fast.
		  ai2=M.player.position.x;
		  }}
		  if(ai1>31){
		  if(ai1<35){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(ai2,15,transform.position.z),14*Time.deltaTime);
		  }}
		  if(ai1>35){
		  if(ai1<39){
			Quaternion rot=   transform.rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=Random.Range(-5,5);
			rot.eulerAngles=euler;
			transform.rotation=rot;
		  }
		  }
		  if(ai1>39){
		  if(ai1<39.5f){
			  ai1=39.5f;
			  shot  = (Transform)Instantiate(shot1,transform.position,transform.rotation);
			  shot.position=new Vector3(shot.position.x,shot.position.y-3,shot.position.z);
			  shot.eulerAngles=new Vector3(shot.eulerAngles.x,0,shot.eulerAngles.z);
			  shot.eulerAngles=new Vector3(0,shot.eulerAngles.y,shot.eulerAngles.z);
			  shot.localScale=new Vector3(2.1f,2.1f,2.1f);
			  shoot = (Shoot)shot.GetComponent("Shoot");
			  shoot.spd=10;
			  shoot.dist=1.7f;
			  shoot.angle=-90;
		  PlaySFX.Play(M.player,"magic3");
		  }
		  }
		  
		   if(ai1>40){
		  if(ai1<41){
		  ai2=Random.Range(76,120);
		  }}
		  if(ai1>41){
		  if(ai1<45){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(ai2,15,transform.position.z),7*Time.deltaTime);
		  }}
		  if(ai1>45){
		  if(ai1<49){
			Quaternion rot=   transform.rotation;
			Vector3 euler=rot.eulerAngles;
			euler.z=Random.Range(-5,5);
			rot.eulerAngles=euler;
			transform.rotation=rot;
		  }
		  }
		  if(ai1>49){
		  if(ai1<49.5f){
			  ai1=49.5f;
			  shot  = (Transform)Instantiate(shot1,transform.position,transform.rotation);
			  shot.position=new Vector3(shot.position.x,shot.position.y-3,shot.position.z);
			  shot.eulerAngles=new Vector3(shot.eulerAngles.x,0,shot.eulerAngles.z);
			  shot.eulerAngles=new Vector3(0,shot.eulerAngles.y,shot.eulerAngles.z);
			  shot.localScale=new Vector3(2.1f,2.1f,2.1f);
			  shoot = (Shoot)shot.GetComponent("Shoot");
			  shoot.spd=10;
			  shoot.dist=1.7f;
			  shoot.angle=-90;
		  PlaySFX.Play(M.player,"magic3");
		  }
		  }
		  
		  
		  
		  // Both speeds are zeroed every frame, so only the lerps move the boss in this move.
		  mspeed=0;
		  djump=0;
		  if(ai1>55){
			  ai1=0;
			  ai2=0;
			  cmov=0;
		  }
		}
		
			// Move 4: three leaps toward the player. The boss spins while above y 4.
			if(cmov==4){
			 
		  if(djump>-14){
			  djump=djump-20*Time.deltaTime;
		  }
		  
		  
		  
		  // ai1 at 0 marks the first frame of the move: launch at 15 and start the landing timer
		  // at 1.
		  if(ai1==0){
			  djump=15;
			  ai1=1;
			  
		  }
		  
		  
		  
			if(transform.position.y>4){
				
					cdir=-1;
				
					transform.Rotate(0,200*Time.deltaTime,0);
				
				
				
			}
		  
		  
		  
			// A landing counts only while falling. The speed is held at -1 to keep the boss on y 4
			// while ai1 climbs from 1 to 15, about 1.4 seconds, before the next leap at 25.
			if(transform.position.y<=4){
				if(djump<0){
					if(djump<-5){
						M.shake=2;
				PlaySFX.Play(transform,"bang1");}
					if(djump<-1){
						djump=-1;
					}
				
				transform.position=new Vector3(transform.position.x,4,transform.position.z);
				 
				  ai1=ai1+Time.deltaTime*10;
				mspeed=0;
				if(ai1>=15){
					ai1=1;
					  
				  djump=25;
					  ai2=ai2+1;
					  // Integer ranges give 4 to 9 toward a player on the right and -10 to -5
					  // otherwise.
					  if(transform.position.x<M.player.position.x){
					   mspeed=Random.Range(4,10);
				  }
					   if(transform.position.x>=M.player.position.x){
					  mspeed=Random.Range(-10,-4);
				  }
				  
				 }
			}
		}
				if(mspeed<0){
			  if(transform.position.x<el){
				  
				  mspeed=mspeed*-1;
			  }
			  
		  }
		  
		  if(mspeed>0){
			  if(transform.position.x>er){
				  
				  mspeed=mspeed*-1;
			  }
			  
		  }
		  // The third leap makes ai2 equal 3 and ends the move in that same frame, so its upward
		  // speed carries on into patrol.
		  if(ai2>2){

		  	  ai2=0;
			  ai1=0;
              cdir=0;
			  cmov=0;
		  }
		 }
		
	
		
		// Move 5: the boss picks the side away from the player (a player left of x 96 sends it to
		// 130, otherwise to 60), glides there for 1.2 seconds, then sweeps across at 10 units per
		// second.
		if(cmov==5){
			if(M.player.position.x<96){
		  if(ai1<=0){
		  eh=1;
		  }}
		  if(M.player.position.x>=96){
		  if(ai1<=0){
		  eh=-1;
		  }}
		
		  
		  ai1=ai1+10*Time.deltaTime;
			  djump=0;
			  mspeed=0;
			  
		  if(ai1<=12){
		  if(eh<=0){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(60,18,transform.position.z),2.1f*Time.deltaTime);
		  }}
		  if(ai1<=12){
		  if(eh>0){
		  transform.position=Vector3.Lerp(transform.position,new Vector3(130,18,transform.position.z),2.1f*Time.deltaTime);
		  }}
		  
		  if(ai1>12){
		  if(eh<=0){
		  	  mspeed=10;
		  }}
		    if(ai1>12){
		  if(eh>0){
		  	  mspeed=-10;
		  }}
		  
		  // Every 0.6 seconds of the sweep, while x is between 76 and 120, a shot drops from 5.5
		  // units below the boss.
		  ai2=ai2+10*Time.deltaTime;
		  
		  if(ai2>6){
		  if(transform.position.x>76){
		  if(transform.position.x<120){
		  if(ai1>=12){
		  		  
			  shot  = (Transform)Instantiate(shot1,transform.position,transform.rotation);
			  shot.position=new Vector3(shot.position.x,shot.position.y-5.5f,shot.position.z);
			  shot.eulerAngles=new Vector3(shot.eulerAngles.x,0,shot.eulerAngles.z);
			  shot.eulerAngles=new Vector3(0,shot.eulerAngles.y,shot.eulerAngles.z);
			  shot.localScale=new Vector3(2.1f,2.1f,2.1f);
			  shoot = (Shoot)shot.GetComponent("Shoot");
			  shoot.spd=10;
			  shoot.dist=1.7f;
			  shoot.angle=-90;
		  PlaySFX.Play(M.player,"magic3");
		  ai2=0;
		  }
		  }}}
		  
		  
		   
		  // Passing x 132 or x 58 ends the move. Both exits leave mspeed at -11, which patrol
		  // snaps to -3.5 on its next frame.
		  if(transform.position.x>132){
		  ai1=0;
				  cdir=0;
				  ai2=0;
			  cmov=0;
				  mspeed=-11;
		  }
		  if(transform.position.x<58){
		  ai1=0;
				  cdir=0;
				  ai2=0;
			  cmov=0;
				  mspeed=-11;
		  }
		  
		  
		  
		  
		}
		
		
		// Hurt or defeat: the boss stands still and bounces. The bounce floor is y 12 while health
		// remains and y 9 once it is gone.
		if(cmov==-1){
			cdir=0;
			cani=0;
			mspeed=0;
			 
			
			if(djump>-6){
			  djump=djump-5*Time.deltaTime;
		  }
		  
		  if(transform.position.y<12){
		  if(M.BossHp>0){
			  djump=3;
		  }
			  
		  }
		  
		  if(transform.position.y<9){
		  if(M.BossHp<=0){
			  djump=3;
			  }
			  
		  }
			
			ai1=ai1+10*Time.deltaTime;
			  if(ai1<20){
			   M.Animate(ani,0.6f,0.2f,"ouch");
		   }
		   
		   // Between 2 and 3 seconds into this state, a boss with health left returns to patrol.
		   if(ai1>=20){
		     if(ai1<30){
			M.Animate(ani,0.2f,0.2f,"glasses");
				
			 cmov=0;
			  ai1=0;
				  ai2=0;
			   djump=1;
		  }
		   }
		   
		   // On defeat, ai1 jumps to 40, past the return window, so the boss stays in this state.
		   // From ai1 50 it spawns effects every 0.3 seconds, it rises from 130, and at 160 it
		   // destroys Block2 and itself: about 1, 9 and 12 seconds after the hit.
		   if(M.BossHp<=0){
		  if(ai1<30){
		  ai1=40;
				 
				  hitblink=2000;
		  
		  }
		  }
		  
		  
		  if(ai1>50){
			  ai2=ai2+Time.deltaTime*5;
			  if(ai2>1.5f){
				  PlaySFX.Play(M.player,"ouch1");
				 M.Effect("whack1",new Vector3(transform.position.x+Random.Range(-2,2),transform.position.y+Random.Range(-2,2),-3),0);
				   M.Effect("poof1",new Vector3(transform.position.x+Random.Range(-2,2),transform.position.y+Random.Range(-2,2),-3),0);
				  ai2=0;
			  }
		  }
		  
		  
		  if(ai1>50){
		  if(ai1<52){
		  M.bgtimer=120;
				  M.dtext="Alfonse the 3rd:\nNo...! I cannot lose! NO!!!";
		  }}
		   if(ai1>110){
		  if(ai1<112){
		  M.bgtimer=170;
				  M.dtext="Alfonse the 3rd:\n*Sigh* My blob army was almost complete...! Guess I'll postbone world domination plans.";
		  }}
		  if(ai1>130){
		  	  djump=10;
		  }
		  if(ai1>160){
			 
				  Destroy(GameObject.Find("Block2").gameObject);
			  M.bgtimer=120;
				  M.dtext="Herbert:\nVictory!! But I'd better get outta here now!";
				   Destroy(	this.gameObject);
		  }
		}
		
		
		if(M.Dist(M.player.position,h1.position)<1.6f){
			if(M.BossHp>0){
		  M.hurt=1;
		  }}
		
		if(M.Dist(M.player.position,h2.position)<5.6f){
		if(M.BossHp>0){
		  M.hurt=1;
		  }}
		
		
		
		if(hitblink>0){
		}
		else{
		// Stomp: while the boss is not blinking, a falling, airborne player with M.cmov 2 inside a
		// box 1.9 either side of Hurt and 1 to 3.2 above it costs the boss one health. The player
		// bounces up at 21, and the boss enters the hurt state with 4.5 seconds of blink.
		if(M.cmov==2){
		  if(M.motor.isvel.y<0){
		if(M.motor.grounded==false){
	
		
		if(M.player.position.x>hit.position.x-1.9f){
		  if(M.player.position.x<hit.position.x+1.9f){
			if(M.player.position.y>hit.position.y+1){
		  if(M.player.position.y<hit.position.y+3.2f){
			  
			  M.BossHp=M.BossHp-1;
			  M.Effect("whack1",new Vector3(hit.position.x,hit.position.y+1,hit.position.z),0);
				 
					PlaySFX.Play(M.player,"bang1");
				 M.cani=0;
				  M.cdir=0;
				 M.cmov=0;
				 M.fulljump=1;
				 M.motor.djump=21;
				 M.motor.jumping.jumping=true;
					 M.motor.grounded=false;
					  cmov=-1;
			  ai1=0;
				  ai2=0;
				  cdir=0;
				  M.nodown=0;
				  hitblink=45;
				  M.bgtimer=40;
				  M.dtext="Alfonse the 3rd:\nGwuah!!!";
				  djump=1;
			  
		  }}
		  }}
		  
		  
		  }}}}
		  
		   
		   
		    if(hitblink>0){
		}
		else{
		// A plain fall with M.cmov 0 into a lower box, 0.7 to 2 above Hurt, only bounces the
		// player at 15 and sets their speed to -1.9 when M.dir is 0 or 1.9 when it is 1.
		if(wtim<=0){
		if(M.motor.djump==0){
		  if(M.motor.isvel.y<0){
			  if(M.cmov==0){
		if(M.motor.grounded==false){
			if(M.player.position.x>hit.position.x-1.9f){
		  if(M.player.position.x<hit.position.x+1.9f){
			  if(M.player.position.y>hit.position.y+0.7f){
		  if(M.player.position.y<hit.position.y+2){
			  wtim=3;
				 M.fulljump=1;
				 M.motor.djump=15;
				 M.motor.jumping.jumping=true;
					 M.motor.grounded=false;
					 M.Effect("whack1",new Vector3(hit.position.x,hit.position.y+1,hit.position.z),0);
				 
					PlaySFX.Play(M.player,"ouch1");
					  if(M.dir==0){
					 M.mspeed=-1.9f;
				 }
				  if(M.dir==1){
					 M.mspeed=1.9f;
				 }
		  }}
		  }}
		  }}
		  
		  }}}}
		  
		  if(wtim>0){
		  wtim=wtim-5*Time.deltaTime;
		  }
		  
		    if(hitblink>0){
		}
		else{
		  // With M.cmov 1 and within 2.8 of Hurt, the player is knocked back away from it. At
		  // equal x both branches run and the second wins, pushing right.
		  if(M.Dist(hit.position,M.player.position)<=2.8f){
			  if(M.cmov==1){
				  if(wtim<=0){
		  wtim=3;
					  if(M.player.position.x<=hit.position.x){
					 M.mspeed=-1.3f;
					  M.motor.movement.velocity.x=-9;
					  M.motor.djump=10;
					  M.Effect("whack1",M.player.position,0);
					  PlaySFX.Play(M.player,"ouch1");
				  }
				  if(M.player.position.x>=hit.position.x){
					 M.mspeed=1.3f;
					  M.motor.movement.velocity.x=9;
					  M.motor.djump=10;
					  M.Effect("whack1",M.player.position,0);
					  	PlaySFX.Play(M.player,"ouch1");
				  }
				   M.bgtimer=80;
				  M.dtext="Alfonse the 3rd:\nDoesn't hurt, really! Heh.";
			  }}
		  }}
		  
		  
		  if(hitblink>0){hitblink=hitblink-10*Time.deltaTime;}
		  
		  t2=t2+Time.deltaTime*35;
		  if(t2>4){
		  t2=0;
		  }
		 
		  // The model shows by default and is hidden in the upper half of each t2 cycle while
		  // hitblink runs, about 8.75 blinks per second.
		  if(M.BossHp>=0){
		  	  anio.renderer.enabled=true;
		  }
		  
		  if(hitblink>0){
		  if(t2>2){
			 if(M.BossHp>=0){ 
			  		 anio.renderer.enabled=false;}
		  }}
}
		  
		   // This runs outside the "boss3" check, so any speeds left by a move keep moving the
		   // boss.
		   transform.position=new Vector3(transform.position.x,transform.position.y+djump*Time.deltaTime,transform.position.z);
		   transform.position=new Vector3(transform.position.x+mspeed*Time.deltaTime,transform.position.y,transform.position.z);
		  
		
		  // Facing follows mspeed only while cdir is 0. When mspeed is 0 the last dir is kept, and
		  // rotation eases toward the target by 10 times deltaTime per frame.
		  if(cdir==0){
		  if(mspeed>0){
			  dir=1;
		  }
		  
		   if(mspeed<0){
			  dir=0;
		  }
		  
		  if(dir==1){
			   transform.rotation = Quaternion.Lerp(transform.rotation, righty, 10 * Time.deltaTime);
		  }
		  
		  if(dir==0){
			   transform.rotation = Quaternion.Lerp(transform.rotation, lefty,10 * Time.deltaTime);  
		  }
		  
		  if(dir==-1){
			   transform.rotation = Quaternion.Lerp(transform.rotation, fronty,10 * Time.deltaTime);  
		  }
		  }
		  
		// Example: bf falls from 2 to below -2 in 0.8 seconds, flips bfd and climbs back, so one
		// full cycle takes about 1.6 seconds. At bf 2 the height gains 2/14, about 0.14, and the
		// width loses the same.
		if(bfd==0){
			bf=bf-5*Time.deltaTime;
		  }
		  if(bfd==1){
			bf=bf+5*Time.deltaTime;
		  }
		  
		if(bfd==0){
		  if(bf<-2){
		  bfd=1;
		  }}
		   if(bfd==1){
		  if(bf>2){
		  bfd=0;
		  }}
		  
		  transform.localScale=new Vector3(transform.localScale.x,size.y+bf/14,transform.localScale.z);
		  transform.localScale=new Vector3(size.x-bf/14,transform.localScale.y,transform.localScale.z);
		
	
	}
	
	/// <summary>
	/// Resets every field to its starting value. cyc 1 makes the stomp the first special move after
	/// patrol.
	/// </summary>
	public virtual void Main(){
		cani=0;
		cmov=0;
		cdir=0;
		ai1=0;
		boss=0;
		dir=0;
		grounded=0;
		eh=0;
		djump=0;
		mspeed=0;
		t1=0;
		mov=1;
		yflag=0;
		hitblink=0;
		t2=0;
		bf=0;
		bfd=0;
		ai2=0;
		wtim=0;
		cyc=1;
	}

}
