/*
 * Checks GzTouchHandler's static touch events. The constructor subscribes four listeners that
 * write to log: the kind of event, the sender's name or "none", and the position. Dispose
 * unsubscribes them so that the next test does not see them. The expected log shows one hold after
 * a press held for two frames and none after one frame. A move gives a moved event and a release
 * gives an ended event. Touches off every button report no sender.
 */
using System;
using System.Collections.Generic;
using GzData;
using UnityEngine;
using Xunit;

public class GzTouchHandlerTests : Scene, IDisposable
{
	readonly List<string> log = new List<string>();
	readonly GzTouchHandler.GzTouchListener began, hold, moved, ended;

	public GzTouchHandlerTests()
	{
		// A sprite button sets GzCommon.onButtonTouch once it is told it was touched.
		began = (sender, pos) => note("began" + (GzCommon.onButtonTouch ? " touched" : ""), sender, pos);
		hold = (sender, pos) => note("hold", sender, pos);
		moved = (sender, pos) => note("moved", sender, pos);
		ended = (sender, pos) => note("ended", sender, pos);
		GzTouchHandler.OnTouchBegan += began;
		GzTouchHandler.OnTouchHold += hold;
		GzTouchHandler.OnTouchMoved += moved;
		GzTouchHandler.OnTouchEnded += ended;
	}

	public void Dispose()
	{
		GzTouchHandler.OnTouchBegan -= began;
		GzTouchHandler.OnTouchHold -= hold;
		GzTouchHandler.OnTouchMoved -= moved;
		GzTouchHandler.OnTouchEnded -= ended;
	}

	void note(string kind, GameObject sender, Vector2 pos)
	{
		// The Vector3 cast is what gives the "(320, 568, 0)" form used in the expected strings.
		log.Add(kind + " " + (sender ? sender.name : "none") + " " + (Vector3)pos);
	}

	[Fact]
	public void pressHoldMoveAndReleaseRaiseTheirEvents()
	{
		GzSpriteBtn button = add<GzSpriteBtn>("Button");
		button.init(button.transform, "Ok", "common/btn_empty", "", 0, 0, () => { });
		button.setPosition(Vector3.zero);
		Host.MouseDown(320f, 568f);
		// Two frames of holding give exactly one hold entry.
		frames(2);
		Host.MouseMove(330f, 568f);
		frames(2);
		Host.MouseUp(330f, 568f);
		frames(1);
		Host.MouseDown(10f, 10f);
		frames(1);
		Host.MouseUp(10f, 10f);
		frames(1);
		Host.MouseDown(10f, 10f);
		frames(2);
		Assert.Equal(new[] {
			"began touched Ok (320, 568, 0)", "hold Ok (320, 568, 0)", "moved Ok (330, 568, 0)", "ended Ok (330, 568, 0)",
			"began none (10, 10, 0)", "ended none (10, 10, 0)", "began none (10, 10, 0)", "hold none (10, 10, 0)" }, log);

		// The camera centred on the world's origin, where the canvas now sits: the screen's centre
		// still finds the button.
		Host.MouseUp(10f, 10f);
		frames(1);
		// The camera is moved so that screen point (320, 568) maps to the world origin, where the
		// canvas is also moved.
		Host.cameraOrigin = new Vector3(-320f, -568f, 0f);
		canvas.transform.position = Vector3.zero;
		Host.MouseDown(320f, 568f);
		frames(1);
		Assert.Equal("began touched Ok (320, 568, 0)", log[^1]);
	}

	[Fact]
	public void nothingIsTrackedWithoutABeganListener()
	{
		// With no began listener, no touch is tracked, so hold, moved and ended are not raised
		// either.
		GzTouchHandler.OnTouchBegan -= began;
		Host.MouseDown(320f, 568f);
		frames(2);
		Host.MouseMove(330f, 568f);
		Host.MouseUp(330f, 568f);
		frames(1);
		Assert.Empty(log);
	}
}
