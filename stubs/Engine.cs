// Stand-in for the run loop of the Unity 4 engine, with the host's side of it (Engine): scenes that
// the host registers by name and builds in code, the messages to the scripts (Awake, Main, Start,
// FixedUpdate, Update, LateUpdate, OnGUI; a scene's first frame starts with a physics step),
// Instantiate and Destroy, level loads at the end of the frame. Main() holds a converted script's
// top-level code, which UnityScript's runtime ran once, right after Awake. A script that throws is
// logged and the frame goes on, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> order = new List<string>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static float fixedTime;
		internal static string pending;

		/// <summary>Texts that GUI.Label drew in the last frame.</summary>
		public static readonly List<string> labels = new List<string>();
		/// <summary>Textures that GUI.DrawTexture drew in the last frame.</summary>
		public static readonly List<Texture> textures = new List<Texture>();
		/// <summary>Exceptions that scripts threw, as the engine's console would show them.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quit;

		/// <summary>Registers the builder of a scene: it creates the scene's objects in code.</summary>
		public static void Register(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) order.Add(name);
			scenes[name] = build;
		}

		internal static bool Has(string scene) => scenes.ContainsKey(scene);

		/// <summary>An object that is not in the scene, as a prefab is: Find misses it and it gets no messages.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name) { prefab = true };
			roots.Remove(go);
			return go;
		}

		/// <summary>Clears everything, the kept objects too, and builds the named scene.</summary>
		public static void Start(string scene)
		{
			foreach (var go in roots.ToList()) Kill(go);
			quit = false;
			errors.Clear();
			Time.timeScale = 1;
			Build(scene);
		}

		static void Build(string scene)
		{
			foreach (var go in roots.ToList()) if (!go.kept) Kill(go);
			Application.loadedLevelName = scene;
			Application.loadedLevel = order.IndexOf(scene);
			Time.timeSinceLevelLoad = 0;
			fixedTime = 0.02f;
			building = true;
			try { scenes[scene](); } finally { building = false; }
			Wake(SceneObjects().ToList());
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t.children) Walk(c); }
			foreach (var r in roots.ToList()) if (!r.prefab && !r.destroyed) Walk(r.transform);
			return list;
		}

		internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

		internal static IEnumerable<string> Names(Type t)
		{
			for (; t != null; t = t.BaseType) yield return t.Name;
		}

		internal static void Added(Component c)
		{
			if (!building && c is MonoBehaviour && c.gameObject.inScene && c.gameObject.activeInHierarchy)
				Wake(new[] { c.gameObject });
		}

		/// <summary>Awake on every new script of active objects, then Main on each.</summary>
		static void Wake(IEnumerable<GameObject> objects)
		{
			var fresh = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(m => !m.awoken).ToList();
			foreach (var m in fresh) m.awoken = true;
			foreach (var m in fresh) Call(m, "Awake");
			foreach (var m in fresh) Call(m, "Main");
		}

		static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var mi)) return mi;
			for (var k = t; k != null && mi == null && k != typeof(MonoBehaviour); k = k.BaseType)
				mi = k.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly,
					null, name == "OnControllerColliderHit" ? new[] { typeof(ControllerColliderHit) } : Type.EmptyTypes, null);
			return methods[(t, name)] = mi;
		}

		internal static void Call(MonoBehaviour m, string name, params object[] args)
		{
			var mi = Method(m.GetType(), name);
			if (mi == null) return;
			try { mi.Invoke(m, args); }
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Console.Error.WriteLine($"{m.GetType().Name}.{name}: {e.InnerException}");
			}
		}

		internal static void Send(GameObject go, string name, params object[] args)
		{
			foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
				if (m.enabled && !m.destroyed) Call(m, name, args);
		}

		/// <summary>Sends a frame message to every enabled script, the newest objects first, as the engine tends to.</summary>
		static void Each(string name)
		{
			foreach (var m in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Reverse().ToList())
			{
				if (!m.enabled || m.destroyed || !m.gameObject.activeInHierarchy) continue;
				if (!m.started) { m.started = true; Call(m, "Start"); }
				Call(m, name);
			}
		}

		/// <summary>One frame of dt seconds of real time.</summary>
		public static void Step(float dt)
		{
			Input.NewFrame();
			Wake(SceneObjects());
			float scaled = dt * Time.timeScale;
			Time.timeSinceLevelLoad += scaled;
			fixedTime += scaled;
			while (fixedTime >= 0.02f)
			{
				fixedTime -= 0.02f;
				Time.deltaTime = 0.02f;
				Each("FixedUpdate");
			}
			Time.deltaTime = scaled;
			Each("Update");
			Each("LateUpdate");
			labels.Clear();
			textures.Clear();
			Event.current = new Event { keyCode = Input.pressedKey, isMouse = Input.mouseDown };
			Each("OnGUI");
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (var o in doomed.ToList()) if (o) Kill(o);
			doomed.Clear();
			if (pending != null)
			{
				var scene = pending;
				pending = null;
				Build(scene);
			}
		}

		static void Kill(Object o)
		{
			if (o is Component c)
			{
				if (c is Transform) { Kill(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
			go.transform.parent?.children.Remove(go.transform);
			roots.Remove(go);
			foreach (var k in go.components) k.destroyed = true;
			go.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			var src = GameObjectOf(original);
			var copy = Clone(src, map);
			copy.name = src.name + "(Clone)";
			roots.Add(copy);
			if (position != null) copy.transform.position = position.Value;
			if (rotation != null) copy.transform.rotation = rotation.Value;
			foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
			Wake(map.Values.OfType<GameObject>());
			return map[original];
		}

		static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			roots.Remove(go);
			map[src] = go;
			var t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src.transform] = t;
			foreach (var c in src.components.Skip(1))
			{
				var k = (Component)memberwise.Invoke(c, null);
				k.gameObject = go;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var child in src.transform.children.ToList())
			{
				var cc = Clone(child.gameObject, map).transform;
				cc.parent = t;
				cc.localPosition = child.localPosition;
				cc.localRotation = child.localRotation;
				cc.localScale = child.localScale;
			}
			return go;
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>Points a clone's references into its own copy, and copies its serialized values, as the engine does.</summary>
		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (var t = target.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					f.SetValue(target, Copied(f.GetValue(target), map));
		}

		static object Copied(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && !(a.GetType().GetElementType().IsPrimitive))
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Copied(b.GetValue(i), map), i);
				return b;
			}
			if (v is Array p) return p.Clone();
			if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Delegate))
			{
				var c = memberwise.Invoke(v, null);
				Remap(c, map);
				return c;
			}
			return v;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isLoadingLevel => Engine.pending != null;
		/// <summary>Loads a registered scene at the end of this frame.</summary>
		public static void LoadLevel(string name)
		{
			if (name != null && Engine.Has(name)) Engine.pending = name;
			else Debug.Log("Level '" + name + "' is not registered.");
		}
		public static void Quit() => Engine.quit = true;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Time
	{
		public static float deltaTime;
		public static float timeSinceLevelLoad;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 440;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}
}
