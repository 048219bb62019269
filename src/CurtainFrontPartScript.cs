/*
 * Drives one full-screen front curtain sprite that scales, rotates and fades either in or out over
 * a set time. receiveActivationData picks the frame and the start and end values for the chosen
 * direction, activates the object and draws the first state. Update then advances the elapsed time
 * unless the animation is held, interpolates all three values, and applies them through
 * setRenderDetails. beginAnimation lifts the hold, and the completion checks compare the elapsed
 * time with the total for the matching direction.
 */
using UnityEngine;

public class CurtainFrontPartScript : MonoBehaviour
{
	//GameObject
	public Sprite [] availableFrames;

	//other
	bool				partIsActive;
	/// <summary>
	/// Indexes into availableFrames; receiveActivationData clamps it into range before any draw.
	/// </summary>
	int					imageNum;
	float				scaleCur;
	float				scaleFrom;
	float				scaleTo;
	/// <summary>
	/// Holds Accelerator curve constants, passed with each from/to pair to reshape the linear value
	/// every frame.
	/// </summary>
	int					scaleAccel;

	float				rotateCur;
	float				rotateFrom;
	float				rotateTo;
	int					rotateAccel;

	float				alphaCur;
	float				alphaFrom;
	float				alphaTo;
	int					alphaAccel;

	/// <summary>
	/// While this is true, Update keeps redrawing at elapsed zero, so the part shows its start
	/// state without moving.
	/// </summary>
	bool				animationIsHeld;
	float				timeElapsedOnAnim;
	float				totalTimeForAnim;
	bool				isAppearing;

	public void 	ActivateItem()
	{
		//GameObject
		gameObject.SetActive(true);
		//other
		partIsActive = true;
	}

	public void		DisableItem()
	{
		//GameObject
		gameObject.SetActive(false);
		//other
		partIsActive = false;		
	}

	public bool 	isLiveOnScreen() {
		return partIsActive;
	}

	public void receiveActivationData(bool pAppearing, bool pDisappearing, int pImageNum, 
		bool pHoldAnimStart,float pTotalTime) 
	{
		// Clamps out-of-range indices: with 5 frames, 7 becomes 4 and -2 becomes 0.
		if (pImageNum< 0) pImageNum = 0;
		if (pImageNum>= availableFrames.Length) pImageNum = availableFrames.Length-1;
		imageNum = pImageNum;

		animationIsHeld = pHoldAnimStart;
		timeElapsedOnAnim = 0.0f;
		totalTimeForAnim = pTotalTime;

		// Appearing grows scale and alpha from 0 to 1 while spinning from a random start angle
		// back to 0. Leaving runs scale 1 to 2 and alpha 1 to 0 while spinning from 0 to a random
		// end angle.
		if (pAppearing) {
			isAppearing = true;
			scaleCur = 0.0f;
			scaleFrom = 0.0f;
			scaleTo = 1.0f;
			scaleAccel = Accelerator.CURVE_ACCEL;

			// Each unit band of the 0 to 8 draw picks an angle, so 1.7 gives 360. Any draw from 6
			// up gives no spin, about one time in four.
			float fRotateTo = Random.Range (0.0f, 8.0f);
			if (fRotateTo < 1.0f) {
				rotateFrom = -360.0f;
			} else if (fRotateTo < 2.0f) {
				rotateFrom = 360.0f;
			} else if (fRotateTo < 3.0f) {
				rotateFrom = -180.0f;
			} else if (fRotateTo < 4.0f) {
				rotateFrom = 180.0f;
			} else if (fRotateTo < 5.0f) {
				rotateFrom = -90.0f;
			} else if (fRotateTo < 6.0f) {
				rotateFrom = 90.0f;
			} else {
				rotateFrom = 0.0f;
			}
			rotateTo = 0.0f;
			rotateCur = rotateFrom;
			rotateAccel = Accelerator.CURVE_DECEL;

			alphaCur = 0.0f;
			alphaFrom = 0.0f;
			alphaTo = 1.0f;
			alphaAccel = Accelerator.CURVE_LINEAR;
		} 
		else
		{
			isAppearing = false;
			scaleCur = 1.0f;
			scaleFrom = 1.0f;
			scaleTo = 2.0f;
			scaleAccel = Accelerator.CURVE_ACCEL;

			float fRotateTo = Random.Range (0.0f, 8.0f);
			if (fRotateTo < 1.0f) {
				rotateTo = -360.0f;
			} else if (fRotateTo < 2.0f) {
				rotateTo = 360.0f;
			} else if (fRotateTo < 3.0f) {
				rotateTo = -180.0f;
			} else if (fRotateTo < 4.0f) {
				rotateTo = 180.0f;
			} else if (fRotateTo < 5.0f) {
				rotateTo = -90.0f;
			} else if (fRotateTo < 6.0f) {
				rotateTo = 90.0f;
			} else {
				rotateTo = 0.0f;
			}
			rotateFrom = 0.0f;
			rotateCur = rotateFrom;
			rotateAccel = Accelerator.CURVE_ACCEL;

			alphaCur = 1.0f;
			alphaFrom = 1.0f;
			alphaTo = 0.0f;
			alphaAccel = Accelerator.CURVE_LINEAR;
		}

		//other
		ActivateItem ();

		// Draws at once, so the first visible frame already has the start scale, angle and alpha.
		setRenderDetails ();
	}

	public void		beginAnimation()
	{
		animationIsHeld = false;
	}

	/// <summary>
	/// True only for an appearing part whose elapsed time has reached the total; with a total of
	/// zero this holds right after activation.
	/// </summary>
	public bool isCompleteAndOn() 
	{
		if (isAppearing) {
			if (timeElapsedOnAnim >= totalTimeForAnim) {
				return true;
			}
		}
		return false;
	}

	public bool isCompleteAndOff() 
	{
		if (!isAppearing) {
			if (timeElapsedOnAnim >= totalTimeForAnim) {
				return true;
			}
		}
		return false;
	}

	private void setRenderDetails()
	{
		//GameObject
		Transform capTransform = GetComponent<Transform>();

		float yOffset = 0.0f;
		//GameObject
		if (CameraPlacement.Instance != null)
		{
			yOffset += CameraPlacement.Instance.getCameraYPos();
		}
		// Centres the sprite at x 0, follows the camera's vertical position and keeps the current
		// depth.
		capTransform.position = new Vector3(0.0f, yOffset, capTransform.position.z);

		capTransform.localScale = new Vector3(scaleCur, scaleCur, capTransform.localScale.z);
		capTransform.localRotation = Quaternion.Euler (0.0f, 0.0f, rotateCur);

		//GameObject
		SpriteRenderer capRenderer = GetComponent<SpriteRenderer>();
		capRenderer.sprite = availableFrames[imageNum];
		Color curColour = capRenderer.color;
		curColour.a = alphaCur;
		capRenderer.color = curColour;
	}

	void Update()
	{
		if (isLiveOnScreen ()) {
			if (!animationIsHeld) {
				// Elapsed time is capped at the total, so the proportion below stays within 0 to
				// 1.
				if (timeElapsedOnAnim < totalTimeForAnim) {
					timeElapsedOnAnim += Time.deltaTime;
					if (timeElapsedOnAnim >= totalTimeForAnim) {
						timeElapsedOnAnim = totalTimeForAnim;
					}
				}
			}
			// The proportion gives a linear value between from and to, which Accelerator then
			// reshapes. For example, scale from 1 to 2 at proportion 0.5 gives 1.5 before
			// reshaping.
			float fProportion = timeElapsedOnAnim / totalTimeForAnim;
			scaleCur = scaleFrom + ((scaleTo - scaleFrom) * fProportion);
			scaleCur = Accelerator.linearValueToCurve (scaleCur, scaleFrom, scaleTo, scaleAccel);

			rotateCur = rotateFrom + ((rotateTo - rotateFrom) * fProportion);
			rotateCur = Accelerator.linearValueToCurve (rotateCur, rotateFrom, rotateTo, rotateAccel);

			alphaCur = alphaFrom + ((alphaTo - alphaFrom) * fProportion);
			alphaCur = Accelerator.linearValueToCurve (alphaCur, alphaFrom, alphaTo, alphaAccel);

			setRenderDetails ();
		}
	}

}
