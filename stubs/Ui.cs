// Stand-in for UnityEngine.UI (and UnityEngine.TextAnchor): plain UI components holding what the scripts set; nothing is drawn.
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		MiddleCenter,
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;

		/// <summary>Sizes the rect to the sprite (placeholders are 200 x 200).</summary>
		public void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
	}
}
