/*
 * Turns the left mouse button into static began, hold, moved and ended events, each carrying the
 * object that was under the pointer at press time. Update works out each phase for the frame, then
 * fires the events in that order. touchBegan raycasts Physics2D at the pointer and calls
 * isSpriteTouched on the hit object through SendMessage. It keeps that object as pSender for the
 * rest of the touch. An event is raised only when it has subscribers, and a press starts no touch
 * while OnTouchBegan has none.
 */
using UnityEngine;

public class GzTouchHandler : MonoBehaviour
{
	private int priority;

	private bool isTouch;

	private bool isCancelHold;

	public LayerMask touchInputMask;

	private GameObject pSender;

	private Vector2 beginPos;

	public GzTouchHandler()
	{
	}

	/// <summary>
	/// The events are static, so every subscriber hears every touch, whichever handler instance
	/// raised it.
	/// </summary>
	public static event GzTouchHandler.GzTouchListener OnTouchBegan;

	public static event GzTouchHandler.GzTouchListener OnTouchHold;

	public static event GzTouchHandler.GzTouchListener OnTouchMoved;

	public static event GzTouchHandler.GzTouchListener OnTouchEnded;

	private void Update()
	{
		Vector2 touchPos = Input.mousePosition;
		bool isBegan = false;
		bool isHold = false;
		bool isMoved = false;
		bool isEnded = false;
		if (Input.GetMouseButtonDown(0))
		{
			// isTouch stops a second began event until the current touch has ended.
			if (!this.isTouch && GzTouchHandler.OnTouchBegan != null)
			{
				this.isTouch = true;
				this.beginPos = touchPos;
				isBegan = true;
			}
		}
		else if (this.isTouch && Input.GetMouseButton(0) && Vector2.Distance(this.beginPos, touchPos) > 0f && GzTouchHandler.OnTouchMoved != null)
		{
			// beginPos moves with the pointer, so moved fires only on frames where the pointer
			// changed. After any move, isCancelHold suppresses hold for the rest of the touch.
			this.beginPos = touchPos;
			isMoved = true;
			this.isCancelHold = true;
		}
		else if (this.isTouch && !this.isCancelHold && Input.GetMouseButton(0) && GzTouchHandler.OnTouchHold != null)
		{
			isHold = true;
		}
		if (this.isTouch && Input.GetMouseButtonUp(0))
		{
			// Release clears both flags, so the next press starts fresh.
			this.isTouch = false;
			this.isCancelHold = false;
			if (GzTouchHandler.OnTouchEnded != null)
			{
				isEnded = true;
			}
		}
		// Phases are collected first and then fired in the order began, hold, moved, ended.
		if (isBegan)
		{
			this.touchBegan(touchPos);
		}
		if (isHold)
		{
			this.touchHold(touchPos);
		}
		if (isMoved)
		{
			this.touchMoved(touchPos);
		}
		if (isEnded)
		{
			this.touchEnded(touchPos);
		}
	}

	private void touchBegan(Vector2 touchPos)
	{
		// The ray is cast with zero direction from the camera's world point under the mouse, so it
		// hits only colliders under that point.
		Ray2D ray = new Ray2D(Camera.main.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, 10f)), Vector2.zero);
		Debug.DrawRay(ray.origin, ray.direction * 20f, Color.red, 10f);
		RaycastHit2D raycastHit2D = Physics2D.Raycast(ray.origin, ray.direction, float.PositiveInfinity);
		if (raycastHit2D)
		{
			this.pSender = raycastHit2D.transform.gameObject;
			// DontRequireReceiver lets the hit object lack isSpriteTouched without an error. The
			// message is sent before OnTouchBegan so that buttons are flagged first.
			this.pSender.SendMessage("isSpriteTouched", true, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			this.pSender = null;
		}
		// pSender is null when the raycast hit nothing.
		GzTouchHandler.OnTouchBegan(this.pSender, touchPos);
	}
	private void touchHold(Vector2 touchPos)
	{
		GzTouchHandler.OnTouchHold(this.pSender, touchPos);
	}

	private void touchMoved(Vector2 touchPos)
	{
		GzTouchHandler.OnTouchMoved(this.pSender, touchPos);
	}

	private void touchEnded(Vector2 touchPos)
	{
		GzTouchHandler.OnTouchEnded(this.pSender, touchPos);
	}

	public delegate bool GzTouchBeginListener(Vector2 touchPos);

	public delegate void GzTouchListener(GameObject sender, Vector2 touchPos);
}
