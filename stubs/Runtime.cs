// Stand-in for the Unity 4 engine's input, GUI, physics, PlayerPrefs and Resources: input is set by
// the host; the GUI keeps the labels and textures of the frame instead of drawing; physics is boxes only;
// PlayerPrefs lives in a file; Resources are the blank placeholder files under Resources/ beside
// the program. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Return, Space, I, K, L, O, P }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>What the host holds down: virtual buttons by name, keys, the mouse button.</summary>
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouse;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		static HashSet<string> heldButtons = new HashSet<string>(), downButtons = new HashSet<string>();
		static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>(), downKeys = new HashSet<KeyCode>();
		static bool heldMouse, downMouse, reset;
		internal static KeyCode pressedKey => reset ? KeyCode.None : downKeys.FirstOrDefault();

		internal static void NewFrame()
		{
			downButtons = new HashSet<string>(buttons.Except(heldButtons));
			heldButtons = new HashSet<string>(buttons);
			downKeys = new HashSet<KeyCode>(keys.Except(heldKeys));
			heldKeys = new HashSet<KeyCode>(keys);
			downMouse = mouse && !heldMouse;
			heldMouse = mouse;
			reset = false;
		}

		public static bool GetButton(string name) => !reset && heldButtons.Contains(name);
		/// <summary>True only in the frame the press began.</summary>
		public static bool GetButtonDown(string name) => !reset && downButtons.Contains(name);
		public static bool GetKey(KeyCode key) => !reset && heldKeys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => !reset && downKeys.Contains(key);
		public static bool GetMouseButton(int button) => !reset && button == 0 && heldMouse;
		internal static bool GetMouseButtonDown(int button) => !reset && button == 0 && downMouse;
		/// <summary>Every button and key reads as let go for the rest of the frame.</summary>
		public static void ResetInputAxes() => reset = true;
	}

	public class Event
	{
		public static Event current;
		public KeyCode keyCode;
		public bool isMouse;
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		public static Color contentColor = Color.white;
		public static void DrawTexture(Rect position, Texture image) => Engine.textures.Add(image);
		/// <summary>Keeps the text for the host to print.</summary>
		public static void Label(Rect position, string text) => Engine.labels.Add(text);
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) =>
			GUI.matrix = new Matrix4x4 { scale = new Vector3(scale.x, scale.y, 1), offset = new Vector3(pivot.x * (1 - scale.x), pivot.y * (1 - scale.y), 0) };
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		static IEnumerable<Collider> Colliders() => Engine.SceneObjects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

		/// <summary>The nearest enabled collider in the mask that the segment enters; one that holds the start is passed over.
		/// A box is tested turned as its object is (a tilted box is a slope), so the normal is that of the face entered.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = ~4)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			var full = end - start;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var turn = c is CharacterController ? Quaternion.identity : c.transform.rotation;
				var center = c is CharacterController ? c.bounds.center : c.transform.TransformPoint(c.localCenter);
				var size = Vector3.Scale(c.localSize, c.transform.lossyScale);
				var b = new Bounds(Vector3.zero, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
				var back = Quaternion.Inverse(turn);
				Vector3 s0 = back * (start - center), d = back * full;
				float tmin = 0, tmax = 1;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					float s = i == 0 ? s0.x : i == 1 ? s0.y : s0.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
					if (Math.Abs(v) < 1e-9f) { if (s <= lo || s >= hi) { tmin = 2; break; } continue; }
					float t1 = (lo - s) / v, t2 = (hi - s) / v;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > tmin) { tmin = t1; axis = i; }
					if (t2 < tmax) tmax = t2;
				}
				if (axis < 0 || tmin > tmax || tmin > 1) continue;
				float dist = tmin * full.magnitude;
				if (dist >= best) continue;
				best = dist;
				float sign = -Math.Sign(axis == 0 ? d.x : axis == 1 ? d.y : d.z);
				hit = new RaycastHit
				{
					point = start + full * tmin, distance = dist, collider = c,
					normal = turn * new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0)
				};
			}
			return hit.collider != null;
		}

		static bool Overlap(Bounds a, Bounds b) =>
			a.min.x < b.max.x - 1e-4f && a.max.x > b.min.x + 1e-4f && a.min.y < b.max.y - 1e-4f && a.max.y > b.min.y + 1e-4f &&
			a.min.z < b.max.z - 1e-4f && a.max.z > b.min.z + 1e-4f;

		internal static CollisionFlags Move(CharacterController cc, Vector3 motion)
		{
			var flags = CollisionFlags.None;
			var others = Colliders().Where(c => c.gameObject != cc.gameObject && !ignored.Contains((cc, c))).ToList();
			var hits = new List<ControllerColliderHit>();
			for (int axis = 0; axis < 3; axis++)
			{
				float m = axis == 0 ? motion.x : axis == 1 ? motion.y : motion.z;
				if (m == 0) continue;
				var step = new Vector3(axis == 0 ? m : 0, axis == 1 ? m : 0, axis == 2 ? m : 0);
				var from = cc.bounds;
				var to = new Bounds(from.center + step, from.size);
				Collider wall = null;
				foreach (var c in others)
				{
					var b = c.bounds;
					if (Overlap(from, b) || !Overlap(to, b)) continue;
					float lim = m > 0 ? (axis == 0 ? b.min.x - from.max.x : axis == 1 ? b.min.y - from.max.y : b.min.z - from.max.z)
						: (axis == 0 ? b.max.x - from.min.x : axis == 1 ? b.max.y - from.min.y : b.max.z - from.min.z);
					if (Math.Abs(lim) < Math.Abs(m)) { m = lim; wall = c; }
				}
				cc.transform.position += new Vector3(axis == 0 ? m : 0, axis == 1 ? m : 0, axis == 2 ? m : 0);
				if (wall == null) continue;
				flags |= axis == 1 ? (motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
				float n = -Math.Sign(axis == 0 ? motion.x : axis == 1 ? motion.y : motion.z);
				hits.Add(new ControllerColliderHit
				{
					controller = cc, collider = wall, point = cc.transform.position, moveDirection = motion.normalized, moveLength = motion.magnitude,
					normal = new Vector3(axis == 0 ? n : 0, axis == 1 ? n : 0, axis == 2 ? n : 0)
				});
			}
			cc.collisionFlags = flags;
			cc.isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (var h in hits) Engine.Send(cc.gameObject, "OnControllerColliderHit", h);
			return flags;
		}
	}

	/// <summary>int, float and string keys, kept in a file (PLAYERPREFS, else playerprefs.txt in the working folder).</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, string> cache;
		static string cachePath;

		static Dictionary<string, string> Prefs()
		{
			if (cache != null && cachePath == path) return cache;
			cachePath = path;
			cache = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) cache[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
				}
			return cache;
		}

		static void Set(string key, string value)
		{
			Prefs()[key] = value;
			File.WriteAllLines(path, cache.Select(p => p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}

		static string Get(string key) => Prefs().TryGetValue(key, out var v) ? v : null;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static int GetInt(string key) => int.TryParse(Get(key), out var v) ? v : 0;
		public static void SetString(string key, string value) => Set(key, value);
		public static string GetString(string key) => Get(key) ?? "";
		public static void DeleteAll() { Prefs().Clear(); File.Delete(path); }
	}

	/// <summary>The files under Resources/ beside the program: .png loads as a blank Texture2D, .wav as a blank AudioClip.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		static Object Asset(string file)
		{
			var key = Path.ChangeExtension(Path.GetRelativePath(Root, file), null).Replace('\\', '/');
			if (loaded.TryGetValue(key, out var o)) return o;
			o = Path.GetExtension(file) == ".wav" ? new AudioClip() : Path.GetExtension(file) == ".png" ? new Texture2D() : null;
			if (o != null) o.name = Path.GetFileNameWithoutExtension(file);
			return loaded[key] = o;
		}

		public static Object Load(string path)
		{
			var dir = Path.GetDirectoryName(Path.Combine(Root, path));
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : Asset(file);
		}

		public static Object[] LoadAll(string path)
		{
			var dir = Path.Combine(Root, path);
			return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Asset).Where(o => o != null).ToArray() : new Object[0];
		}
	}
}
