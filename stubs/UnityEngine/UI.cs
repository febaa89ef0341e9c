// Stand-in for the Unity engine, not Unity itself: the UI components the game's scripts use. Nothing
// is drawn; Host.Dump prints what would be.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		/// <summary>
		/// Sizes the rect to the sprite; without a sprite the rect stays as it is.
		/// </summary>
		public void SetNativeSize()
		{
			if (sprite)
				((RectTransform)transform).sizeDelta = sprite.rect.size;
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
	}

	public class Button : EventSystems.UIBehaviour
	{
	}
}
