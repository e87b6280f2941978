// Stand-in for UnityEngine (Transform, RectTransform): the object tree, sibling order and plain positions
// (world position = parent's world position + localPosition times the parents' scale; rotation does not carry to children).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 local;
		Vector3 scale = Vector3.one;
		Quaternion rotation;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + Scaled(local, parentTransform.worldScale, false); }
			set { local = parentTransform == null ? value : Scaled(value - parentTransform.position, parentTransform.worldScale, true); }
		}

		// its own localScale times its parents'
		Vector3 worldScale { get { return parentTransform == null ? scale : Scaled(scale, parentTransform.worldScale, false); } }

		static Vector3 Scaled(Vector3 v, Vector3 s, bool divide)
		{
			return divide ? new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z)
				: new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		/// <summary>Moves under p (null: to the root), as its last child; worldPositionStays keeps the world position.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			if (!gameObject.isAsset && gameObject.activeInHierarchy) EngineHost.AwakeTree(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The direct child of that name; one is made (active, empty) on first ask, as the prefab holds it.</summary>
		public Transform FindChild(string childName) { return Find(childName); }

		public Transform Find(string childName)
		{
			foreach (Transform child in children)
			{
				if (child.name == childName) return child;
			}
			return EngineHost.NewChild(gameObject, childName).transform;
		}

		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (parentTransform == null) return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	}

	/// <summary>A UI transform: anchoredPosition is localPosition's x and y; rect is sizeDelta centred on the pivot.</summary>
	public class RectTransform : Transform
	{
		Vector2 size = new Vector2(100, 100);
		Vector2 minOffset;
		Vector2 maxOffset;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get { return size; } set { size = value; } }
		public Vector2 offsetMin { get { return minOffset; } set { minOffset = value; } }
		public Vector2 offsetMax { get { return maxOffset; } set { maxOffset = value; } }
		public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
	}
}
