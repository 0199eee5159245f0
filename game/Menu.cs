/*
 * Draws a title screen laid out on an 800x440 grid and scaled to the real screen, with three
 * options: New Game, Load Game and Quit. An option is picked by clicking its row, or by moving the
 * marker with up/down and pressing Jump. A pick sets touched and starts timer, which slides the
 * artwork apart; once timer passes 24 the chosen action runs. Awake creates the music player
 * object only if none exists yet.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour {
	public Texture2D win;
	public Font font1;
	public Texture2D title;
	public Font font2;
	public Texture2D but;
	public Transform musplay;
	public Texture2D agwak;
	
	/// <summary>
	/// Chosen option, 1 to 3; -1 or 0 means nothing is chosen yet. While it is positive, all clicks
	/// and key steps are ignored.
	/// </summary>
	public int touched = -1;
	/// <summary>
	/// Grows by 20 per second of Time.deltaTime once an option is chosen; it also offsets the drawn
	/// rectangles to animate the exit.
	/// </summary>
	public float timer = 0;
	/// <summary>
	/// Row under the marker: 0 new, 1 load, 2 quit.
	/// </summary>
	public int keyb = 0;
	/// <summary>
	/// Debounce for up/down. A step sets it to 2, and it counts down only while both keys are
	/// released, so holding a key moves the marker once.
	/// </summary>
	public int pressed = 0;
	
	void Update(){

	}

	void Awake(){
		touched = -1;
		timer = 0;
		// Both names are checked so that an instance already made from the prefab blocks a second
		// one. The Find that follows relies on Unity naming the new instance with the "(Clone)"
		// suffix.
		if(!GameObject.Find("MusPlay") && !GameObject.Find("MusPlay(Clone)")){
			Instantiate(musplay);
			M.rmus = GameObject.Find("MusPlay(Clone)").transform;
			M.musey = ((M.rmus.GetComponent("AudioSource")) as AudioSource);
			M.musey.volume = 0.6f;
			M.musey.loop = true;
		}
		M.PlayMusic(3);
	}

	void OnGUI(){
		// Early in the scene, a stored "saved" of at least 1 places the marker on Load Game.
		if(Time.timeSinceLevelLoad <= 0.5f && PlayerPrefs.GetInt("saved") >= 1)keyb = 1;
		// The scale factors map the 800x440 layout to the screen. Example: on a 1600x880 screen
		// both are 2, so a label at x 250 is drawn at 500, and a click at 500 divides back to 250.
		var ratx = Screen.width*1.0f;
		ratx = ratx/800f;
		
		var raty = Screen.height*1.0f;
		raty = raty/440f;
		var svMat = GUI.matrix;
		GUIUtility.ScaleAroundPivot(new Vector2(ratx,raty),Vector2.zero);
		
		GUI.DrawTexture(new Rect(100,-15,600,400+timer*10),title);
		GUI.DrawTexture(new Rect(2,13-timer*7,140,120),agwak);
		GUI.DrawTexture(new Rect(200-timer*40,200,400,200),win);
		
		
		GUI.skin.label.font = font1;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.contentColor = Color.black;
		GUI.Label(new Rect(250+timer*40,230,300,40),"New Game");
		GUI.Label(new Rect(250+timer*40,280,300,40),"Load Game");
		GUI.Label(new Rect(250+timer*40,330,300,40),"Quit");

		GUI.skin.label.font = font2;
		GUI.contentColor = Color.white;
		GUI.Label(new Rect(0,410,800,30),"HIA v1.00RC1 - (c)2012 by Garvero - bridalia@gmail.com");
		// Input.mousePosition counts y from the bottom, so it is flipped with Screen.height before
		// being compared with the GUI rows. Load responds only when "saved" is exactly 1.
		if(Input.mousePosition.x/ratx > 150 && Input.mousePosition.x/ratx < 650){
			if(touched <= 0 && Input.GetButtonDown("Fire1"))if(((Screen.height)-Input.mousePosition.y)/raty > 230)if(((Screen.height)-Input.mousePosition.y)/raty < 270){touched = 1;keyb = 0;}
			if(touched <= 0 && Input.GetButtonDown("Fire1"))if(((Screen.height)-Input.mousePosition.y)/raty > 280)if(((Screen.height)-Input.mousePosition.y)/raty < 320 && PlayerPrefs.GetInt("saved") == 1){touched = 2;keyb = 1;}
			if(touched <= 0 && Input.GetButtonDown("Fire1"))if(((Screen.height)-Input.mousePosition.y)/raty > 330)if(((Screen.height)-Input.mousePosition.y)/raty < 390){touched = 3;keyb = 2;}
		}
		
		if(keyb == 0)GUI.DrawTexture(new Rect(220+timer*40,230,40,40),but);
		if(keyb == 1)GUI.DrawTexture(new Rect(220+timer*40,280,40,40),but);
		if(keyb == 2)GUI.DrawTexture(new Rect(220+timer*40,330,40,40),but);
		
		if(!Input.GetButton("down") && !Input.GetButton("up") && pressed > 0)pressed -= 1;
		if(Input.GetButton("down") && pressed <= 0 && touched <= 0){keyb += 1;pressed = 2;}
		if(Input.GetButton("up") && pressed <= 0 && touched <= 0){keyb -= 1;pressed = 2;}
		
		// Wraps the marker, so pressing up on row 0 goes to row 2.
		if(keyb < 0){keyb = 2;}
		if(keyb > 2){keyb = 0;}
		if(Input.GetButtonDown("Jump") && keyb == 0 && touched <= 0){touched = 1;keyb = 0;}
		if(Input.GetButtonDown("Jump") && keyb == 1 && touched <= 0 && PlayerPrefs.GetInt("saved") == 1){touched = 2;keyb = 1;}
		if(Input.GetButtonDown("Jump") && keyb == 2 && touched <= 0){touched = 3;keyb = 2;}

		// Restores the saved matrix so the scaling does not carry into other GUI code.
		GUI.matrix = svMat;
		if(touched > 0){timer += 20*Time.deltaTime;
			if(timer > 24 && touched == 1){
				M.ClearVal();
				Application.LoadLevel("map");
			}
			if(timer > 24 && touched == 2){
				M.Load();
			}
			if(timer > 24 && touched == 3){
				Application.Quit();
			}
		}
	}
}
