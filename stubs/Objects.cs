// Stand-in for the scene objects of the Unity 4 engine's UnityEngine namespace: Object with Unity's
// null (a destroyed object compares == null), GameObject, Transform, the components that the game's
// scripts use, and blank placeholder assets. Only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;
		public virtual string name { get => ownName; set => ownName = value; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		/// <summary>Removes a game object (with its children) or a component at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }
		public static void DontDestroyOnLoad(Object obj) => Engine.GameObjectOf(obj).transform.root.gameObject.kept = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;
		public string tag = "Untagged";
		public int layer;
		public bool active = true;

		/// <summary>A new object stands in the running scene, at its root.</summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>Adds the script and, first, the components that it requires.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(string type) =>
			components.FirstOrDefault(c => !c.destroyed && Engine.Names(c.GetType()).Contains(type));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		/// <summary>An active object of the running scene by name, or null.</summary>
		public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, since no list of tags is
		/// kept. Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;
		/// <summary>
		/// This writes to standard output, while this stub's Debug.Log writes to standard error. In
		/// Unity, print is the same as Debug.Log.
		/// </summary>
		public static void print(object message) => Console.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				if (up != null) up.children.Remove(this); else Engine.roots.Remove(gameObject);
				up = value;
				if (up != null) up.children.Add(this); else Engine.roots.Add(gameObject);
				position = p; rotation = r;
				var ps = up == null ? Vector3.one : up.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		public Transform root => up == null ? this : up.root;
		public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		public Vector3 position
		{
			get => up == null ? localPosition : up.TransformPoint(localPosition);
			set => localPosition = up == null ? value : up.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = lossyScale;
			return Vector3.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z), Quaternion.Inverse(rotation) * (p - position));
		}

		/// <summary>Turns about the object's own axes, by Euler angles in degrees.</summary>
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 euler) => Rotate(euler.x, euler.y, euler.z);
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void Translate(Vector3 v) => Translate(v.x, v.y, v.z);
		public void LookAt(Transform target) => forward = target.position - position;

		/// <summary>A child by name, or a path of names split by '/'.</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Vector3 localCenter => Vector3.zero;
		internal virtual Vector3 localSize => Vector3.one;
		/// <summary>The world box: the scaled, turned box, boxed again along the world axes.</summary>
		public virtual Bounds bounds
		{
			get
			{
				Vector3 e = Vector3.Scale(localSize, transform.lossyScale) / 2, ext = Vector3.zero;
				Quaternion r = transform.rotation;
				foreach (var a in new[] { new Vector3(e.x, 0, 0), new Vector3(0, e.y, 0), new Vector3(0, 0, e.z) })
				{
					var v = r * a;
					ext += new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
				}
				return new Bounds(transform.TransformPoint(localCenter), ext * 2);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 localCenter => center;
		internal override Vector3 localSize => size;
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>An upright box of width 2 x radius and the given height, moved only by Move.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public Vector3 center;
		/// <summary>
		/// This is a plain field here that scripts can write. In Unity, isGrounded is read-only and
		/// set by Move.
		/// </summary>
		public bool isGrounded;
		public CollisionFlags collisionFlags;
		internal override Vector3 localCenter => center;
		internal override Vector3 localSize => new Vector3(radius * 2, height, radius * 2);
		public override Bounds bounds => new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(localSize, transform.lossyScale));

		/// <summary>Moves by motion, axis by axis, stopping against the other enabled colliders.</summary>
		public CollisionFlags Move(Vector3 motion) => Physics.Move(this, motion);
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// This moves the transform at once. Unity's MovePosition moves the body during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => transform.position = position;
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;
		/// <summary>The viewport's height in pixels; the engine clips the rect to the screen.</summary>
		public float pixelHeight => Screen.height * (Math.Min(rect.y + rect.height, 1) - Math.Max(rect.y, 0));
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, normalizedTime;
	}

	/// <summary>Named states made on first use, as if every clip existed; one plays at a time.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };
		/// <summary>
		/// Nothing here advances normalizedTime, so a played state stays at 0 and counts as playing
		/// until another is played. Unity advances it each frame, and a clip that does not loop
		/// stops when it ends.
		/// </summary>
		public bool Play(string name) { playing = name; this[name].normalizedTime = 0; return true; }
		public void CrossFade(string name, float fadeLength) { if (playing != name) Play(name); }
		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even with loop off. In Unity it turns false when a clip
		/// that does not loop reaches its end.
		/// </summary>
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		/// <summary>Plays a clip once at a point: a short-lived "One shot audio" object.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var a = go.AddComponent<AudioSource>();
			a.clip = clip;
			a.Play();
			// The object is gone at the end of this frame here. Unity destroys the one-shot object
			// only once the clip has finished.
			Destroy(go);
		}
	}

	public class ParticleEmitter : Component
	{
		public float minSize;
		public float maxSize;
		public Vector3 worldVelocity;
		/// <summary>
		/// This emits nothing in this stub. Unity's legacy ParticleEmitter.Emit spawns particles.
		/// </summary>
		public void Emit() { }
	}

	/// <summary>Blank placeholder assets.</summary>
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class Font : Object { }
}
