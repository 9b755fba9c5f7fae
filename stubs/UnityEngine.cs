// Stand-in for the Unity engine: the objects, components, coroutines, math and assets that the
// game's scripts call. No renderer, physics, audio output or editor; Host drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		static bool Dead(Object o) => o is null || o.destroyed;

		/// <summary>
		/// Unity destroys an object after the current frame's updates; this stub destroys it at
		/// once and stops its coroutines at once.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) {
				foreach (var c in g.transform.children.ToArray()) Destroy(c.gameObject);
				foreach (var c in g.comps) c.destroyed = true;
				g.transform.parent = null;
				Host.objects.Remove(g);
			}
			obj.destroyed = true;
			Host.Prune();
		}

		public static void DestroyImmediate(Object obj) => Destroy(obj);

		public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();

		// Clones the object with its children into the parent's scene; references that pointed
		// inside the original point inside the clone.
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var clone = Clone(original as GameObject, parent, map);
			clone.name += "(Clone)";
			foreach (var c in map.Values.OfType<MonoBehaviour>())
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(Host.Members | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
						if (v is Object[] a) {
							a = (Object[])a.Clone();
							for (int i = 0; i < a.Length; i++)
								if (a[i] is Object e && map.TryGetValue(e, out var m)) a[i] = m;
							f.SetValue(c, a);
						}
					}
			Host.Wake();
			return clone as T;
		}

		static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(o.name) { tag = o.tag, active = o.active, scene = parent.gameObject.scene };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			g.transform.localScale = o.transform.localScale;
			foreach (var c in o.comps.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (var t in o.transform.children) Clone(t.gameObject, g.transform, map);
			return g;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> comps = new List<Component>();
		public string scene;
		internal bool active = true;

		// Made while a scene's builder runs, it belongs to that scene; else it is a prefab template.
		public GameObject(string name)
		{
			this.name = name;
			scene = Host.building;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (value) Host.Wake();
			else Host.Prune();
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component
		{
			var c = Activator.CreateInstance<T>();
			c.gameObject = this;
			comps.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Host.Live<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

		public void SendMessage(string methodName, object value)
		{
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
	}

	// World position is the parent's position plus the local one; parents pass on no rotation or scale.
	public class Transform : Component
	{
		Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Transform parent {
			get { return p; }
			set { p?.children.Remove(this); p = value; value?.children.Add(this); }
		}

		public Vector3 position {
			get { return p is null ? localPosition : p.position + localPosition; }
			set { localPosition = p is null ? value : value - p.position; }
		}

		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal bool Live => !destroyed && gameObject.activeInHierarchy;

		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Host.routines.Add(c);
			c.Next();
			return c;
		}

		// Calls a message method such as Start or OnTriggerEnter, if the script has one.
		internal object Call(string method, params object[] args) =>
			GetType().GetMethod(method, Host.Members)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float until;
		internal int frame;
		internal bool endOfFrame, done;

		/// <summary>
		/// Only WaitForSeconds and WaitForEndOfFrame are recognized; any other yield, including a
		/// nested IEnumerator that Unity would wait on, waits one frame here.
		/// </summary>
		internal void Next()
		{
			// done may be set while it runs, when it deactivates or destroys its own object.
			done = !routine.MoveNext() || done;
			var y = routine.Current;
			frame = Host.frame;
			endOfFrame = y is WaitForEndOfFrame;
			until = Time.time + (y is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public override string ToString() => $"({x + 0:0.##}, {y + 0:0.##}, {z + 0:0.##})";
	}

	// Keeps Euler angles only, each in 0..360.
	public struct Quaternion
	{
		Vector3 e;
		public Vector3 eulerAngles => e;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { e = new Vector3(Deg(euler.x), Deg(euler.y), Deg(euler.z)) };
		static float Deg(float a) => (a % 360 + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Floor(float f) => MathF.Floor(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static System.Random r = new System.Random();
		public static void InitState(int seed) => r = new System.Random(seed);
		public static int Range(int min, int max) => r.Next(min, max);
	}

	// Frames have a fixed length; time is the start of the current frame.
	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time => Host.frame * deltaTime;
	}

	public enum KeyCode { Return }

	// A key that the host presses is down for one frame.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// GetKeyDown and GetKey agree here because a pressed key lasts one frame; in Unity GetKey
		/// stays true for as long as the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public enum HideFlags { None, DontSave }

	public class Collider : Component { }

	public class Camera : Component
	{
		// What the camera drew last frame, through its image effects.
		public RenderTexture targetTexture;
		public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	}

	public class AudioClip : Object { }

	// Plays nothing: it only keeps what it was told.
	public class AudioSource : Component
	{
		public AudioClip clip, oneShot;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => oneShot = clip;
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetVector(string name, Vector2 value) => values[name] = value;
	}

	public class RenderTexture : Object
	{
		public RenderTexture source;
		public Material material;
	}

	public static class Graphics
	{
		// Draws nothing: the destination records its source and material.
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			dest.source = source;
			dest.material = mat;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv, uv2;
	}

	public class SerializeField : Attribute { }
	public class MultilineAttribute : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic { }
}
