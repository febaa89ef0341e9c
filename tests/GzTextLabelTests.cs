/*
 * Checks GzTextLabel, which puts its visible text in child Text components under the label object.
 * The label() helper makes a 200 by 50 label at size 20. One test checks what init builds and how
 * setDimensions wraps. The other checks that stroke and shadow copies are placed before the main
 * "Text" child, get the same text, and keep their own colours.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GzTextLabelTests : Scene
{
	GzTextLabel label(string text, TextAnchor anchor = TextAnchor.MiddleCenter)
	{
		GzTextLabel label = add<GzTextLabel>("Label");
		// The first argument is the canvas's transform and not the label's own, which add() has
		// already put under the canvas.
		label.init(canvas.transform, text, 20, false, 200f, 50f, anchor);
		return label;
	}

	[Fact]
	public void initBuildsTheTextAndWrapsAtWords()
	{
		Text text = label("HELLO WORLD AGAIN").transform.GetChild(0).GetComponent<Text>();
		Assert.Equal("Text", text.name);
		Assert.Equal("Fonts/Electrolize-Regular", text.font.name);
		Assert.Equal(20, text.fontSize);
		Assert.Equal((Color32)Color.white, (Color32)text.color);
		Assert.Equal(TextAnchor.MiddleCenter, text.alignment);
		// The Text child and the label object are both expected to be sized to the 200 by 50 given
		// to init.
		Assert.Equal(new Vector2(200f, 50f), ((RectTransform)text.transform).sizeDelta);
		Assert.Equal(new Vector2(200f, 50f), ((RectTransform)text.transform.parent).sizeDelta);
		Assert.Equal(TextAnchor.UpperLeft, label("A", TextAnchor.UpperLeft).transform.GetChild(0).GetComponent<Text>().alignment);

		GzTextLabel words = label("HELLO WORLD AGAIN"), digits = label("1234567890123 HELLO");
		// Narrowing to 100 puts each word on its own line.
		words.setDimensions(100f);
		digits.setDimensions(100f);
		Assert.Equal("HELLO\nWORLD\nAGAIN", words.getText());
		// A word too long for the width is broken inside the word, after nine digits here, and
		// then wrapping goes on at spaces.
		Assert.Equal("123456789\n0123\nHELLO", digits.getText());
	}

	[Fact]
	public void strokeAndShadowCopiesSitBehindAndFollowTheText()
	{
		GzTextLabel label = this.label("A");
		label.setStroke(2f, Color.black);
		label.setShadow(3f, Color.gray);
		Transform[] children = Enumerable.Range(0, label.transform.childCount).Select(label.transform.GetChild).ToArray();
		Assert.Equal(new[] { "Shadow", "Stroke", "Stroke", "Stroke", "Stroke", "Text" }, children.Select(child => child.name));
		// The four stroke copies sit 2 units down, up, right and left. The shadow sits 3 right and
		// 3 down.
		Assert.Equal(new[] { new Vector3(3f, -3f, 0f), new Vector3(0f, -2f, 0f), new Vector3(0f, 2f, 0f), new Vector3(2f, 0f, 0f), new Vector3(-2f, 0f, 0f) }, children.Take(5).Select(child => child.localPosition));

		label.setText("B");
		label.setFontColor(Color.red);
		Text[] texts = label.GetComponentsInChildren<Text>();
		Assert.All(texts, text => Assert.Equal("B", text.text));
		// setFontColor recolours only the main Text. The shadow stays gray and the stroke copies
		// stay black.
		Assert.Equal(new[] { Color.gray, Color.black, Color.black, Color.black, Color.black, Color.red }.Select(color => (Color32)color), texts.Select(text => (Color32)text.color));
	}
}
