/*
 * Moves one sprite between the stages of a single shared table. Each stage's position, scale,
 * rotation and alpha come from IntroControlScript lookups. Update interpolates the current values
 * over time and shapes each one with its own Accelerator curve. SetTransform then writes them to
 * the Transform and SpriteRenderer every frame. setForStart, also run from Start, snaps everything
 * to stage 0, and startAnimating begins a timed move to another stage. IsAnimating,
 * GetCurrentAnimStage and GetTargetAnimStage let callers poll progress.
 */
using UnityEngine;

public class InstructGraphicScript : MonoBehaviour 
{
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
	/// currentPresetNum changes only when an animation completes, or is reset to 0 by setForStart.
	/// presetAnimatingTo changes as soon as startAnimating accepts a new stage, so during a move
	/// the current stage still reports the last one reached.
	/// </summary>
	int currentPresetNum;
	bool animationInProgress;
	int presetAnimatingTo;
	float timeElapsedOnAnim;
	float totalTimeForAnim;
	
	/// <summary>
	/// Unscaled sprite size, measured in setForStart and passed to every scale lookup.
	/// </summary>
	float rawSpriteWid;
	float rawSpriteHgt;
	
	/// <summary>
	/// Shared by all instances: GetPresetArray always returns this table, and the
	/// IntroControlScript lookups receive it together with a stage number.
	/// </summary>
	static float[] INSTRUCT_MID_TRANSFORM_DATA_VP = new float[]{
		0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
		0.0f, 0.0f, 0.0f, 0.0f, 360.0f, 0.0f,
		0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
		0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
		0.0f, 0.15f, 0.6f, 0.6f, 0.0f, 1.0f,
		0.0f, 0.0f, 0.125f, 0.15f, 0.0f, 0.0f,
		0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f
	};

	void Awake()
	{

	}

	float[] GetPresetArray()
	{
		return INSTRUCT_MID_TRANSFORM_DATA_VP;
	}

	// Use this for initialization
	void Start () 
	{
		// Parks the sprite off screen at zero scale; setForStart right after replaces these with
		// the stage 0 values.
		Transform rootTransform = gameObject.GetComponent<Transform>();
		rootTransform.position = new Vector3(-1000, -1000, rootTransform.position.z);
		rootTransform.localScale = new Vector3(0, 0, rootTransform.localScale.z);
		
		setForStart();
	}

	/// <summary>
	/// Needs a SpriteRenderer with a sprite assigned, because the raw size is read from it. Sets
	/// From, To and Cur equal with no animation running, so Update leaves the values still until
	/// startAnimating is called. Calling it again later snaps the sprite back to stage 0.
	/// </summary>
	public void setForStart()
	{
		SpriteRenderer mySprite = gameObject.GetComponent<SpriteRenderer>();
		rawSpriteWid = mySprite.sprite.bounds.size.x;
		rawSpriteHgt = mySprite.sprite.bounds.size.y;
		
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
		totalTimeForAnim = 1;
		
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
	/// Ignored when pToStage is already the target, so calling this every frame does not restart
	/// the timer. Otherwise each From is copied from the current value, so retargeting
	/// mid-animation continues from where the sprite is instead of jumping.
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
			scaleAccelType = Accelerator.CURVE_ACCEL;
			
			rotateFrom = rotateCur;
			rotateTo = IntroControlScript.GetRotationForStage(pToStage, GetPresetArray());
			rotateAccelType = Accelerator.CURVE_ACCDEC;

			alphaFrom = alphaCur;
			alphaTo = IntroControlScript.GetAlphaForStage(pToStage, GetPresetArray());
			alphaAccelType = Accelerator.CURVE_LINEAR;

			animationInProgress = true;
			presetAnimatingTo = pToStage;
			timeElapsedOnAnim = 0.0f;
			// A pTimeToTake of zero or less makes the move finish on the very next Update.
			totalTimeForAnim = pTimeToTake;
		}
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
	}

	// Update is called once per frame
	void Update () 
	{
		if ( IsAnimating() == true )
		{
			timeElapsedOnAnim += Time.deltaTime;
			// The finish check runs before the progress division, so a zero duration never divides
			// by zero. On finishing, every Cur value is set exactly to its target, whatever the
			// curve produced last frame.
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
				// Example: over 2 s, at 0.5 s elapsed the progress is 0.25; moving x from 0 to 4
				// gives a linear 1. The Accelerator step below then reshapes each value using the
				// same From and To.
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
		
		// Runs every frame, animating or not, so anything written to the Cur fields shows on the
		// next frame.
		SetTransform();
	}
}
