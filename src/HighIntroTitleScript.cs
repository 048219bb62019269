/*
 * Drives one sprite item that an owner places, scales, rotates, picks a frame for and, in the
 * second overload, tints in a single call. ActivateItem and DisableItem toggle the GameObject and
 * mirror that in a flag, which both setEverything overloads check so that visibility only changes
 * when the request differs; the transform and sprite are written even while hidden.
 */
using UnityEngine;

public class HighIntroTitleScript : MonoBehaviour {

	public enum AVAILABLE_FRAMES {
		WORD_HIGH,
		WORD_SCORE
	};

	public Sprite[] availableFrames;

	/// <summary>
	/// Reflects the last ActivateItem or DisableItem call rather than querying the GameObject.
	/// </summary>
	private bool numberActive;

	private float LastSetXp;
	private float LastSetYp;
	private float LastSetScale;
	private float LastSetRotate;

	void Awake () {
		LastSetXp = 0.0f;
		LastSetYp = 0.0f;
		LastSetScale = 0.0f;
		LastSetRotate = 0.0f;
	}

	//Utility functions
	public void ActivateItem() {
		gameObject.SetActive(true);
		numberActive = true;
	}
	public void DisableItem() {
		gameObject.SetActive(false);
		numberActive = false;
	}
	public bool isLiveOnScreen() {
		return numberActive;
	}

	//----------------
	public void setEverything(bool pShouldBeOn, float pXp, float pYp, float pScale, float pRotate, int pImageNum) {

		if (pShouldBeOn == true) {
			if (isLiveOnScreen() == false) {
				ActivateItem();
			}
		}
		else {
			if (isLiveOnScreen() == true) {
				DisableItem();
			}
		}

		//else ignore
		Transform trans = GetComponent<Transform>();
		// Z is kept from the current transform so only screen position changes, not depth.
		trans.position = new Vector3(pXp, pYp, trans.position.z);
		trans.localScale = new Vector3(pScale, pScale, trans.localScale.z);
		LastSetXp = pXp;
		LastSetYp = pYp;
		LastSetScale = pScale;
		// LastSetRotate starts at 0, so a first request of 0 degrees skips this write and keeps
		// the transform's existing rotation.
		if (LastSetRotate != pRotate){
			LastSetRotate = pRotate;
			trans.localRotation = Quaternion.Euler(0.0f, 0.0f, pRotate);
		}

		//----------------
		SpriteRenderer sp = GetComponent<SpriteRenderer>();
		// An out-of-range index such as -1 leaves the previous sprite in place.
		if ((pImageNum >= 0) && (pImageNum < availableFrames.Length)){
			sp.sprite = availableFrames[pImageNum];
		}

		return;
	}
	//-------------
	public void setEverything(bool pShouldBeOn, float pXp, float pYp, float pScale, float pRotate, int pImageNum, float pR, float pG, float pB) {
		
		if (pShouldBeOn == true) {
			if (isLiveOnScreen() == false) {
				ActivateItem();
			}
		}
		else {
			if (isLiveOnScreen() == true) {
				DisableItem();
			}
		}
		
		//else ignore
		Transform trans = GetComponent<Transform>();
		trans.position = new Vector3(pXp, pYp, trans.position.z);
		trans.localScale = new Vector3(pScale, pScale, trans.localScale.z);
		LastSetXp = pXp;
		LastSetYp = pYp;
		LastSetScale = pScale;
		if (LastSetRotate != pRotate){
			LastSetRotate = pRotate;
			trans.localRotation = Quaternion.Euler(0.0f, 0.0f, pRotate);
		}
		
		//----------------
		SpriteRenderer sp = GetComponent<SpriteRenderer>();
		if ((pImageNum >= 0) && (pImageNum < availableFrames.Length)){
			sp.sprite = availableFrames[pImageNum];
		}

		Color colorHolder;
		// Starting from the current color keeps its alpha; only RGB is replaced, then the struct
		// is assigned back.
		colorHolder = sp.color;

		colorHolder.r = pR;
		colorHolder.g = pG;
		colorHolder.b = pB;

		sp.color = colorHolder;
		
		return;
	}
}
