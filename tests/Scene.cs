using System;
using UnityEngine;
using Xunit;

// The engine, GzTouchHandler's events and GzData.GzCommon are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with a "Canvas" at the screen's centre holding a
/// GzTouchHandler, as the example builds it.
/// </summary>
public abstract class Scene
{
	protected readonly GameObject canvas;

	protected Scene()
	{
		Host.Clear();
		GzData.GzCommon.CARD_FRONT_STYLE = GzData.GzCommon.CARD_BACK_STYLE = 1;
		GzData.GzCommon.isVegas = GzData.GzCommon.is3Card = GzData.GzCommon.onButtonTouch = false;
		canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(640f, 1136f);
		canvas.transform.position = new Vector3(320f, 568f, 0f);
		canvas.AddComponent<GzTouchHandler>();
	}

	protected T add<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(canvas.transform);
		return obj.AddComponent<T>();
	}

	protected static void frames(int count, float deltaTime = 0.125f)
	{
		for (int i = 0; i < count; i++)
			Host.Frame(deltaTime);
	}

	protected static void click(float x, float y)
	{
		Host.MouseDown(x, y);
		Host.Frame(0.125f);
		Host.MouseUp(x, y);
		Host.Frame(0.125f);
	}
}
