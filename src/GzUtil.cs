using UnityEngine;

/// <summary>
/// Screen helpers: rect sizes from the 640x1136 design screen, and image paths for this screen.
/// </summary>
public static class GzUtil
{
	/// <summary>
	/// With isConvert the design size is fitted to this screen as Card.convertPos fits positions.
	/// </summary>
	public static void setRectSize(bool isConvert, RectTransform rect, float width, float height)
	{
		if (isConvert)
		{
			float viewR = (Screen.width / 640.0f >= Screen.height / 1136.0f) ? 1136.0f / Screen.height : 640.0f / Screen.width;
			width /= viewR;
			height /= viewR;
		}
		rect.sizeDelta = new Vector2(width, height);
	}

	/// <summary>
	/// One art set ships, for every screen, so the name is the path.
	/// </summary>
	public static string addImageSuffix(string name)
	{
		return name;
	}
}
