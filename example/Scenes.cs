// The engine's part: the scenes that the scripts load, built in code (there are no scene files).
// Each builder creates only the objects that the scripts look up or need to run.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>The music player prefab: an AudioSource with MusPlayScript.</summary>
	public static GameObject musPlay;

	/// <summary>Bells per level, as the map's labels count them.</summary>
	static readonly int[] bells = { 0, 5, 6, 6, 9, 9, 8, 10, 6, 5 };

	public static void Register()
	{
		musPlay = Engine.Prefab("MusPlay");
		musPlay.AddComponent<AudioSource>();
		musPlay.AddComponent<MusPlayScript>();
		Blank(musPlay);
		Engine.Register("menu", Menu);
		Engine.Register("map", Map);
		foreach (var name in new[] { "lvl1", "lvl2", "lvl2b", "lvl3", "lvl3b", "lvl4", "lvl5", "lvl5b", "lvl6", "lvl7", "lvl8",
			"lvl9", "lvl9a", "lvl9b", "lvl9c", "lvl9d", "lvl9e", "lvl9f" })
			Engine.Register(name, () => Level(name));
		Engine.Register("end", End);
		Engine.Register("end2", End);
	}

	public static void Menu()
	{
		var menu = new GameObject("Menu").AddComponent<Menu>();
		menu.musplay = musPlay.transform;
		Blank(menu.gameObject);
	}

	/// <summary>A level: the player with its model, the camera, the effects and a floor box under the player.</summary>
	public static GameController Level(string name)
	{
		int id = name.Length > 3 && char.IsDigit(name[3]) ? name[3] - '0' : 0;
		// lvl1's intro puts the player in its bed at y -5.61, so the floor there is lower.
		float ground = name == "lvl1" ? -6.61f : 2;
		var player = new GameObject("Player") { layer = 8 };
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		var control = player.AddComponent<Control>();
		var gc = player.AddComponent<GameController>();
		gc.musiplay = musPlay.transform;
		gc.levelid = id;
		gc.bellmax = bells[id];
		var herb = new GameObject("herb2");
		herb.transform.parent = player.transform;
		herb.AddComponent<Animation>();
		control.bone3 = new GameObject("bone3").transform;
		control.bone3.parent = herb.transform;
		control.bone3.localPosition = new Vector3(0, 0.5f, 0);
		player.transform.position = new Vector3(0, ground + 1, 0);
		var cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 3, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CamFol>();
		foreach (var fx in new[] { "Poof", "Poof2", "Whack" }) new GameObject(fx).AddComponent<ParticleEmitter>();
		var floor = new GameObject("Floor");
		floor.transform.position = new Vector3(250, ground - 0.5f, 0);
		floor.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 4);
		Blank(player);
		return gc;
	}

	public static void Map()
	{
		// LVLgo walks the player on the map, not Control.
		Level("map").GetComponent<Control>().enabled = false;
		var go = new GameObject("LVLgo").AddComponent<LVLgo>();
		for (int i = 1; i <= 9; i++)
		{
			var marker = new GameObject("lvl" + i);
			marker.transform.position = new Vector3(i * 4 - 4, 2.5f, 0);
			marker.AddComponent<Renderer>();
			typeof(LVLgo).GetField("lvl" + i).SetValue(go, marker.transform);
		}
		go.disk = new GameObject("disk").transform;
		go.disk.gameObject.AddComponent<Renderer>();
		Blank(go.gameObject);
	}

	/// <summary>The ending: a camera that Ending moves through its points, with the credits. No GameController
	/// here, whose Awake would ask for track 1 over the ending's track 10.</summary>
	public static void End()
	{
		var cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		var end = cam.AddComponent<Ending>();
		end.cred = new GameObject("cred").transform;
		for (int i = 1; i <= 5; i++)
		{
			var point = new GameObject("t" + i).transform;
			point.position = new Vector3(i * 10, 5, 0);
			typeof(Ending).GetField("t" + i).SetValue(end, point);
		}
	}

	/// <summary>Blank placeholders for every texture, font and clip field of the object's scripts.</summary>
	public static void Blank(GameObject go)
	{
		foreach (var c in go.GetComponents<Component>())
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Font) || f.FieldType == typeof(AudioClip)))
					f.SetValue(c, System.Activator.CreateInstance(f.FieldType));
	}
}
