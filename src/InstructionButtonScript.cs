/*
 * Drives one button that can be any of five kinds. setType picks the kind, which selects both a
 * stage table and a pair of sprite frames, then snaps the button to stage 0. startAnimating moves
 * it to another stage over a given time. Update interpolates position, scale, rotation and alpha
 * through Accelerator curves, and SetTransform applies them and the current frame every frame.
 * selectButton and deselectButton switch between the plain and highlighted frames.
 * isPointWithinHotspot tests a point against the button's current box.
 */
using UnityEngine;

public class InstructionButtonScript : MonoBehaviour 
{
	/// <summary>
	/// These values are the ints stored in buttonType, and their order decides the frame pair in
	/// getImageNum. MAX counts the real types, so it has to stay last.
	/// </summary>
	public enum BUTTON_TYPES
	{
		EXIT = 0,
		KEYS_OPTION,
		TOUCH_OPTION,
		MOUSE_OPTION,
		JOY_OPTION,
		MAX
	};

	/// <summary>
	/// Holds two frames per type in enum order, unselected then selected, so showing every type
	/// needs at least ten entries.
	/// </summary>
	public Sprite[] availableFrames;
	
	int buttonType;
	bool buttonSelected; //when true, the hovered over frame is drawn.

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
	
	/// <summary>
	/// currentPresetNum advances only when an animation completes; presetAnimatingTo changes as
	/// soon as startAnimating accepts a stage.
	/// </summary>
	int currentPresetNum;
	bool animationInProgress;
	int presetAnimatingTo;
	float timeElapsedOnAnim;
	float totalTimeForAnim;
	
	float rawSpriteWid;
	float rawSpriteHgt;
	
	/// <summary>
	/// There is one table per button type. GetPresetArray chooses among them, and the
	/// IntroControlScript lookups receive the chosen table together with a stage number.
	/// </summary>
	static float[] EXIT_BASE_TRANSFORM_DATA_VP = new float[]{
		-0.6f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.6f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.6f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.6f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.8f, -0.8f, 0.125f, 0.15f, 0.0f, 1.0f,
		-0.6f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		0.0f, 2.0f, 0.0f, 0.0f, -180.0f, 0.0f
	};
	
	static float[] KEYS_BASE_TRANSFORM_DATA_VP = new float[]{
		-0.3f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.3f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.3f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.3f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		-0.6f, -0.65f, 0.15f, 0.175f, 0.0f, 1.0f,
		-0.3f, -1.2f, 0.0f, 0.0f, -180.0f, 0.0f,
		0.0f, 2.0f, 0.0f, 0.0f, -180.0f, 0.0f
	};
	
	static float[] TOUCH_BASE_TRANSFORM_DATA_VP = new float[]{
		0.0f, -1.2f, 0.0f, 0.0f, -90.0f, 0.0f,
		0.0f, -1.2f, 0.0f, 0.0f, -90.0f, 0.0f,
		0.0f, -1.2f, 0.0f, 0.0f, -90.0f, 0.0f,
		0.0f, -1.2f, 0.0f, 0.0f, -90.0f, 0.0f,
		-0.2f, -0.65f, 0.15f, 0.175f, 0.0f, 1.0f,
		0.0f, -1.2f, 0.0f, 0.0f, -90.0f, 0.0f,
		0.0f, 2.0f, 0.0f, 0.0f, -180.0f, 0.0f
	};
	
	static float[] MOUSE_BASE_TRANSFORM_DATA_VP = new float[]{
		0.3f, -1.2f, 0.0f, 0.0f, 90.0f, 0.0f,
		0.3f, -1.2f, 0.0f, 0.0f, 90.0f, 0.0f,
		0.3f, -1.2f, 0.0f, 0.0f, 90.0f, 0.0f,
		0.3f, -1.2f, 0.0f, 0.0f, 90.0f, 0.0f,
		0.2f, -0.65f, 0.15f, 0.175f, 0.0f, 1.0f,
		0.3f, -1.2f, 0.0f, 0.0f, 90.0f, 0.0f,
		0.0f, 2.0f, 0.0f, 0.0f, -180.0f, 0.0f
	};
	
	static float[] JOY_BASE_TRANSFORM_DATA_VP = new float[]{
		0.6f, -1.2f, 0.0f, 0.0f, 180.0f, 0.0f,
		0.6f, -1.2f, 0.0f, 0.0f, 180.0f, 0.0f,
		0.6f, -1.2f, 0.0f, 0.0f, 180.0f, 0.0f,
		0.6f, -1.2f, 0.0f, 0.0f, 180.0f, 0.0f,
		0.6f, -0.65f, 0.15f, 0.175f, 0.0f, 1.0f,
		0.6f, -1.2f, 0.0f, 0.0f, 180.0f, 0.0f,
		0.0f, 2.0f, 0.0f, 0.0f, -180.0f, 0.0f
	};

	void Awake()
	{

	}

	/// <summary>
	/// Returns 5 with the current enum, since EXIT is 0 and MAX follows the four options.
	/// </summary>
	public static int GET_TOTAL_BUTTONS()
	{
		return (int)BUTTON_TYPES.MAX;
	}

	/// <summary>
	/// A type outside the enum falls back to the EXIT table instead of returning null.
	/// </summary>
	float[] GetPresetArray()
	{
		if ( buttonType == (int)BUTTON_TYPES.EXIT )
		{
			return EXIT_BASE_TRANSFORM_DATA_VP;
		}
		if ( buttonType == (int)BUTTON_TYPES.KEYS_OPTION )
		{
			return KEYS_BASE_TRANSFORM_DATA_VP;
		}
		if ( buttonType == (int)BUTTON_TYPES.TOUCH_OPTION )
		{
			return TOUCH_BASE_TRANSFORM_DATA_VP;
		}
		if ( buttonType == (int)BUTTON_TYPES.MOUSE_OPTION )
		{
			return MOUSE_BASE_TRANSFORM_DATA_VP;
		}
		if ( buttonType == (int)BUTTON_TYPES.JOY_OPTION )
		{
			return JOY_BASE_TRANSFORM_DATA_VP;
		}
		return EXIT_BASE_TRANSFORM_DATA_VP;
	}

	// Use this for initialization
	void Start () 
	{
		// Parks the button off screen at zero scale. SetTransform in every Update rewrites
		// position and scale from the Cur fields, so this lasts only until the first Update.
		Transform rootTransform = gameObject.GetComponent<Transform>();
		rootTransform.position = new Vector3(-1000, -1000, rootTransform.position.z);
		rootTransform.localScale = new Vector3(0, 0, rootTransform.localScale.z);
	}

	/// <summary>
	/// The index is twice the type, plus one when selected. For example, MOUSE_OPTION (3) gives 6,
	/// or 7 when selected. An unknown type keeps a shift of 0 and so shows the EXIT frames.
	/// </summary>
	int getImageNum()
	{
		//AVAILABLE IMG NUMS BY IMAGE, BY STATE (SELECTED / NON)

		int selectedShift = 0;
		if ( buttonSelected == true )
		{
			selectedShift = 1; //+1 jump for the selected state.
		}

		int totalShift = 0;
		if ( buttonType == (int)BUTTON_TYPES.EXIT )
		{
			totalShift = 0;
		}
		if ( buttonType == (int)BUTTON_TYPES.KEYS_OPTION )
		{
			totalShift = 2;
		}
		if ( buttonType == (int)BUTTON_TYPES.TOUCH_OPTION )
		{
			totalShift = 4;
		}
		if ( buttonType == (int)BUTTON_TYPES.MOUSE_OPTION )
		{
			totalShift = 6;
		}
		if ( buttonType == (int)BUTTON_TYPES.JOY_OPTION )
		{
			totalShift = 8;
		}

		totalShift += selectedShift;

		return totalShift;
	}

	/// <summary>
	/// Call this before the button is shown or animated. It sets the type and clears the selection.
	/// It measures the raw size from the unselected frame, which every later scale lookup and the
	/// hotspot use. Everything is then snapped to stage 0 with no animation running.
	/// </summary>
	public void setType(int pButtonType)
	{
		buttonType = pButtonType;
		buttonSelected = false;
		//available by type, by state (2 per button)

		SpriteRenderer mySprite = gameObject.GetComponent<SpriteRenderer>();
		mySprite.sprite = availableFrames[ getImageNum() ];
		rawSpriteWid = mySprite.sprite.bounds.size.x;
		rawSpriteHgt = mySprite.sprite.bounds.size.y;
		
		// Resetting From, To and Cur to the same stage 0 values keeps Update's interpolation idle
		// until startAnimating is called.
		currentPresetNum = 0;
		
		xpFrom = IntroControlScript.GetActualTranslateXForStage(currentPresetNum, GetPresetArray());
		xpTo = xpFrom;
		xpCur = xpFrom;
		xpAccelType = Accelerator.CURVE_LINEAR;
		
		ypFrom = IntroControlScript.GetActualTranslateYForStage(currentPresetNum, GetPresetArray());
		ypTo = ypFrom;
		ypCur = ypFrom;
		ypAccelType = Accelerator.CURVE_LINEAR;
		
		scaleFrom = IntroControlScript.GetActualScaleForStage(currentPresetNum, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true);
		scaleTo = scaleFrom;
		scaleCur = scaleFrom;
		scaleAccelType = Accelerator.CURVE_LINEAR;
		
		rotateFrom = IntroControlScript.GetRotationForStage(currentPresetNum, GetPresetArray());
		rotateTo = rotateFrom;
		rotateCur = rotateFrom;
		rotateAccelType = Accelerator.CURVE_LINEAR;
		
		alphaFrom = IntroControlScript.GetAlphaForStage(currentPresetNum, GetPresetArray());
		alphaTo = alphaFrom;
		alphaCur = alphaFrom;
		alphaAccelType = Accelerator.CURVE_LINEAR;
		
		animationInProgress = false;
		presetAnimatingTo = currentPresetNum;
		timeElapsedOnAnim = 0.0f;
		totalTimeForAnim = 1.0f;
		
		SetTransform();
	}

	public bool IsAnimating()
	{
		return animationInProgress;
	}
	
	public int GetCurrentAnimStage()
	{
		return currentPresetNum;
	}
	
	public int GetTargetAnimStage()
	{
		return presetAnimatingTo;
	}

	/// <summary>
	/// Ignored when pToStage is already the target, so calling this repeatedly does not restart the
	/// timer. Each From is copied from the current value, so retargeting mid-animation carries on
	/// from the button's present place. Stage 0's values come from the table of the type set by
	/// setType.
	/// </summary>
	public void startAnimating(int pToStage, float pTimeToTake)
	{
		if ( GetTargetAnimStage() != pToStage )
		{
			xpFrom = xpCur;
			xpTo = IntroControlScript.GetActualTranslateXForStage(pToStage, GetPresetArray());
			xpAccelType = Accelerator.CURVE_DECEL; //for the start animation, slow deceleration is preferred.
			
			ypFrom = ypCur;
			ypTo = IntroControlScript.GetActualTranslateYForStage(pToStage, GetPresetArray());
			ypAccelType = Accelerator.CURVE_DECEL; //for the start animation, slow deceleration is preferred.
			
			scaleFrom = scaleCur;
			scaleTo = IntroControlScript.GetActualScaleForStage(pToStage, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true);
			scaleAccelType = Accelerator.CURVE_DECEL; //for the start animation, slow deceleration is preferred.
			
			rotateFrom = rotateCur;
			rotateTo = IntroControlScript.GetRotationForStage(pToStage, GetPresetArray());
			rotateAccelType = Accelerator.CURVE_ACCDEC;
			
			alphaFrom = alphaCur;
			alphaTo = IntroControlScript.GetAlphaForStage(pToStage, GetPresetArray());
			alphaAccelType = Accelerator.CURVE_LINEAR;
			
			animationInProgress = true;
			presetAnimatingTo = pToStage;
			timeElapsedOnAnim = 0.0f;
			// A zero or negative pTimeToTake makes the move finish on the next Update.
			totalTimeForAnim = pTimeToTake;
		}
	}

	/// <summary>
	/// Tests a box centred on the current position, sized as scale times the raw sprite size.
	/// Rotation is ignored, and points on the edges count as inside. Example: centre (0,0), scale
	/// 0.5 and raw size 2 by 1 give x from -0.5 to 0.5 and y from -0.25 to 0.25. The point must use
	/// the same world units as the Transform position. The result is false whenever
	/// CameraPlacement.Instance is null.
	/// </summary>
	public bool isPointWithinHotspot(float pointXp, float pointYp)
	{
		if (CameraPlacement.Instance != null)
		{
			float xp = xpCur;
			float yp = ypCur;

			float widScale = scaleCur;
			
			//|w|*|h| is the current total size of the icon if it was on screen at present.
			float totalWidth = widScale * rawSpriteWid; 
			float totalHeight = widScale * rawSpriteHgt;
			
			float halfWid = totalWidth / 2.0f;
			float halfHgt = totalHeight / 2.0f;
			
			float yp_up = yp + halfHgt;
			float yp_down = yp - halfHgt;
			
			float xp_left = xp - halfWid;
			float xp_right = xp + halfWid;
			
			if ( ( pointXp >= xp_left ) && ( pointXp <= xp_right ) &&
			    ( pointYp >= yp_down ) && ( pointYp <= yp_up) )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only sets the flag; SetTransform swaps in the highlighted frame on the next Update.
	/// </summary>
	public void selectButton()
	{
		buttonSelected = true;
	}

	/// <summary>
	/// Like selectButton, the frame change shows on the next Update.
	/// </summary>
	public void deselectButton()
	{
		buttonSelected = false;
	}

	void SetTransform()
	{
		Transform rootTransform = gameObject.GetComponent<Transform>();
		float hy = ypCur;
		
		rootTransform.position = new Vector3(xpCur, hy, rootTransform.position.z);
		
		rootTransform.localRotation = Quaternion.Euler(0, 0, rotateCur);
		
		rootTransform.localScale = new Vector3(scaleCur, scaleCur, rootTransform.localScale.z);
		
		SpriteRenderer mySprite = gameObject.GetComponent<SpriteRenderer>();
		Color newColor = mySprite.color;
		newColor.a = alphaCur;
		mySprite.color = newColor;
		// The frame is reassigned every frame so that selection changes appear. The raw size is
		// not measured again here, so the hotspot and scale keep the unselected frame's size.
		mySprite.sprite = availableFrames[ getImageNum() ];
	}

	// Update is called once per frame
	void Update () 
	{
		if ( IsAnimating() == true )
		{
			timeElapsedOnAnim += Time.deltaTime;
			// The check runs before the division, so a zero duration finishes on the first Update
			// without dividing by zero. On finishing, every Cur value is set exactly to its
			// target.
			if ( timeElapsedOnAnim >= totalTimeForAnim )
			{
				//animation term
				animationInProgress = false;
				currentPresetNum = presetAnimatingTo;
				timeElapsedOnAnim = 0.0f;
				
				xpCur = xpTo;
				xpFrom = xpTo; //neither really necessary, but it'll keep the object in the correct spot for assessing.
				ypCur = ypTo;
				ypFrom = ypTo;
				scaleCur = scaleTo;
				scaleFrom = scaleTo; 
				rotateCur = rotateTo;
				rotateFrom = rotateTo;
				alphaCur = alphaTo; 
				alphaFrom = alphaTo;
			}
			else
			{
				//Calculate position;
				float transitionProgress = timeElapsedOnAnim / totalTimeForAnim;
				// Example: over 1 s with 0.25 s elapsed, y moving from -1 to 3 gives a linear 0.
				// The Accelerator step below then reshapes this using the same From and To.
				xpCur = xpFrom + (xpTo - xpFrom) * transitionProgress;
				ypCur = ypFrom + (ypTo - ypFrom) * transitionProgress;
				scaleCur = scaleFrom + (scaleTo - scaleFrom) * transitionProgress;
				rotateCur = rotateFrom + (rotateTo - rotateFrom) * transitionProgress;
				alphaCur = alphaFrom + (alphaTo - alphaFrom) * transitionProgress;
				
				//apply the acceleration curve to the linear values
				xpCur = Accelerator.linearValueToCurve(xpCur, xpFrom, xpTo, xpAccelType);
				ypCur = Accelerator.linearValueToCurve(ypCur, ypFrom, ypTo, ypAccelType);
				scaleCur = Accelerator.linearValueToCurve(scaleCur, scaleFrom, scaleTo, scaleAccelType);
				rotateCur = Accelerator.linearValueToCurve(rotateCur, rotateFrom, rotateTo, rotateAccelType);
				alphaCur = Accelerator.linearValueToCurve(alphaCur, alphaFrom, alphaTo, alphaAccelType);
			}
		}
		
		// Runs every frame whether or not an animation is active, so changes to the Cur fields or
		// to the selection show on the next frame.
		SetTransform();
	}
}
