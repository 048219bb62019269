/*
 * Animates one sprite through seven preset stages of position, scale, rotation and alpha, held in
 * a table of six values per stage. Start places the sprite at stage 0 with no animation running.
 * startAnimating takes the current values as the start and the chosen stage's values as the
 * target, all read through the static IntroControlScript helpers. Update interpolates by elapsed
 * time, reshapes each value with its own Accelerator curve and snaps to the target when time runs
 * out. SetTransform writes the result every frame.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {

	//Intro Page starts 2 Units off-screen and facing 180-degrees away
	private static float[] STAGE_BASE_TRANSFORM_DATA_VP = new float[]{
		 0.0f, 2.0f,  0.0f, 0.0f,-180.0f, 0.0f,			//Just off-screen, facing away
		  0.0f,0.45f, 0.8f,0.5f, 0.0f, 1.0f,			//Center-Screen, oversized for impact
		 -0.7f,0.7f, 0.25f,0.25f,-360.0f, 1.0f,			//LEFT on-Screen
		  0.8f,0.7f, 0.2f,0.2f, 360.0f, 1.0f,			//RIGHT on-Screen
		 -0.7f,0.7f, 0.25f,0.25f,-360.0f, 1.0f,			//LEFT on-Screen
		  0.7f,0.7f, 0.25f,0.25f, 360.0f, 1.0f,			//RIGHT on-Screen
		 0.0f, 2.0f,  0.0f, 0.0f,-180.0f, 0.0f			//Just off-screen, facing away
	};



	
	/// <summary>
	/// SetTransform assigns availableFrames[currentAnimFrame] every frame, and Start sets that
	/// index to 0, so the array needs at least one entry.
	/// </summary>
	public Sprite[] availableFrames;
	
	
	private int currentAnimFrame;

	/// <summary>
	/// Each animated property has a From, To, Cur and a curve id; Update eases Cur from From to To.
	/// </summary>
	private float xpFrom;
	private float xpTo;
	private float xpCur;
	private int xpAccelType;

	private float ypFrom;
	private float ypTo;
	private float ypCur;
	private int ypAccelType;

	private float scaleFrom;
	private float scaleTo;
	private float scaleCur;
	private int scaleAccelType;

	private float rotateFrom;
	private float rotateTo;
	private float rotateCur;
	private int rotateAccelType;

	private float alphaFrom;
	private float alphaTo;
	private float alphaCur;
	private int alphaAccelType;

	/// <summary>
	/// The stage last reached; it changes only when an animation completes.
	/// </summary>
	private int currentPresetNum;

	//Animation Within Presets
	private bool animationInProgress;
	/// <summary>
	/// The stage being animated to, or the current stage when idle; startAnimating compares
	/// requests against this.
	/// </summary>
	private int presetAnimatingTo;
	private float timeElapsedOnAnim;
	private float totalTimeForAnim;

	private float spriteWid;
	private float spriteHgt;



	void Awake () {
	}

	/// <summary>
	/// The sprite size is read from the renderer's starting sprite, before SetTransform swaps in
	/// availableFrames[0], and is passed to the scale helper.
	/// </summary>
	void Start() {
		currentAnimFrame = 0;   //This is the first frame in the array

		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		spriteWid = rend.sprite.bounds.size.x;
		spriteHgt = rend.sprite.bounds.size.y;
		
		currentPresetNum = 0;

		// From, To and Cur all equal stage 0's values, so nothing moves until startAnimating is
		// called.
		xpFrom = IntroControlScript.GetActualTranslateXForStage(currentPresetNum, STAGE_BASE_TRANSFORM_DATA_VP);
		xpTo = xpFrom;
		xpCur = xpFrom;
		xpAccelType = Accelerator.CURVE_LINEAR;
		
		ypFrom = IntroControlScript.GetActualTranslateYForStage(currentPresetNum, STAGE_BASE_TRANSFORM_DATA_VP);
		ypTo = ypFrom;
		ypCur = ypFrom;
		ypAccelType = Accelerator.CURVE_LINEAR;

		scaleFrom = IntroControlScript.GetActualScaleForStage(currentPresetNum, STAGE_BASE_TRANSFORM_DATA_VP, spriteWid, spriteHgt, false,
																 true);
		scaleTo = scaleFrom;
		scaleCur = scaleFrom;
		scaleAccelType = Accelerator.CURVE_LINEAR;
		
		rotateFrom = IntroControlScript.GetRotationForStage(currentPresetNum, STAGE_BASE_TRANSFORM_DATA_VP);
		rotateTo = rotateFrom;
		rotateCur = rotateFrom;
		rotateAccelType = Accelerator.CURVE_LINEAR;
		
		alphaFrom = IntroControlScript.GetAlphaForStage(currentPresetNum, STAGE_BASE_TRANSFORM_DATA_VP);
		alphaTo = alphaFrom;
		alphaCur = alphaFrom;
		alphaAccelType = Accelerator.CURVE_LINEAR;

		animationInProgress = false;
		presetAnimatingTo = currentPresetNum;
		timeElapsedOnAnim = 0;
		totalTimeForAnim = 1f;   //Safety, not meant to be used as-is since animationInProgress is false
		
		//Finally, set the transform:
		SetTransform();
	}
	
	public bool IsAnimating() { return animationInProgress; }
	public int GetCurrentAnimStage() { return currentPresetNum; }
	public int GetTargetAnimStage() { return presetAnimatingTo; }
	
	/// <summary>
	/// A request is ignored when pToStage is already the target, whether that target has been
	/// reached or is still in progress. Otherwise each From takes the current value, so a call
	/// mid-animation redirects from wherever the sprite is, and the timer restarts at 0.
	/// </summary>
	public void startAnimating(int pToStage, float pTimeToTake) {
		
		if (GetTargetAnimStage() != pToStage) {
			
			
			xpFrom = xpCur;
			xpTo = IntroControlScript.GetActualTranslateXForStage(pToStage, STAGE_BASE_TRANSFORM_DATA_VP);
			// Position and scale decelerate into the stage, rotation eases at both ends, and alpha
			// is linear.
			xpAccelType = Accelerator.CURVE_DECEL;
			
			ypFrom = ypCur;
			ypTo = IntroControlScript.GetActualTranslateYForStage(pToStage, STAGE_BASE_TRANSFORM_DATA_VP);
			ypAccelType = Accelerator.CURVE_DECEL;
			
			scaleFrom = scaleCur;
			scaleTo = IntroControlScript.GetActualScaleForStage(pToStage, STAGE_BASE_TRANSFORM_DATA_VP, spriteWid, spriteHgt, false, true);
			scaleAccelType = Accelerator.CURVE_DECEL;
			
			rotateFrom = rotateCur;
			rotateTo = IntroControlScript.GetRotationForStage(pToStage, STAGE_BASE_TRANSFORM_DATA_VP);
			rotateAccelType = Accelerator.CURVE_ACCDEC;
			
			alphaFrom = alphaCur;
			alphaTo = IntroControlScript.GetAlphaForStage(pToStage, STAGE_BASE_TRANSFORM_DATA_VP);
			alphaAccelType = Accelerator.CURVE_LINEAR;
			
			animationInProgress = true;
			presetAnimatingTo = pToStage;
			timeElapsedOnAnim = 0;
			totalTimeForAnim = pTimeToTake;
		}
	}
	
	/// <summary>
	/// Unlike the curtain panels, y is used without a camera offset. One scale is applied to both x
	/// and y, and the sprite is reassigned on every call.
	/// </summary>
	private void SetTransform() {
		Transform myTransform = GetComponent(typeof(Transform)) as Transform;
		
		float yAdjustedForCameraUnits = ypCur;
		
		myTransform.position = new Vector3(xpCur, yAdjustedForCameraUnits, myTransform.position.z);
		
		myTransform.localRotation = Quaternion.Euler(0, 0, rotateCur);
		
		myTransform.localScale = new Vector3(scaleCur, scaleCur, myTransform.localScale.z);   //Since it's defined by a flat Scale for both X and Y it preserves the sprite's aspect
		
		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		Color rendColor = rend.color;
		rendColor.a = alphaCur;
		rend.color = rendColor;
		rend.sprite = availableFrames[currentAnimFrame];

	}
	
	

	/// <summary>
	/// SetTransform runs every frame, whether or not an animation is in progress.
	/// </summary>
	void Update() {
		
		if (IsAnimating()) {
			timeElapsedOnAnim += Time.deltaTime;
		
			// With a pTimeToTake of 0 or less the first Update lands here, so the ratio below is
			// only ever computed with a positive total.
			if (timeElapsedOnAnim >= totalTimeForAnim) {
				animationInProgress = false;
				// Completion snaps every value to its target without the curve and sets From equal
				// to To, so a later startAnimating starts from exactly the target pose.
				currentPresetNum = presetAnimatingTo;
				timeElapsedOnAnim = 0f;
					
				xpCur = xpTo;
				xpFrom = xpTo;
				
				ypCur = ypTo;
				ypFrom = ypTo;
				
				scaleCur = scaleTo;
				scaleFrom = scaleTo;
					
				rotateCur = rotateTo;
				rotateFrom = rotateTo;
				
				alphaCur = alphaTo;
				alphaFrom = alphaTo;
			}
			else {
				
				// For example, 0.25 s into a 1 s move from x = 0 to x = 2, the ratio is 0.25 and
				// the linear x is 0.5, before the curve reshapes it.
				float pRatioElapsed = timeElapsedOnAnim / totalTimeForAnim;
				
				xpCur = xpFrom + ((xpTo - xpFrom) * pRatioElapsed);
				ypCur = ypFrom + ((ypTo - ypFrom) * pRatioElapsed);
				scaleCur = scaleFrom + ((scaleTo - scaleFrom) * pRatioElapsed);
				rotateCur = rotateFrom + ((rotateTo - rotateFrom) * pRatioElapsed);
				alphaCur = alphaFrom + ((alphaTo - alphaFrom) * pRatioElapsed);
				
				xpCur = Accelerator.linearValueToCurve(xpCur, xpFrom, xpTo, xpAccelType);
				ypCur = Accelerator.linearValueToCurve(ypCur, ypFrom, ypTo, ypAccelType);
				scaleCur = Accelerator.linearValueToCurve(scaleCur, scaleFrom, scaleTo, scaleAccelType);
				rotateCur = Accelerator.linearValueToCurve(rotateCur, rotateFrom, rotateTo, rotateAccelType);
				alphaCur = Accelerator.linearValueToCurve(alphaCur, alphaFrom, alphaTo, alphaAccelType);
				
			}
		}

		SetTransform();
	}
	
}
