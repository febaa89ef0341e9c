using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GzPopupTests : Scene
{
	[Fact]
	public void clickingTheSecondButtonHandsTagOne()
	{
		List<int> tags = new List<int>();
		GzPopup popup = new GameObject("Popup").AddComponent<GzPopup>();
		popup.init(canvas.transform, 640f, 1136f, "New game?", (GameObject sender, int tag) => tags.Add(tag), "Yes", "No");
		// The panel is 500 x 300 and the buttons 180 x 70: "No" sits at (125, -85) from the centre.
		click(320f + 125f, 568f - 85f);
		Assert.Equal(new[] { 1 }, tags);
	}
}
