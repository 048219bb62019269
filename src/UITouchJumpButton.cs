using UnityEngine;

//See comment in UITrackSpot for a WARNING about setting this shared GameObject
//	across scenes
public class UITouchJumpButton : MonoBehaviour {

	public static UITouchJumpButton Instance;

	private float renderHeightInUnits;
	private float renderWidthInUnits;

	//---------------
	private float xpCtrInUnits;
	private float ypCtrInUnits;

	//--------------
	private float baseScaleX;
	private float baseScaleY;

	//-------------
	private bool scaleForJump;

	//Explicitly keyframe/tween this kind of thing...
	private float curScale;
	private float targetScale;
	private float fromScale;
	private float timeToTarget;

	private static float RENDER_HEIGHT_IN_GRID_UNITS = 2.0f;
	private static float RENDER_WIDTH_IN_GRID_UNITS = 4.0f;

	//-------
	private static float RENDER_SCALE_FOR_JUMP = 0.5f;

	/// <summary>
	/// Shrinking takes 0.1 s and growing back 0.25 s, running between full size and half size.
	/// </summary>
	private static float TIME_TO_SCALE_DOWN = 0.100f;
	private static float TIME_TO_SCALE_UP = 0.250f;

	//========================================================
	void Awake() {
		if (Instance == null){
			Instance = this;
		}
		else if (Instance != this){
			Destroy (gameObject);
		}

		if (Instance == this){
			scaleForJump = false;
			curScale = 1.0f;
			targetScale = 1.0f;
			fromScale = 1.0f;
			timeToTarget = 0.0f;
		}
	}
	
	// Use this for initialization
	void Start () {

		 float verticalViewSizeInUnits = CameraPlacement.Instance.getViewHeightUnits();

		//----------------------------------
		Transform trans = GetComponent<Transform>();
		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		float imgWidth;
		float imgHeight;
		imgWidth = sr.sprite.bounds.size.x;
		imgHeight = sr.sprite.bounds.size.y;

		//----------------------------------
		// Now, make sure we maintain the aspect ratio of the underlying sprite image
		//----------------------------------
		
		float desiredHeightInUnits = RENDER_HEIGHT_IN_GRID_UNITS;
		float desiredWidthInUnits = RENDER_WIDTH_IN_GRID_UNITS;
		
		baseScaleX = desiredWidthInUnits/imgWidth;
		baseScaleY = desiredHeightInUnits/imgHeight;

		renderHeightInUnits = imgHeight*baseScaleY;
		renderWidthInUnits = imgWidth*baseScaleX;
		
		trans.localScale = new Vector3(baseScaleX, baseScaleY, 1.0f);

		//----------------------------------
		// Intitial placement of pos ctr: --------------
		xpCtrInUnits = CameraPlacement.Instance.getViewVisibleLeftEdge() + 0.25f + renderWidthInUnits*0.5f;
		ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() + CameraPlacement.Instance.getViewHeightUnits()*0.5f - 0.25f - RENDER_HEIGHT_IN_GRID_UNITS*0.5f;

		//------------------
		trans.position = new Vector3(xpCtrInUnits, ypCtrInUnits, trans.position.z);

		return;
	}


	/// <summary>
	/// Starts a scale tween only when the jump state changes; repeated calls with the same state do
	/// nothing.
	/// </summary>
	public void receiveJumpStatus(bool isJumping) {
		//Animating the scale is disconnected from when the status of the bike's jump was determined:
		//	we're based on the logic here entirely
		if (scaleForJump != isJumping) {
			if (isJumping == true) {
				scaleForJump = true;
				if (curScale == 1.0f){
					targetScale = RENDER_SCALE_FOR_JUMP;
					fromScale = 1.0f;
					timeToTarget = TIME_TO_SCALE_DOWN;
				}
				else {
					targetScale = RENDER_SCALE_FOR_JUMP;
					// fromScale stays at the full end of the range so the interpolation below
					// keeps the same rate no matter where the tween was cut off.
					fromScale = 1.0f; //temporal only... slide fix 
					// A tween cut short keeps the remaining share of time; for example curScale
					// 0.75 gives frac (0.75-0.5)/0.5 = 0.5, so 0.05 s to shrink.
					float frac = (curScale - targetScale)/(1.0f - targetScale);
					timeToTarget = TIME_TO_SCALE_DOWN*frac;
				}
			}
			else {
				scaleForJump = false;
				if (curScale == RENDER_SCALE_FOR_JUMP){
					targetScale = 1.0f;
					fromScale = RENDER_SCALE_FOR_JUMP;
					timeToTarget = TIME_TO_SCALE_UP;
				}
				else{
					targetScale = 1.0f;
					fromScale =  RENDER_SCALE_FOR_JUMP; //temporal only... slide fix
					float frac = (1.0f - curScale)/(1.0f - RENDER_SCALE_FOR_JUMP);
					timeToTarget = TIME_TO_SCALE_UP*frac;
				}
			}
		}
	}

	// Update is called once per frame
	void LateUpdate () {

		Transform trans = GetComponent<Transform>();

		if (targetScale != curScale) {
			timeToTarget -= Time.deltaTime;

			// When the time runs out the scale snaps to the target; reaching half size at once
			// asks to scale back up, so the shrink works as a pulse.
			if (timeToTarget < 0.0f) {
				curScale = targetScale;
				timeToTarget = 0.0f;
				fromScale = curScale;

				if (curScale < 1.0f) {
					receiveJumpStatus (false);
				}
			} else {
				float totalTimeOfThisTransition = TIME_TO_SCALE_DOWN;
				if (targetScale == 1.0f) {
					totalTimeOfThisTransition = TIME_TO_SCALE_UP;
				}

				//Basic case: Increase at the "alpha" in the unity time slide from 0.0 to 1.00f
				curScale = fromScale + (targetScale - fromScale)*((totalTimeOfThisTransition - timeToTarget)/totalTimeOfThisTransition);
			}
		}

		//We still must keep trying to reset these onscreen positions un-animated,
		//in case our scaling *itself* was in some way off kilter
		//Intitial placement of pos ctr: --------------
		xpCtrInUnits = CameraPlacement.Instance.getViewVisibleLeftEdge() + 0.25f + renderWidthInUnits*0.5f; //View Width Arbitary
		// Recomputed every frame so the button follows the camera vertically; note this uses the
		// full button height, where Start uses half.
		ypCtrInUnits = CameraPlacement.Instance.getCameraYPos() + CameraPlacement.Instance.getViewHeightUnits()*0.5f - 0.25f - RENDER_HEIGHT_IN_GRID_UNITS*1.0f;

		//------------------
		trans.localScale = new Vector3(baseScaleX*curScale, baseScaleY*curScale, 1.0f);
		trans.position = new Vector3(xpCtrInUnits, ypCtrInUnits, trans.position.z);
	}
}
