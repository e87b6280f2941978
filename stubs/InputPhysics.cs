// Stand-in for UnityEngine (input, camera, 2D physics queries): the mouse is what the host set (EngineHost.SetMouse),
// there are no touches, the camera maps screen to world one to one, and a raycast is a point test against BoxCollider2Ds.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }

		/// <summary>Held (left button, 0, only).</summary>
		public static bool GetMouseButton(int button) { return button == 0 && EngineHost.mousePressed; }

		/// <summary>True for exactly the frame in which the button became held.</summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDown; }

		/// <summary>True for exactly the frame in which the button was released.</summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUp; }

		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { return new Touch(); }
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the object tagged "MainCamera", else the first camera made (live, in the scene).</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in EngineHost.objects)
				{
					foreach (Camera camera in go.GetComponents<Camera>())
					{
						if (go.tag == "MainCamera") return camera;
						if (first == null) first = camera;
					}
				}
				return first;
			}
		}

		/// <summary>Screen and world units are the same here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Collider2D : Behaviour
	{
	}

	/// <summary>A box centred on its object's position; size defaults to 1 x 1 (world units), as in Unity.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>
		/// Every enabled BoxCollider2D, active in the scene, whose box holds origin (the direction is not used: the scripts
		/// cast with Vector2.zero, a point test); the last made first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			for (int i = EngineHost.objects.Count - 1; i >= 0; i--)
			{
				GameObject go = EngineHost.objects[i];
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
				{
					Vector2 centre = (Vector2)go.transform.position;
					if (box.enabled && System.Math.Abs(origin.x - centre.x) <= box.size.x / 2 && System.Math.Abs(origin.y - centre.y) <= box.size.y / 2)
					{
						hits.Add(new RaycastHit2D { collider = box });
					}
				}
			}
			return hits.ToArray();
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>The screen point relative to the rect's world position (screen and world units are the same here).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}
}
