/*
 * Drives simulated mouse input through Host against sprite buttons on the test canvas and checks
 * what GzSpriteBtn does. Most buttons come from button(), whose callback writes the sender's name
 * and tag into calls, so each test can compare the whole list at the end. A tap that moves only a
 * few pixels counts as a click, but a far release, a drag off the button, a tap outside it or a
 * disabled button calls nothing. Other tests check tinting and sprite swapping, forwarding text
 * calls to a child label, and how setContentSize changes the hit area.
 */
using System.Collections.Generic;
using GzData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GzSpriteBtnTests : Scene
{
	/// <summary>
	/// The target of the sprite button's named callback.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public List<int> tags = new List<int>();

		void onButton(int tag)
		{
			tags.Add(tag);
		}
	}

	readonly List<string> calls = new List<string>();

	// Placed at y from the screen's centre, so it is hit at (320, 568 + y).
	GzSpriteBtn button(float y, int type = 0, string press = "", bool circle = false)
	{
		GzSpriteBtn button = add<GzSpriteBtn>("Button");
		// Type 0 with tag 7, so one click on this button adds "Ok 7" to calls.
		button.init(button.transform, "Ok", "common/btn_empty", press, 7, type, (GameObject sender, int tag) => calls.Add(sender.name + " " + tag), circle);
		button.setPosition(new Vector3(0f, y, 0f));
		return button;
	}

	static string sprite(GzSpriteBtn button)
	{
		Sprite sprite = button.GetComponent<Image>().sprite;
		// Unity's bool conversion of Object makes a missing sprite read as null, so a test can
		// expect no sprite.
		return sprite ? sprite.name : null;
	}

	[Fact]
	public void clickCallsEachFormOfCallback()
	{
		button(0f);
		GzSpriteBtn plain = add<GzSpriteBtn>("Plain");
		plain.init(plain.transform, "Plain", "common/btn_empty", "", 1, 0, () => calls.Add("plain"));
		plain.setPosition(new Vector3(0f, 100f, 0f));
		Receiver receiver = add<Receiver>("Receiver");
		GzSpriteBtn named = add<GzSpriteBtn>("Named");
		named.init(named.transform, "Named", "common/btn_empty", "", 3, 0, receiver.gameObject, "onButton");
		named.setPosition(new Vector3(0f, 200f, 0f));

		// A press at the centre and a release 5 pixels to the right still counts as a click.
		// GzCommon.onButtonTouch is expected to be true while the button is held and false after
		// release.
		Host.MouseDown(320f, 568f);
		Host.Frame(0.125f);
		Assert.True(GzCommon.onButtonTouch);
		Host.MouseUp(325f, 568f);
		Host.Frame(0.125f);
		Assert.False(GzCommon.onButtonTouch);
		// Plain sits 100 above centre and is hit at y 668. Named sits at y 768 and sends tag 3 to
		// the receiver's onButton rather than to calls.
		click(320f, 668f);
		click(320f, 768f);
		Assert.Equal(new[] { "Ok 7", "plain" }, calls);
		Assert.Equal(new[] { 3 }, receiver.tags);
	}

	[Fact]
	public void farReleaseDragOutsideAndDisabledCallNothing()
	{
		GzSpriteBtn ok = button(0f);
		Host.MouseDown(320f, 568f);
		Host.Frame(0.125f);
		// A release 25 pixels away is expected to cancel the click.
		Host.MouseUp(345f, 568f);
		Host.Frame(0.125f);
		Host.MouseDown(320f, 568f);
		Host.Frame(0.125f);
		// The pointer leaves by 25 pixels while held and comes back before release, and that also
		// cancels.
		Host.MouseMove(345f, 568f);
		Host.Frame(0.125f);
		Host.MouseUp(320f, 568f);
		Host.Frame(0.125f);
		// y 700 is 132 above this button's centre, outside its default hit area.
		click(320f, 700f);
		ok.setEnabled(false);
		click(320f, 568f);
		Assert.Empty(calls);
	}

	[Fact]
	public void looksFollowPressSelectAndEnable()
	{
		GzSpriteBtn tint = button(0f, 1);
		GameObject icon = new GameObject("Icon");
		icon.AddComponent<Image>();
		tint.addChild(icon);
		Image[] images = tint.GetComponentsInChildren<Image>();
		Host.MouseDown(320f, 568f);
		Host.Frame(0.125f);
		// Type 1 tints every Image under the button, including the added icon: 96 grey when
		// pressed, white after release, 196 grey when selected and Color.gray when disabled.
		Assert.All(images, image => Assert.Equal(new Color32(96, 96, 96, 255), (Color32)image.color));
		Host.MouseUp(320f, 568f);
		Host.Frame(0.125f);
		Assert.All(images, image => Assert.Equal((Color32)Color.white, (Color32)image.color));
		tint.setSelect(true);
		Assert.All(images, image => Assert.Equal(new Color32(196, 196, 196, 255), (Color32)image.color));
		tint.setEnabled(false);
		Assert.All(images, image => Assert.Equal((Color32)Color.gray, (Color32)image.color));

		// Type 0 with a press sprite shows that sprite while pressed and while disabled.
		GzSpriteBtn swap = button(200f, 0, "common/card_empty");
		Host.MouseDown(320f, 768f);
		Host.Frame(0.125f);
		Assert.Equal("common/card_empty", sprite(swap));
		Host.MouseUp(320f, 768f);
		Host.Frame(0.125f);
		Assert.Equal("common/btn_empty", sprite(swap));
		swap.setEnabled(false);
		Assert.Equal("common/card_empty", sprite(swap));
		swap.setEnabled(true);
		Assert.Equal("common/btn_empty", sprite(swap));
		// With no press sprite, enabling keeps the normal sprite.
		GzSpriteBtn bare = button(-200f);
		bare.setEnabled(true);
		Assert.Equal("common/btn_empty", sprite(bare));
	}

	[Fact]
	public void childLabelTakesTheTextCalls()
	{
		GzSpriteBtn ok = button(0f);
		GzTextLabel label = new GameObject("Title").AddComponent<GzTextLabel>();
		label.init(label.transform, "A", 20, false, 100f, 40f);
		ok.addChild(label.gameObject);
		// These setters go to the child GzTextLabel's Text, so the label's initial "A" and size 20
		// are replaced.
		ok.setText("B");
		ok.setFontSize(30);
		ok.setLineSpacing(2f);
		Text text = label.GetComponentInChildren<Text>();
		Assert.Equal(new object[] { "B", 30, 2f }, new object[] { text.text, text.fontSize, text.lineSpacing });
	}

	[Fact]
	public void contentSizeMovesTheHitArea()
	{
		GzSpriteBtn box = button(0f), circle = button(300f, 0, "", true);
		// x 440 is 120 right of the box's centre, and y 988 is 120 above the circle's centre at
		// 868. Both miss at the default size.
		click(440f, 568f);
		click(320f, 988f);
		Assert.Empty(calls);
		// At 300 wide, the box reaches 150 each side of centre, and the 300 circle has radius 150.
		// Both earlier points, 120 away, now hit.
		box.setContentSize(300f, 100f);
		circle.setContentSize(300f, 300f);
		Assert.Equal(new Vector2(300f, 100f), box.getRectSize());
		click(440f, 568f);
		click(320f, 988f);
		Assert.Equal(new[] { "Ok 7", "Ok 7" }, calls);
	}
}
