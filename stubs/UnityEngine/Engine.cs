// Stand-in for the game engine's player loop: scenes and prefabs registered by the host program,
// messages sent by reflection in Unity's order, frames of 1/30 s, Invoke on scaled time, Destroy at
// the end of the frame, scene loads with kept objects, deep-copy Instantiate and box triggers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Every frame advances time by this same amount, whereas Unity's frame time follows the
		/// real frame rate.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		internal class Pending
		{
			public MonoBehaviour target; public string method; public float time;
			public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		internal static List<GameObject> live = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static int building, buildingPrefab;
		static List<Object> toDestroy = new List<Object>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static HashSet<string> touching = new HashSet<string>();
		static int levelToLoad = -1;
		internal static string[] layers = new string[32];

		/// <summary>Every exception a script threw; the engine logs it and goes on, as Unity does.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static bool Quit;
		/// <summary>Stand-ins that keep state of their own clear it here.</summary>
		public static event Action Resetting;

		public static void SetLayers(params string[] names) { Array.Copy(names, layers, names.Length); }
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabBuilders[name] = build; }
		public static string SceneName(int index) { return scenes[index].Key; }
		public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		/// <summary>A registered prefab, built once outside every scene.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go;
			if (!prefabs.TryGetValue(name, out go) && prefabBuilders.ContainsKey(name))
			{
				buildingPrefab++;
				try { prefabs[name] = go = prefabBuilders[name](); } finally { buildingPrefab--; }
			}
			return go;
		}

		/// <summary>Destroys every object and clears time, input and the saved preferences cache.</summary>
		public static void Reset()
		{
			foreach (GameObject go in live.ToArray()) DestroyNow(go);
			live.Clear(); invokes.Clear(); toDestroy.Clear(); touching.Clear(); Errors.Clear();
			levelToLoad = -1; Quit = false;
			Time.timeScale = 1; Time.time = 0;
			Input.Clear();
			PlayerPrefs.Reload();
			if (Resetting != null) Resetting();
		}

		/// <summary>Loads the first scene as the player does at launch.</summary>
		public static void Start(int scene = 0)
		{
			LoadNow(scene, false);
		}

		internal static IEnumerable<GameObject> Live() { return live.Where(go => !go.destroyed).ToArray(); }

		internal static void Walk(GameObject go, Action<GameObject> action)
		{
			action(go);
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, action);
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.FindChild(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---- lifecycle ----

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour && !go.prefab && building == 0 && go.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake", null); }
			if (mb.isEnabled && !mb.on && mb.gameObject.activeInHierarchy) { mb.on = true; Send(mb, "OnEnable", null); }
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.on) { mb.on = false; Send(mb, "OnDisable", null); }
		}

		internal static void Activate(GameObject go)
		{
			if (!go.active || go.destroyed) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (go.activeInHierarchy) Wake(mb);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.active = value;
			if (go.prefab || building > 0 || go.destroyed) return;
			if (!was && go.activeInHierarchy) Activate(go);
			else if (was && !value) Walk(go, g => { foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Sleep(mb); });
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			b.isEnabled = value;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || b.gameObject.prefab) return;
			if (value) Wake(mb); else Sleep(mb);
		}

		internal static void Destroy(Object obj)
		{
			if (obj) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour) { Sleep((MonoBehaviour)c); if (((MonoBehaviour)c).awoken) Send((MonoBehaviour)c, "OnDestroy", null); }
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			Walk(go, g => { foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Sleep(mb); });
			Walk(go, g =>
			{
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) if (mb.awoken) Send(mb, "OnDestroy", null);
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
			});
			go.transform.parent = null;
			live.RemoveAll(g => g.destroyed);
		}

		// ---- messages ----

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		/// <summary>Calls the named method on one script, if it has it; returns whether it had.</summary>
		public static bool Send(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null || mb.destroyed) return false;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.WriteLine("Exception in " + mb.GetType().Name + "." + name + " on " + mb.name + ": " + e.InnerException);
			}
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) any |= Send(mb, name, arg);
			return any;
		}

		internal static void Broadcast(GameObject go, string name, object arg)
		{
			bool any = false;
			Walk(go, g => { if (g.activeInHierarchy) any |= Send(g, name, arg); });
			if (!any) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		/// <summary>Sends a message to every script of every active object.</summary>
		public static void SendToAll(string name, object arg = null)
		{
			foreach (GameObject go in Live()) if (go.activeInHierarchy) Send(go, name, arg);
		}

		// ---- frames ----

		/// <summary>Runs one frame: Start, Update, due invokes, triggers, destroys and a pending load.</summary>
		public static void Frame()
		{
			// Only Start and Update are sent in a frame, unlike Unity, which also runs FixedUpdate
			// and LateUpdate passes.
			MonoBehaviour[] scripts = Starts();
			foreach (MonoBehaviour mb in scripts)
				if (mb.on && mb.started) Send(mb, "Update", null);
			foreach (Pending p in invokes.Where(p => p.time <= Time.time + 1e-3f).OrderBy(p => p.time).ToArray())
			{
				invokes.Remove(p);
				if (p.target) Send(p.target, p.method, null);
			}
			foreach (GameObject go in Live().Where(g => g.activeInHierarchy && g.animation)) go.animation.Step();
			Triggers();
			Input.EndFrame();
			Time.time += Time.deltaTime;
			EndOfFrame();
		}

		/// <summary>Start reaches every script that is on and has not started, before its first Update or touch.</summary>
		internal static MonoBehaviour[] Starts()
		{
			MonoBehaviour[] scripts = Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour mb in scripts)
				if (mb.on && !mb.started) { mb.started = true; Send(mb, "Start", null); }
			return scripts;
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n && !Quit; i++) Frame();
		}

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				LoadNow(level, true);
			}
		}

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " is not in the build"); return; }
			levelToLoad = index;
		}

		static void LoadNow(int index, bool notify)
		{
			foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.kept)) DestroyNow(go);
			Application.loadedLevel = index;
			Build(scenes[index].Value);
			if (notify) SendToAll("OnLevelWasLoaded", index);
		}

		/// <summary>Builds objects whose scripts wake only once the whole build is done.</summary>
		public static void Build(Action build)
		{
			HashSet<GameObject> before = new HashSet<GameObject>(live);
			building++;
			try { build(); } finally { building--; }
			foreach (GameObject go in live.Where(g => !before.Contains(g) && g.transform.parent == null).ToArray()) Activate(go);
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Action<GameObject> beforeAwake)
		{
			GameObject copy = null;
			Build(() =>
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				copy = Copy(original, map);
				foreach (Object c in map.Values) Remap(c, map);
				copy.transform.position = position;
				copy.transform.rotation = rotation;
				if (beforeAwake != null) beforeAwake(copy);
			});
			return copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.pos = src.transform.pos;
			go.transform.rot = src.transform.rot;
			foreach (Component c in src.components.Skip(1))
			{
				// MemberwiseClone copies every field, so private fields that Unity does not
				// serialize keep their values in the copy, whereas Unity's Instantiate leaves them
				// at their initial values.
				Component clone = (Component)c.Clone();
				clone.gameObject = go;
				MonoBehaviour mb = clone as MonoBehaviour;
				if (mb != null) mb.awoken = mb.started = mb.on = false;
				clone.OnCloned();
				go.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in src.transform.children) Copy(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		static void Remap(Object obj, Dictionary<Object, Object> map)
		{
			if (!(obj is Component) || obj is Transform) return;
			// Only fields holding an Object or an Object[] are pointed at the copies, so
			// references kept in lists or other collections still lead to the originals, whereas
			// Unity remaps serialized lists as well.
			for (Type t = obj.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(obj);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(obj, mapped);
					else if (value is Object[] && ((Object[])value).Any(o => o != null && map.ContainsKey(o)))
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							Object o = (Object)array.GetValue(i);
							if (o != null && map.TryGetValue(o, out mapped)) array.SetValue(mapped, i);
						}
						f.SetValue(obj, array);
					}
				}
		}

		// ---- physics ----

		internal static IEnumerable<BoxCollider> Colliders()
		{
			return Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>()).Where(c => c.enabled);
		}

		static string PairKey(Collider a, Collider b) { return a.GetInstanceID() + ":" + b.GetInstanceID(); }

		static void Triggers()
		{
			// Any overlapping pair fires here with no Rigidbody on either side, which Unity
			// requires, and a pair that stops overlapping is dropped without the OnTriggerExit
			// that Unity would send.
			BoxCollider[] all = Colliders().ToArray();
			Dictionary<string, Collider[]> now = new Dictionary<string, Collider[]>();
			foreach (BoxCollider t in all.Where(c => c.isTrigger))
				foreach (BoxCollider o in all)
				{
					if (o == t || (o.isTrigger && o.GetInstanceID() < t.GetInstanceID()) || o.transform.root == t.transform.root) continue;
					if (t.Overlaps(o)) now[PairKey(t, o)] = new Collider[] { t, o };
				}
			foreach (KeyValuePair<string, Collider[]> pair in now)
			{
				string message = touching.Contains(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				Touch(pair.Value, message);
			}
			touching = new HashSet<string>(now.Keys);
		}

		static void Touch(Collider[] pair, string message)
		{
			if (pair[0] && pair[1]) Send(pair[0].gameObject, message, pair[1]);
			if (pair[0] && pair[1]) Send(pair[1].gameObject, message, pair[0]);
		}
	}
}
