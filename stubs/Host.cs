// Stand-in for the Unity engine's player loop and scene loading. Scenes are not files here: the
// host program registers a builder for each scene name, and drives boot, frames and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<string> loaded = new List<string>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(string, LoadSceneMode)> pending = new List<(string, LoadSceneMode)>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static string building;
		internal static int frame;

		// Unloads every scene, then calls every [RuntimeInitializeOnLoadMethod] of the game.
		public static void Boot(Assembly game)
		{
			foreach (var s in loaded.ToArray()) SceneManager.UnloadScene(s);
			pending.Clear();
			routines.Clear();
			DG.Tweening.Tweener.all.Clear();
			frame = 0;
			foreach (var m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
				if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
		}

		// One frame: scene loads, Awake, Start, Update, coroutines, tweens, cameras, end of frame.
		public static void Step()
		{
			frame++;
			var loads = pending.ToArray();
			pending.Clear();
			foreach (var (name, mode) in loads) {
				if (mode == LoadSceneMode.Single) foreach (var s in loaded.ToArray()) SceneManager.UnloadScene(s);
				building = name;
				scenes[name]();
				building = null;
				loaded.Add(name);
			}
			Wake();
			var all = Live<MonoBehaviour>().ToArray();
			foreach (var b in all)
				if (b.Live && !b.started) {
					b.started = true;
					if (b.Call("Start") is System.Collections.IEnumerator e) b.StartCoroutine(e);
				}
			foreach (var b in all) if (b.Live && b.started) b.Call("Update");
			Resume(false);
			DG.Tweening.Tweener.Step();
			foreach (var cam in Live<Camera>().ToArray()) {
				var rt = new RenderTexture();
				foreach (var b in cam.gameObject.comps.OfType<MonoBehaviour>().ToArray())
					if (b.GetType().GetMethod("OnRenderImage", Members) != null) {
						var d = new RenderTexture();
						b.Call("OnRenderImage", rt, d);
						rt = d;
					}
				cam.targetTexture = rt;
			}
			Resume(true);
			Input.keys.Clear();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--) Step();
		}

		// The key is down for the next frame only.
		public static void Press(KeyCode key)
		{
			Input.keys.Add(key);
			Step();
		}

		// Sets a serialized field by name, as the scene loader does. Rows (object[][]) fill an array
		// of the script's own struct, one row an element, its fields in order.
		public static void Set(object target, string field, object value)
		{
			var f = Field(target.GetType(), field);
			if (value is object[][] rows) {
				var type = f.FieldType.GetElementType();
				var array = Array.CreateInstance(type, rows.Length);
				for (int i = 0; i < rows.Length; i++) {
					var e = Activator.CreateInstance(type);
					var fs = type.GetFields();
					for (int j = 0; j < fs.Length; j++) fs[j].SetValue(e, rows[i][j]);
					array.SetValue(e, i);
				}
				value = array;
			}
			f.SetValue(target, value);
		}

		static FieldInfo Field(Type t, string name) => t.GetField(name, Members) ?? Field(t.BaseType, name);

		// Components of the active objects of loaded scenes.
		public static IEnumerable<T> Live<T>() =>
			objects.Where(g => loaded.Contains(g.scene) && g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>();

		internal static void Wake()
		{
			foreach (var b in Live<MonoBehaviour>().ToArray())
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake");
				}
		}

		// Coroutines stop when their object is destroyed or deactivated.
		internal static void Prune()
		{
			foreach (var c in routines) if (!c.owner.Live) c.done = true;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var c in routines.ToArray())
				if (!c.done && c.endOfFrame == endOfFrame && (endOfFrame || c.frame < frame && Time.time >= c.until - 1e-4f)) c.Next();
			routines.RemoveAll(c => c.done);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// Takes effect at the start of the next frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.pending.Add((sceneName, mode));

		public static bool UnloadScene(string sceneName)
		{
			if (!Host.loaded.Remove(sceneName)) return false;
			foreach (var g in Host.objects.ToArray()) if (g.scene == sceneName) Object.Destroy(g);
			return true;
		}
	}
}
