/*
 * Implements a sprite button that reacts to GzTouchHandler's static touch events rather than to
 * uGUI click handling. initLayer gives the button an Image at the sprite's native size, plus a 2D
 * collider matching that size so GzTouchHandler's physics raycast can hit it. A hit calls
 * isSpriteTouched through SendMessage, which marks this button as the touch target. The began,
 * moved and ended handlers then press the button, cancel on more than 20 units of drift, or fire
 * the click. The colour type tints its Images; other types swap sprites. The static
 * GzData.GzCommon.onButtonTouch is raised while a button holds the touch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GzSpriteBtn : MonoBehaviour
{
	/// <summary>
	/// Only kButtonTypeColor changes behaviour in this class. Any other value, including these two,
	/// uses sprite swapping.
	/// </summary>
	public const int kButtonTypeCommon = 0;

	public const int kButtonTypeColor = 1;

	public const int kButtonTypeJelly = 2;

	/// <summary>
	/// These status values are passed to changeColor to choose a tint.
	/// </summary>
	private const int BUTTON_STATUS_NORMAL = 0;

	private const int BUTTON_STATUS_ENTER = 1;

	private const int BUTTON_STATUS_PRESS = 2;

	private const int BUTTON_STATUS_LOCK = 3;

	private GameObject mGameObject;

	private Transform mTransform;

	private Button button;

    private Image img;

    private Image icon;

	private GzTextLabel childText;

	private RectTransform rect;

	private GameObject pTarget;

	/// <summary>
	/// The tag is passed to the tag callback or to SendMessage so that receivers can tell buttons
	/// apart.
	/// </summary>
	private int TAG;

	/// <summary>
	/// This is the method name sent to pTarget when no delegate is set.
	/// </summary>
	private string pCallback;

    private GzFunc.GzCallbackFunc callbackDelegate;

    private GzFunc.GzCallbackFuncN callbackNDelegate;

    /// <summary>
    /// The press position, kept for the 20-unit drift test in the moved and ended handlers.
    /// </summary>
    private Vector2 beginPos;

    private Sprite norSprite;

    private Sprite pressSprite;

    private Sprite lockSprite;

	/// <summary>
	/// Set when GzTouchHandler's raycast hit this button. Every touch handler ignores events while
	/// it is false.
	/// </summary>
	private bool isSpriteTouch;

	/// <summary>
	/// True from an accepted press until release or cancel. It blocks a second press in the
	/// meantime.
	/// </summary>
	private bool isClick;

	/// <summary>
	/// The selected state, reapplied after a release or a cancel so the selected look survives a
	/// touch.
	/// </summary>
	private bool isSelect;

	private bool isEnabled;

	private int btnType;

	private bool isNeedCircle;

    public GameObject child;

	/// <summary>
	/// Every button subscribes to the static events and so receives every touch. Only the one
	/// flagged through isSpriteTouch acts on them.
	/// </summary>
	private void Awake()
	{
		GzTouchHandler.OnTouchBegan += this.OnTouchBegan;
		GzTouchHandler.OnTouchMoved += this.OnTouchMoved;
		GzTouchHandler.OnTouchEnded += this.OnTouchEnded;

		this.mGameObject = base.gameObject;
		this.mTransform = base.transform;

		this.isSpriteTouch = false;
		this.isEnabled = true;
		this.isClick = false;
		this.isSelect = false;

        this.callbackDelegate = null;
        this.callbackNDelegate = null;
	}

	private void OnDestroy()
	{
		// The events are static and would keep calling into this destroyed component, so the
		// handlers must be removed here.
		GzTouchHandler.OnTouchBegan -= this.OnTouchBegan;
		GzTouchHandler.OnTouchMoved -= this.OnTouchMoved;
		GzTouchHandler.OnTouchEnded -= this.OnTouchEnded;
	}

	public void init(Transform _parent, string _btnName, string _norImg, string _pressImg, int _btnTag, int _btnType, GzFunc.GzCallbackFuncN _callback, bool isNeedCircleCollider = false)
	{
        // The overload used decides which branch callbackOnClick takes.
        this.callbackNDelegate = new GzFunc.GzCallbackFuncN(_callback.Invoke);
        this.initLayer(_parent, _btnName, _norImg, _pressImg, _btnTag, _btnType, isNeedCircleCollider);
	}

    public void init(Transform _parent, string _btnName, string _norImg, string _pressImg, int _btnTag, int _btnType, GzFunc.GzCallbackFunc _callback, bool isNeedCircleCollider = false)
    {
        this.callbackDelegate = new GzFunc.GzCallbackFunc(_callback.Invoke);
        this.initLayer(_parent, _btnName, _norImg, _pressImg, _btnTag, _btnType, isNeedCircleCollider);
    }

    /// <summary>
    /// No delegate is set here, so clicks reach the target through SendMessage(_callback, tag).
    /// </summary>
    public void init(Transform _parent, string _btnName, string _norImg, string _pressImg, int _btnTag, int _btnType, GameObject _target, string _callback, bool isNeedCircleCollider = false)
    {
        this.pTarget = _target;
        this.pCallback = _callback;
        this.initLayer(_parent, _btnName, _norImg, _pressImg, _btnTag, _btnType, isNeedCircleCollider);
    }

    /// <summary>
    /// The Image is added and given its native size before the collider is sized, because the
    /// collider reads the rect size.
    /// </summary>
    private void initLayer(Transform _parent, string _btnName, string _norImg, string _pressImg, int _btnTag, int _btnType, bool isNeedCircleCollider = false)
    {
        TAG = _btnTag;
        isNeedCircle = isNeedCircleCollider;
        btnType = _btnType; 

        mGameObject.transform.SetParent(_parent);
        mGameObject.transform.name = _btnName;
        mTransform.localScale = new Vector3(1f, 1f, 1f);

        norSprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(_norImg));
        // An empty press image leaves pressSprite null, so the pressed, selected and disabled looks
        // for non-colour types show no sprite.
        if (!string.Equals(_pressImg, string.Empty))
        {
            pressSprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(_pressImg));
        }

        img = mGameObject.AddComponent<Image>();
        img.sprite = norSprite;
        img.SetNativeSize();

        rect = mGameObject.GetComponent<RectTransform>();
        // This sets the world position, not the local one. Callers place the button afterwards
        // with setPosition.
        rect.transform.position = Vector3.zero;

        if (isNeedCircleCollider)
        {
            CircleCollider2D circleCollider = mGameObject.AddComponent<CircleCollider2D>();
            // The radius is half the rect width, so a 100-wide button gets radius 50.
            circleCollider.radius = rect.rect.size.x * .5f;
        }
        else
        {
            BoxCollider2D box2D = mGameObject.AddComponent<BoxCollider2D>();
            box2D.size = rect.rect.size;
        }
    }

    /// <summary>
    /// The collider is resized together with the rect, because raycast hits rely on it matching the
    /// visible area.
    /// </summary>
    public void setContentSize(float w, float h)
    {
        GzUtil.setRectSize(false, rect, w, h);

        if (isNeedCircle)
        {
            CircleCollider2D circleCollider = mGameObject.GetComponent<CircleCollider2D>();
            circleCollider.radius = rect.rect.size.x * .5f;
        }
        else
        {
            BoxCollider2D box2D = mGameObject.GetComponent<BoxCollider2D>();
            box2D.size = rect.rect.size;
        }
    }

    public void addChild(GameObject child)
    {
        child.transform.SetParent(this.transform);
        // This takes the first GzTextLabel under the child. The text setters below do nothing
        // until childText is set this way.
        this.childText = child.GetComponentInChildren<GzTextLabel>();
    }

	public void setScale(float factor)
	{
		// This multiplies the current scale, so effects compound: setScale(2) called twice gives a
		// scale of 4.
		rect.localScale = new Vector3(rect.localScale.x * factor, rect.localScale.y * factor, rect.localScale.z * factor);
	}

	public void setScaleXY(float factorX, float factorY)
	{
		rect.localScale = new Vector3(rect.localScale.x * factorX, rect.localScale.y * factorY, rect.localScale.z);
	}

	public Vector2 getRectSize()
	{
		return this.rect.rect.size;
	}

	public Vector3 getPosition()
	{
		return rect.transform.localPosition;
	}

	public void setPosition(Vector3 pos)
	{
		rect.transform.localPosition = pos;
	}

	public void setPressed(bool flag)
	{
		// The colour type tints every child Image instead of swapping sprites, so text and icons
		// darken with the button.
		if (this.btnType != kButtonTypeColor)
		{
            img.sprite = flag ? pressSprite : norSprite;
		}
		else
		{
			this.changeColor((!flag) ? BUTTON_STATUS_NORMAL : BUTTON_STATUS_PRESS);
		}
	}

	public void setSelect(bool flag)
	{
		this.isSelect = flag;
		if (this.btnType != kButtonTypeColor)
		{
            img.sprite = flag ? pressSprite : norSprite;
		}
		else
		{
			this.changeColor((!flag) ? BUTTON_STATUS_NORMAL : BUTTON_STATUS_ENTER);
		}
	}

	/// <summary>
	/// ENTER is the selected look, PRESS pressed, LOCK locked, anything else normal white.
	/// </summary>
	private void changeColor(int status)
	{
		// The button's own Image is included, so the button and every active child Image, such as
		// icons, get the same tint.
		Image[] componentsInChildren = base.transform.GetComponentsInChildren<Image>();
		switch (status)
		{
		case BUTTON_STATUS_ENTER:
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].color = new Color32(196, 196, 196, 255);
			}
			break;

		case BUTTON_STATUS_PRESS:
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].color = new Color32(96, 96, 96, 255);
			}
			break;

		case BUTTON_STATUS_LOCK:
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].color = Color.gray;
			}
			break;

		default:
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].color = Color.white;
			}
			break;
		}
	}

	public void setEnabled(bool _isEnable)
	{
		this.isEnabled = _isEnable;
		if (this.btnType != kButtonTypeColor)
		{
            // A disabled non-colour button shows pressSprite, the same look as when it is pressed.
            img.sprite = _isEnable ? norSprite : pressSprite;
		}
		else
		{
			this.changeColor((!_isEnable) ? BUTTON_STATUS_LOCK : BUTTON_STATUS_NORMAL);
		}
	}

	public bool getEnabled()
	{
		return this.isEnabled;
	}

	/// <summary>
	/// Reapplying isSelect restores either the selected look or the normal look. It also releases
	/// the shared touch flag.
	/// </summary>
	private void setCancel()
	{
		this.isClick = false;
		GzData.GzCommon.onButtonTouch = false;
		this.isSpriteTouch = false;
		this.setSelect(this.isSelect);
	}

	/// <summary>
	/// The handlers are tried in order: zero-argument delegate, then sender-and-tag delegate, then
	/// SendMessage to pTarget.
	/// </summary>
	private void callbackOnClick(GameObject sender)
	{
        if (this.callbackDelegate != null)
        {
            this.callbackDelegate();
        }
        else if (this.callbackNDelegate != null)
        {
            this.callbackNDelegate(sender, this.TAG);
        }
        else
        {
            this.pTarget.SendMessage(this.pCallback, this.TAG);
        }
	}

	public void setName(string name)
	{
		this.mTransform.name = name;
	}

	public void setText(string str)
	{
		// Unity's object bool test is false both when childText is null and when it has been
		// destroyed.
		if (this.childText)
		{
			this.childText.setText(str);
		}
	}

	public void setLineSpacing(float lineSpacing)
	{
		if (this.childText)
		{
			this.childText.setLineSpacing(lineSpacing);
		}
	}

	public void setParent(Transform trans)
	{
		// Assigning parent keeps the world position, as SetParent(trans, true) does.
		this.mGameObject.transform.parent = trans;
	}

	public void setFont(string fontName)
	{
		Font font = Resources.Load<Font>("Fonts/" + fontName);
		if (this.childText)
		{
			this.childText.setFont(font);
		}
	}

	public void setFontSize(int size)
	{
		if (this.childText)
		{
			this.childText.setFontSize(size);
		}
	}

	public void setVisible(bool isShow)
	{
		this.mGameObject.SetActive(isShow);
	}

	public bool getVisible()
	{
		// This is false whenever an ancestor is inactive, even after setVisible(true).
		return this.mGameObject.activeInHierarchy;
	}

	public Vector2 getContentSize()
	{
        // The size includes the local scale. A 200x80 rect at scale 0.5 reports 100x40, which is
        // what layout code uses for spacing.
        return new Vector2(rect.rect.size.x * rect.localScale.x, rect.rect.size.y * rect.localScale.y);
	}

	public Vector3 getScale()
	{
		return rect.localScale;
	}

	public int getBtnType()
	{
		return this.btnType;
	}

	public int getTag()
	{
		return this.TAG;
	}

	private void Update()
	{
	}

	/// <summary>
	/// GzTouchHandler calls this through SendMessage before raising OnTouchBegan, so the hit button
	/// is already flagged when its began handler runs.
	/// </summary>
	public void isSpriteTouched(bool flag)
	{
		this.isSpriteTouch = flag;
		if (flag)
		{
			GzData.GzCommon.onButtonTouch = true;
		}
	}

	private void OnTouchBegan(GameObject sender, Vector2 touchPos)
	{
		// A disabled button that was hit drops its flag right away and releases the shared flag,
		// so it ignores the rest of the touch.
		if (!this.isEnabled && this.isSpriteTouch)
		{
			this.isSpriteTouch = false;
			GzData.GzCommon.onButtonTouch = false;
			return;
		}
		// isClick stops a press that is already in progress from being started again.
		if (!this.isEnabled || !this.isSpriteTouch || this.isClick)
		{
			return;
		}
		GzData.GzCommon.onButtonTouch = true;
		this.setPressed(true);
		this.beginPos = touchPos;
		this.isClick = true;
	}

	private void OnTouchMoved(GameObject sender, Vector2 touchPos)
	{
		if (!this.isEnabled || !this.isSpriteTouch)
		{
			return;
		}
		// Example: a press at (100,100) moved to (115,115) has drifted about 21.2, which cancels
		// the press. Drift is measured from the original press point.
		if (this.isClick && Vector2.Distance(this.beginPos, touchPos) > 20f)
		{
			this.setCancel();
		}
	}

	private void OnTouchEnded(GameObject sender, Vector2 touchPos)
	{
		if (!this.isEnabled || !this.isSpriteTouch)
		{
			return;
		}
		// Releasing returns the button to its normal look, then reapplies the selected look if the
		// button is selected.
		this.setPressed(false);
		if (this.isSelect)
		{
			this.setSelect(true);
		}
		// A click needs a press that was not cancelled and a release within 20 units of where it
		// started.
		if (this.isClick && Vector2.Distance(this.beginPos, touchPos) <= 20f)
		{
			this.callbackOnClick(sender);
		}
		// The state is cleared whether or not a click fired, ready for the next touch.
		this.isClick = false;
		if (this.isSpriteTouch)
		{
			GzData.GzCommon.onButtonTouch = false;
			this.isSpriteTouch = false;
		}
	}

	private void convertToNodeSpace(Vector2 pos)
	{
		Vector2 zero = Vector2.zero;
		Transform parent = base.transform.parent;
		RectTransform component = parent.GetComponent<RectTransform>();
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 10f));
	}
}
