using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a dimmed full-size overlay, a background panel with a wrapped message, and one button per
/// title; every button reports to the same callback with its index as tag.
/// </summary>
public class GzPopup : MonoBehaviour
{
	public GzPopup()
	{
	}

	private void Awake()
	{
		this.callbackDelegate = null;
		this.callbackNDelegate = null;
		base.transform.localPosition = Vector3.zero;
	}
	
	public void init(Transform parent, float _x, float _y, string msg, GzFunc.GzCallbackFunc func, string btnTitle, params string[] otherTitles)
	{
		this.size_x = _x;
		this.size_y = _y;
		// Only one of the two callback fields is set per popup, so callbackOnClick picks whichever
		// init overload was used.
		this.callbackDelegate = new GzFunc.GzCallbackFunc(func.Invoke);
		this.initLayer(parent, msg, btnTitle, otherTitles);
	}

	public void init(Transform parent, float _x, float _y, string msg, GzFunc.GzCallbackFuncN funcN, string btnTitle, params string[] otherTitles)
	{
		this.size_x = _x;
		this.size_y = _y;
		this.callbackNDelegate = new GzFunc.GzCallbackFuncN(funcN.Invoke);
		this.initLayer(parent, msg, btnTitle, otherTitles);
	}

	/// <summary>
	/// Children are added in order, so the overlay sits behind the background and the buttons draw
	/// above the message.
	/// </summary>
	private void initLayer(Transform parent, string msg, string btnTitle, params string[] otherTitles)
	{
		// Awake has centred it, and SetParent keeps that local position under the parent.
		base.transform.SetParent(parent, false);
		GameObject obj = new GameObject("Overlay");
		obj.transform.SetParent(base.transform, true);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = Vector3.zero;
		Image image = obj.AddComponent<Image>();
		// Alpha 96 of 255 darkens what lies behind the popup without hiding it.
		image.color = new Color32(0, 0, 0, 96);
		GzUtil.setRectSize(false, obj.GetComponent<RectTransform>(), this.size_x, this.size_y);
		GameObject gameObject = new GameObject("BG");
		gameObject.transform.SetParent(base.transform, true);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = Vector3.zero;
		Image image2 = gameObject.AddComponent<Image>();
		image2.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix("common/popup_bg"));
		// The panel takes the sprite's native size, and all message and button positions below are
		// derived from that size.
		image2.SetNativeSize();
		RectTransform component = gameObject.GetComponent<RectTransform>();
		Vector2 size = component.rect.size;
		GameObject gameObject2 = new GameObject("Message");
		gameObject2.transform.SetParent(gameObject.transform, true);
		gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
		GzTextLabel gzTextLabel = gameObject2.AddComponent<GzTextLabel>();
		gzTextLabel.init(gameObject2.transform, msg, 30, false, size.x - 50f, size.y);
		gzTextLabel.setPosition(new Vector3(0f, size.y / 8f, 0f));
		// Wrapping runs after init so it measures with the font and size already set on the label.
		gzTextLabel.setDimensions(size.x - 50f);
		// btnTitle is always button 0, so num is never below 1; otherTitles fill tags 1 and up.
		int num = 1 + otherTitles.Length;
		for (int i = 0; i < num; i++)
		{
			string text = (i != 0) ? otherTitles[i - 1] : btnTitle;
			GameObject gameObject3 = new GameObject("Cancel");
			gameObject3.transform.SetParent(gameObject.transform, true);
			gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
			GzSpriteBtn gzSpriteBtn = gameObject3.AddComponent<GzSpriteBtn>();
			gzSpriteBtn.init(gameObject3.transform, text, "common/btn_empty", string.Empty, i, 1, new GzFunc.GzCallbackFuncN(this.callbackOnClick), false);
			if (num > 2)
			{
				// With three or more buttons they stack upward one button height apart from a
				// base 30 above the panel's bottom edge.
				gzSpriteBtn.setPosition(new Vector3(0f, -component.rect.size.y / 2f + 30f + gzSpriteBtn.getContentSize().y / 2f + gzSpriteBtn.getContentSize().y * (float)i, 0f));
			}
			else if (num > 1)
			{
				// With exactly two buttons they sit side by side at a quarter of the panel width
				// left and right of centre.
				float x = (i != 0) ? (component.rect.size.x / 4f) : (-component.rect.size.x / 4f);
				gzSpriteBtn.setPosition(new Vector3(x, -component.rect.size.y / 2f + gzSpriteBtn.getContentSize().y / 2f + 30f, 0f));
			}
			else
			{
				gzSpriteBtn.setPosition(new Vector3(0f, -component.rect.size.y / 2f + gzSpriteBtn.getContentSize().y / 2f + 30f, 0f));
			}
			RectTransform component2 = gameObject3.GetComponent<RectTransform>();
			GameObject gameObject4 = new GameObject("Text");
			gameObject4.transform.SetParent(gameObject3.transform, true);
			gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
			GzTextLabel gzTextLabel2 = gameObject4.AddComponent<GzTextLabel>();
			gzTextLabel2.init(gameObject4.transform, text, 30, false, component2.rect.size.x, component2.rect.size.y);
			gzTextLabel2.setPosition(Vector3.zero);
			gzTextLabel2.setShadow(2f, Color.black);
		}
	}

	/// <summary>
	/// Every button fires the same delegate; the no-argument form cannot tell which button was
	/// pressed.
	/// </summary>
	private void callbackOnClick(GameObject pSender, int tag)
	{
		if (this.callbackDelegate != null)
		{
			this.callbackDelegate();
		}
		else if (this.callbackNDelegate != null)
		{
			this.callbackNDelegate(pSender, tag);
		}
	}

	public void destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private GzFunc.GzCallbackFunc callbackDelegate;
	private GzFunc.GzCallbackFuncN callbackNDelegate;
	private GzFunc.GzCallbackFuncND callbackNDDelegate;
	private int mType;
	private float size_x;
	private float size_y;
}
