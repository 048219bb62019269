/*
 * Builds a pool of four back curtain parts and one front curtain from Resources prefabs at
 * startup, all disabled, and acts as a scene-wide singleton through Instance. initialiseCurtains
 * resets the pool, sets up the front part, and sets up one, two or four back parts with shared
 * random settings, marking those parts live. beginAnimating then releases the live parts and the
 * front part to start moving. areAllCurtainsAtTarget reports completion for the direction chosen
 * by the last initialiseCurtains call. LateUpdate drops parts that are no longer active from the
 * live set and disables parts that have finished moving off.
 */
using UnityEngine;

public class CurtainControllerScript : MonoBehaviour
{
	/// <summary>
	/// Sets the size of both BackCurtains and backCurtainLive; the four-part branch of
	/// initialiseCurtains writes indices 0 to 3, so it relies on this being at least four.
	/// </summary>
	public static int	BACK_CURTAIN_MAX_PARTS = 4;

	//GameObject
	public static CurtainControllerScript Instance = null;
	/// <summary>
	/// Runs parallel to BackCurtains: true marks a part set up by the latest initialiseCurtains
	/// that has not yet been seen inactive. Only flagged parts are started, polled for completion
	/// or auto-disabled.
	/// </summary>
	private bool [] backCurtainLive = null;

	public	GameObject [] BackCurtains = null;
	public	GameObject FrontCurtains = null;
	/// <summary>
	/// Records the direction of the last initialiseCurtains call; areAllCurtainsAtTarget reads
	/// curtainsMovingOn to pick its check, so before any call it runs the moved-off check.
	/// </summary>
	bool curtainsMovingOn = false;
	bool curtainsMovingOff = false;
	
	// Start is called before the first frame update
	void Awake()
    {
		// CHECK FOR OTHER INSTANCES
		if (Instance == null)
		{
			// IF NO INSTANCE, SAVE AS THIS
			Instance = this;
		}
		else if(Instance != this)
		{
			// IF INSTANCE ALREADY EXISTS, DESTROY
			Destroy(this.gameObject);
		}

		// IF THIS IS INSTANCE
		if (Instance == this)
		{
			int iLoop;
			//GameObject
			GameObject backCurtainPartPrefab = Resources.Load("Prefabs/InGameObjects/ArrayObjects/CurtainBackPart") as GameObject;
			// Only the surviving instance reaches this point, because a duplicate fails the
			// Instance check above. Each part is created and disabled at once, so nothing shows
			// until initialiseCurtains activates it.
			BackCurtains = new GameObject[BACK_CURTAIN_MAX_PARTS];
			backCurtainLive = new bool[BACK_CURTAIN_MAX_PARTS];
			for(iLoop = 0; iLoop < BACK_CURTAIN_MAX_PARTS; iLoop++)
			{
				backCurtainLive[iLoop] = false;
				BackCurtains[iLoop] = Instantiate(backCurtainPartPrefab);
				BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().DisableItem();
			}

			//und die Frons
			GameObject frontCurtainPrefab = Resources.Load("Prefabs/InGameObjects/ArrayObjects/CurtainFrontPart") as GameObject;
			// A single front curtain serves every transition; it is also hidden until it is set
			// up.
			FrontCurtains = Instantiate(frontCurtainPrefab);
			FrontCurtains.GetComponent<CurtainFrontPartScript>().DisableItem();
		}
    }

	/// <summary>
	/// Disables every back part whatever its flag, clears all flags and disables the front, which
	/// returns the pool to its startup state. initialiseCurtains calls it first, so parts from an
	/// earlier transition never stay live.
	/// </summary>
	public void disableAllCurtains() {
		int iLoop;
		for (iLoop = 0; iLoop < BACK_CURTAIN_MAX_PARTS; iLoop++)
		{
			backCurtainLive[iLoop] = false;
			BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().DisableItem();
		}
		//GameObject
		FrontCurtains.GetComponent<CurtainFrontPartScript>().DisableItem();
	}

	/// <summary>
	/// pMoveOn true makes the curtains appear and false makes them leave. pTimeTotal is handed
	/// unchanged to each part as its duration, holdForBegin keeps the parts waiting for
	/// beginAnimating, and a negative pFrontImage asks for a random front frame.
	/// </summary>
	public void initialiseCurtains(bool pMoveOn, float pTimeTotal, bool holdForBegin, int pFrontImage)
    {
		disableAllCurtains();
		//unsure if we wish to use random image value
		if (pFrontImage < 0) {
			// Random.Range includes its upper bound, so the 0.01 margin keeps Floor below Length:
			// with 5 frames the draw lies in 0 to 4.99 and Floor gives 0 to 4.
			pFrontImage = (int)Mathf.Floor(Random.Range(0.0f, (float)(FrontCurtains.GetComponent<CurtainFrontPartScript>().availableFrames.Length)-0.01f));
		}

		//GameObject
		FrontCurtains.GetComponent<CurtainFrontPartScript>().receiveActivationData(pMoveOn, !pMoveOn, pFrontImage, holdForBegin, pTimeTotal);
        // Stores the index that was handed to the front part, so a randomised choice is what gets
        // recorded.
        PersistentLocalScript.Instance.SetCurtainsFrontImage(pFrontImage);

		bool pDisappear = !pMoveOn;
		curtainsMovingOff = pDisappear;
		curtainsMovingOn = pMoveOn;

		// Chooses the back layout: a draw below 1 uses one part, 1 up to 2 uses two, and 2 to 3
		// inclusive uses four.
		float fNumCurtainParts = Random.Range (0.0f, 3.0f);
		bool pAppearing = true;
		bool wideType = false;
		bool leftSideWideType = false;
		bool leftSideWide = false;
		bool rightSideWide = false;
		bool leftSideTall = false;

		// Each style flag here is set when the draw exceeds 0.25, about three times in four. The
		// same flag set goes to every back part in this call.
		if (Random.Range (0.0f, 1.0f) > 0.25f) {
			wideType = true;
		}
		if (Random.Range (0.0f, 1.0f) > 0.25f) {
			leftSideWideType = true;
		}
		if (Random.Range (0.0f, 1.0f) <= 0.25f) {
			float fOffset = Random.Range (0.0f, 1.0f);
		}
		if (Random.Range (0.0f, 1.0f) > 0.5f) {
			leftSideTall = true;
		}

		//LEFT AS NORMAL
		if (pDisappear || pMoveOn) {
			// pDisappear is !pMoveOn, so one of the two is true and leftSideTall ends up true on
			// every call.
			leftSideTall = true;
		}

		// Floor over 0 to 3.99 gives 0 to 3; adding one and multiplying by 45 gives 45, 90, 135 or
		// 180 degrees. For example, a draw of 2.7 floors to 2, becomes 3, then 135.
		float fRotateTo = Mathf.Floor (Random.Range (0.0f, 3.99f));
		fRotateTo += 1.0f;
		fRotateTo *= 45.0f;

		float fRotateDirection = Mathf.Floor (Random.Range (0.0f, 3.99f));
		// The one-part layout uses only slot 0, with its type taken from the single-curtain
		// picker.
		if (fNumCurtainParts < 1.0f) {
			//GameObject
			int curtainTypeNum = CurtainBackPartScript.getRandomSingleCurtainFirstType();
			BackCurtains[0].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum, pMoveOn, pDisappear, pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);
			
			backCurtainLive[0] = true;
		} else if (fNumCurtainParts < 2.0f) {
			//GameObject
			int curtainTypeNum = CurtainBackPartScript.getRandomHalfCurtainFirstType();
			BackCurtains[0].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum, pMoveOn, pDisappear, pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);
			// If a side flag is set it moves to the opposite side before the next part, so
			// neighbouring parts alternate sides; when neither flag is set both stay false.
			if (leftSideWide) {
				leftSideWide = false;
				rightSideWide = true;
			} else {
				if (rightSideWide) {
					rightSideWide = false;
					leftSideWide = true;
				}
			}
			// The second part receives curtainTypeNum+1, the type following the first part's.
			BackCurtains[1].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum+1, pMoveOn, pDisappear, 
				pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);
			// Only the filled slots are marked live; slots 2 and 3 keep the false set by
			// disableAllCurtains, so they are skipped by starting and polling.
			backCurtainLive[0] = true;
			backCurtainLive[1] = true;
		} else {
			//GameObject
			int curtainTypeNum = CurtainBackPartScript.getRandomQuarterCurtainFirstType();
			// The four-part layout fills every slot with consecutive types, curtainTypeNum through
			// curtainTypeNum+3, and swaps the side flags between parts as in the two-part layout.
			BackCurtains[0].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum, pMoveOn, pDisappear, pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);
			if (leftSideWide) {
				leftSideWide = false;
				rightSideWide = true;
			} else {
				if (rightSideWide) {
					rightSideWide = false;
					leftSideWide = true;
				}
			}
			BackCurtains[1].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum+1, pMoveOn, pDisappear, 
				pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);
			if (leftSideWide) {
				leftSideWide = false;
				rightSideWide = true;
			} else {
				if (rightSideWide) {
					rightSideWide = false;
					leftSideWide = true;
				}
			}
			BackCurtains[2].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum+2, pMoveOn, pDisappear, 
				pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);
			if (leftSideWide) {
				leftSideWide = false;
				rightSideWide = true;
			} else {
				if (rightSideWide) {
					rightSideWide = false;
					leftSideWide = true;
				}
			}
			BackCurtains[3].GetComponent<CurtainBackPartScript>().RecieveActivationData(curtainTypeNum+3, pMoveOn, pDisappear, 
				pAppearing, wideType, leftSideWideType, leftSideWide, rightSideWide, leftSideTall, fRotateTo, 
				pTimeTotal, 
				holdForBegin);

			backCurtainLive[0] = true;
			backCurtainLive[1] = true;
			backCurtainLive[2] = true;
			backCurtainLive[3] = true;

		}

    }


	/// <summary>
	/// Releases the hold set by holdForBegin on the front part and tells each live back part to
	/// begin. The back parts are skipped when the two arrays differ in length.
	/// </summary>
	public void beginAnimating()
    {
		int iLoop;

		if (BackCurtains != null) {
			if (BackCurtains.Length == backCurtainLive.Length) {
				for(iLoop = 0; iLoop < BackCurtains.Length; iLoop++) {
					if (backCurtainLive[iLoop])
					{
						//GameObject

						BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().beginAnimation();
					}
				}
			}
		}

		if (FrontCurtains != null) {
			//GameObject
				FrontCurtains.GetComponent<CurtainFrontPartScript>().beginAnimation();
		}

	}

	/// <summary>
	/// Judges back parts only; the front part's progress is not consulted.
	/// </summary>
	public bool areAllCurtainsAtTarget() {
		if (curtainsMovingOn) {
			return areAllCurtainsMovedOn();
		} else {
			return areAllCurtainsMovedOff();
		}
	}

	/// <summary>
	/// Starts from true and clears it for any live part that is not yet complete and off. With no
	/// live parts, as right after disableAllCurtains, it returns true.
	/// </summary>
	public bool areAllCurtainsMovedOff() {
		bool curtainsDone = true;
		int iLoop;

		if (BackCurtains != null) {
			if (BackCurtains.Length == backCurtainLive.Length) {
				for(iLoop = 0; iLoop < BackCurtains.Length; iLoop++) {
					if (backCurtainLive[iLoop])
					{
						//GameObject

						if (!BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().isCompleteAndOff())
						{
							curtainsDone = false;
						}
					}
				}
			}
		}

		return curtainsDone;
	}

	/// <summary>
	/// Runs the same scan as areAllCurtainsMovedOff but tests isCompleteAndOn; it also returns true
	/// when no part is live.
	/// </summary>
	public bool areAllCurtainsMovedOn() {
		bool curtainsDone = true;
		int iLoop;

		if (BackCurtains != null) {
			if (BackCurtains.Length == backCurtainLive.Length) {
				for(iLoop = 0; iLoop < BackCurtains.Length; iLoop++) {
					if (backCurtainLive[iLoop])
					{
						//GameObject

						if (!BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().isCompleteAndOn())
						{
							curtainsDone = false;
						}
					}
				}
			}
		}

		return curtainsDone;
	}

	// Update is called once per frame
	void LateUpdate()
    {
		// Runs after every Update each frame. A live part that reports itself not live loses its
		// flag and stops counting in the completion checks. A part that has finished moving off is
		// disabled here, and its flag is cleared on a later frame once isLiveOnScreen reports
		// false.
		int iLoop;

		if (BackCurtains != null) {
			if (BackCurtains.Length == backCurtainLive.Length) {
				for(iLoop = 0; iLoop < BackCurtains.Length; iLoop++) {
					if (backCurtainLive[iLoop])
					{
						if (BackCurtains[iLoop] != null)
						{

							//GameObject
							if (!BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().isLiveOnScreen())
							{
								backCurtainLive[iLoop] = false;
							} else
							{
								//GameObject

								if ( BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().isCompleteAndOff())
								{
									//GameObject

									BackCurtains[iLoop].GetComponent<CurtainBackPartScript>().DisableItem();
								}
							}
						}
					}
				}
			}
		}

		// The front part is disabled as soon as it finishes moving off; finishing moving on leaves
		// it showing.
		if (FrontCurtains != null) {
			//GameObject
			if (FrontCurtains.GetComponent<CurtainFrontPartScript>().isCompleteAndOff())
			{
				//GameObject
				FrontCurtains.GetComponent<CurtainFrontPartScript>().DisableItem();
			}
		}

	}
}
