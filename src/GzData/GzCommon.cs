namespace GzData
{
	/// <summary>
	/// Settings shared by the scripts: card art styles, the Vegas and three-card modes, and whether a
	/// sprite button is being pressed.
	/// </summary>
	public static class GzCommon
	{
		public static int CARD_FRONT_STYLE = 1;
		public static int CARD_BACK_STYLE = 1;
		public static bool isVegas;
		public static bool is3Card;
		public static bool onButtonTouch;
	}
}
