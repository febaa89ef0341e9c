// Stand-in for the Unity engine, not Unity itself: assets read from the Resources folder beside the
// running program. Fonts are not rendered: every character advances half the font size.
using System;
using System.IO;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public static class Resources
	{
		/// <summary>
		/// A Sprite from path.png, sized from its PNG header, or a Font from path.ttf; null when missing.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
			{
				byte[] head = new byte[24];
				using (FileStream stream = File.OpenRead(file + ".png"))
					stream.ReadExactly(head);
				return new Sprite { name = path, rect = new Rect(0f, 0f, bigEndian(head, 16), bigEndian(head, 20)) } as T;
			}
			if (typeof(T) == typeof(Font) && File.Exists(file + ".ttf"))
				return new Font { name = path } as T;
			return null;
		}

		static int bigEndian(byte[] bytes, int at)
		{
			return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; }
	}

	public struct CharacterInfo
	{
		public int advance;
	}

	public class Font : Object
	{
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
		{
			info = new CharacterInfo { advance = size / 2 };
			return true;
		}
	}
}
