/*
 * Drives one pooled sprite of the game-over high-score message. ScoreArrayScript creates two
 * copies, switches them on or off, and each frame pushes position, scale, Z rotation, frame index
 * and tint through setEverything. isActive follows the GameObject's active state only when changes
 * go through ActivateItem or DisableItem, and setEverything relies on that flag to skip redundant
 * SetActive calls.
 */
using UnityEngine;

public class HighScoreOnGameOverScript : MonoBehaviour {
	public Sprite[] availableFrames;
	public enum AVAILABLE_FRAMES
	{
		WORD_HIGH = 0,
		WORD_SCORE = 1
	}

	/// <summary>
	/// Set only by ActivateItem and DisableItem; isLiveOnScreen reports this flag, not
	/// gameObject.activeSelf.
	/// </summary>
	private bool isActive;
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
		isActive = true;
	}
	
	
	public void DisableItem()
	{
		this.gameObject.SetActive( false );
		isActive = false;
	}
	
	
	public bool isLiveOnScreen()
	{
		return isActive;
	}


	/// <summary>
	/// Visibility is changed first, so the transform and sprite still update while hidden. Only X/Y
	/// position and a uniform X/Y scale are overwritten; the current Z position and Z scale are
	/// kept.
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
			if( isLiveOnScreen() )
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
		
		// Rotation is written only when it differs from the last value set. LastSetRotate starts
		// at 0, so a first call with rotation 0 leaves the transform's own rotation in place.
		if( LastSetRotate != pRotate )
		{
			LastSetRotate = pRotate;
			attachedTransform.localRotation = Quaternion.Euler( 0f, 0f, pRotate );
		}
		
		SpriteRenderer attachedSpriteRenderer = this.GetComponent<SpriteRenderer>();
		// Frame numbers outside the array, such as -1, keep the current sprite instead of
		// throwing.
		if( pImageNum >= 0 && pImageNum < availableFrames.Length )
		{
			attachedSpriteRenderer.sprite = availableFrames[ pImageNum ];
		}
	}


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
			if( isLiveOnScreen() )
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
		// Only red, green and blue are replaced, so the sprite's existing alpha is kept.
		tempColor.r = pR;
		tempColor.g = pG;
		tempColor.b = pB;
		attachedSpriteRenderer.color = tempColor;
	}
}
