/*
 * Builds GzPopup on the test canvas and checks its layout, the wrapping of its message, the
 * placement of one to three buttons and the tag or call that each button click delivers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GzPopupTests : Scene
{
	/// <summary>
	/// Each popup made by popup() appends the tag its callback receives, in click order.
	/// </summary>
	readonly List<int> tags = new List<int>();

	GzPopup popup(string msg, params string[] titles)
	{
		GzPopup popup = new GameObject("Popup").AddComponent<GzPopup>();
		popup.init(canvas.transform, 640f, 1136f, msg, (GameObject sender, int tag) => tags.Add(tag), titles[0], titles.Skip(1).ToArray());
		return popup;
	}

	static Transform[] buttons(GzPopup popup)
	{
		// Child 0 of the popup is the dimming overlay and child 1 the panel, whose child 0 is the
		// message label, so the buttons are the panel's children from 1 on.
		Transform panel = popup.transform.GetChild(1);
		return Enumerable.Range(1, panel.childCount - 1).Select(panel.GetChild).ToArray();
	}

	[Fact]
	public void layoutDimsWrapsAndPlacesTheButtons()
	{
		GzPopup two = popup("Do you want to start a new game?", "Yes", "No");
		Transform overlay = two.transform.GetChild(0), panel = two.transform.GetChild(1);
		Assert.Equal(new Color32(0, 0, 0, 96), (Color32)overlay.GetComponent<Image>().color);
		Assert.Equal(new Vector2(640f, 1136f), ((RectTransform)overlay).sizeDelta);
		Assert.Equal("common/popup_bg", panel.GetComponent<Image>().sprite.name);
		Assert.Equal("Do you want to start a new\ngame?", panel.GetChild(0).GetComponent<GzTextLabel>().getText());

		Transform no = buttons(two)[1];
		Assert.Equal("No", no.name);
		Transform label = no.GetChild(0);
		Assert.Equal(new[] { "Shadow", "Text" }, new[] { label.GetChild(0).name, label.GetChild(1).name });
		Assert.All(label.GetComponentsInChildren<Text>(), text => Assert.Equal("No", text.text));

		Assert.Equal(new[] { new Vector3(0f, -85f, 0f) }, buttons(popup("One", "Ok")).Select(button => button.localPosition));
		Assert.Equal(new[] { new Vector3(-125f, -85f, 0f), new Vector3(125f, -85f, 0f) }, buttons(two).Select(button => button.localPosition));
		// Two buttons sit side by side 250 apart; three stack in one column 70 apart, the first
		// lowest at -85.
		Assert.Equal(new[] { new Vector3(0f, -85f, 0f), new Vector3(0f, -15f, 0f), new Vector3(0f, 55f, 0f) }, buttons(popup("Three", "A", "B", "C")).Select(button => button.localPosition));
	}

	[Fact]
	public void clickingTheSecondButtonHandsTagOne()
	{
		popup("New game?", "Yes", "No");
		// The panel is 500 x 300 and the buttons 180 x 70: "No" sits at (125, -85) from the centre.
		click(320f + 125f, 568f - 85f);
		Assert.Equal(new[] { 1 }, tags);
	}

	[Fact]
	public void noArgumentCallbackAndDestroy()
	{
		int count = 0;
		GzPopup popup = new GameObject("Popup").AddComponent<GzPopup>();
		// init also takes a callback with no arguments; the single button sits at (0, -85) from
		// the canvas centre (320, 568), hence this click.
		popup.init(canvas.transform, 640f, 1136f, "Quit?", () => count++, "Ok");
		click(320f, 568f - 85f);
		Assert.Equal(1, count);
		popup.destroy();
		Assert.True(popup == null);
		Assert.Equal(0, canvas.transform.childCount);
	}
}
