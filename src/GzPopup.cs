/*
 * Builds a modal popup under a given parent and routes its button clicks to one stored callback. A
 * translucent black overlay is sized to the given dimensions. A background panel is loaded at its
 * sprite's native size, and that size drives where the wrapped message and the buttons sit. Each
 * init overload stores the size and one kind of callback, then calls initLayer to build the
 * hierarchy. Button tags are 0 for btnTitle and 1 upward for otherTitles. destroy removes the
 * popup together with everything initLayer created under it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GzPopup : MonoBehaviour
{
	public GzPopup()
	{
	}

	/// <summary>
	/// Both delegates start null, so callbackOnClick dispatches only to the one that an init
	/// overload later sets.
	/// </summary>
	private void Awake()
	{
		this.callbackDelegate = null;
		this.callbackNDelegate = null;
		base.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// In this form every button calls func with no arguments, so the caller cannot tell which
	/// button was pressed.
	/// </summary>
	public void init(Transform parent, float _x, float _y, string msg, GzFunc.GzCallbackFunc func, string btnTitle, params string[] otherTitles)
	{
		this.size_x = _x;
		this.size_y = _y;
		this.callbackDelegate = new GzFunc.GzCallbackFunc(func.Invoke);
		this.initLayer(parent, msg, btnTitle, otherTitles);
	}

	/// <summary>
	/// In this form a click passes the pressed button's GameObject and its tag: 0 for btnTitle,
	/// then 1, 2 and so on for otherTitles in order.
	/// </summary>
	public void init(Transform parent, float _x, float _y, string msg, GzFunc.GzCallbackFuncN funcN, string btnTitle, params string[] otherTitles)
	{
		this.size_x = _x;
		this.size_y = _y;
		this.callbackNDelegate = new GzFunc.GzCallbackFuncN(funcN.Invoke);
		this.initLayer(parent, msg, btnTitle, otherTitles);
	}

	/// <summary>
	/// The overlay is added before BG, so BG is the later sibling and uGUI draws it on top. Message
	/// and buttons are children of BG and are laid out from its native size, not from size_x and
	/// size_y.
	/// </summary>
	private void initLayer(Transform parent, string msg, string btnTitle, params string[] otherTitles)
	{
		// Awake has centred it, and SetParent keeps that local position under the parent.
		base.transform.SetParent(parent, false);
		GameObject overlay = new GameObject("Overlay");
		overlay.transform.SetParent(base.transform, true);
		overlay.transform.localScale = new Vector3(1f, 1f, 1f);
		overlay.transform.localPosition = Vector3.zero;
		Image overlayImage = overlay.AddComponent<Image>();
		// Alpha 96 out of 255 dims whatever lies behind the popup without hiding it.
		overlayImage.color = new Color32(0, 0, 0, 96);
		GzUtil.setRectSize(false, overlay.GetComponent<RectTransform>(), this.size_x, this.size_y);
		GameObject bg = new GameObject("BG");
		bg.transform.SetParent(base.transform, true);
		bg.transform.localScale = new Vector3(1f, 1f, 1f);
		bg.transform.localPosition = Vector3.zero;
		Image bgImage = bg.AddComponent<Image>();
		bgImage.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix("common/popup_bg"));
		bgImage.SetNativeSize();
		RectTransform bgRect = bg.GetComponent<RectTransform>();
		// This is read after SetNativeSize, so it is the sprite's own size, for example 600x400.
		Vector2 size = bgRect.rect.size;
		GameObject message = new GameObject("Message");
		message.transform.SetParent(bg.transform, true);
		message.transform.localScale = new Vector3(1f, 1f, 1f);
		GzTextLabel messageLabel = message.AddComponent<GzTextLabel>();
		// The label leaves 25 on each side of the panel and is raised an eighth of the panel
		// height above centre. A 600x400 panel gives a width of 550 and y = 50.
		messageLabel.init(message.transform, msg, 30, false, size.x - 50f, size.y);
		messageLabel.setPosition(new Vector3(0f, size.y / 8f, 0f));
		// This reflows the message by inserting newlines so each line fits within the 550 width.
		messageLabel.setDimensions(size.x - 50f);
		// btnTitle is always button 0, so btnCount is never below 1; otherTitles fill tags 1 and up.
		int btnCount = 1 + otherTitles.Length;
		for (int i = 0; i < btnCount; i++)
		{
			string title = (i != 0) ? otherTitles[i - 1] : btnTitle;
			// GzSpriteBtn.initLayer renames this object to the button's title, so the name
			// "Cancel" does not last.
			GameObject btnObject = new GameObject("Cancel");
			btnObject.transform.SetParent(bg.transform, true);
			btnObject.transform.localScale = new Vector3(1f, 1f, 1f);
			GzSpriteBtn btn = btnObject.AddComponent<GzSpriteBtn>();
			// With an empty press image and the colour type, pressing and selecting tint the
			// button rather than swap its sprite. The tag i is what a sender-and-tag callback
			// receives.
			btn.init(btnObject.transform, title, "common/btn_empty", string.Empty, i, GzSpriteBtn.kButtonTypeColor, new GzFunc.GzCallbackFuncN(this.callbackOnClick), false);
			// Worked example for the stacked case: panel height 400, button height 80 and three
			// buttons give y = -200 + 30 + 40 + 80i, which is -130, -50 and 30.
			if (btnCount > 2)
			{
				// With three or more buttons they stack upward one button height apart from a
				// base 30 above the panel's bottom edge.
				btn.setPosition(new Vector3(0f, -bgRect.rect.size.y / 2f + 30f + btn.getContentSize().y / 2f + btn.getContentSize().y * i, 0f));
			}
			else if (btnCount > 1)
			{
				// With exactly two buttons, the first sits a quarter of the panel width left of
				// centre and the second a quarter right. A 600-wide panel gives -150 and 150.
				float x = (i != 0) ? (bgRect.rect.size.x / 4f) : (-bgRect.rect.size.x / 4f);
				btn.setPosition(new Vector3(x, -bgRect.rect.size.y / 2f + btn.getContentSize().y / 2f + 30f, 0f));
			}
			else
			{
				// A single button is centred horizontally, with its bottom edge 30 above the
				// panel's bottom edge.
				btn.setPosition(new Vector3(0f, -bgRect.rect.size.y / 2f + btn.getContentSize().y / 2f + 30f, 0f));
			}
			// The button's rect has its sprite's native size, so the title label fills the whole
			// button.
			RectTransform btnRect = btnObject.GetComponent<RectTransform>();
			GameObject titleObject = new GameObject("Text");
			titleObject.transform.SetParent(btnObject.transform, true);
			titleObject.transform.localScale = new Vector3(1f, 1f, 1f);
			GzTextLabel titleLabel = titleObject.AddComponent<GzTextLabel>();
			titleLabel.init(titleObject.transform, title, 30, false, btnRect.rect.size.x, btnRect.rect.size.y);
			titleLabel.setPosition(Vector3.zero);
			// This adds a black copy of the title, offset 2 right and 2 down, drawn behind it.
			titleLabel.setShadow(2f, Color.black);
		}
	}

	/// <summary>
	/// If both delegates were set, the zero-argument one wins and the tag is dropped.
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

	/// <summary>
	/// Destroying the root also destroys the overlay, panel and buttons. Each button's OnDestroy
	/// unsubscribes it from the static touch events.
	/// </summary>
	public void destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private GzFunc.GzCallbackFunc callbackDelegate;
	private GzFunc.GzCallbackFuncN callbackNDelegate;
	private GzFunc.GzCallbackFuncND callbackNDDelegate;
	private int mType;
	/// <summary>
	/// The overlay's size, as passed to init.
	/// </summary>
	private float size_x;
	private float size_y;
}
