/*
 * Runs a nine-marker map screen: it puts the player on one marker, walks them between markers on
 * input, shows each marker by its LevelCleared value, and loads scene "lvl1" to "lvl9" for the
 * chosen marker. Each frame Update picks the target marker `id`, moves the player a step toward it
 * into `newpos`, and drives the `etimer` entry sequence. LateUpdate then turns the model by
 * comparing `before` and `after`. OnGUI reads `id`, `newpos` and `per` to draw the label and the
 * bell counter. FixedUpdate runs a short autosave countdown that shows and hides `disk`.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class LVLgo : MonoBehaviour
{
	/// <summary>
	/// Markers for levels 1 to 9, each read for its position (the player stands 0.5 above it) and
	/// its renderer (shown, hidden or blinking).
	/// </summary>
	public Transform lvl1;
	public Transform lvl2;
	public Transform lvl3;
	public Transform lvl4;
	public Transform lvl5;
	public Transform lvl6;
	public Transform lvl7;
	public Transform lvl8;
	public Transform lvl9;
	public Font font;
	/// <summary>
	/// Idle-frame countdown that must reach 0 before input can change `id` or start an entry; Main
	/// sets it to 4.
	/// </summary>
	public int keys;
	public Texture2D bell;
	public Transform disk;
	/// <summary>
	/// Index 1 to 9 of the marker the player is walking to or standing on. Update, OnGUI and the
	/// scene loads all key off it.
	/// </summary>
	private int id;
	/// <summary>
	/// 0 until the one-time placement in Update has run, then 1.
	/// </summary>
	public int put;
	/// <summary>
	/// Player position taken in Update before this frame's move; LateUpdate subtracts it from
	/// `after` to get the frame's x movement.
	/// </summary>
	public Vector3 before;
	public Vector3 after;
	/// <summary>
	/// Entry phases: 0 idle, 1 to 1.5 the click frame, 1.5 to 5 a wait with the model facing
	/// forward, 5 or more loads the scene and resets to 0.
	/// </summary>
	public float etimer;
	/// <summary>
	/// Autosave countdown in fixed steps: the save happens at 40 and the disk icon is hidden again
	/// at 3.
	/// </summary>
	public int savetim;
	public int first;
	/// <summary>
	/// Lerped position for this frame. Update writes it to the player, and it is also the reference
	/// for the arrival tests.
	/// </summary>
	public Vector2 newpos;
	/// <summary>
	/// Phase of the blink for markers whose LevelCleared value is exactly 1; it wraps from above 5
	/// to 0.
	/// </summary>
	public float t1;
	/// <summary>
	/// Overall percentage shown in the stats line; it is only recalculated during the first 0.6 s
	/// after load.
	/// </summary>
	public int per;
	
	/// <summary>
	/// Changes only the Y Euler angle of the model's rotation, so X and Z stay as they are. Because
	/// `position` and `rotation` return copies, each helper edits a local and writes it back.
	/// </summary>
	private static void SetAniRotationY(float y)
	{
		Quaternion rot = M.HerbObject.transform.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = y;
		rot.eulerAngles = euler;
		M.HerbObject.transform.rotation = rot;
	}
	
	/// <summary>
	/// Changes one axis of the player's position and keeps the other two.
	/// </summary>
	private static void SetPlayerX(float x)
	{
		Vector3 pos = M.player.position;
		pos.x = x;
		M.player.position = pos;
	}
	
	private static void SetPlayerY(float y)
	{
		Vector3 pos = M.player.position;
		pos.y = y;
		M.player.position = pos;
	}
	
	public void  Awake()
	{
		// Clears input state on load so a button still registering from the previous scene does
		// not count here; the save icon stays hidden until FixedUpdate shows it.
		Input.ResetInputAxes();
		disk.renderer.enabled = false;
	}
	
	public void  FixedUpdate()
	{
		// This runs on the first fixed step only. The autosave countdown starts only if `M.LevelCleared1`
		// is already 2 or more.
		if (first == 0)
		{
			if (M.LevelCleared1 >= 2) savetim = 60;
			first = 1;
		}
		// Trace: step 1 sets 60 and decrements to 59, so the save fires on step 20 and the icon
		// hides on step 57. At a 0.02 s fixed step that is about 0.4 s and 1.14 s.
		if (savetim > 0) savetim--;
		if (savetim == 40)
		{
			M.Save();
			disk.renderer.enabled = true;
		}
		if (savetim == 3) disk.renderer.enabled = false;
	}
	
	public void  Update()
	{
		
		
		M.loaded = 0;
		
		
		// Runs before placement, so a fresh state places the player on marker 1. LevelCleared1
		// becomes 1, which makes marker 1 blink and allows moves back to it.
		if (M.LevelCleared1 == 0) {M.FromLevel = 1; M.LevelCleared1 = 1;}
		// Placement happens once. The player stands 0.5 units above the marker, which is the same
		// offset every walk target uses. A `fromlvl` of 0 or below, or above 9, also falls back to
		// marker 1.
		if (put == 0) 
		{
			SetAniRotationY(180);
			id = M.FromLevel;
			if (M.FromLevel <= 0 || M.FromLevel > 9) {SetPlayerX(lvl1.position.x); SetPlayerY(lvl1.position.y+0.5f); id = 1;}
			if (M.FromLevel == 1) {SetPlayerX(lvl1.position.x); SetPlayerY(lvl1.position.y+0.5f);}
			if (M.FromLevel == 2) {SetPlayerX(lvl2.position.x); SetPlayerY(lvl2.position.y+0.5f);}
			if (M.FromLevel == 3) {SetPlayerX(lvl3.position.x); SetPlayerY(lvl3.position.y+0.5f);}
			if (M.FromLevel == 4) {SetPlayerX(lvl4.position.x); SetPlayerY(lvl4.position.y+0.5f);}
			if (M.FromLevel == 5) {SetPlayerX(lvl5.position.x); SetPlayerY(lvl5.position.y+0.5f);}
			if (M.FromLevel == 6) {SetPlayerX(lvl6.position.x); SetPlayerY(lvl6.position.y+0.5f);}
			if (M.FromLevel == 7) {SetPlayerX(lvl7.position.x); SetPlayerY(lvl7.position.y+0.5f);}
			if (M.FromLevel == 8) {SetPlayerX(lvl8.position.x); SetPlayerY(lvl8.position.y+0.5f);}
			if (M.FromLevel == 9) {SetPlayerX(lvl9.position.x); SetPlayerY(lvl9.position.y+0.5f);}
			put = 1;
		}
		before = M.player.position;
		
		// The Lerp moves the player a fraction of the remaining gap each frame. At 60 fps
		// 4*deltaTime is about 0.067, so roughly 6.7% of the gap is covered per frame and the
		// target is only approached, never exactly reached. For that reason every arrival test
		// below uses a distance threshold. `M.FromLevel` follows `id` every frame, so the last
		// marker walked to is the one used for placement next time.
		if (id == 1)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl1.position.x,lvl1.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 1;}
		if (id == 2)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl2.position.x,lvl2.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 2;}
		if (id == 3)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl3.position.x,lvl3.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 3;}
		if (id == 4)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl4.position.x,lvl4.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 4;}
		if (id == 5)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl5.position.x,lvl5.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 5;}	
		if (id == 6)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl6.position.x,lvl6.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 6;}
		if (id == 7)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl7.position.x,lvl7.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 7;}
		if (id == 8)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl8.position.x,lvl8.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 8;}	
		if (id == 9)					{newpos = Vector2.Lerp(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl9.position.x,lvl9.position.y+0.5f), 4*Time.deltaTime); M.FromLevel = 9;}	
		
		// Facing is left to LateUpdate while idle or walking. Once entry starts (1.5 or more), the
		// model is forced to face 180 and play "stopped".
		if (etimer < 1.5f)
		{
			// The distance is the step this frame will take, 4*deltaTime times the remaining gap.
			// At 60 fps it falls to 0.0015 or less when the gap is about 0.0225, and the animation
			// switches to "stopped" then.
			if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) > 0.0015f) M.Animate(M.HerbObject,0.85f,0.2f,"running");
			if (Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.0015f) M.Animate(M.HerbObject,0.25f,0.2f,"stopped");
		}
		
		if (etimer >= 1.5f)
		{
			SetAniRotationY(180);
			M.Animate(M.HerbObject,0.25f,0.2f,"stopped");
		}
		
		// Navigation is held back until `keys` frames pass with no button held, `M.Button1Press <= 0` and
		// `M.input == " "`. A button still held on entry therefore cannot walk the player off the
		// marker. With 4, at least four idle frames are needed.
		if (keys > 0 && M.Button1Press <= 0 && Input.GetButton("Jump") == false && Input.GetButton("down") == false && Input.GetButton("up") == false && Input.GetButton("left") == false && Input.GetButton("right") == false && M.input == " ") keys--;
		// Each test needs the player within a threshold of one marker plus a direction from
		// M.input or the matching button. A new `id` only changes the target: `newpos` was already
		// computed for the old id this frame, so the walk starts next frame.
		if (keys <= 0)
		{
			// In every move below, the destination marker's LevelCleared value must be at least 1.
			// Example: right from marker 1 needs LevelCleared2 >= 1, and left from 2 back to 1
			// needs LevelCleared1 >= 1.
			if (M.LevelCleared2 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl1.position.x,lvl1.position.y+0.5f)) <= 0.1f) id = 2; 
			if (M.LevelCleared3 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl2.position.x,lvl2.position.y+0.5f)) <= 0.1f) id = 3; 
			if (M.LevelCleared1 >= 1 && (M.input == "left" || Input.GetButton("left")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl2.position.x,lvl2.position.y+0.5f)) <= 0.1f) id = 1; 
		
			if (M.LevelCleared4 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl3.position.x,lvl3.position.y+0.5f)) <= 0.1f) id = 4; 
			if (M.LevelCleared2 >= 1 && (M.input == "left" || Input.GetButton("left")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl3.position.x,lvl3.position.y+0.5f)) <= 0.1f) id = 2; 
			
			if (M.LevelCleared5 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl4.position.x,lvl4.position.y+0.5f)) <= 0.1f) id = 5; 
			if (M.LevelCleared3 >= 1 && (M.input == "left" || Input.GetButton("left")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl4.position.x,lvl4.position.y+0.5f)) <= 0.1f) id = 3; 
		
			if (M.LevelCleared6 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl5.position.x,lvl5.position.y+0.5f)) <= 0.1f) id = 6; 
			if (M.LevelCleared4 >= 1 && (M.input == "left" || Input.GetButton("left")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl5.position.x,lvl5.position.y+0.5f)) <= 0.1f) id = 4;
			
			// Marker 5 also links up to 8, and 6 links up to 7 and left to 8, so the map branches
			// here.
			if (M.LevelCleared8 >= 1 && (M.input == "up" || Input.GetButton("up")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl5.position.x,lvl5.position.y+0.5f)) <= 0.1f) id = 8;	
			
			if (M.LevelCleared5 >= 1 && (M.input == "down" || Input.GetButton("down")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl6.position.x,lvl6.position.y+0.5f)) <= 0.1f) id = 5;
			if (M.LevelCleared7 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl6.position.x,lvl6.position.y+0.5f)) <= 0.1f) id = 7;
			if (M.LevelCleared7 >= 1 && (M.input == "up" || Input.GetButton("up")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl6.position.x,lvl6.position.y+0.5f)) <= 0.1f) id = 7;
			if (M.LevelCleared8 >= 1 && (M.input == "left" || Input.GetButton("left")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl6.position.x,lvl6.position.y+0.5f)) <= 0.1f) id = 8;
			
			
			// Markers 7, 8 and 9 use a tighter 0.01 radius instead of 0.1, so the player must get
			// closer to them before the next move is accepted.
			if (M.LevelCleared6 >= 1 && (M.input == "left" || Input.GetButton("left") || M.input == "down" || Input.GetButton("down")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl7.position.x,lvl7.position.y+0.5f)) <= 0.01f) id = 6;
			
			if (M.LevelCleared9 >= 1 && (M.input == "left" || Input.GetButton("left")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl8.position.x,lvl8.position.y+0.5f)) <= 0.01f) id = 9;
			if (M.LevelCleared6 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl8.position.x,lvl8.position.y+0.5f)) <= 0.01f) id = 6;
			if (M.LevelCleared5 >= 1 && (M.input == "down" || Input.GetButton("down")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl8.position.x,lvl8.position.y+0.5f)) <= 0.01f) id = 5;
			
			
			if (M.LevelCleared8 >= 1 && (M.input == "right" || Input.GetButton("right")) && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), new Vector2(lvl9.position.x,lvl9.position.y+0.5f)) <= 0.01f) id = 8;
			
		}
		
		// Applies the lerped step even on a frame where `id` just changed; x and y come from
		// `newpos`, and z is kept.
		SetPlayerX(newpos.x);
		SetPlayerY(newpos.y);
	
		// Visibility is rebuilt from scratch each frame: all hidden, then 2 or more shows a marker
		// steadily, 1 makes it blink, and 0 leaves it hidden.
		lvl1.renderer.enabled = false;
		lvl2.renderer.enabled = false;
		lvl3.renderer.enabled = false;
		lvl4.renderer.enabled = false;
		lvl5.renderer.enabled = false;
		lvl6.renderer.enabled = false;
		lvl7.renderer.enabled = false;
		lvl8.renderer.enabled = false;
		lvl9.renderer.enabled = false;
		if (M.LevelCleared1 >= 2) lvl1.renderer.enabled = true;
		if (M.LevelCleared2 >= 2) lvl2.renderer.enabled = true;
		if (M.LevelCleared3 >= 2) lvl3.renderer.enabled = true;
		if (M.LevelCleared4 >= 2) lvl4.renderer.enabled = true;
		if (M.LevelCleared5 >= 2) lvl5.renderer.enabled = true;
		if (M.LevelCleared6 >= 2) lvl6.renderer.enabled = true;
		if (M.LevelCleared7 >= 2) lvl7.renderer.enabled = true;
		if (M.LevelCleared8 >= 2) lvl8.renderer.enabled = true;
		if (M.LevelCleared9 >= 2) lvl9.renderer.enabled = true;
		
		// At 60 fps t1 grows by 0.5 a frame and wraps after passing 5, so a cycle is about 6
		// frames, with the marker shown only for t1 above 2.
		t1 += Time.deltaTime*30;
		if (t1 > 5) t1 = 0;
		if (M.LevelCleared1 == 1 && t1 > 2) lvl1.renderer.enabled = true;
		if (M.LevelCleared2 == 1 && t1 > 2) lvl2.renderer.enabled = true;
		if (M.LevelCleared3 == 1 && t1 > 2) lvl3.renderer.enabled = true;
		if (M.LevelCleared4 == 1 && t1 > 2) lvl4.renderer.enabled = true;
		if (M.LevelCleared5 == 1 && t1 > 2) lvl5.renderer.enabled = true;
		if (M.LevelCleared6 == 1 && t1 > 2) lvl6.renderer.enabled = true;
		if (M.LevelCleared7 == 1 && t1 > 2) lvl7.renderer.enabled = true;
		if (M.LevelCleared8 == 1 && t1 > 2) lvl8.renderer.enabled = true;
		if (M.LevelCleared9 == 1 && t1 > 2) lvl9.renderer.enabled = true;
		
		if (etimer == 0 && keys <= 0 && M.HerbObject.animation.IsPlaying("stopped") && Time.timeSinceLevelLoad > 0.6f && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.001f && (M.Button1Hold == 1 || Input.GetButtonDown("Jump")))
		{
			etimer = 1;
			M.Button1Hold = 4;
			M.Button1Press = 4;
		}
		if (etimer >= 1) etimer += Time.deltaTime*10;
		if (etimer > 1 && etimer < 1.5f)
		{
			PlaySFX.Play(M.player, "click1");
			etimer = 1.5f;
		}
		
		// Each branch loads the scene named after the current marker and zeroes `etimer` first.
		if (etimer >= 5 && id == 1)
		{
			etimer = 0; Application.LoadLevel("lvl1"); 
			
		}
		if (etimer >= 5 && id == 2)
		{
			etimer = 0; Application.LoadLevel("lvl2");
			
		}
		if (etimer >= 5 && id == 3)
		{
			etimer = 0; Application.LoadLevel("lvl3");
			
		}
		if (etimer >= 5 && id == 4)
		{
			etimer = 0; Application.LoadLevel("lvl4");
			
		}
		if (etimer >= 5 && id == 5)
		{
			etimer = 0; Application.LoadLevel("lvl5");
			
		}
		if (etimer >= 5 && id == 6)
		{
			etimer = 0; Application.LoadLevel("lvl6");
			
		}
		if (etimer >= 5 && id == 7)
		{
			etimer = 0; Application.LoadLevel("lvl7");
			
		}
		if (etimer >= 5 && id == 8)
		{
			etimer = 0; Application.LoadLevel("lvl8");
			
		}
		if (etimer >= 5 && id == 9)
		{
			etimer = 0; Application.LoadLevel("lvl9");
			
		}
		// Resets `etimer` when no branch matched, so it cannot keep climbing past 5.
		if (etimer >= 5) etimer = 0;
	}
	
	public void  LateUpdate()
	{
		after = M.player.position;
		//////////////   ani rotation
		if ((after - before).x > 0.01f)
		{
			SetAniRotationY(100);
		}
		if ((after - before).x < -0.01f)
		{
			SetAniRotationY(-100);
		}
		// Only an x change within ±0.0005 faces it forward. A step between 0.0005 and 0.01 either
		// way leaves the last facing in place, so slow final steps keep the walking direction.
		if ((after - before).x <= 0.0005f && (after - before).x >= -0.0005f)
		{
			SetAniRotationY(180);
		}
	}
	
	public void  OnGUI()
	{
		Matrix4x4 svmat = GUI.matrix;
		// calc the real offset yoffset
		float yoffset = (Screen.height - M.MainCamera.camera.pixelHeight)/2;
		// scale back to original yoffset
		yoffset /= M.ScaleX;
		
		// Scales all following GUI coordinates by ScaleX from the top-left corner, so the
		// rectangles below are in unscaled units.
		GUIUtility.ScaleAroundPivot(new Vector2(M.ScaleX, M.ScaleX),Vector2.zero);
		
		
		GUI.skin.label.font = font;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		
		string text;
		text = string.Empty;
		if (id == 1 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Herb's Hills";
		if (id == 2 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "La La Walkway";
		if (id == 3 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Somewhat Cavey";
		if (id == 4 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Horrible Fairy Forest";
		if (id == 5 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Cliffside Stride";
		if (id == 6 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Ack Ack Desert";
		if (id == 7 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Mook's Terror Tower";
		if (id == 8 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "Bombastic Mountain";
		if (id == 9 && Vector2.Distance(new Vector2(M.player.position.x,M.player.position.y), newpos) <= 0.002f) text = "The Big Bot Thing!";
		// After 0.6 s, a second line is added with the bells and coins for `id` and `per`. The
		// totals after each slash are fixed per marker inside these strings.
		if (Time.timeSinceLevelLoad > 0.6f && text.Length > 3)
		{
			text = RuntimeServices.op_Addition(text, "\n");
			if (id == 1) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/5 Coins: "), M.GetCoins(id)), "/6 Overall: "), per), "%"));
			if (id == 2) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/6 Coins: "), M.GetCoins(id)), "/16 Overall: "), per), "%"));
			if (id == 3) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/6 Coins: "), M.GetCoins(id)), "/16 Overall: "), per), "%"));
			if (id == 4) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/9 Coins: "), M.GetCoins(id)), "/12 Overall: "), per), "%"));
			if (id == 5) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/9 Coins: "), M.GetCoins(id)), "/13 Overall: "), per), "%"));
			if (id == 6) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/8 Coins: "), M.GetCoins(id)), "/9 Overall: "), per), "%"));
			if (id == 7) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/10 Coins: "), M.GetCoins(id)), "/8 Overall: "), per), "%"));
			if (id == 8) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/6 Coins: "), M.GetCoins(id)), "/8 Overall: "), per), "%"));
			if (id == 9) text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bells: ", M.GetBells(id)), "/5 Coins: "), M.GetCoins(id)), "/0 Overall: "), per), "%"));
		}
		// Before 0.6 s the label is blank and `per` is computed once. Example: bellcount 10 and
		// GetAllCoins() 40 give (20+20)/172*100 = 23.25, cast to 23.
		if (Time.timeSinceLevelLoad < 0.6f) { text = string.Empty; per = ((int) ((M.bellcount*2+M.GetAllCoins()/2)/172f*100));}
		
		// Drop shadow: black text offset by 3 pixels is drawn first, then white text on top.
		GUI.contentColor = Color.black;
		GUI.Label(new Rect(3, 33+yoffset, 800,60),text);
		GUI.contentColor = Color.white;
		GUI.Label(new Rect(0, 30+yoffset, 800,60),text);
		// The counter shows M.bellcount minus M.bellpaid, drawn with the same shadow offset beside
		// the bell texture.
		if (M.bellcount >= 0) 
		{
			GUI.DrawTexture(new Rect(667, 80+yoffset, 60,60),bell);
			
			GUI.contentColor = Color.black;
			GUI.Label(new Rect(662, 83+yoffset, 60,60), RuntimeServices.op_Addition(string.Empty, M.bellcount-M.bellpaid));
			GUI.contentColor = Color.white;
			GUI.Label(new Rect(665, 80+yoffset, 60,60), RuntimeServices.op_Addition(string.Empty, M.bellcount-M.bellpaid));
		}
		
		
		// Restores the matrix saved at the top so later GUI drawing is not scaled.
		GUI.matrix = svmat;
	}
	
	public void  Main()
	{
		// Starting values: four idle frames before input counts, placement pending, no entry, no
		// autosave, and `first` at 0 so FixedUpdate re-checks the autosave condition.
		keys = 4;
		put = 0;
		etimer = 0;
		savetim = 0;
		first = 0;
		t1 = 0;
	}
}
