/*
 * Builds one card-pile slot as a UI image whose sprite depends on its type, optionally with a
 * centred shadow child and, for the stack pile in Vegas mode, a label counting remaining flips.
 * init must run before the other methods, which read the type and shadow it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour {
	
	/// <summary>
	/// Numbering starts at 1, so an unset type of 0 matches no tag and the stack-only methods
	/// return early.
	/// </summary>
	public enum SLOT_TAG{
		STACK = 1,
		SLOT_TOP,
		SLOT_BOTTOM
	}

	// Use this for initialization
	void Start () {
	}
	void Awake(){
		mGameObject = gameObject;
	}
	public void init(int type, int index, bool isShadow = true){
		mIndex = index;
		mType = type;
		bool isVegas = false;
		string imgPath = string.Empty, shadowPath = string.Empty;
		switch(type){
		case (int)SLOT_TAG.STACK:
			imgPath = "common/cardb_top";shadowPath = "common/card_reset";
			isVegas = GzData.GzCommon.isVegas;
			break;
		case (int)SLOT_TAG.SLOT_TOP:
			imgPath = "common/cardb_top";shadowPath = "common/card_a";
			break;
		// Any other type, including 0, gets the bottom sprite and an empty shadow path.
		default:
			imgPath = "common/cardb_bot";
			break;
		}
		Image image = gameObject.AddComponent<Image>();
		image.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(imgPath));
		image.SetNativeSize();

		if(isShadow){
			shadowNode = new GameObject("Shadow");
			shadowNode.transform.SetParent(transform);
			shadowNode.transform.localScale = new Vector3(1f, 1f, 1f);
			shadowNode.transform.localPosition = Vector3.zero;
			Image shadow = shadowNode.AddComponent<Image>();
			shadow.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(shadowPath));
			shadow.SetNativeSize();
		}

		if(isVegas){
			setVegas(true, GzData.GzCommon.is3Card ? 2 : 0);
		}
	}
	public void setPosition(Vector3 pos){
		transform.localPosition = pos;
	}
	public int getType(){
		return mType;
	}
	public int getIndex(){
		return mIndex;
	}
	public void setVegas(bool flag, int count){
		if(mType != (int)SLOT_TAG.STACK){
			return;
		}
		if(flag){
			if( null == textNode ){
				textNode = new GameObject("Tnode");
				textNode.transform.SetParent(transform, true);
				textNode.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			GzTextLabel label = textNode.GetComponentInChildren<GzTextLabel>();
			if( null == label ){
				// The first call always writes the MORE text and enables flipping, whatever the
				// count.
				label = textNode.AddComponent<GzTextLabel>();
				label.init(gameObject.transform,
				           string.Format("{0:D} MORE\n\n\n\nFLIPS", count),
				           22, false, 96f, 141f);
				setEnableFlip(true);
			}
			else{
				string txt = "OUT OF\n\n\n\nFLIPS";
				// Later calls pick the text by count: setVegas(true, 2) shows 2 MORE FLIPS with
				// the reset sprite, while a count of 0 shows OUT OF FLIPS with the empty sprite.
				if(count > 0){txt = string.Format("{0:D} MORE\n\n\n\nFLIPS", count);setEnableFlip(true);}
				else{setEnableFlip(false);}
				label.setText(txt);
			}
			label.setPosition(Vector3.zero);
		}
		else{
			// Leaving Vegas mode removes the counter and restores the reset sprite.
			Destroy(textNode);
			setEnableFlip(true);
		}
	}
	public void setEnableFlip(bool flag){
		if(mType != (int)SLOT_TAG.STACK){
			return;
		}
		// Needs the shadow child made by init; a stack built with isShadow false has no shadowNode
		// here.
		Image img = shadowNode.GetComponent<Image>();
		if(img){
			img.sprite = Resources.Load<Sprite>(GzUtil.addImageSuffix(flag ? "common/card_reset" : "common/card_empty"));
			img.SetNativeSize();
		}
	}
	// Update is called once per frame
	void Update () {
	}

	private GameObject mGameObject;
	private GameObject shadowNode;
	private GameObject textNode;
	private int mIndex, mType;
}
