/*
 * A UI playing card that builds a face image and a back image as child objects, and shows one or
 * the other depending on whether it is open. Update drives one animation at a time, chosen by
 * aniType: a flip that turns the card in 20-degree steps, a timed move toward a target, or a
 * sideways shake. isRunning gates each animation, and setFlip and setMoveAction do nothing while
 * one is active. Selecting a card saves its local position and sibling index so that setRestorePos
 * can put it back, and setRestoreHistory reapplies a saved CardInfo snapshot. init must run before
 * any method that touches the face or back objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
	public const int ACTION_FLIP = 0;
	public const int ACTION_MOVE = 1;
	public const int ACTION_WRONG = 2;
	public const int ACTION_HINT = 3;

	/// <summary>
	/// Added and sized to 88x134 in Awake; isTouchInRect reads its size, position and scale.
	/// </summary>
	private RectTransform mRect;

	private int mIndex;
	private int mNum;
	private int mType;
	
	private bool isRunning;
	private bool isOpened;
	private bool isSelect;

	/// <summary>
	/// slotNum, row and col hold -1 while the card is unplaced; status starts at 1.
	/// </summary>
	private int slotNum;
	private int row, col;
	private int status;

	private int aniType;

	private float rotate;

	private GameObject fObject;
	private GameObject rObject;

	private Vector3 originPos;
	private Vector3 targetPos;

	/// <summary>
	/// Sibling index saved by setSelect, or -1 when nothing is saved.
	/// </summary>
	private int mOriginIdx;


	/* Animation */
	float dist_x;
	float dist_y;
	float mDuration;
	/// <summary>
	/// Nonzero while a move waits out its delay, so getIsRunning already reports the card as busy.
	/// </summary>
	float mDelay;
	/// <summary>
	/// Seconds elapsed in the current move or shake.
	/// </summary>
	float tick;
	/// <summary>
	/// Number of frames the current shake has run.
	/// </summary>
	int vibCnt;

	void Awake()
	{
		isRunning = false;

		mRect = gameObject.AddComponent<RectTransform>();
		GzUtil.setRectSize(false, mRect, 88, 134);

		row = -1;
		col = -1;
		status = 1;
		slotNum = -1;
		mOriginIdx = -1;
	}

	void Destroy()
	{
	}

	public void init(int index, int type, int num, bool isOpen = false)
	{
		mIndex = index;
		mType = type;
		mNum = num;
		isOpened = isOpen;

		// The front path is "cards/{style}/{rank}_{suit}", so num 12 with type 3 loads
		// "cards/<style>/q_h" before addImageSuffix.
		string card_style = string.Format("{0:D}",GzData.GzCommon.CARD_FRONT_STYLE);
		string type_str = getTypeStr(type);
		string card_str = getCardStr(num);
		fObject = new GameObject();
		fObject.transform.SetParent(transform);
		fObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		fObject.transform.localPosition = Vector3.zero;

		Image fImage = fObject.AddComponent<Image>();
		fImage.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(string.Format("cards/{0}/{1}_{2}",card_style,card_str,type_str)));
		fImage.SetNativeSize();

		rObject = new GameObject();
		rObject.transform.SetParent(transform);
		rObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		rObject.transform.localPosition = Vector3.zero;

		Image rImage = rObject.AddComponent<Image>();
		// The back style is padded to two digits, so style 3 gives "cards/back_03".
		rImage.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(string.Format("cards/back_{0:D2}", GzData.GzCommon.CARD_BACK_STYLE)));
		rImage.SetNativeSize();

		setOpen(isOpen);
	}

	/// <summary>
	/// Reloads the front sprite, or the back sprite when isBack is true, using the current style
	/// settings.
	/// </summary>
	public void setChangeStyle(bool isBack=false)
	{
		Image img = null;
		string img_path = string.Empty;

		if(!isBack)
		{
			img = fObject.GetComponent<Image>();
			string card_style = string.Format("{0:D}",GzData.GzCommon.CARD_FRONT_STYLE);
			string type_str = getTypeStr(mType);
			string card_str = getCardStr(mNum);
			img_path = string.Format("cards/{0}/{1}_{2}",card_style,card_str,type_str);
		}
		else 
		{
			img = rObject.GetComponent<Image>();
			img_path = string.Format("cards/back_{0:D2}",GzData.GzCommon.CARD_BACK_STYLE);
		}

		if(img && !string.IsNullOrEmpty(img_path))
		{
			img.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(img_path));
			img.SetNativeSize();
		}
	}

	public void setMatrix(int _x, int _y)
	{
		col = _x;
		row = _y;
	}

	public void setStatus(int _s)
	{
		status = _s;

		// Status 4 also clears the grid position.
		if (_s == 4)
		{
			row = -1;
			col = -1;
		}
	}

	/// <summary>
	/// Same effect as setMatrix: x is the column and y is the row.
	/// </summary>
	public void setRowColumn(int x, int y)
	{
		col = x;
		row = y;
	}

	public void setSlotNum(int num)
	{
		slotNum = num;
	}

	public void setColor(Color32 color)
	{
		Image img = fObject.GetComponent<Image>();
		if(img)
			img.color = color;

		Image r_img = rObject.GetComponent<Image>();
		if(r_img)
			r_img.color = color;
	}

	public void resetRotate()
	{
		rotate = 0;
		
		transform.rotation = Quaternion.Euler(0, 0, 0);
		fObject.transform.rotation = Quaternion.Euler(0, 0, 0);
	}

	public int getStatus()
	{
		return status;
	}

	public int getIndex()
	{
		return mIndex;
	}

	public int getOriginIndex()
	{
		return mOriginIdx;
	}

	public int getSiblingIndex()
	{
		return transform.GetSiblingIndex();
	}

	public Vector3 getPosition()
	{
		return transform.localPosition;
	}
	public Vector3 getOriginPosition()
	{
		return originPos;
	}

	public int getCardType()
	{
		return mType;
	}
	public int getCardNum()
	{
		return mNum;
	}

	/// <summary>
	/// True during a move's delay as well, because the coroutine only sets isRunning once the delay
	/// has passed.
	/// </summary>
	public bool getIsRunning()
	{
		bool isResult = true;
		if(!isRunning && mDelay == 0)
			isResult = false;

		return isResult;
	}
	
	public int getRow()
	{
		return row;
	}
	
	public int getColumn()
	{
		return col;
	}
	
	public int getSlotNum()
	{
		return slotNum;
	}
	
	public bool getIsOpen()
	{
		return isOpened;
	}

	public bool getIsSelect()
	{
		return isSelect;
	}

	/// <summary>
	/// 1 maps to "d", 2 to "s", 3 to "h", and every other value to "c".
	/// </summary>
	private string getTypeStr(int type)
	{
		string typeStr = string.Empty;

		switch (type)
		{
			case 1 :
				typeStr = "d";
				break;
			case 2 :
				typeStr = "s";
				break;
			case 3 :
				typeStr = "h";
				break;
			default :
				typeStr = "c";
				break;
		}
		return typeStr;
	}

	/// <summary>
	/// 1, 11, 12 and 13 map to "a", "j", "q" and "k"; any other number is written as its digits, so
	/// 7 gives "7".
	/// </summary>
	private string getCardStr(int num)
	{
		string cardStr = string.Empty;

		switch (num)
		{
			case 1 :
				cardStr = "a";
				break;
			case 11 :
				cardStr = "j";
				break;
			case 12 :
				cardStr = "q";
				break;
			case 13 :
				cardStr = "k";
				break;
			default :
				cardStr = string.Format("{0:D}",num);
				break;
		}
		return cardStr;
	}

	public void setOpen(bool isOpen)
	{
		isOpened = isOpen;
		
		if (isOpen)
		{
			fObject.SetActive(true);
			rObject.SetActive(false);
		}
		else 
		{
			// Closing clears both rotations so the back lies flat.
			fObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			transform.rotation = Quaternion.Euler(0, 0, 0);
			fObject.SetActive(false);
			rObject.SetActive(true);
		}
	}

	public void setFlip()
	{
		if(isRunning)
			return;

		aniType = ACTION_FLIP;
		// Setting the face to a world Y rotation of 180 while the parent is at 0 means that when
		// the parent reaches 180, the face ends at 360 and reads the right way round.
		fObject.transform.rotation = Quaternion.Euler(0, 180, 0);

		isRunning = true;
	}

	public void setMoveAction(Vector3 pos, float duration, float delay=0.0f)
	{
		if(isRunning)
			return;

		aniType = ACTION_MOVE;
		targetPos = pos;
		mDuration = duration;
		mDelay = delay;
		// The distance is measured from where the card is when this is called, not from where it
		// is when the delay ends.
		dist_x = (pos.x - transform.localPosition.x);
		dist_y = (pos.y - transform.localPosition.y);
		
		StartCoroutine(startAction(delay));
	}

	IEnumerator startAction(float delay)
	{
		yield return new WaitForSeconds(delay);

		mDelay = 0.0f;
		transform.SetAsLastSibling();

		isRunning = true;
		tick = 0;
	}

	/// <summary>
	/// Unlike a flip or move, a shake ignores isRunning and replaces whatever animation is active.
	/// </summary>
	public void setWrongAction(float duration)
	{
		aniType = ACTION_WRONG;
		mDuration = duration;
		targetPos = transform.localPosition;
		vibCnt = 0;
		tick = 0;
		
		isRunning = true;
	}

	public void setPosition(Vector3 pos, bool isDrop=false)
	{
		transform.localPosition = pos;

		if (isDrop)
		{
			isSelect = false;
			setScale(new Vector3(1.0f, 1.0f, 1.0f));
		}
	}

	public void setScale(Vector3 scale)
	{
		transform.localScale = scale;
	}
	
	public void setSelect()
	{
		// setRestorePos and setSiblingIndex later use the saved position and index.
		originPos = transform.localPosition;
		mOriginIdx = transform.GetSiblingIndex();
		setScale(new Vector3(1.2f, 1.2f, 1.2f));
		isSelect = true;
	}

	public void bringToFront()
	{
		transform.SetAsLastSibling();
	}

	public void setUnSelect()
	{
		isSelect = false;
		setScale(new Vector3(1.0f, 1.0f, 1.0f));
	}

	public void setSiblingIndex()
	{
		// Does nothing unless setSelect has saved an index.
		if(mOriginIdx != -1)
			transform.SetSiblingIndex(mOriginIdx);
	}

	public void setRestorePos()
	{
		setPosition(originPos);
		setScale(new Vector3(1.0f, 1.0f, 1.0f));
		transform.SetSiblingIndex(mOriginIdx);
		originPos = Vector3.zero;
		mOriginIdx = -1;
		isSelect = false;
	}

	public void setRestoreHistory(GzData.CardInfo info)
	{
		setStatus(info.status);
		setSlotNum(info.slotNum);
		// setRowColumn takes the column first.
		setRowColumn(info.col,info.row);
		setOpen(info.isOpened);
		setPosition(new Vector3(info.x,info.y,info.z));
		setScale(new Vector3(1.0f,1.0f,1.0f));
		resetRotate();

		transform.SetSiblingIndex(info.originIndex);
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!isRunning)
			return;
		
		switch(aniType)
		{
			case ACTION_WRONG :
			{
				tick += Time.deltaTime;

				Vector3 ogPos = transform.localPosition;
				// When time runs out, the card snaps back to where the shake began.
				if(tick >= mDuration)
				{
					isRunning = false;
					vibCnt = 0;
					transform.localPosition = targetPos;
				}
				else
				{
					bool isHalf = false;
					// Each frame moves the card 10 units, alternating left and right, with frames
					// 0 and 5 moving half as far. Offsets from the start run -5, +5, -5, +5, -5, 0
					// over the first six frames.
					if(vibCnt == 0 || vibCnt == 5)
						isHalf = true;
					
					float vib = 10.0f;
					int dir = (vibCnt % 2) == 0 ? -1 : 1;
					transform.localPosition = new Vector3(ogPos.x + (vib * dir * (isHalf?0.5f:1.0f)),ogPos.y,ogPos.z);
					
					vibCnt++;
				}
				break;
			}
			case ACTION_MOVE :
			{
				float prev_tick = tick;
				tick += Time.deltaTime;
				if(tick >= mDuration)
				{
					isRunning = false;
					transform.localPosition = targetPos;
				}			
				else
				{

					// Each frame moves the card by its share of the total distance, frame time
					// divided by duration. With a duration of 0.5, dist_x of 100 and 0.1-second
					// frames, the card moves 20 per frame, and the last frame snaps to targetPos.
					float updatePosX = (((tick-prev_tick) / mDuration)*dist_x);
					float updatePosY = (((tick-prev_tick) / mDuration)*dist_y);
					Vector3 ogPos = transform.localPosition;
					transform.localPosition = new Vector3(ogPos.x + updatePosX,ogPos.y + updatePosY,ogPos.z);         
				}
			break;
			}
			case ACTION_FLIP :
			{	
				// This check runs before the increment. Starting from 0, it sees 0, which shows
				// the back. rotate then steps by 20 per frame, not per second: 20, 40, up to 180,
				// where the flip stops after nine frames and setOpen(true) shows the face.
				if(rotate % 90 == 0)
				{
					if((rotate % 270) == 0)
					{
						fObject.SetActive(false);
						rObject.SetActive(true);
					}
					else
					{
						fObject.SetActive(true);
						rObject.SetActive(false);
					}
				}
	

				rotate += 20;

				if(rotate % 180 == 0)
				{
					isRunning = false;
					// A flip started from 180 ends at 360, which is stored as 0.
					rotate = (rotate % 360) == 0 ? 0 : rotate;
					setOpen(true);
				}

				transform.localRotation = Quaternion.Euler(0, rotate, 0);
				break;
			}
		}
	}

	/// <summary>
	/// Maps a screen pixel to a 640x1136 design space centred on the origin, scaled to fit. For a
	/// 1280x2272 screen, viewR is 0.5, so the pixel (640,1136) maps to (0,0).
	/// </summary>
	private Vector2 convertPos(Vector2 pos)
	{
		float screenW = Screen.width;
		float screenH = Screen.height;
		float POINT_W = 640.0f;
		float POINT_H = 1136.0f;
		float viewR = 1;

		float rateW = screenW / POINT_W;
		float rateH = screenH / POINT_H;

		if(rateW >= rateH)
			viewR = POINT_H / screenH;
		else
			viewR = POINT_W / screenW;

		float realW = screenW * viewR;
		float realH = screenH * viewR;

		float diffW = realW - POINT_W;
		float diffH = realH - POINT_H; 

		float posX = (pos.x * viewR) - ((realW / 2.0f) - (diffW / 2.0f));
		float posY = (pos.y * viewR) - ((realH / 2.0f) - (diffH / 2.0f));

		return new Vector2(posX - (diffW / 2.0f),posY - ( diffH / 2.0f));
	}

	private bool isTouchInRect(Vector2 touch)
	{
		if(mRect == null)
			return false;
		
		Vector2 tempSize = mRect.rect.size;
		Vector2 tempPos = mRect.localPosition;
		Vector2 tempScale = mRect.localScale;

		// Treats localPosition as the rect's centre, with the size scaled by localScale; points on
		// the edges count as inside.
		if(touch.x >= (tempPos.x - ((tempSize.x * tempScale.x)/2)) && touch.x <= (tempPos.x + ((tempSize.x * tempScale.x) / 2))
		   && touch.y >= (tempPos.y - ((tempSize.y * tempScale.y) / 2)) && touch.y <= (tempPos.y + ((tempSize.y * tempScale.y) / 2)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the card to a closed, unplaced, unrotated state with no animation running.
	/// </summary>
	public void reset(Vector3 pos)
	{
		setOpen(false);
		setStatus(1);
		setPosition(pos);
		setRowColumn(-1,-1);
		setSlotNum(-1);
		resetRotate();
		// A move still waiting out its delay is dropped, so it can't start after the reset.
		StopAllCoroutines();
		mDelay = 0.0f;
		isRunning = false;
		aniType = -1;
	}

	public void destroy()
	{
		// Destroys the whole card object, including the face and back children.
		Destroy(this.gameObject);
	}
}
