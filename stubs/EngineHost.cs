// Stand-in for the Unity player loop and asset database: the frame loop, the prefab and scene registries, the wiring of
// inspector fields, Instantiate's copies, and the hooks a console host drives (time, mouse, save folder, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// What the host drives instead of the Unity player. Register the prefabs and scenes, build the first objects,
	/// then call Step once per frame.
	/// </summary>
	public static class EngineHost
	{
		const int MaxWireDepth = 6;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		class PrefabEntry
		{
			public Func<GameObject> build;
			public Action<GameObject> setup;
			public GameObject asset;
		}

		class InvokeEntry
		{
			public MonoBehaviour behaviour;
			public string method;
			public double due;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int buildingAsset;
		internal static Vector3 mousePosition;
		internal static bool mousePressed;
		internal static bool mouseDown;
		internal static bool mouseUp;
		static bool mouseWasPressed;
		static double clock;
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, PrefabEntry> prefabs = new Dictionary<string, PrefabEntry>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, int> wireCounts = new Dictionary<string, int>();
		static readonly List<Type> wiring = new List<Type>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;

		/// <summary>Application.persistentDataPath (default: the working directory).</summary>
		public static string PersistentDataPath = Directory.GetCurrentDirectory();

		/// <summary>The scale of a canvas put on the camera: world units per UI unit.</summary>
		public static float CameraCanvasScale = 1;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>The scene that SceneManager.LoadScene loaded last ("" before any).</summary>
		public static string ActiveSceneName { get; private set; } = "";

		/// <summary>Forgets everything: objects, invokes, tweens, registries, wire counts, input, time (timeScale 1), the save folder, Quit; reseeds Random with 0.</summary>
		public static void Reset()
		{
			objects.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			prefabs.Clear();
			scenes.Clear();
			wireCounts.Clear();
			wiring.Clear();
			DG.Tweening.DOTween.Clear();
			buildingAsset = 0;
			pendingScene = null;
			ActiveSceneName = "";
			mousePosition = Vector3.zero;
			mousePressed = mouseDown = mouseUp = mouseWasPressed = false;
			clock = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			PersistentDataPath = Directory.GetCurrentDirectory();
			QuitRequested = false;
			Random.InitState(0);
		}

		/// <summary>
		/// Registers the prefab that Resources.Load(path) returns. build makes its GameObject (lazily, on the first Load;
		/// everything made meanwhile is an asset: no lifecycle, not in the scene). setup, if given, runs on every
		/// Instantiate'd copy before its Awake (for values the inspector set).
		/// </summary>
		public static void RegisterPrefab(string path, Func<GameObject> build, Action<GameObject> setup = null)
		{
			prefabs[path] = new PrefabEntry { build = build, setup = setup };
		}

		/// <summary>An asset GameObject holding those components, their inspector fields wired, no Awake.</summary>
		public static GameObject NewPrefabObject(string name, params Type[] components)
		{
			buildingAsset++;
			try
			{
				GameObject go = new GameObject(name);
				foreach (Type type in components) go.AddComponent(type);
				return go;
			}
			finally
			{
				buildingAsset--;
			}
		}

		/// <summary>Registers what SceneManager.LoadScene(name) builds: the builder makes the scene's root objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>How many elements an empty inspector array or List field of that script gets when wired (default 0).</summary>
		public static void SetWireCount(Type owner, string field, int count) { wireCounts[owner.FullName + "." + field] = count; }

		public static int GetWireCount(Type owner, string field)
		{
			for (Type t = owner; t != null; t = t.BaseType)
			{
				int n;
				if (wireCounts.TryGetValue(t.FullName + "." + field, out n)) return n;
			}
			return 0;
		}

		/// <summary>Where the mouse is (screen = world units) and whether its left button is held, from the next frame on.</summary>
		public static void SetMouse(Vector3 screenPos, bool pressed)
		{
			mousePosition = screenPos;
			mousePressed = pressed;
		}

		/// <summary>The live GameObjects of the scene and of DontDestroyOnLoad, in creation order.</summary>
		public static List<GameObject> AllObjects() { return new List<GameObject>(objects); }

		/// <summary>The object's names from its root down, joined by '/'.</summary>
		public static string PathOf(GameObject go)
		{
			List<string> names = new List<string>();
			for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
			return string.Join("/", names);
		}

		/// <summary>Calls the entries of the object's EventTriggers that listen to that event type.</summary>
		public static void FirePointer(GameObject go, EventTriggerType type, PointerEventData data)
		{
			foreach (EventTrigger trigger in go.GetComponents<EventTrigger>())
			{
				foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
				{
					if (entry.eventID == type) entry.callback.Invoke(data);
				}
			}
		}

		/// <summary>
		/// One frame of dt seconds: Time advances by dt * timeScale; Start for the scripts not started yet, Update for the
		/// enabled ones active in the hierarchy (those made during the frame begin next frame), due invokes, tweens; then
		/// the destroys of the frame and a pending scene load.
		/// </summary>
		public static void Step(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			mouseDown = mousePressed && !mouseWasPressed;
			mouseUp = !mousePressed && mouseWasPressed;
			mouseWasPressed = mousePressed;

			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.started && Runs(mb)) Call(mb, "Update");
			}

			foreach (InvokeEntry entry in invokes.ToArray())
			{
				if (!invokes.Contains(entry) || entry.due > clock + 1e-6) continue;
				if (entry.rate > 0) entry.due += entry.rate;
				else invokes.Remove(entry);
				Call(entry.behaviour, entry.method);
			}

			DG.Tweening.DOTween.Update(Time.deltaTime);
			EndOfFrame();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void EndOfFrame()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (obj is GameObject) DestroyNow((GameObject)obj);
				else if (obj is Component && !(obj is Transform)) DestroyNow((Component)obj);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Action build;
				if (!scenes.TryGetValue(name, out build))
				{
					Debug.LogError("Scene '" + name + "' is not registered");
					return;
				}
				foreach (GameObject go in objects.ToArray())
				{
					if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
				}
				ActiveSceneName = name;
				build();
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyNow(c);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.transform.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyNow(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				invokes.RemoveAll(e => e.behaviour == mb);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static void LoadScene(string name) { pendingScene = name; }

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { behaviour = mb, method = method, due = clock + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(e => e.behaviour == mb && (method == null || e.method == method));
		}

		internal static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
		}

		/// <summary>Awake for the scripts of an active object and its active children that have not woken yet.</summary>
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeSelf || go.isAsset || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken) Awake(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls a parameterless method by name (any access, declared on the script or a base); an exception is logged, as Unity does.</summary>
		static void Call(MonoBehaviour mb, string name)
		{
			Type type = mb.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(name, Members, null, Type.EmptyTypes, null);
				}
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static GameObject LoadPrefab(string path)
		{
			PrefabEntry entry;
			if (!prefabs.TryGetValue(path, out entry)) return null;
			if (entry.asset == null)
			{
				buildingAsset++;
				try
				{
					entry.asset = entry.build();
				}
				finally
				{
					buildingAsset--;
				}
				entry.asset.setup = entry.setup;
			}
			return entry.asset;
		}

		/// <summary>A child (RectTransform, active) under parent, an asset if the parent is one.</summary>
		internal static GameObject NewChild(GameObject parent, string name)
		{
			if (parent.isAsset) buildingAsset++;
			GameObject child = new GameObject(name);
			if (parent.isAsset) buildingAsset--;
			child.transform.parentTransform = parent.transform;
			parent.transform.children.Add(child.transform);
			return child;
		}

		/// <summary>
		/// Gives a script what the scene or prefab it comes from holds. Its serialized fields (public or [SerializeField],
		/// not static, readonly or [NonSerialized]) that are null get what Unity's serializer gives them: a string "",
		/// an array or List an empty one. Those the inspector shows (not [HideInInspector]) of type GameObject or a
		/// Component type, or an array or List of them, still null or empty, are wired: each gets a child named after the
		/// field holding a component of that type; arrays and lists get GetWireCount elements (children named field +
		/// index). A child of the same script type as a script being wired, or deeper than MaxWireDepth, is not made.
		/// </summary>
		internal static void Wire(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			if (type.Assembly == typeof(EngineHost).Assembly) return;
			wiring.Add(type);
			try
			{
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(Members))
					{
						if (!IsInspectorField(f)) continue;
						bool shown = !f.IsDefined(typeof(HideInInspector), false);
						Type ft = f.FieldType;
						object value = f.GetValue(mb);
						if (IsWirable(ft))
						{
							if (shown && value == null) f.SetValue(mb, WiredChild(mb.gameObject, f.Name, ft));
						}
						else if (ft == typeof(string))
						{
							if (value == null) f.SetValue(mb, "");
						}
						else if (ft.IsArray)
						{
							Type element = ft.GetElementType();
							if (value != null && (((Array)value).Length > 0 || !shown || !IsWirable(element))) continue;
							int n = shown && IsWirable(element) ? GetWireCount(type, f.Name) : 0;
							Array array = Array.CreateInstance(element, n);
							for (int i = 0; i < n; i++) array.SetValue(WiredChild(mb.gameObject, f.Name + i, element), i);
							f.SetValue(mb, array);
						}
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						{
							Type element = ft.GetGenericArguments()[0];
							if (value != null && (((IList)value).Count > 0 || !shown || !IsWirable(element))) continue;
							IList list = (IList)(value ?? Activator.CreateInstance(ft));
							int n = shown && IsWirable(element) ? GetWireCount(type, f.Name) : 0;
							for (int i = 0; i < n; i++) list.Add(WiredChild(mb.gameObject, f.Name + i, element));
							f.SetValue(mb, list);
						}
					}
				}
			}
			finally
			{
				wiring.RemoveAt(wiring.Count - 1);
			}
		}

		static bool IsInspectorField(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool IsWirable(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		static object WiredChild(GameObject parent, string name, Type type)
		{
			if (type != typeof(GameObject) && type.IsAbstract) return null;
			if (wiring.Count >= MaxWireDepth || wiring.Contains(type)) return null;
			GameObject child = NewChild(parent, name);
			if (type == typeof(GameObject)) return child;
			return child.AddComponent(type);
		}

		/// <summary>
		/// Instantiate: a fresh hierarchy with the same names, tags, activity, transforms and component types; fields are
		/// copied (inspector fields of scripts, all fields of engine components): references into the copied hierarchy
		/// point at the copies, arrays and lists are new. The prefab's setup runs, then Awake.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			if (source.setup != null) source.setup(copy);
			if (copy.activeInHierarchy) AwakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in source.components)
			{
				Component fresh = (Component)Activator.CreateInstance(c.GetType(), true);
				fresh.go = copy;
				copy.components.Add(fresh);
				map[c] = fresh;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(EngineHost).Assembly;
				foreach (FieldInfo f in t.GetFields(Members))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && !IsInspectorField(f))) continue;
					object value = f.GetValue(from);
					if (value == null || value is string || value.GetType().IsValueType) f.SetValue(to, value);
					else if (value is Object) f.SetValue(to, Mapped(value, map));
					else if (value is Array)
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) array.SetValue(Mapped(array.GetValue(i), map), i);
						f.SetValue(to, array);
					}
					else if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList list = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value) list.Add(Mapped(item, map));
						f.SetValue(to, list);
					}
				}
			}
		}

		static object Mapped(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			return value is Object && map.TryGetValue((Object)value, out mapped) ? mapped : value;
		}
	}
}
