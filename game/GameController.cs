/*
 * Holds the shared game state and runs the per-frame loop for a Unity platformer scene. Nearly
 * every value is a static field, so other scripts read one copy of it and it carries over between
 * scenes. OnGUI lays out the HUD in an 800×440 virtual space scaled to the screen and stores the
 * centres of the touch pad and buttons, which the next Update reads to turn touches into a
 * direction string and press/hold counters. Update then calls Diags, which picks music, kill
 * heights and camera bounds for each scene and steps scripted conversations keyed by the diag
 * number. FixedUpdate handles the pause menu and counts down the dialogue timer that OnGUI waits
 * on before advancing. Named integer flags live in the val/valnam table, and Save and Load copy
 * progress to and from PlayerPrefs.
 */
global using M = GameController;
using System;
using UnityEngine;

/// <summary>
/// Only the inspector textures, fonts and the fields levelid, dired, hitback, bellmax and musiplay
/// belong to the instance; everything else is static and shared.
/// </summary>
[Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// When set to 1, Update enables the O/P/I/K/L hotkeys, and Diags grants abilities by build
	/// index and skips straight to the end of the boss conversations.
	/// </summary>
	public static int debug;
	
	/// <summary>
	/// Facing value; the intro dialogue switches it between 0 and 1, Main resets it to 1, and
	/// Save/Load persist it.
	/// </summary>
	public static int dir = 1;
	
	/// <summary>
	/// Current hearts; OnGUI draws one heart per point, and Save, Load and a heart purchase all
	/// refill it to HpMax.
	/// </summary>
	public static int hpis = 3;
	
	public static int HpMax = 3;
	
	public static int bhpis;
	
	/// <summary>
	/// OnGUI draws this many skulls in a centred row whenever it is positive.
	/// </summary>
	public static int BossHp;
	
	public Texture2D skull;
	
	/// <summary>
	/// Awake replaces whatever the inspector assigned with the "border2" resource.
	/// </summary>
	public Texture2D border;
	
	public static int customcam;
	
	public static float blowx;
	
	public static float blowy;
	
	public static int mookcall;
	
	public static string mookwhat;
	
	/// <summary>
	/// The Diags blob-monster line sets this to 3 while its timer is above 15.
	/// </summary>
	public static float shake;
	
	public static Transform lasthit;
	
	/// <summary>
	/// Update lowers this by one per frame until it reaches zero.
	/// </summary>
	public static int explode;
	
	public static Vector2 epos;
	
	public static float edist;
	
	public static Transform bubble;
	
	public static int InWind;
	
	/// <summary>
	/// Coin flags, 20 slots per level id as GetCoins reads them; a value of 1 or more counts as
	/// collected.
	/// </summary>
	public static int[] coins = new int[300];
	
	/// <summary>
	/// Bell flags, 10 slots per level id; OnGUI and GetBells index CurrentLevel * 10 + i, and
	/// Update counts positive slots into bellcount.
	/// </summary>
	public static int[] bells = new int[150];
	
	/// <summary>
	/// val and valnam are parallel tables of 40 entries; an empty name marks a free slot for
	/// SetVal.
	/// </summary>
	public static int[] val = new int[40];
	
	public static string[] valnam = new string[40];
	
	/// <summary>
	/// Found by name in Awake; Save writes its position and Diags compares its y against each
	/// scene's kill height.
	/// </summary>
	public static Transform player;
	
	public static GameObject HerbObject;
	
	public static Transform MainCamera;
	
	public static Transform lastplat;
	
	/// <summary>
	/// The four Level bounds are rewritten by Diags on every frame for the scenes it lists.
	/// </summary>
	public static int LevelTopY;
	
	public static int LevelBottomY;
	
	public static int LevelMinX;
	
	public static int LevelMaxX;
	
	/// <summary>
	/// Set to 6 when the fairy toll is paid, and persisted by Save/Load.
	/// </summary>
	public static int bellpaid;
	
	public static int HpSlot1;
	
	public static int HpSlot2;
	
	public static int FromLevel;
	
	public Texture2D moneybag;
	
	/// <summary>
	/// Shown beside the money bag in the HUD and spent at the heart seller (15 for the first heart,
	/// 50 for the second).
	/// </summary>
	public static int money;
	
	/// <summary>
	/// Writes an integer under a name. The scan stops at the first slot that either already holds
	/// the name or is empty, and then updates or claims that slot. Example: with names ["intro",
	/// "boss1", "", …], SetVal("boss2", 2) stops at index 2 and stores both the name and the value
	/// there. If all 40 slots hold other names, nothing is stored.
	/// </summary>
	public static void SetVal(string which, int what)
	{
		int i = 0;
		int replacewhich = -1;
		int createnew = -1;
		while (i < valnam.Length)
		{
			// The name match is tested before the empty check, so a key stored earlier is
			// overwritten in place and no duplicate entry is added.
			if (which == valnam[i])
			{
				replacewhich = i;
				break;
			}
			if (valnam[i] == string.Empty)
			{
				createnew = i;
				break;
			}
			i++;
		}
		// The loop breaks on the first hit, so at most one of replacewhich and createnew is
		// non-negative.
		if (replacewhich >= 0)
		{
			val[replacewhich] = what;
		}
		if (createnew >= 0)
		{
			val[createnew] = what;
			valnam[createnew] = which;
		}
	}

	/// <summary>
	/// Resets progress for a new game. It zeroes every bell and coin flag, empties the named-value
	/// table, sets both current and maximum hearts to 2, removes the three abilities, clears money,
	/// heart slots, the bell toll, the nine level-cleared flags and FromLevel.
	/// </summary>
	public static void ClearVal()
	{
		for (int i = 0; i < bells.Length; i++)
		{
			bells[i] = 0;
		}
		for (int i = 0; i < coins.Length; i++)
		{
			coins[i] = 0;
		}
		for (int i = 0; i < valnam.Length; i++)
		{
			val[i] = 0;
			valnam[i] = string.Empty;
		}
		hpis = 2;
		HpMax = 2;
		adjump = 0;
		abash = 0;
		aglide = 0;
		money = 0;
		HpSlot1 = 0;
		HpSlot2 = 0;
		bellpaid = 0;
		LevelCleared1 = 0;
		LevelCleared2 = 0;
		LevelCleared3 = 0;
		LevelCleared4 = 0;
		LevelCleared5 = 0;
		LevelCleared6 = 0;
		LevelCleared7 = 0;
		LevelCleared8 = 0;
		LevelCleared9 = 0;
		FromLevel = 0;
	}

	/// <summary>
	/// Returns the value stored under a name, or -1 when the name is absent. Callers test for &lt;=
	/// 0, so "never set" and "set to 0" read the same. Example: before the intro has played,
	/// GetVal("intro") returns -1 and Diags starts the intro.
	/// </summary>
	public static int GetVal(string which)
	{
		int i = 0;
		int where = -1;
		while (i < valnam.Length)
		{
			if (valnam[i] == which)
			{
				where = val[i];
				break;
			}
			i++;
		}
		return where;
	}

	/// <summary>
	/// Takes the scene's level id, initialises the shared tables if they are new, and caches the
	/// camera, player, sleeping-character object and the motor on this GameObject. It also starts
	/// the music object.
	/// </summary>
	public virtual void Awake()
	{
		CurrentLevel = levelid;
		border = (Texture2D)Resources.Load("border2");
		int i = 0;
		if (bells[0] == null)
		{
			for (i = 0; i < bells.Length; i++)
			{
				bells[i] = 0;
			}
		}
		// A newly allocated string array holds nulls, but SetVal treats only string.Empty as a
		// free slot, so every name is filled with Empty before first use. Once the first slot is
		// non-null (after an earlier scene or Load), the table is kept as it is.
		if (valnam[0] == null)
		{
			for (i = 0; i < valnam.Length; i++)
			{
				val[i] = 0;
				valnam[i] = string.Empty;
			}
		}
		if (coins[0] == null)
		{
			for (i = 0; i < coins.Length; i++)
			{
				coins[i] = 0;
			}
		}
		// GameObject.Find returns null when no active object has the name, so a scene without
		// "Main Camera", "Player" or "herb2" throws here or on first use.
		MainCamera = GameObject.Find("Main Camera").transform;
		player = GameObject.Find("Player").transform;
		HerbObject = GameObject.Find("herb2");
		// The CharacterMotor is read from this same GameObject, and the intro dialogue in Diags
		// writes its jump fields.
		motor = (CharacterMotor)this.transform.GetComponent("CharacterMotor");
		// Copies the inspector prefab into a static field so the static PlayMusic can instantiate
		// it.
		musplay = musiplay;
		PlayMusic(1);
		// Turns off the GUILayout pass; OnGUI places everything with explicit Rects.
		useGUILayout = false;
	}

	/// <summary>
	/// Writes the saved flag, the scene name, the player position, the three tables and every
	/// progress integer to PlayerPrefs; the key strings must match those read by Load. Saving also
	/// refills current hearts to HpMax.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt("saved", 1);
		PlayerPrefs.SetString("lvl", Application.loadedLevelName);
		PlayerPrefsX.SetVector3("pos", player.position);
		PlayerPrefsX.SetIntArray("bells", bells);
		PlayerPrefsX.SetIntArray("coins", coins);
		PlayerPrefsX.SetIntArray("val", val);
		PlayerPrefsX.SetStringArray("valnam", valnam);
		PlayerPrefs.SetInt("dir", dir);
		PlayerPrefs.SetInt("hpmax", HpMax);
		PlayerPrefs.SetInt("adjump", adjump);
		PlayerPrefs.SetInt("abash", abash);
		PlayerPrefs.SetInt("aglide", aglide);
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("hp1", HpSlot1);
		PlayerPrefs.SetInt("hp2", HpSlot2);
		PlayerPrefs.SetInt("bellpaid", bellpaid);
		hpis = HpMax;
		PlayerPrefs.SetInt("lvl1", LevelCleared1);
		PlayerPrefs.SetInt("lvl2", LevelCleared2);
		PlayerPrefs.SetInt("lvl3", LevelCleared3);
		PlayerPrefs.SetInt("lvl4", LevelCleared4);
		PlayerPrefs.SetInt("lvl5", LevelCleared5);
		PlayerPrefs.SetInt("lvl6", LevelCleared6);
		PlayerPrefs.SetInt("lvl7", LevelCleared7);
		PlayerPrefs.SetInt("lvl8", LevelCleared8);
		PlayerPrefs.SetInt("lvl9", LevelCleared9);
		PlayerPrefs.SetInt("fromlvl", FromLevel);
	}

	/// <summary>
	/// Restores progress written by Save and reloads the saved scene. diag is zeroed first, so a
	/// conversation in progress is dropped. The tables are replaced by arrays read from
	/// PlayerPrefsX, so their lengths are whatever was saved. Because the fields are static, values
	/// assigned after the LoadLevel call remain in place across the scene change.
	/// </summary>
	public static void Load()
	{
		diag = 0;
		coins = PlayerPrefsX.GetIntArray("coins");
		bells = PlayerPrefsX.GetIntArray("bells");
		val = PlayerPrefsX.GetIntArray("val");
		valnam = PlayerPrefsX.GetStringArray("valnam");
		Application.LoadLevel(PlayerPrefs.GetString("lvl"));
		loaded = 4;
		dir = PlayerPrefs.GetInt("dir");
		HpMax = PlayerPrefs.GetInt("hpmax");
		hpis = HpMax;
		adjump = PlayerPrefs.GetInt("adjump");
		abash = PlayerPrefs.GetInt("abash");
		aglide = PlayerPrefs.GetInt("aglide");
		money = PlayerPrefs.GetInt("money");
		HpSlot1 = PlayerPrefs.GetInt("hp1");
		HpSlot2 = PlayerPrefs.GetInt("hp2");
		bellpaid = PlayerPrefs.GetInt("bellpaid");
		LevelCleared1 = PlayerPrefs.GetInt("lvl1");
		LevelCleared2 = PlayerPrefs.GetInt("lvl2");
		LevelCleared3 = PlayerPrefs.GetInt("lvl3");
		LevelCleared4 = PlayerPrefs.GetInt("lvl4");
		LevelCleared5 = PlayerPrefs.GetInt("lvl5");
		LevelCleared6 = PlayerPrefs.GetInt("lvl6");
		LevelCleared7 = PlayerPrefs.GetInt("lvl7");
		LevelCleared8 = PlayerPrefs.GetInt("lvl8");
		LevelCleared9 = PlayerPrefs.GetInt("lvl9");
		FromLevel = PlayerPrefs.GetInt("fromlvl");
	}

	/// <summary>
	/// Runs once per frame: it ticks counters, converts pointer and touch input into the shared
	/// input string and button counters, and ends with Diags so that conversations see this frame's
	/// input.
	/// </summary>
	public virtual void Update()
	{
		if (explode > 0)
		{
			explode--;
		}
		// A negative bellcount is a request for a recount (Main sets it to -1). It becomes the
		// number of positive bell slots across all levels, which the fairy toll compares with 6.
		if (bellcount < 0)
		{
			bellcount = 0;
			int i = 0;
			while (i < bells.Length)
			{
				if (bells[i] > 0)
				{
					bellcount++;
				}
				i++;
			}
		}
		// After half a second, bshow grows by 7 per second until it passes 10. OnGUI draws bell i
		// only once bshow >= i, so the bells appear one after another. Example: 0.3 s after the
		// gate opens, bshow is about 2.1, so bells 0 to 2 are visible.
		if (bshow <= 10 && Time.timeSinceLevelLoad > 0.5f)
		{
			bshow += 7 * Time.deltaTime;
		}
		if (overstop > 0)
		{
			overstop--;
		}
		CurrentLevel = levelid;
		if (climby > 0)
		{
			climby--;
		}
		// noclimb counts down only while no up/down input is held from touch or buttons, or once
		// climby has run out.
		if ((((input != "up") && (input != "down") && !Input.GetButton("up")) && !Input.GetButton("down")) || (climby <= 0))
		{
			if (noclimb > 0)
			{
				noclimb--;
			}
		}
		if (debug == 1)
		{
			SetVal("intro", 1);
			if (Input.GetKeyDown(KeyCode.O))
			{
				hurt = 1;
			}
			if (Input.GetKeyDown(KeyCode.P))
			{
				diag = 1;
			}
			if (Input.GetKeyDown(KeyCode.I))
			{
				bgtimer = 120;
				dtext = "Olala! You is ossum!";
			}
			if (Input.GetKeyDown(KeyCode.K))
			{
				Save();
			}
			if (Input.GetKeyDown(KeyCode.L))
			{
				Load();
			}
		}
		// A pad touch sets dired to 3, so the direction in input lasts three frames after the last
		// touch on the pad before it is reset to a single space.
		if (dired > 0)
		{
			dired -= 1;
		}
		if (dired <= 0)
		{
			input = " ";
		}
		float mouseAngle = 0;
		// GUI coordinates have y growing downward, so each pointer y is flipped with Screen.height
		// - y before it is compared with the pad and button centres from OnGUI.
		if ((Application.platform != RuntimePlatform.Android) && Input.GetMouseButton(0))
		{
			if (Vector2.Distance(new Vector2(arrx, arry), new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y))) <= (130 * ScaleX))
			{
				mouseAngle = FindAngle(arrx, arry, Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
			}
			if (Vector2.Distance(new Vector2(Button1X, Button1Y), new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y))) <= (60 * ScaleX))
			{
			}
			if (Vector2.Distance(new Vector2(Button2X, Button2Y), new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y))) <= (60 * ScaleX))
			{
			}
		}
		int fingers = 0;
		Touch touch;
		float angles = 0;
		Touch[] touches = Input.touches;
		// Only touches that are not ended or cancelled count. A touch within 130·ScaleX of the pad
		// centre sets input from its angle, and a touch within 70·ScaleX of a button marks that
		// button as pressed.
		for (int t = 0; t < touches.Length; t++)
		{
			touch = touches[t];
			if (((touch.phase != TouchPhase.Canceled) && (touch.phase != TouchPhase.Ended)))
			{
				fingers++;
				if (Vector2.Distance(new Vector2(arrx, arry), new Vector2(touch.position.x, (Screen.height - touch.position.y))) <= (130 * ScaleX))
				{
					angles = FindAngle(arrx, arry, touch.position.x, (Screen.height - touch.position.y));
					// Sectors in GUI space: right 315–45, down 45–135, left 135–225, up 225–315.
					// At exactly 45 or 135 the later test wins, giving "down". Example: a touch
					// straight above the centre has dy < 0, Atan2 gives -90, FindAngle shifts it
					// to 270, and the result is "up".
					if (((angles >= 315) && (angles <= 360)) || ((angles >= 0) && (angles <= 45)))
					{
						input = "right";
					}
					if ((angles > 135) && (angles <= 225))
					{
						input = "left";
					}
					if ((angles > 225) && (angles <= 315))
					{
						input = "up";
					}
					if ((angles >= 45) && (angles <= 135))
					{
						input = "down";
					}
					dired = 3;
				}
				if (Vector2.Distance(new Vector2(Button1X, Button1Y), new Vector2(touch.position.x, (Screen.height - touch.position.y))) <= (70 * ScaleX))
				{
					Button1Press = 2;
				}
				if (Vector2.Distance(new Vector2(Button2X, Button2Y), new Vector2(touch.position.x, (Screen.height - touch.position.y))) <= (70 * ScaleX))
				{
					Button2Press = 2;
				}
			}
		}
		// Press is set to 2 on every touched frame and then lowered by one, so it stays at 1 or
		// more for one frame after release. Hold grows while Press is held up this way and is
		// reset once Press reaches 0. Trace: on the first touched frame Hold becomes 1, which the
		// OnGUI dialogue advance on Android waits for; on later frames it becomes 2, 3 and so on.
		// Hold is incremented before Press is lowered, and that order is what yields the single
		// frame at 1.
		if (Button1Press >= 1)
		{
			Button1Hold++;
		}
		if (Button2Press >= 1)
		{
			Button2Hold++;
		}
		if (Button1Press > 0)
		{
			Button1Press--;
		}
		if (Button2Press > 0)
		{
			Button2Press--;
		}
		if ((Button1Press <= 0) && (Button1Hold > 0))
		{
			Button1Hold = 0;
		}
		if ((Button2Press <= 0) && (Button2Hold > 0))
		{
			Button2Hold = 0;
		}
		Diags();
	}

	/// <summary>
	/// Sets the playback speed of the legacy Animation clip, then cross-fades to it over trans
	/// seconds; the object must have a clip with that name.
	/// </summary>
	public static void Animate(GameObject who, float speed, float trans, string ani)
	{
		who.animation[ani].speed = speed;
		who.animation.CrossFade(ani, trans);
	}

	/// <summary>
	/// Returns the direction from point 1 to point 2 in degrees within [0, 360). Atan2 yields
	/// (-180, 180], so negative results get 360 added. Example: (0,0) to (0,-10) gives -90, which
	/// becomes 270.
	/// </summary>
	public static float FindAngle(float pt1x, float pt1y, float pt2x, float pt2y)
	{
		float a = Mathf.Atan2((pt2y - pt1y), (pt2x - pt1x)) * Mathf.Rad2Deg;
		a = ((a >= 0) ? a : (a + 360));
		return a;
	}

	public Texture2D heart1;

	public Texture2D bell1;

	public Texture2D bell2;

	/// <summary>
	/// The adjump, abash and aglide ability flags are persisted by Save/Load and cleared by
	/// ClearVal; in debug mode Diags sets adjump from build index 4 and abash from build index 8.
	/// </summary>
	public static int adjump;

	public static int abash;

	public static int aglide;

	/// <summary>
	/// Inspector level id, copied into the static CurrentLevel in Awake and again on every Update;
	/// it selects the row of bells the HUD draws.
	/// </summary>
	public int levelid;

	public static int CurrentLevel;

	public static float bshow;

	public static int loaded;

	/// <summary>
	/// Per-instance frame count for which the last pad direction stays in input.
	/// </summary>
	public int dired;

	public static int bellcount;

	public static int enterlvl;

	/// <summary>
	/// Screen size divided by the 800×440 virtual layout, recomputed at the start of each OnGUI.
	/// </summary>
	public static float ScaleX;

	public static float ScaleY;

	/// <summary>
	/// Pad and button centres in GUI pixels, written by OnGUI and read by Update's hit tests.
	/// </summary>
	public static float arrx;

	public static float arry;

	public static float Button1X;

	public static float Button1Y;

	public static float Button2X;

	public static float Button2Y;

	/// <summary>
	/// Current pad direction: "left", "right", "up", "down", or a single space when none is held.
	/// </summary>
	public static string input;

	public static int Button1Press;

	public static int Button2Press;

	public static int Button1Hold;

	public static int Button2Hold;

	public static int overstop;

	public static int cmov;

	public static int cani;

	public static int cdir;

	/// <summary>
	/// During conversations Diags sets cont to 1 along with cdir and zeroed movement values, and
	/// clears them when a conversation ends.
	/// </summary>
	public static int cont;

	public Texture2D darky;

	/// <summary>
	/// Held at 0.65 during intro state 10 and zeroed in state 11.
	/// </summary>
	public static float gospd;

	public static CharacterMotor motor;

	public static float mspeed;

	public static int upping;

	public static int downing;

	public static int climby;

	public static Transform climbtrans;

	public static int noclimb;

	public static int nodown;

	/// <summary>
	/// Per-instance Escape debounce shared by OnGUI and FixedUpdate.
	/// </summary>
	public int hitback;

	public static string onam;

	public static int LevelCleared1;

	public static int LevelCleared2;

	public static int LevelCleared3;

	public static int LevelCleared4;

	public static int LevelCleared5;

	public static int LevelCleared6;

	public static int LevelCleared7;

	public static int LevelCleared8;

	public static int LevelCleared9;

	public static int menutimer;

	/// <summary>
	/// openmenu is toggled by Escape in FixedUpdate; menutimer ramps toward 4 while it is set, and
	/// pause follows once menutimer reaches 4.
	/// </summary>
	public static int openmenu;

	public static int pause;

	public static Transform rmus;

	/// <summary>
	/// The track number last requested through PlayMusic.
	/// </summary>
	public static int mwish;

	/// <summary>
	/// While this equals 2, Diags does not request scene music.
	/// </summary>
	public static int MusicState;

	public static int fulljump;

	public static AudioSource musey;

	/// <summary>
	/// Prefab for the persistent music object, copied into musplay by Awake.
	/// </summary>
	public Transform musiplay;

	public static Transform musplay;

	public static float GoX;

	public static float GoY;

	/// <summary>
	/// Number of bell icons the HUD draws for this level, read from the inspector.
	/// </summary>
	public int bellmax;

	public Texture2D win;

	public Font font1;

	public Font font2;

	public Texture2D fade;

	/// <summary>
	/// Progress of the opening fade wipe in pixels; Main resets it to 1, which restarts the wipe.
	/// </summary>
	public static float fadey = 1;

	/// <summary>
	/// Conversation state number. 0 means no conversation, each story beat has its own range, and
	/// OnGUI advances it by one on input.
	/// </summary>
	public static int diag;

	/// <summary>
	/// Fixed-step countdown that FixedUpdate stops at 1; OnGUI moves to the next line only when it
	/// is exactly 1.
	/// </summary>
	public static float dtimer;

	public static string dtext;

	public static string dname;

	/// <summary>
	/// Frames left for a timed message that shows outside a conversation; when it reaches 1,
	/// FixedUpdate clears dtext.
	/// </summary>
	public static float bgtimer;

	public Texture2D black1;

	public Texture2D ButtonTexture;

	public Texture2D arr;

	public static float btimer;

	public static int downbash;

	public static Transform carry;

	public static float ouch;

	public static int hurt;

	/// <summary>
	/// Draws the HUD, dialogue box, fade and pause overlay, and handles Escape and dialogue advance
	/// input. Rects are given in 800×440 virtual units multiplied by ScaleX/ScaleY, or drawn under
	/// a scaled GUI.matrix.
	/// </summary>
	public virtual void OnGUI()
	{
		ScaleX = Screen.width;
		ScaleX /= 800f;
		ScaleY = Screen.height;
		ScaleY /= 440f;
		GUI.DrawTexture(new Rect(0, 0, 800 * ScaleX, 440 * ScaleY), border);
		float topgap;
		// topgap is the letterbox height above the camera view, converted to virtual units by
		// dividing by ScaleX. Example: an 800×600 screen with a 440-pixel camera gives ScaleX 1
		// and topgap 80, so the HUD rows sit 80 lower.
		topgap = ((Screen.height - MainCamera.camera.pixelHeight) / 2);
		topgap /= ScaleX;
		if (Application.platform == RuntimePlatform.Android)
		{
			GUI.DrawTexture(new Rect(70 * ScaleX, 320 * ScaleY, 90 * ScaleX, 90 * (ScaleY / 1.2f)), arr);
		}
		// The pad and button centres are computed on every platform, even though the textures are
		// drawn only on Android. Example: on a 1600×880 screen, ScaleX and ScaleY are 2, so arrx =
		// 140 + 90 = 230 and arry = 640 + 75 = 715.
		arrx = (70 * ScaleX) + (45 * ScaleX);
		arry = (320 * ScaleY) + (45 * (ScaleY / 1.2f));
		if (Application.platform == RuntimePlatform.Android)
		{
			GUI.DrawTexture(new Rect(680 * ScaleX, 340 * ScaleY, 60 * ScaleX, 60 * (ScaleY / 1.2f)), ButtonTexture);
		}
		Button1X = (680 * ScaleX) + (30 * ScaleX);
		Button1Y = (340 * ScaleY) + (30 * (ScaleY / 1.2f));
		if (Application.platform == RuntimePlatform.Android)
		{
			GUI.DrawTexture(new Rect(500 * ScaleX, 340 * ScaleY, 60 * ScaleX, 60 * (ScaleY / 1.2f)), ButtonTexture);
		}
		Button2X = (500 * ScaleX) + (30 * ScaleX);
		Button2Y = (340 * ScaleY) + (30 * (ScaleY / 1.2f));
		int i = 0;
		// One heart per point of hpis, each 20 units right and 5 down from the previous one.
		for (i = 0; i < hpis; i++)
		{
			GUI.DrawTexture(new Rect(((20 + (20 * i)) * ScaleX), ((20 + topgap) + (i * 5)) * ScaleX, 50 * ScaleX, 50 * ScaleX), heart1);
		}
		i = 0;
		if (Time.timeSinceLevelLoad > 0.5f)
		{
			// Draws up to bellmax icons from this level's ten-slot row, using bell1 for a
			// collected slot and bell2 for an empty one. Only indices below bells.Length - 1 are
			// drawn.
			for (i = 0; ((bellmax > 0) && (CurrentLevel != null)) && (i < bellmax); i++)
			{
				if ((CurrentLevel * 10 + i) < (bells.Length - 1))
				{
					if (((bells[CurrentLevel * 10 + i] <= 0) && (bshow >= i)))
					{
						GUI.DrawTexture(new Rect(740 * ScaleX, ((20 + topgap) + (i * 20)) * ScaleX, 50 * ScaleX, 50 * ScaleX), bell2);
					}
					if (((bells[CurrentLevel * 10 + i] > 0) && (bshow >= i)))
					{
						GUI.DrawTexture(new Rect(740 * ScaleX, ((20 + topgap) + (i * 20)) * ScaleX, 50 * ScaleX, 50 * ScaleX), bell1);
					}
				}
			}
		}
		// Saves the matrix so the scaled text and skulls can be undone; the same saved matrix is
		// restored after the skulls, after the fade, and after the pause overlay.
		Matrix4x4 GUImatrix = GUI.matrix;
		topgap = ((Screen.height - MainCamera.camera.pixelHeight) / 2);
		topgap /= ScaleX;
		GUI.DrawTexture(new Rect(655 * ScaleX, (20 + topgap) * ScaleX, 80 * ScaleX, 60 * ScaleX), moneybag);
		GUI.skin.label.font = font1;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.contentColor = Color.white;
		// The uniform ScaleX scale on both axes lets the label and skull Rects use unscaled
		// virtual units without stretching the text.
		GUIUtility.ScaleAroundPivot(new Vector2(ScaleX, ScaleX), new Vector2(0, 0));
		GUI.Label(new Rect(655, 30 + topgap, 80, 58), string.Empty + money);
		float halfrow;
		if (BossHp > 0)
		{
			// Centres the skull row on x = 400. Example: BossHp 4 gives 60, so skulls start at
			// 340 and are spaced 30 apart.
			halfrow = (BossHp * 30) / 2;
			for (i = 0; i < BossHp; i++)
			{
				GUI.DrawTexture(new Rect(400 - halfrow + (i * 30), 20 + topgap, 40, 40), skull);
			}
		}
		GUI.matrix = GUImatrix;
		// The box shows during a conversation, or outside one while a timed message is running. A
		// dtext of two characters or fewer (such as an empty string) draws nothing.
		if ((diag > 0) || ((diag == 0) && (bgtimer > 1)))
		{
			if (dtext.Length > 2)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(ScaleX, ScaleX), new Vector2(0, 0));
				GUI.DrawTexture(new Rect(150, 10 + topgap, 500, 130), win);
				GUI.skin.label.font = font1;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				GUI.contentColor = Color.black;
				GUI.Label(new Rect(170, 15 + topgap, 440, 120), dtext);
			}
		}
		// The fade texture narrows as fadey grows by 2.6 screen widths per second; the wipe ends
		// once fadey passes Screen.width + 170. Example: on an 800-pixel screen it takes about
		// (970 - 1) / 2080 ≈ 0.47 s.
		if (fadey < (Screen.width + 170))
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width - fadey + (170 * ScaleX), Screen.height), fade);
			fadey += Screen.width * Time.deltaTime * 2.6f;
		}
		GUI.matrix = GUImatrix;
		// On desktop, Fire1 or Jump advances the conversation only once dtimer has reached 1, and
		// then restarts the 60-step wait.
		if (((diag > 0) && (dtimer == 1)))
		{
			if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Jump"))
			{
				if (Application.platform != RuntimePlatform.Android)
				{
					diag++;
					dtimer = 60;
				}
			}
		}
		// On Android the advance needs Button1Hold == 1, the first frame of a new press. Setting
		// Hold and Press to 3 keeps the same touch from counting again until it is released.
		if (((diag > 0) && (dtimer == 1)) && ((Button1Hold == 1) && (Application.platform == RuntimePlatform.Android)))
		{
			Button1Hold = 3;
			Button1Press = 3;
			diag++;
			dtimer = 60;
		}
		Event e = Event.current;
		// While paused the time scale is nearly zero, so FixedUpdate rarely runs; this decrement
		// lets the Escape debounce drain during the pause.
		if ((pause == 1) && (hitback > 0))
		{
			hitback--;
		}
		// Escape unpauses only when the debounce is already clear; every Escape event then sets it
		// to 20 again, which keeps FixedUpdate from reopening the menu right away.
		if (((e.keyCode == KeyCode.Escape) && (hitback == 0)))
		{
			pause = 0;
			Input.ResetInputAxes();
			openmenu = 0;
			Time.timeScale = 1;
		}
		if ((e.keyCode == KeyCode.Escape))
		{
			hitback = 20;
		}
		if ((pause == 1))
		{
			// This overlay is scaled separately on each axis so the 800×440 virtual rects fill the
			// whole screen.
			GUIUtility.ScaleAroundPivot(new Vector2(ScaleX, ScaleY), new Vector2(0, 0));
			GUI.skin.label.font = font1;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.contentColor = Color.white;
			GUI.DrawTexture(new Rect(0, 0, 800, 440), darky);
			if (Application.platform != RuntimePlatform.Android)
			{
				GUI.Label(new Rect(100, 200, 600, 30), "What? Back to Main Menu?! HIT SPACE.");
			}
			if (Application.platform == RuntimePlatform.Android)
			{
				GUI.Label(new Rect(100, 200, 600, 30), "What? Back to Main Menu?! TAP ME THEN.");
			}
			if (Application.platform != RuntimePlatform.Android)
			{
				GUI.Label(new Rect(100, 400, 600, 30), "Hit Return (Enter) to play!");
			}
			if (Application.platform == RuntimePlatform.Android)
			{
				GUI.Label(new Rect(100, 400, 600, 30), "Tap here to play!");
			}
			// Time.timeScale is restored to 1 before the menu scene loads, so the menu does not
			// start almost frozen.
			if ((e.keyCode == KeyCode.Space))
			{
				Time.timeScale = 1;
				Application.LoadLevel("menu");
			}
			if ((e.keyCode == KeyCode.Return))
			{
				pause = 0;
				Input.ResetInputAxes();
				openmenu = 0;
				Time.timeScale = 1;
			}
			// Clicks are hit-tested in virtual units: x between 100 and 700, with y 190–270
			// returning to the menu and y 390–440 resuming play, matching the two label rows.
			if ((Input.mousePosition.x / ScaleX > 100) && (Input.mousePosition.x / ScaleX < 700))
			{
				if (e.isMouse && ((Screen.height - Input.mousePosition.y) / ScaleY > 190) && ((Screen.height - Input.mousePosition.y) / ScaleY < 270))
				{
					Time.timeScale = 1;
					Application.LoadLevel("menu");
				}
				if (e.isMouse && ((Screen.height - Input.mousePosition.y) / ScaleY > 390) && ((Screen.height - Input.mousePosition.y) / ScaleY < 440))
				{
					pause = 0;
					Input.ResetInputAxes();
					openmenu = 0;
					Time.timeScale = 1;
				}
			}
			GUI.matrix = GUImatrix;
		}
	}

	/// <summary>
	/// Handles pause-menu toggling, the timed message and the dialogue timer, plus the short debug
	/// conversation in states 1–3.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (!Input.GetKey(KeyCode.Escape) && (hitback > 0))
		{
			hitback--;
		}
		// Closing is tested before opening, and it sets hitback to 5, which fails the second
		// test's hitback == 0. So one Escape cannot open and close the menu in the same step.
		if (((Input.GetKey(KeyCode.Escape) && (hitback == 0)) && (openmenu == 1)))
		{
			openmenu = 0;
			hitback = 5;
		}
		if (((Input.GetKey(KeyCode.Escape) && (hitback == 0)) && (openmenu != 1)))
		{
			openmenu = 1;
			hitback = 5;
		}
		if (((openmenu == 1) && (menutimer < 4)))
		{
			menutimer++;
		}
		if (((openmenu == 0) && (menutimer > 0)))
		{
			menutimer--;
		}
		// The menu has to stay requested for four fixed steps before pause takes effect. Time is
		// slowed to 0.00001 instead of 0, so scaled timers barely move.
		if (((openmenu == 1) && (menutimer == 4)))
		{
			pause = 1;
			Time.timeScale = 0.00001f;
		}
		if (bgtimer > 0)
		{
			bgtimer--;
		}
		if (((bgtimer == 1) && (diag == 0)))
		{
			dtext = string.Empty;
		}
		// Only state 1 starts its own timer here; other conversations set dtimer themselves in
		// Diags.
		if (((diag == 1) && (dtimer <= 0)))
		{
			dtimer = 60;
		}
		// The countdown stops at 1 and holds there until OnGUI advances the state. Example: with a
		// 0.02 s fixed step, 60 down to 1 takes 59 steps, about 1.2 s.
		if (((dtimer > 1) && (diag > 0)))
		{
			dtimer--;
		}
		// Locks control for the conversation; a cmov of -5 is brought back to 0.
		if (diag == 1)
		{
			cont = 1;
			mspeed = 0;
			cdir = 1;
			if (cmov == -5)
			{
				cmov = 0;
			}
			dtext = "Herbert:\nAll is lost guys! What is happening? My butt is on fire! This is no way to treat a chubby guy!";
		}
		if (diag == 2)
		{
			dtext = "Herbert:\nHonkety-honk!!";
		}
		if (diag == 3)
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
		}
	}

	/// <summary>
	/// Records the requested track in mwish. The persistent music object is created once and
	/// survives scene loads, and nothing else here starts playback. A scene object named "MusPlay"
	/// is used as it is.
	/// </summary>
	public static void PlayMusic(object id)
	{
		// The prefab is instantiated only when neither a scene "MusPlay" nor an earlier instance
		// exists. Unity names the instance "MusPlay(Clone)", so later calls find it by that name,
		// and DontDestroyOnLoad keeps it across scene loads.
		if (!GameObject.Find("MusPlay"))
		{
			if (!GameObject.Find("MusPlay(Clone)"))
			{
				Transform rmus1;
				rmus1 = (Transform)Instantiate(musplay);
				DontDestroyOnLoad(rmus1.gameObject);
				rmus = rmus1;
			}
		}
		else if (!rmus)
		{
			rmus = GameObject.Find("MusPlay").transform;
		}
		// Volume and looping are reapplied on every call, to whichever object rmus points at.
		musey = (AudioSource)rmus.GetComponent("AudioSource");
		musey.volume = 0.52f;
		musey.loop = true;
		// The unboxing cast requires id to be a boxed int; any other type throws
		// InvalidCastException.
		mwish = (int)id;
	}

	/// <summary>
	/// Plays a named particle burst at pos, which must be a boxed Vector3. The string match uses
	/// object.Equals, which compares string values. "poof1" and "whack1" use their own scene
	/// emitters. The four wind variants and "poofbig" share the "Poof2" emitter, so each of those
	/// branches sets size and world velocity itself instead of relying on the previous call.
	/// </summary>
	public static void Effect(object which, object pos, object etc)
	{
		GameObject poof;
		if (Equals(which, "poof1"))
		{
			poof = GameObject.Find("Poof");
			poof.transform.position = (Vector3)pos;
			poof.particleEmitter.minSize = 0.4f;
			poof.particleEmitter.maxSize = 0.7f;
			poof.particleEmitter.Emit();
		}
		GameObject poof2;
		Vector3 velocity;
		if (Equals(which, "windup"))
		{
			poof2 = GameObject.Find("Poof2");
			poof2.transform.position = (Vector3)pos;
			poof2.particleEmitter.minSize = 0.4f;
			poof2.particleEmitter.maxSize = 0.7f;
			velocity = Vector3.zero;
			// Wind bursts drift 3 units per second along a single axis: up, down, left or right.
			velocity.y = 3;
			poof2.particleEmitter.worldVelocity = velocity;
			poof2.particleEmitter.Emit();
		}
		if (Equals(which, "winddown"))
		{
			poof2 = GameObject.Find("Poof2");
			poof2.transform.position = (Vector3)pos;
			poof2.particleEmitter.minSize = 0.4f;
			poof2.particleEmitter.maxSize = 0.7f;
			velocity = Vector3.zero;
			velocity.y = -3;
			poof2.particleEmitter.worldVelocity = velocity;
			poof2.particleEmitter.Emit();
		}
		if (Equals(which, "windleft"))
		{
			poof2 = GameObject.Find("Poof2");
			poof2.transform.position = (Vector3)pos;
			poof2.particleEmitter.minSize = 0.4f;
			poof2.particleEmitter.maxSize = 0.7f;
			velocity = Vector3.zero;
			velocity.x = -3;
			poof2.particleEmitter.worldVelocity = velocity;
			poof2.particleEmitter.Emit();
		}
		if (Equals(which, "windright"))
		{
			poof2 = GameObject.Find("Poof2");
			poof2.transform.position = (Vector3)pos;
			poof2.particleEmitter.minSize = 0.4f;
			poof2.particleEmitter.maxSize = 0.7f;
			velocity = Vector3.zero;
			velocity.x = 3;
			poof2.particleEmitter.worldVelocity = velocity;
			poof2.particleEmitter.Emit();
		}
		if (Equals(which, "poofbig"))
		{
			poof2 = GameObject.Find("Poof2");
			poof2.transform.position = (Vector3)pos;
			poof2.particleEmitter.minSize = 1.4f;
			poof2.particleEmitter.maxSize = 1.5f;
			velocity = Vector3.zero;
			velocity.y = -0.5f;
			poof2.particleEmitter.worldVelocity = velocity;
			poof2.particleEmitter.Emit();
		}
		if (Equals(which, "whack1"))
		{
			GameObject.Find("Whack").transform.position = (Vector3)pos;
			GameObject.Find("Whack").particleEmitter.Emit();
		}
	}

	/// <summary>
	/// Called at the end of every Update. It runs per-scene setup (boss resets, music, kill
	/// heights, camera bounds) and then the conversation state machine. Each state block sets the
	/// dialogue text and any animation for its diag value, and the closing state of each sequence
	/// releases control.
	/// </summary>
	public virtual void Diags()
	{
		float levelxmin = -11.5f;
		float levelymax = 8.5f;
		// During their first moments, lvl9d and lvl9f reset the boss3 and boss4 flags to 0.
		if ((Application.loadedLevelName == "lvl9d") && (Time.timeSinceLevelLoad < 1))
		{
			SetVal("boss3", 0);
			SetVal("boss4", 0);
		}
		if ((Application.loadedLevelName == "lvl9f") && (Time.timeSinceLevelLoad < 0.4f))
		{
			SetVal("boss3", 0);
			SetVal("boss4", 0);
		}
		// Each scene requests its track during its first second (0.6 s for lvl9e and lvl9f), once
		// per frame within that window, unless MusicState is 2.
		if (((Application.loadedLevelName == "lvl1") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(2);
		}
		if (((Application.loadedLevelName == "lvl2") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(2);
		}
		if (((Application.loadedLevelName == "lvl2b") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(8);
		}
		if (((Application.loadedLevelName == "lvl3") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(6);
		}
		if (((Application.loadedLevelName == "lvl3b") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(6);
		}
		if (((Application.loadedLevelName == "lvl4") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(9);
		}
		if (((Application.loadedLevelName == "lvl5") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(12);
		}
		if (((Application.loadedLevelName == "lvl5b") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(12);
		}
		if (((Application.loadedLevelName == "lvl6") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(7);
		}
		if (((Application.loadedLevelName == "lvl7") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(8);
		}
		if (((Application.loadedLevelName == "lvl8") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(8);
		}
		if (((Application.loadedLevelName == "lvl9") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(6);
		}
		if (((Application.loadedLevelName == "lvl9a") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(5);
		}
		if (((Application.loadedLevelName == "lvl9b") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(5);
		}
		if (((Application.loadedLevelName == "lvl9c") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(4);
		}
		if (((Application.loadedLevelName == "lvl9d") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 1))
		{
			PlayMusic(13);
		}
		if (((Application.loadedLevelName == "lvl9e") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 0.6f))
		{
			PlayMusic(13);
		}
		if (((Application.loadedLevelName == "lvl9f") && (MusicState != 2)) && (Time.timeSinceLevelLoad < 0.6f))
		{
			PlayMusic(6);
		}
		if (Application.loadedLevelName == "lvl1")
		{
			// In lvl1, falling below y -24 is fatal only down to y -35; lower positions are not
			// caught here.
			if (player.position.y < -24)
			{
				if (player.position.y > -35)
				{
					// A fatal fall sets current hearts to 0 and raises hurt; the same pair is used
					// for every kill height below.
					hpis = 0;
					hurt = 1;
				}
			}
		}
		if (Application.loadedLevelName == "lvl2")
		{
			if (player.position.y < -24)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if (Application.loadedLevelName == "lvl2b")
		{
			if (player.position.y < -38)
			{
				if (player.position.x > 68)
				{
					hpis = 0;
					hurt = 1;
				}
			}
		}
		if ((Application.loadedLevelName == "lvl2b"))
		{
			LevelMinX = (int)levelxmin;
			LevelMaxX = 162;
			LevelTopY = (int)levelymax;
			LevelBottomY = -31;
		}
		// This block comes after the general lvl2b bounds, so while the player is at x <= 68 the
		// bottom bound of -31 is replaced by -55 in the same frame.
		if (((Application.loadedLevelName == "lvl2b") && (player.position.x <= 68)))
		{
			LevelMinX = (int)levelxmin;
			LevelMaxX = 162;
			LevelTopY = (int)levelymax;
			LevelBottomY = -55;
		}
		if ((Application.loadedLevelName == "lvl3"))
		{
			LevelMinX = -12;
			LevelMaxX = 202;
			LevelTopY = 52;
			LevelBottomY = 6;
		}
		if (Application.loadedLevelName == "lvl3")
		{
			if (player.position.y < 0)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if (Application.loadedLevelName == "lvl3b")
		{
			if (player.position.y < 0)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl3b"))
		{
			LevelMinX = -12;
			LevelMaxX = 202;
			LevelTopY = 62;
			LevelBottomY = 5;
		}
		if ((Application.loadedLevelName == "lvl4"))
		{
			LevelMinX = -1;
			LevelMaxX = 402;
			LevelTopY = 51;
			LevelBottomY = 3;
		}
		if (Application.loadedLevelName == "lvl4")
		{
			if (player.position.y < 1)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl5"))
		{
			LevelMinX = 0;
			LevelMaxX = 416;
			LevelTopY = 58;
			LevelBottomY = -1;
		}
		if (Application.loadedLevelName == "lvl5")
		{
			if (player.position.y < -3)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if (Application.loadedLevelName == "lvl5b")
		{
			if (player.position.y < -3)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl6"))
		{
			LevelMinX = 2;
			LevelMaxX = 360;
			LevelTopY = 64;
			LevelBottomY = -2;
		}
		if (Application.loadedLevelName == "lvl6")
		{
			if (player.position.y < -3)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if (Application.loadedLevelName == "lvl7")
		{
			if (player.position.y < -106)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl7"))
		{
			LevelMinX = 2;
			LevelMaxX = 200;
			LevelTopY = 55;
			LevelBottomY = -103;
		}
		if ((Application.loadedLevelName == "lvl8"))
		{
			LevelMinX = 1;
			LevelMaxX = 392;
			LevelTopY = 55;
			LevelBottomY = -1;
		}
		if (Application.loadedLevelName == "lvl8")
		{
			if (player.position.y < -3)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl9"))
		{
			LevelMinX = 1;
			LevelMaxX = 291;
			LevelTopY = 55;
			LevelBottomY = 1;
		}
		if (Application.loadedLevelName == "lvl9")
		{
			if (player.position.y < -2)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl9b"))
		{
			LevelMinX = -16;
			LevelMaxX = 96;
			LevelTopY = 23;
			LevelBottomY = -29;
		}
		if (Application.loadedLevelName == "lvl9b")
		{
			if (player.position.y < -31)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl9c"))
		{
			LevelMinX = -16;
			LevelMaxX = 500;
			LevelTopY = 20;
			LevelBottomY = -20;
		}
		if (Application.loadedLevelName == "lvl9c")
		{
			if (player.position.y < -22)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl9d"))
		{
			LevelMinX = -1;
			LevelMaxX = 333;
			LevelTopY = 74;
			LevelBottomY = -2;
		}
		if (Application.loadedLevelName == "lvl9d")
		{
			if (player.position.y < -4)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl9e"))
		{
			LevelMinX = -1;
			LevelMaxX = 369;
			LevelTopY = 50;
			LevelBottomY = -1;
		}
		if (Application.loadedLevelName == "lvl9e")
		{
			if (player.position.y < -4)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		if ((Application.loadedLevelName == "lvl9f"))
		{
			LevelMinX = -10;
			LevelMaxX = 481;
			LevelTopY = 39;
			LevelBottomY = -119;
		}
		if (Application.loadedLevelName == "lvl9f")
		{
			if (player.position.y < -122)
			{
				hpis = 0;
				hurt = 1;
			}
		}
		// Uses the build index of the loaded scene, not its name.
		if (((debug == 1) && (Application.loadedLevel >= 4)))
		{
			adjump = 1;
		}
		if (((debug == 1) && (Application.loadedLevel >= 8)))
		{
			abash = 1;
		}
		// The intro runs once per save: during the first four seconds of lvl1, an absent "intro"
		// flag (GetVal returns -1) starts state 5 and the flag is set at once.
		if ((((Application.loadedLevelName == "lvl1") && (Time.timeSinceLevelLoad < 4)) && (GetVal("intro") <= 0)))
		{
			SetVal("intro", 1);
			diag = 5;
			dtimer = 60;
		}
		Vector3 playerpos;
		Vector3 blockpos;
		// Pins the player at the bed position with the sleep animation playing. The long-timer
		// step works like this: a dtimer below 100 is raised to 1000, FixedUpdate counts it down,
		// and once it falls below 900 (about 101 steps later) the state moves to 6 with a normal
		// 60-step timer.
		if (diag == 5)
		{
			cont = 1;
			mspeed = 0;
			cdir = 1;
			if (cmov == -5)
			{
				cmov = 0;
			}
			dtext = string.Empty;
			Animate(HerbObject, 0.5f, 0.1f, "sleep");
			dir = 1;
			cani = 20;
			cdir = 20;
			cani = 20;
			// A near-zero djump is written to the motor while the player is pinned; state 7 then
			// raises it to 2.
			motor.djump = 0.00001f;
			playerpos = player.position;
			playerpos.x = 21.15f;
			playerpos.y = -5.61f;
			player.position = playerpos;
			if (dtimer < 100)
			{
				dtimer = 1000;
			}
			if ((dtimer > 100) && (dtimer < 900))
			{
				diag = 6;
				dtimer = 60;
			}
		}
		if (diag == 6)
		{
			dtext = "Herbert:\nZzzz... \n\n   ...  *nom nom*";
			playerpos = player.position;
			playerpos.x = 21.15f;
			playerpos.y = -5.61f;
			player.position = playerpos;
		}
		if (diag == 7)
		{
			dtext = "Herbert:\nWhat...?";
			// For the first ten steps of this line (dtimer 60 down to 51), the motor is forced
			// into a jump.
			if (dtimer > 50)
			{
				motor.djump = 2;
				motor.grounded = false;
				motor.jumping.jumping = true;
			}
			Animate(HerbObject, 0.5f, 0.7f, "ouch");
		}
		if (diag == 8)
		{
			dtext = "Herbert:\nWhy is my bed in a tree!!";
			Animate(HerbObject, 0.5f, 0.4f, "stopped");
			dir = 0;
		}
		if (diag == 9)
		{
			dtext = "Herbert:\nWhat nonsense is this!";
			dir = 1;
		}
		if (diag == 10)
		{
			dtext = string.Empty;
			// Same long-timer pause as state 5, but it leaves once dtimer falls below 880 (about
			// 121 steps after being set to 1000).
			if (dtimer < 100)
			{
				dtimer = 1000;
			}
			if ((dtimer > 100) && (dtimer < 880))
			{
				diag = 11;
				dtimer = 60;
			}
			gospd = 0.65f;
			cani = 0;
		}
		if (diag == 11)
		{
			gospd = 0;
			dtext = "Herbert:\nMy hippo cave is all caved in! How horrific! Who'd do that to a puny little hippo like me?!";
		}
		if (diag == 12)
		{
			dtext = "Herbert:\nI... I...!!!! I shall find the culprit! \n\nJUSTICE!!";
		}
		// Closes the intro: it clears the control lock, text, timer and movement values and
		// returns diag to 0. The same reset closes every other conversation.
		if (diag == 13)
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
		}
		// The ability pickup conversations (states 20 and 30) start their own 60-step timer,
		// because FixedUpdate does that only for state 1.
		if (diag == 20)
		{
			if (dtimer <= 0)
			{
				dtimer = 60;
			}
			cont = 1;
			cdir = 1;
			mspeed = 0;
			cmov = 0;
			dtext = "Herbert:\nWhat!!!! Hold it! This was an important hippobility orb thing!";
		}
		if (diag == 21)
		{
			dtext = "Herbert:\nI think I can use my attack to get higher for a bit now! What a nice idea!";
		}
		// State 22 closes the attack-ability conversation; 40 and 50 are also treated as immediate
		// end states.
		if ((diag == 22) || (diag == 40) || (diag == 50))
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
		}
		if (diag == 30)
		{
			if (dtimer <= 0)
			{
				dtimer = 60;
			}
			cont = 1;
			cdir = 1;
			mspeed = 0;
			cmov = 0;
			dtext = "Herbert:\nGULP!! This feels new yet not!";
		}
		if (diag == 31)
		{
			dtext = "Herbert:\nLooks like I can do a stomp move now! All I need is to go DOWN when in midair. It is highly destructive and retro!";
		}
		if (diag == 32)
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
		}
		if (diag == 60)
		{
			if (dtimer <= 0)
			{
				dtimer = 60;
			}
			dir = 1;
			cdir = 1;
			cont = 1;
			mspeed = 0;
			cmov = 0;
			dtext = "Herbert:\nWHOAA! A big blue elephant! Cool!";
			// In debug mode the boss1 conversation jumps to 67, which runs further down in this
			// same call.
			if (debug == 1)
			{
				diag = 67;
			}
		}
		if (diag == 61)
		{
			dtext = "Eloquent Bellofant:\nYou insipid little wobbly person!";
		}
		if (diag == 62)
		{
			dtext = "Herbert:\nWhoa hey! Your aura is kind of aggressive-colored, man!";
		}
		if (diag == 63)
		{
			dtext = "Eloquent Bellofant:\nStop stealing my bells, Herbert the Hippo! THEY ARE ALL THE PROPERTY OF MOI!";
		}
		if (diag == 64)
		{
			dtext = "Herbert:\nFinders, Keepers! They're just laying around everywhere, usually behind secret hidden walls and stuff.";
		}
		if (diag == 65)
		{
			dtext = "Eloquent Bellofant:\nYour opinion is asinine! I believe I will do some hippo stomping now! Don't dare run between my ele-feet...!";
		}
		if (diag == 66)
		{
			dtext = "Herbert:\nOh deary...!";
		}
		// Ends the boss1 conversation: it marks the boss1 flag 2, switches to track 4 and raises
		// "Blockme" to y 11.
		if (diag == 67)
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
			SetVal("boss1", 2);
			PlayMusic(4);
			blockpos = GameObject.Find("Blockme").transform.position;
			blockpos.y = 11;
			GameObject.Find("Blockme").transform.position = blockpos;
		}
		// The fairy toll conversation depends on the "paidfairy" flag. Unpaid, states 70–79 branch
		// at 76 on bellcount: 5 or fewer ends the talk at 77, while 6 or more continues to 79,
		// which stores the flag and sets bellpaid to 6.
		if (GetVal("paidfairy") <= 0)
		{
			if (diag == 70)
			{
				if (dtimer <= 0)
				{
					dtimer = 60;
				}
				cdir = 1;
				cont = 1;
				mspeed = 0;
				cmov = 0;
				dtext = "Herbert:\nHello little fairy!";
			}
			if (diag == 71)
			{
				dtext = "Fat Fairy:\nMuahaha...! It is you. The hippo thing from the cave. You cannot pass!";
				Animate(GameObject.Find("bigfairy"), 0.2f, 0.2f, "spell");
			}
			if (diag == 72)
			{
				dtext = "Herbert:\nBUT WHY!!";
			}
			if (diag == 73)
			{
				dtext = "Fat Fairy:\nWe're HORRIBLE fairies, so we'll make you PAY to get through here. I want 6 golden bells!!";
				Animate(GameObject.Find("bigfairy"), 0.2f, 0.2f, "stopped");
			}
			if (diag == 74)
			{
				dtext = "Herbert:\n6 bells?! Outrageously expensive!";
			}
			if (diag == 75)
			{
				dtext = "Fat Fairy:\nWahaha! Are you to poor?!";
			}
			if (bellcount <= 5)
			{
				if (diag == 76)
				{
					dtext = "Herbert:\nYes...! I must go and get some more bells.";
				}
				if (diag == 77)
				{
					cont = 0;
					cdir = 0;
					dtext = string.Empty;
					diag = 0;
					dtimer = 0;
					cani = 0;
					cmov = 0;
				}
			}
			if (bellcount >= 6)
			{
				if (diag == 76)
				{
					dtext = "Herbert:\nNo. I'm quite rich in bells!";
				}
				if (diag == 77)
				{
					dtext = "Fat Fairy:\nThanks! Hey, I'll tell you a secret... the bot thing on the mountain exploded your house!";
				}
				if (diag == 78)
				{
					dtext = "Herbert:\nBut why!! Excuse me Fat Fairy, but I gotta go and see who is in charge of that bot!!";
				}
				if (diag == 79)
				{
					cont = 0;
					cdir = 0;
					dtext = string.Empty;
					diag = 0;
					dtimer = 0;
					cani = 0;
					cmov = 0;
					// After this, diag is 0, so the paid-branch block below does nothing in this
					// call.
					SetVal("paidfairy", 1);
					bellpaid = 6;
				}
			}
		}
		if (GetVal("paidfairy") == 1)
		{
			if (diag == 70)
			{
				if (dtimer <= 0)
				{
					dtimer = 60;
				}
				cdir = 1;
				cont = 1;
				mspeed = 0;
				cmov = 0;
				dtext = "Herbert:\nYo, fairy!";
			}
			if (diag == 71)
			{
				dtext = "Fat Fairy:\nWe're so gonna prank you coz' we hate you! Hahaha.";
				Animate(GameObject.Find("bigfairy"), 0.2f, 0.2f, "spell");
			}
			if (diag == 72)
			{
				dtext = "Herbert:\nYou are really horrible fairies!!";
				Animate(GameObject.Find("bigfairy"), 0.2f, 0.2f, "stopped");
			}
			if (diag == 73)
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
			}
		}
		if (((diag > 70) && (diag < 80)) && (dtimer > 30))
		{
			dtimer = 30;
		}
		// Ends in state 83 with the boss2 flag set to 2, track 4, and "Blockme" raised to y 5.
		if (diag == 80)
		{
			if (dtimer <= 0)
			{
				dtimer = 60;
			}
			dir = 1;
			cdir = -1;
			cont = 1;
			mspeed = 0;
			cmov = 0;
			dtext = "Beep Boop Robot:\nHello! You are abvout to be neutralized! You are too close to Masters hideout!";
		}
		if (diag == 81)
		{
			dtext = "Herbert:\nOh, don't be silly. You're just a rusty bucket!";
		}
		if (diag == 82)
		{
			dtext = "Beep Boop Robot:\nI shall beep the boop out of you! DISMANTLE TARGET!";
		}
		if (diag == 83)
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
			SetVal("boss2", 2);
			PlayMusic(4);
			blockpos = GameObject.Find("Blockme").transform.position;
			blockpos.y = 5;
			GameObject.Find("Blockme").transform.position = blockpos;
		}
		// Heart seller before the first purchase: state 92 waits for a left/right choice, 93/94
		// handle the sale and 96/97 the refusal.
		if (GetVal("heart1") <= 0)
		{
			if (diag == 90)
			{
				if (dtimer <= 0)
				{
					dtimer = 60;
				}
				cdir = 1;
				cont = 1;
				mspeed = 0;
				cmov = 0;
				dtext = "Herbert:\nHello heartguy!";
			}
			if (diag == 91)
			{
				dtext = "The Heartguy:\nMan! Hey man! Wanna buy a heart from the heart dude?! Only 15 bucks.";
				Animate(GameObject.Find("heartguy"), 0.55f, 0.2f, "yay");
			}
			if (diag == 92)
			{
				dtext = "Herbert:\nUm...!! \n\nLEFT: YES | RIGHT: NO";
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
				// Holding dtimer at 25 or above keeps it from reaching 1, so OnGUI cannot skip the
				// choice; only a left or right input moves the state on.
				if (dtimer < 20)
				{
					dtimer = 25;
				}
				if (Input.GetButton("left") || (input == "left"))
				{
					diag = 93;
					dtimer = 60;
				}
				if (Input.GetButton("right") || (input == "right"))
				{
					diag = 96;
					dtimer = 60;
				}
			}
			if ((diag == 93) && (money >= 15))
			{
				dtext = "The Heartguy:\nDeal, man. Have fun chillin' with that heart, brah. You as chill as me now.";
				Animate(GameObject.Find("heartguy"), 0.55f, 0.2f, "yay");
			}
			if ((diag == 93) && (money < 15))
			{
				dtext = "The Heartguy:\nNo way. Need more coins, nostrils.";
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
			// The purchase happens in state 94, after OnGUI advances from 93. Money is checked
			// again here with the same 15 threshold, so the line shown in 93 matches the outcome.
			if ((diag == 94) && (money >= 15))
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
				money -= 15;
				// Raising the maximum and refilling current hearts adds one filled heart to the
				// HUD.
				HpMax++;
				hpis = HpMax;
				SetVal("heart1", 1);
			}
			if ((diag == 94) && (money < 15))
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
			if (diag == 96)
			{
				dtext = "The Heartguy:\nYou never gonna be as chill as me, man.";
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
			if (diag == 97)
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
		}
		if (GetVal("heart1") >= 1)
		{
			if (diag == 90)
			{
				if (dtimer <= 0)
				{
					dtimer = 60;
				}
				cdir = 1;
				cont = 1;
				mspeed = 0;
				cmov = 0;
				dtext = "Herbert:\nHeartguy!!!";
			}
			if (diag == 91)
			{
				dtext = "The Heartguy:\nYeah, man! Feeeeel the loooove.";
				Animate(GameObject.Find("heartguy"), 0.55f, 0.2f, "yay");
			}
			if (diag == 92)
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
		}
		// Second heart seller, with the same flow as the first but in states 100–107 and a price
		// of 50.
		if (GetVal("heart2") <= 0)
		{
			if (diag == 100)
			{
				if (dtimer <= 0)
				{
					dtimer = 60;
				}
				cdir = 1;
				cont = 1;
				mspeed = 0;
				cmov = 0;
				dtext = "Herbert:\nIt is the Heartguy! Yey!";
			}
			if (diag == 101)
			{
				dtext = "The Heartguy:\nDuuuuude!! You lock fatigued, man. Do ya need some energy? Only 50 coins, dude.";
				Animate(GameObject.Find("heartguy"), 0.55f, 0.2f, "yay");
			}
			if (diag == 102)
			{
				dtext = "Herbert:\nUm...!! \n\nLEFT: YES | RIGHT: NO";
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
				if (dtimer < 20)
				{
					dtimer = 25;
				}
				if (Input.GetButton("left") || (input == "left"))
				{
					diag = 103;
					dtimer = 60;
				}
				if (Input.GetButton("right") || (input == "right"))
				{
					diag = 106;
					dtimer = 60;
				}
			}
			if ((diag == 103) && (money >= 50))
			{
				dtext = "The Heartguy:\nWhoa hey. Desperate for that heart, eh? Here ya go.";
				Animate(GameObject.Find("heartguy"), 0.55f, 0.2f, "yay");
			}
			if ((diag == 103) && (money < 50))
			{
				dtext = "The Heartguy:\nDon't be a lamer, dude. Get more money.";
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
			if ((diag == 104) && (money >= 50))
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
				money -= 50;
				HpMax++;
				hpis = HpMax;
				SetVal("heart2", 1);
			}
			if ((diag == 104) && (money < 50))
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
			if (diag == 106)
			{
				dtext = "The Heartguy:\nDude. You'll DIE, dude. DIEEEE!!!";
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
			if (diag == 107)
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
		}
		if (GetVal("heart2") >= 1)
		{
			if (diag == 100)
			{
				if (dtimer <= 0)
				{
					dtimer = 60;
				}
				cdir = 1;
				cont = 1;
				mspeed = 0;
				cmov = 0;
				dtext = "Herbert:\nHeartguy my buddy!!!";
			}
			if (diag == 101)
			{
				dtext = "The Heartguy:\nLet's keep it professional, dude.";
				Animate(GameObject.Find("heartguy"), 0.55f, 0.2f, "yay");
			}
			if (diag == 102)
			{
				cont = 0;
				cdir = 0;
				dtext = string.Empty;
				diag = 0;
				dtimer = 0;
				cani = 0;
				cmov = 0;
				Animate(GameObject.Find("heartguy"), 0.2f, 0.2f, "stopped");
			}
		}
		// In debug mode the boss3 conversation jumps to 117, which runs later in this same call
		// with a short timer.
		if ((diag == 110) && (debug == 1))
		{
			diag = 117;
			dtimer = 10;
		}
		if (diag == 110)
		{
			dir = 1;
			cdir = 1;
			cont = 1;
			mspeed = 0;
			cmov = 0;
			dtext = "???:\nWell well. Welcome. Have we... met before?";
			Animate(GameObject.Find("dad"), 0.2f, 0.2f, "falling");
		}
		if (diag == 111)
		{
			dtext = "Herbert:\nNo. But you are the one who destroyed my house, right?";
		}
		if (diag == 112)
		{
			dtext = "???:\nOh. Well. I HAD to test my UfoBot's weapon system. Acceptable Causalties.";
			Animate(GameObject.Find("dad"), 0.2f, 0.2f, "glasses");
		}
		if (diag == 113)
		{
			dtext = "???:\nBut say... how did you defeat my world-conquering blob army?!";
		}
		if (diag == 114)
		{
			dtext = "Herbert:\nI squished them... with my BUTT!\nAnd now it's YOUR turn!";
		}
		if (diag == 115)
		{
			dtext = "Alfonso the 3rd:\nI, Alfonso the 3rd, shall do away with you as I did with this silly fat kitty earlier! ENGARDE!!";
			Animate(GameObject.Find("dad"), 0.2f, 0.2f, "jumping");
		}
		if (diag == 116)
		{
			dtext = "Herbert:\nHuh? A fat Kitty...?";
			Animate(GameObject.Find("dad"), 0.2f, 0.2f, "glasses");
		}
		// Ends in state 117 with the boss3 flag set to 2, track 4, and "Block" raised to y 6.
		if (diag == 117)
		{
			Animate(GameObject.Find("dad"), 0.2f, 0.2f, "glasses");
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
			SetVal("boss3", 2);
			PlayMusic(4);
			blockpos = GameObject.Find("Block").transform.position;
			blockpos.y = 6;
			GameObject.Find("Block").transform.position = blockpos;
		}
		if ((diag == 130) && (debug == 1))
		{
			diag = 137;
			dtimer = 10;
		}
		if (diag == 130)
		{
			dir = 0;
			cdir = 1;
			cont = 1;
			mspeed = 0;
			cmov = 0;
			// The opening line appears only after the timer has dropped below 40.
			if (dtimer < 40)
			{
				dtext = "Kittey:\nHerbie!!!!!!";
			}
			Animate(GameObject.Find("kitty"), 0.4f, 0.2f, "help");
		}
		if (diag == 131)
		{
			dtext = "Herbert:\nKittey!!!!!!";
		}
		if (diag == 132)
		{
			dtext = "Blob Monster:\nBlorblorb!!!!!!";
			if (dtimer > 15)
			{
				shake = 3;
			}
		}
		if (diag == 133)
		{
			dtext = "Kittey:\nThe evil blob monster wants to eat me! It is angry because that monocle guy used it's blob-goo to make his blob army!!";
		}
		if (diag == 134)
		{
			dtext = "Herbert:\nYou shall not be blobbified today, Kittey!";
		}
		if (diag == 135)
		{
			dtext = "Kittey:\nAwesome!! You are almost as cool as I am!";
		}
		if (diag == 136)
		{
			dtext = "Herbert:\nRargh!! Herbert Attack Mode: ENGAGED! BASH!!";
		}
		// Ends in state 137 with the boss4 flag set to 2 and track 4.
		if (diag == 137)
		{
			cont = 0;
			cdir = 0;
			dtext = string.Empty;
			diag = 0;
			dtimer = 0;
			cani = 0;
			cmov = 0;
			SetVal("boss4", 2);
			PlayMusic(4);
		}
	}

	/// <summary>
	/// Finds whether a point lies inside any object tagged "Water". It returns 0 when outside all
	/// of them, 1 in the upper half of one and 2 in the lower half, using collider half-sizes
	/// around the transform position; when several overlap, the last one checked decides. Example:
	/// water at y 10 with height 4 gives 1 for yy 11, 2 for yy 9, and 0 for yy 13.
	/// </summary>
	public static int WaterCheck(float xx, int yy)
	{
		int i = 0;
		GameObject[] waterz = null;
		waterz = GameObject.FindGameObjectsWithTag("Water");
		float fx;
		float fy;
		foreach (GameObject water in waterz)
		{
			fx = water.collider.bounds.size.x / 2;
			fy = water.collider.bounds.size.y / 2;
			if ((xx >= (water.transform.position.x - fx)))
			{
				if ((xx <= (water.transform.position.x + fx)))
				{
					if ((yy <= (water.transform.position.y + fy)))
					{
						if ((yy >= (water.transform.position.y - fy)))
						{
							if ((yy >= water.transform.position.y))
							{
								i = 1;
							}
							if ((yy < water.transform.position.y))
							{
								i = 2;
							}
						}
					}
				}
			}
		}
		return i;
	}

	/// <summary>
	/// Planar distance that ignores z.
	/// </summary>
	public static float Dist(Vector3 pos1, Vector3 pos2)
	{
		return Vector2.Distance(new Vector2(pos1.x, pos1.y), new Vector2(pos2.x, pos2.y));
	}

	/// <summary>
	/// Counts collected bells in slots id*10 to id*10+9. Example: id 3 reads slots 30–39. With 150
	/// slots, id must be 0–14, or the loop indexes past the array.
	/// </summary>
	public static int GetBells(int id)
	{
		int i = id * 10;
		int count = 0;
		for (i = id * 10; i < ((id * 10) + 10); i++)
		{
			if ((bells[i] >= 1))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts collected coins in slots id*20 to id*20+19; with 300 slots, id must be 0–14.
	/// </summary>
	public static int GetCoins(int id)
	{
		int i = id * 20;
		int count = 0;
		for (i = id * 20; i < ((id * 20) + 20); i++)
		{
			if ((coins[i] >= 1))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts collected coin slots across all levels.
	/// </summary>
	public static int GetAllCoins()
	{
		int i = 0;
		int count = 0;
		for (i = 0; i < coins.Length; i++)
		{
			if ((coins[i] >= 1))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Resets the per-scene statics to their defaults without touching saved progress such as
	/// bells, coins, named values, money or hearts. A bellcount of -1 asks Update for a recount,
	/// CurrentLevel -1 means no level row until Update copies levelid, and a fadey of 1 restarts
	/// the fade wipe.
	/// </summary>
	public virtual void Main()
	{
		debug = 0;
		BossHp = 0;
		customcam = 0;
		blowx = 0;
		blowy = 0;
		mookcall = 0;
		mookwhat = string.Empty;
		shake = 0;
		explode = 0;
		edist = 0;
		InWind = 0;
		LevelTopY = 0;
		LevelBottomY = 0;
		LevelMinX = 0;
		LevelMaxX = 0;
		overstop = 0;
		dir = 1;
		cmov = 0;
		cani = 0;
		cdir = 0;
		cont = 0;
		mspeed = 0;
		upping = 0;
		downing = 0;
		climby = 0;
		noclimb = 0;
		nodown = 0;
		menutimer = 0;
		openmenu = 0;
		pause = 0;
		fulljump = 0;
		fadey = 1;
		diag = 0;
		dtimer = 0;
		dtext = string.Empty;
		dname = string.Empty;
		btimer = -2;
		downbash = 0;
		carry = null;
		ouch = 0;
		hurt = 0;
		CurrentLevel = -1;
		bshow = 0;
		dired = 0;
		bellcount = -1;
		input = " ";
		Button1Press = 0;
		Button2Press = 0;
		Button1Hold = 0;
		Button2Hold = 0;
		gospd = 0;
		hitback = 0;
	}
}
