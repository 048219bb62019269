/*
 * Controls one pooled score digit sprite. ScoreArrayScript instantiates eight of these and each
 * frame hides or places them, picking frame 0 to 9 from the digit value. numberActive records the
 * state set through ActivateItem and DisableItem, and setEverything uses it to avoid redundant
 * SetActive calls.
 */
using UnityEngine;

public class ScoreElementScript : MonoBehaviour {
	public Sprite[] availableFrames;
	public enum AVAILABLE_FRAMES
	{
		NUMBER_0 = 0,
		NUMBER_1 = 1,
		NUMBER_2 = 2,
		NUMBER_3 = 3,
		NUMBER_4 = 4,
		NUMBER_5 = 5,
		NUMBER_6 = 6,
		NUMBER_7 = 7,
		NUMBER_8 = 8,
		NUMBER_9 = 9
	}

	/// <summary>
	/// Reflects only changes made through ActivateItem and DisableItem.
	/// </summary>
	private bool numberActive;
	private float LastSetXp;
	private float LastSetYp;
	private float LastSetScale;
	private float LastSetRotate;


	// Use this for initialization
	void Awake () {
		LastSetXp = 0f;
		LastSetYp = 0f;
		LastSetScale = 0f;
		LastSetRotate = 0f;
	}


	public void ActivateItem()
	{
		this.gameObject.SetActive( true );
		numberActive = true;
	}
	
	
	public void DisableItem()
	{
		this.gameObject.SetActive( false );
		numberActive = false;
	}
	
	
	public bool isLiveOnScreen()
	{
		return numberActive;
	}


	/// <summary>
	/// Unlike showing, hiding also checks gameObject.activeSelf, so an object left active while
	/// numberActive is false is still switched off. Position Z and scale Z are kept.
	/// </summary>
	public void setEverything( bool pShouldBeOn, float pXp, float pYp, float pScale, float pRotate, int pImageNum )
	{
		if( pShouldBeOn )
		{
			if( !isLiveOnScreen() )
				ActivateItem();
		}
		else
		{
			if( isLiveOnScreen() || this.gameObject.activeSelf )
				DisableItem();
		}
		
		Transform attachedTransform = this.GetComponent<Transform>();
		attachedTransform.position = new Vector3( pXp, pYp,
		                                          attachedTransform.position.z );
		attachedTransform.localScale = new Vector3( pScale, pScale,
		                                            attachedTransform.localScale.z );
		LastSetXp = pXp;
		LastSetYp = pYp;
		LastSetScale = pScale;
		
		// Rotation is applied only when it changes. LastSetRotate starts at 0, so digits drawn at
		// rotation 0 never write localRotation.
		if( LastSetRotate != pRotate )
		{
			LastSetRotate = pRotate;
			attachedTransform.localRotation = Quaternion.Euler( 0f, 0f, pRotate );
		}
		
		SpriteRenderer attachedSpriteRenderer = this.GetComponent<SpriteRenderer>();
		// Indices outside 0 to availableFrames.Length - 1 leave the current sprite in place.
		if( pImageNum >= 0 && pImageNum < availableFrames.Length )
		{
			attachedSpriteRenderer.sprite = availableFrames[ pImageNum ];
		}
	}


	/// <summary>
	/// Runs the same steps as the six-argument overload, then applies the tint.
	/// </summary>
	public void setEverything( bool pShouldBeOn, float pXp, float pYp, float pScale, float pRotate, int pImageNum, 
	                           float pR, float pG, float pB )
	{
		if( pShouldBeOn )
		{
			if( !isLiveOnScreen() )
				ActivateItem();
		}
		else
		{
			if( isLiveOnScreen() || this.gameObject.activeSelf )
				DisableItem();
		}
		
		Transform attachedTransform = this.GetComponent<Transform>();
		attachedTransform.position = new Vector3( pXp, pYp,
		                                          attachedTransform.position.z );
		attachedTransform.localScale = new Vector3( pScale, pScale,
		                                            attachedTransform.localScale.z );
		LastSetXp = pXp;
		LastSetYp = pYp;
		LastSetScale = pScale;
		
		if( LastSetRotate != pRotate )
		{
			LastSetRotate = pRotate;
			attachedTransform.localRotation = Quaternion.Euler( 0f, 0f, pRotate );
		}
		
		SpriteRenderer attachedSpriteRenderer = this.GetComponent<SpriteRenderer>();
		if( pImageNum >= 0 && pImageNum < availableFrames.Length )
		{
			attachedSpriteRenderer.sprite = availableFrames[ pImageNum ];
		}

		//for color of sprite
		Color tempColor = attachedSpriteRenderer.color;
		// Only RGB change; the sprite's alpha is kept.
		tempColor.r = pR;
		tempColor.g = pG;
		tempColor.b = pB;
		attachedSpriteRenderer.color = tempColor;
	}
}
