using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds a scene of a slot, a card and a popup on a canvas, then reads
/// "click X Y", "wait SECONDS" and "show" from standard input, and prints the tree at the end.
/// Arguments: the popup's message and its button titles.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Screen.width = 640;
		Screen.height = 1136;
		// A canvas at the screen's centre makes screen pixels world units.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(640f, 1136f);
		canvas.transform.position = new Vector3(320f, 568f, 0f);
		canvas.AddComponent<GzTouchHandler>();

		GameObject slotObject = new GameObject("Slot");
		slotObject.transform.SetParent(canvas.transform);
		Slot slot = slotObject.AddComponent<Slot>();
		slot.init((int)Slot.SLOT_TAG.STACK, 0);
		slot.setPosition(new Vector3(-240f, 400f, 0f));

		GameObject cardObject = new GameObject("Card");
		cardObject.transform.SetParent(canvas.transform);
		Card card = cardObject.AddComponent<Card>();
		card.init(0, 3, 12, true);
		card.setPosition(new Vector3(-120f, 400f, 0f));

		string msg = args.Length > 0 ? args[0] : "New game?";
		string[] titles = args.Length > 1 ? args.Skip(1).ToArray() : new[] { "Yes", "No" };
		GzPopup popup = new GameObject("Popup").AddComponent<GzPopup>();
		popup.init(canvas.transform, 640f, 1136f, msg, (GameObject sender, int tag) => Console.WriteLine("pressed " + sender.name + ", tag " + tag), titles[0], titles.Skip(1).ToArray());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words[0] == "click")
			{
				float x = float.Parse(words[1]), y = float.Parse(words[2]);
				Host.MouseDown(x, y);
				Host.Frame(1f / 60f);
				Host.MouseUp(x, y);
				Host.Frame(1f / 60f);
			}
			else if (words.Length == 2 && words[0] == "wait")
			{
				float seconds = float.Parse(words[1]);
				for (float time = 0f; time < seconds; time += 1f / 60f)
					Host.Frame(1f / 60f);
			}
			else if (line.Trim() == "show")
				Console.Write(Host.Dump());
		}
		Console.Write(Host.Dump());
	}
}
