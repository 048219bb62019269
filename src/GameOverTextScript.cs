/*
 * Applies position, scale, rotation, colour, alpha and sprite frame to one letter object per
 * setEverything call, enabling or disabling its GameObject to match the requested visibility. The
 * LastSet fields record the values applied; only the rotation one is read back, to skip rebuilding
 * the rotation when it has not changed.
 */
using UnityEngine;

public class GameOverTextScript : MonoBehaviour {

	/// <summary>
	/// Frame order matches the letter index the controller passes as the image number.
	/// </summary>
	public enum AVAILABLE_FRAMES {
		GAME_G=0, GAME_A=1, GAME_M=2, GAME_E=3,
		OVER_O=4, OVER_V=5, OVER_E=6, OVER_R=7
	};

	public Sprite[] availableFrames;

	private bool letterIsActive;
	private float LastSetXp;
	private float LastSetYp;
	private float LastSetScale;
	private float LastSetRotate;


	private void Awake()
	{
		LastSetXp = 0;
		LastSetYp = 0;
		LastSetScale = 0;
		LastSetRotate = 0;
	}


	public void ActivateItem()
	{
		gameObject.SetActive(true);
		letterIsActive = true;
	}
	public void DisableItem()
	{
		gameObject.SetActive(false);
		letterIsActive = false;
	}
	public bool isLiveOnScreen()
	{
		return (letterIsActive);
	}


	/// <summary>
	/// Transform and colour are written even when the letter is being disabled; an image number
	/// outside the frame array leaves the current sprite in place.
	/// </summary>
	public void setEverything(
		bool pShouldBeOn,
		float pXp, float pYp, float pScale, float pRotate,
		float pR, float pG, float pB, float pAlpha,
		int pImageNum
	)
	{
		if (pShouldBeOn==true)
		{
			if (isLiveOnScreen()==false)
			{
				ActivateItem();
			}
		}
		else
		{
			if (isLiveOnScreen()==true)
			{
				DisableItem();
			}
		}

		Transform tran = GetComponent<Transform>();
		tran.position = new Vector3(pXp, pYp, tran.position.z);
		tran.localScale = new Vector3(pScale, pScale, tran.localScale.z);

		LastSetXp = pXp;
		LastSetYp = pYp;
		LastSetScale = pScale;

		// LastSetRotate starts at 0 from Awake, so a first rotation of 0 never touches
		// localRotation.
		if (LastSetRotate!=pRotate)
		{
			LastSetRotate = pRotate;
			tran.localRotation = Quaternion.Euler(0f,0f,pRotate);
		}

		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		
		Color col = rend.color;
		col.r = pR;
		col.g = pG;
		col.b = pB;
		col.a = pAlpha;
		rend.color = col;

		
		if (pImageNum>=0 && pImageNum<availableFrames.Length)
		{
			rend.sprite = availableFrames[pImageNum];
		}
	}
}
