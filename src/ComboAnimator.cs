/*
 * Hides its own GameObject and logs whenever onCompleteComboAnimation is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboAnimator : MonoBehaviour {
	GameObject mGameObject;
	void Awake()
	{
		mGameObject = this.gameObject;
	}
	public void onCompleteComboAnimation()
	{
		mGameObject.SetActive(false);
		Debug.Log("complete");
	}

}
