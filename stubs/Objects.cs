// Stand-in for UnityEngine (objects and components): plain behaviour so the game's scripts run outside Unity.
// The frame loop, prefabs, scenes and the wiring of inspector fields live in EngineHost.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	/// <summary>
	/// Base of everything the engine owns. Destroy takes effect at the end of the frame; from then on the object
	/// equals null and is false as a bool, as in Unity.
	/// </summary>
	public class Object
	{
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj)
		{
			if (obj != null) EngineHost.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			Transform root = go.transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.dontDestroy = true;
		}

		/// <summary>A copy of a GameObject (or of the object holding a component: the copy's component is returned).</summary>
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject || original is Component) return EngineHost.Clone(original);
			return (Object)original.MemberwiseClone();
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b) && ((object)a == null || (object)b == null || ReferenceEquals(a, b));
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// This gives only the name, unlike Unity, which adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	/// <summary>An object of the scene (or of a prefab asset): a transform (always a RectTransform here), components and children.</summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal RectTransform rectTransform;
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal bool dontDestroy;
		[NonSerialized] internal Action<GameObject> setup;
		[NonSerialized] string objectTag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			isAsset = EngineHost.buildingAsset > 0;
			rectTransform = new RectTransform();
			rectTransform.go = this;
			if (!isAsset) EngineHost.objects.Add(this);
		}

		public Transform transform { get { return rectTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted, unlike Unity, which throws for a tag the project does not
		/// define.
		/// </summary>
		public string tag { get { return objectTag; } set { objectTag = value; } }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (rectTransform.parent == null || rectTransform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Activating an object wakes (Awake) the scripts under it that had not woken yet.</summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value && activeInHierarchy) EngineHost.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds a component; a script gets its inspector fields wired, then Awake if the object is active in the scene.</summary>
		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType)) return rectTransform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				EngineHost.Wire(mb);
				if (!isAsset && !destroyed && activeInHierarchy && !mb.awoken) EngineHost.Awake(mb);
			}
			return c;
		}

		/// <summary>
		/// The first component of the type. An engine or UI component type (one of these stand-ins) that the object
		/// lacks is added, as the prefab holds it; a project script is only found if something added it.
		/// </summary>
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			if (type.IsInstanceOfType(rectTransform)) return rectTransform;
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			// Unity returns null here instead of adding the missing component.
			if (type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			if (rectTransform is T) list.Add((T)(object)rectTransform);
			foreach (Component c in components)
			{
				if (c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it calls no OnEnable or OnDisable as it would in
		/// Unity.
		/// </summary>
		public bool enabled = true;
	}

	/// <summary>
	/// A script. The engine calls its (any access) Awake, Start, Update and OnDestroy by name: Awake when it is added to
	/// an active object or its object is first activated, Start before its first Update, Update every frame while it is
	/// enabled and active in the hierarchy, OnDestroy when it goes. InvokeRepeating runs on game time.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>Calls the method after time seconds, then every repeatRate seconds (a rate of 0 calls it once).</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
	}
}
