using UnityEngine;

/// <summary>
/// Main menu button. It tweens between preset stages taken from a flat per-type table and swaps
/// frames by selection and progress.
/// </summary>
public class IntroMainButtonScript : MonoBehaviour {

	// ================================================================================================
	// enums
	// stuff
	// ================================================================================================
	
	public enum BUTTON_TYPES {
		QUIT = 0,
		INSTRUCTIONS,
		PLAY,
		SETTINGS,
		PRIVACY,
		MAX
	}
	public static int GET_TOTAL_BUTTONS() {
		return (int)BUTTON_TYPES.MAX;
	}
	
	// ================================================================================================
	// member vars
	// stuff
	// ================================================================================================

	public Sprite[] availableFrames;
	int buttonBaseType;
	// buttons remember their state?
	bool buttonIsSelected;
	bool buttonDisabled;
	
	// top level transform data
	float xpFrom;
	float xpTo;
	float xpCur;
	int xpAccelType;
	
	float ypFrom;
	float ypTo;
	float ypCur;
	int ypAccelType;
	
	float scaleFrom;
	float scaleTo;
	float scaleCur;
	int scaleAccelType;
	
	float rotateFrom;
	float rotateTo;
	float rotateCur;
	int rotateAccelType;
	
	float alphaFrom;
	float alphaTo;
	float alphaCur;
	int alphaAccelType;
	
	// other member vars    
	int currentPresetNum;
		
	bool animationInProgress;
	int presetAnimatingTo;
	float timeElapsedOnAnim;
	float totalTimeForAnim;
	
	float rawSpriteWid;
	float rawSpriteHgt;
	
	// Just hard code bc Unity sucks.
	// QUIT
	private static float[] QUIT_BASE_TRANSFORM_DATA_VP = new float[] {
		// start preset
		-0.75f, -2.0f,							// preset pos
		0f, 0f, -180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		-0.75f, -0.75f,	  0.125f,  0.17f,		// preset pos, width, height
		0f, 1f,									// preset rotation, alpha
		// preset center
		-0.75f,  -2.0f,   0.125f,  0.17f,
		-360, 1,
		// preset right
		-0.75f,  -2.0f,   0.125f,  0.17f,
		360, 1,
		// preset offscreen left
		-0.75f,  -2f,	  0.125f,  0.17f,
		-360, 1,
		// preset offscreen right
		-0.75f,  -2f,	  0.125f,  0.17f,
		360, 1,
		// preset end
		0f, 2.0f,
		0f, 0f, -180f,
		0f
		};
	
	// SHOW INSTRUCTIONS
	private static float[] INSTRUCTION_BASE_TRANSFORM_DATA_VP = new float[] {
		// start preset
		-0.45f, -2.0f,							// preset pos
		0f, 0f, 180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		-0.45f, -0.35f,	  0.125f,  0.17f,		// preset pos, width, height
		0f, 1f,									// preset rotation, alpha
		// preset center
		-0.45f,  -2f,   0.125f,  0.17f,
		360, 1,
		// preset right
		-0.45f,  -2f,   0.125f,  0.17f,
		-360, 1,
		// preset offscreen left
		0.7f,  0.75f,	  0.125f,  0.2f,
		0, 1,
		// preset offscreen right
		-0.45f,  -2f,	  0.125f, 0.17f,
		-360, 1,
		// preset end
		0f, 2.0f,
		0f, 0f, -180f,
		0f
		};
	
	// PLAY
	private static float[] PLAY_BASE_TRANSFORM_DATA_VP = new float[] {
		// start preset
		0f, -2.0f,							// preset pos
		0f, 0f, -180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		0f, -0.35f,	  0.125f,  0.2f,		// preset pos, width, height
		0f, 1f,									// preset rotation, alpha
		// preset center
		0f,  -2f,   0.125f,  0.17f,
		-360, 1,
		// preset right
		-0.75f,  0.75f,   0.125f,  0.175f,
		0, 1,
		// preset offscreen left
		0f,  -2f,	  0.125f,  0.17f,
		-360, 1,
		// preset offscreen right
		0f,  -2f,	  0.125f,  0.17f,
		360, 1,
		// preset end
		0f, 2.0f,
		0f, 0f, -180f,
		0f
		};
	
	// SETTINGS
	private static float[] SETTINGS_BASE_TRANSFORM_DATA_VP = new float[] {
		// start preset
		0.45f, -2.0f,							// preset pos
		0f, 0f, 180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		0.45f, -0.35f,	  0.125f,  0.17f,		// preset pos, width, height
		0f, 1f,									// preset rotation, alpha
		// preset center
		0.7f,  0.75f,   0.125f,  0.2f,
		0, 1,
		// preset right
		0.45f,  -2f,   0.125f, 0.17f,
		-360, 1,
		// preset offscreen left
		0.45f,  -2,	  0.125f,  0.17f,
		360, 1,
		// preset offscreen right
		0.45f,  -2f,	  0.125f, 0.17f,
		-360, 1,
		// preset end
		0f, 2.0f,
		0f, 0f, -180f,
		0f
		};
	
	// PRIVACY
	private static float[] PRIVACY_BASE_TRANSFORM_DATA_VP = new float[] {
		// start preset
		0.75f, -2.0f,							// preset pos
		0f, 0f, -180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		0.75f, -0.75f,	  0.125f,  0.17f,		// preset pos, width, height
		0f, 1f,									// preset rotation, alpha
		// preset center
		0.75f,  -2f,   0.125f,  0.17f,
		-360, 1,
		// preset right
		0.75f,  -2f,   0.125f, 0.17f,
		360, 1,
		// preset offscreen left
		0.75f,  -2,	  0.125f,  0.17f,
		-360, 1,
		// preset offscreen right
		-0.7f,  0.75f,	  0.125f, 0.2f,
		0, 1,
		// preset end
		0f, 2.0f,
		0f, 0f, -180f,
		0f
		};

	// ================================================================================================
	// member funcs
	// stuff
	// ================================================================================================

	void Awake() {
	}
	
	/// <summary>
	/// Any type not matched here, including values out of range, uses the PRIVACY table.
	/// </summary>
	float[] GetPresetArray() {
		if (buttonBaseType == (int)BUTTON_TYPES.QUIT) {
			return QUIT_BASE_TRANSFORM_DATA_VP;
		}
		if (buttonBaseType == (int)BUTTON_TYPES.INSTRUCTIONS) {
			return INSTRUCTION_BASE_TRANSFORM_DATA_VP;
		}
		if (buttonBaseType == (int)BUTTON_TYPES.PLAY) {
			return PLAY_BASE_TRANSFORM_DATA_VP;
		}
		if (buttonBaseType == (int)BUTTON_TYPES.SETTINGS) {
			return SETTINGS_BASE_TRANSFORM_DATA_VP;
		}
		return PRIVACY_BASE_TRANSFORM_DATA_VP;
	}

	// Use this for initialization
	void Start () {
		
		// intialize as invisible
		Transform cachedTransform = GetComponent<Transform>();
		// The button is parked far off screen at zero scale until setType puts it on its first
		// stage.
		cachedTransform.position = new Vector3(-1000f, -1000f, cachedTransform.position.z);
		cachedTransform.localScale = new Vector3(0f, 0f, cachedTransform.localScale.z);
		
	}
	
	// gets the right array index
	int getImageNum() {
		
		// check selected status
		int status = 0;
		if (buttonIsSelected == true) {
			status = 1;
		}
		
		// check button type
		int baseImageNum = 0;
		if (buttonBaseType == (int)BUTTON_TYPES.QUIT) {
			baseImageNum = 0;
		}
		if (buttonBaseType == (int)BUTTON_TYPES.INSTRUCTIONS) {
			baseImageNum = 2;
			// if the user hasn't opened the settings, then shake the button
			if (PersistentLocalScript.Instance.haveSettingsBeenAccessed() == false) {
				status = 0;
				baseImageNum = 11;
			}
		}
		if (buttonBaseType == (int)BUTTON_TYPES.PLAY) {
			baseImageNum = 4;
			// if the user hasn't read the instructions, then shake the button
			if ((PersistentLocalScript.Instance.haveInstructionsBeenAccessed() == false) || (PersistentLocalScript.Instance.haveSettingsBeenAccessed() == false)) {
				status = 0;
				baseImageNum = 10;
			}
		}
		if (buttonBaseType == (int)BUTTON_TYPES.SETTINGS) {
			baseImageNum = 6;
		}
		if (buttonBaseType == (int)BUTTON_TYPES.PRIVACY) {
			baseImageNum = 8;
		}

		
		// The selected frame is always the next index after its base. Example: SETTINGS selected
		// gives 6 + 1 = 7.
		int imageNum = baseImageNum + status;
		return imageNum;
	}
	
	// Hard set type of button
	public void setType(int pButtonType) {
		buttonBaseType = pButtonType;
		
		buttonIsSelected = false;
		
		// set sprites
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		// The frame is set before the bounds are read, so the raw size comes from this type's
		// sprite. Scale math depends on it.
		renderer.sprite = availableFrames[getImageNum()];
		
		rawSpriteWid = renderer.sprite.bounds.size.x;
		rawSpriteHgt = renderer.sprite.bounds.size.y;
		
		int startAnimStage = 0;
		currentPresetNum = startAnimStage;
		float[] presetArray = GetPresetArray();
		xpFrom = IntroControlScript.GetActualTranslateXForStage(startAnimStage, presetArray);
		xpTo = xpFrom;
		xpCur = xpFrom;
		xpAccelType = Accelerator.CURVE_LINEAR;
		
		ypFrom = IntroControlScript.GetActualTranslateYForStage(startAnimStage, presetArray);
		ypTo = ypFrom;
		ypCur = ypFrom;
		ypAccelType = Accelerator.CURVE_LINEAR;
		
		// Stage 0 is applied at once, with from, to and current all equal, so nothing tweens until
		// startAnimating runs.
		scaleFrom = IntroControlScript.GetActualScaleForStage(startAnimStage, presetArray, rawSpriteWid, rawSpriteHgt, false, true);
		scaleTo = scaleFrom;
		scaleCur = scaleFrom;
		scaleAccelType = Accelerator.CURVE_LINEAR;
		
		rotateFrom = IntroControlScript.GetRotationForStage(startAnimStage, presetArray);
		rotateTo = rotateFrom;
		rotateCur = rotateFrom;
		rotateAccelType = Accelerator.CURVE_LINEAR;
		
		alphaFrom = IntroControlScript.GetAlphaForStage(startAnimStage, presetArray);
		alphaTo = alphaFrom;
		alphaCur = alphaFrom;
		alphaAccelType = Accelerator.CURVE_LINEAR;
		
		animationInProgress = false;
		presetAnimatingTo = startAnimStage;
		timeElapsedOnAnim = 0f;
		totalTimeForAnim = 1f;
		
		SetTransform();
	}
	
	public bool IsAnimating() {
		return animationInProgress;
	}
	
	public int GetCurrentAnimStage() {
		return currentPresetNum;
	}
	
	public int GetTargetAnimStage() {
		return presetAnimatingTo;
	}

	public void startAnimating(int pToStage, float pTimeToTake) {
		// check for no real change
		if (GetTargetAnimStage() != pToStage) {
			// The tween starts from the current values, so a retarget in the middle of an
			// animation continues without a jump.
			xpFrom = xpCur;
			xpTo = IntroControlScript.GetActualTranslateXForStage(pToStage, GetPresetArray()); 
			xpAccelType = Accelerator.CURVE_DECEL;
			
			ypFrom = ypCur;
			ypTo = IntroControlScript.GetActualTranslateYForStage(pToStage, GetPresetArray()); 
			ypAccelType = Accelerator.CURVE_DECEL;
			
			scaleFrom = scaleCur;
			scaleTo = IntroControlScript.GetActualScaleForStage(pToStage, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true); 
			scaleAccelType = Accelerator.CURVE_DECEL;
			
			rotateFrom = rotateCur;
			rotateTo = IntroControlScript.GetRotationForStage(pToStage, GetPresetArray());
			rotateAccelType = Accelerator.CURVE_ACCDEC;
			
			alphaFrom = alphaCur;
			alphaTo = IntroControlScript.GetAlphaForStage(pToStage, GetPresetArray()); 
			alphaAccelType = Accelerator.CURVE_LINEAR;
			
			animationInProgress = true;
			presetAnimatingTo = pToStage;
			timeElapsedOnAnim = 0f;
			// A zero or negative time ends the animation on the next Update, because elapsed is
			// then at least the total.
			totalTimeForAnim = pTimeToTake;
		}
	}
	
	public bool isPointWithinHotspot(float pointXp, float pointYp) {
		// first check CameraPlacementObject
		if (CameraPlacement.Instance != null) {
			float xpDest = xpCur;
			float ypDest = ypCur;
			
			float scaleActual = scaleCur;
			
			float widActual = scaleActual * rawSpriteWid; // spriteWidth doesn't change
			float hgtActual = scaleActual * rawSpriteHgt;
			
			float halfWid = widActual * 0.5f;
			float halfHgt = hgtActual * 0.5f;
			
			float topY = ypDest + halfHgt;
			float botY = ypDest - halfHgt;
			
			float leftX = xpDest - halfWid;
			float rightX = xpDest + halfWid;
			
			// just make this super not pretty
			if ((pointXp >= leftX) && (pointXp <= rightX) && (pointYp >= botY) && (pointYp <= topY)) {
				return true;
			}
		}
		return false;
	}
	
	
	// opacity
	public void selectButton() {
		buttonIsSelected = true;		
	}
	
	public void deselectButton() {
		buttonIsSelected = false;		
	}

	// Updates the actual transforms of the object
	private void SetTransform() {
		
		Transform cachedTransform = GetComponent<Transform>();
		float moveYp = ypCur;
		cachedTransform.position = new Vector3(xpCur, moveYp, cachedTransform.position.z);
		cachedTransform.localRotation = Quaternion.Euler(0f, 0f, rotateCur);
		cachedTransform.localScale = new Vector3(scaleCur, scaleCur, cachedTransform.localScale.z);
		
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		
		var tempC = renderer.color;
		tempC.a = alphaCur;
		renderer.color = tempC;
		
		// The frame is picked again every frame, so changes in selection and progress show without
		// further calls.
		renderer.sprite = availableFrames[getImageNum()];
	}
		
	// Update is called once per frame
	void Update () {
		if (IsAnimating()) {
			timeElapsedOnAnim += Time.deltaTime;
			// special case if we overshoot the main binder
			if (timeElapsedOnAnim >= totalTimeForAnim) {
				animationInProgress = false;
				currentPresetNum = presetAnimatingTo;
				
				timeElapsedOnAnim = 0f;
				
				// reset values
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
				float t = timeElapsedOnAnim / totalTimeForAnim;
				
				xpCur = (xpFrom + (xpTo - xpFrom) * t);
				ypCur = (ypFrom + (ypTo - ypFrom) * t);
				scaleCur = (scaleFrom + (scaleTo - scaleFrom) * t);
				rotateCur = (rotateFrom + (rotateTo - rotateFrom) * t);
				alphaCur = (alphaFrom + (alphaTo - alphaFrom) * t);
				
				// The curve is applied to the linear value using the same from and to.
				xpCur = Accelerator.linearValueToCurve(xpCur, xpFrom, xpTo, xpAccelType);
				ypCur = Accelerator.linearValueToCurve(ypCur, ypFrom, ypTo, ypAccelType);
				scaleCur = Accelerator.linearValueToCurve(scaleCur, scaleFrom, scaleTo, scaleAccelType);
				rotateCur = Accelerator.linearValueToCurve(rotateCur, rotateFrom, rotateTo, rotateAccelType);
				alphaCur = Accelerator.linearValueToCurve(alphaCur, alphaFrom, alphaTo, alphaAccelType);
			}
		}
		
		// update transform data
		SetTransform();		
	}
}
