// Stand-in for the Unity 4 engine's input, GUI, physics, PlayerPrefs and Resources: input is set by
// the host; the GUI keeps the labels and textures of the frame instead of drawing; physics is boxes
// only; PlayerPrefs lives in a file; Resources are the blank placeholder files under Resources/
// beside the program. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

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
		internal static bool mouseDown => !reset && downMouse;
		/// <summary>Every button and key reads as let go for the rest of the frame.</summary>
		public static void ResetInputAxes() => reset = true;
	}

	public class Event
	{
		public static Event current;
		public KeyCode keyCode;
		public bool isMouse;
	}

	public enum TextAnchor { MiddleCenter }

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

		/// <summary>A collider's box: its centre, its three axes turned as its object is, and its half sizes. A
		/// tilted box is a slope; a CharacterController stays upright.</summary>
		static (Vector3 c, Vector3[] axes, float[] half) Shape(Collider col)
		{
			var turn = col is CharacterController ? Quaternion.identity : col.transform.rotation;
			var center = col is CharacterController ? col.bounds.center : col.transform.TransformPoint(col.localCenter);
			var size = Vector3.Scale(col.localSize, col.transform.lossyScale);
			return (center, new[] { turn * new Vector3(1, 0, 0), turn * Vector3.up, turn * Vector3.forward },
				new[] { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 });
		}

		static float Radius((Vector3 c, Vector3[] axes, float[] half) box, Vector3 n) =>
			Enumerable.Range(0, 3).Sum(i => box.half[i] * Math.Abs(Vector3.Dot(box.axes[i], n)));

		/// <summary>When box a, moved by d, first touches box b: the share of d and the axis that parts them last;
		/// null when it never does or already sinks into it.</summary>
		static (float t, Vector3 n)? Sweep((Vector3 c, Vector3[] axes, float[] half) a, (Vector3 c, Vector3[] axes, float[] half) b, Vector3 d)
		{
			float enter = float.MinValue, exit = float.MaxValue, depth = 0;
			var normal = Vector3.zero;
			foreach (var n in a.axes.Concat(b.axes).Concat(a.axes.SelectMany(x => b.axes.Select(y => Vector3.Cross(x, y).normalized))))
			{
				if (n == Vector3.zero) continue;
				float gap = Radius(a, n) + Radius(b, n), at = Vector3.Dot(a.c - b.c, n), v = Vector3.Dot(d, n);
				if (Math.Abs(v) < 1e-9f)
				{
					if (Math.Abs(at) >= gap - 1e-5f) return null;
					continue;
				}
				float t0 = (-gap - at) / v, t1 = (gap - at) / v;
				if (t0 > t1) (t0, t1) = (t1, t0);
				if (t0 > enter) { enter = t0; depth = t0 * Math.Abs(v); normal = v > 0 ? -n : n; }
				exit = Math.Min(exit, t1);
				if (enter >= exit) return null;
			}
			return depth < -1e-3f || enter > 1 ? null : (Math.Max(enter, 0), normal);
		}

		/// <summary>The nearest enabled collider in the mask that the segment enters; one that holds the start is passed over.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = ~4)
		{
			hit = new RaycastHit();
			var point = (start, new[] { new Vector3(1, 0, 0), Vector3.up, Vector3.forward }, new float[3]);
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var touch = Sweep(point, Shape(c), end - start);
				if (touch == null || hit.collider != null && touch.Value.t * (end - start).magnitude >= hit.distance) continue;
				hit = new RaycastHit { point = start + (end - start) * touch.Value.t, distance = touch.Value.t * (end - start).magnitude, collider = c, normal = touch.Value.n };
			}
			return hit.collider != null;
		}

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
				var self = Shape(cc);
				Collider wall = null;
				(float t, Vector3 n) first = (1, Vector3.zero);
				foreach (var c in others)
				{
					var touch = Sweep(self, Shape(c), step);
					if (touch != null && touch.Value.t < first.t) { first = touch.Value; wall = c; }
				}
				cc.transform.position += step * first.t;
				if (wall == null) continue;
				flags |= axis == 1 ? (motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
				hits.Add(new ControllerColliderHit
				{
					collider = wall, point = cc.transform.position, moveDirection = motion.normalized, normal = first.n
				});
			}
			cc.collisionFlags = flags;
			cc.isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (var h in hits) Engine.Send(cc.gameObject, "OnControllerColliderHit", h);
			return flags;
		}
	}

	/// <summary>int and string keys, kept in a file (PLAYERPREFS, else playerprefs.txt in the working folder).</summary>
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
					if (tab > 0) cache[line.Substring(0, tab)] = Regex.Replace(line.Substring(tab + 1), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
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
