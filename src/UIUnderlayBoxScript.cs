/*
 * Animates a scaled box through stages: it moves from one unit below the view's bottom edge to a
 * target centre while growing from zero size, holds there, then moves to one unit above the top
 * edge while shrinking back to zero. activateUnderlayBox fills the start, mid and end keyframes
 * and enables the object. Update advances one shared stage timer, flips the stage flags when a
 * stage's time runs out, interpolates between that stage's keyframes, reshapes the result with
 * Accelerator curves and writes it through setRenderDetails. startDisappearing ends the hold
 * stage, and deactivateUnderlayBox hides the box and resets it.
 */
using UnityEngine;

public class UIUnderlayBoxScript : MonoBehaviour {

	private float ctrXp_start = 0f;
	private float ctrYp_start = 0f;
	private float unitsWidth_start = 0f;
	private float unitsHeight_start = 0f;

	private float ctrXp_mid = 0f;
	private float ctrYp_mid = 0f;
	private float unitsWidth_mid = 0f;
	private float unitsHeight_mid = 0f;

	private float ctrXp_end = 0f;
	private float ctrYp_end = 0f;
	private float unitsWidth_end = 0f;
	private float unitsHeight_end = 0f;

	private float ctrXp_cur = 0f;
	private float ctrYp_cur = 0f;
	private float unitsWidth_cur = 0f;
	private float unitsHeight_cur = 0f;

	/// <summary>
	/// Stage flags that Update reads in order: appearing, then awaitinginput, then disappearing;
	/// when none is set it uses the end keyframes.
	/// </summary>
	private bool appearing = false;
	private bool awaitinginput = false;
	private bool disappearing = false;
	private bool disappearcomplete = false;

	private float appearTotalTime = 0f;
	private float disappearTotalTime = 0f;

	/// <summary>
	/// Reset to zero at every stage change, so each stage's phase is measured from its own start.
	/// </summary>
	private float timeElapsedOnStage = 0f;

	private int iconType = 0;

	private bool boxOnScreen = false;

	void Awake() {
		deactivateUnderlayBox();
	}


	public void deactivateUnderlayBox() {
		gameObject.SetActive(false);
		boxOnScreen = false;

		appearing = false;
		awaitinginput = false;
		disappearing = false;
		disappearcomplete = false;
		timeElapsedOnStage = 0f;
	}

	public void activateUnderlayBox(float pTargetXp, float pTargetYp, float pTargetWidth, float pTargetHeight, float pAppearTotalTime, float pDisappearTotalTime) {
		// Calls made while the box is on screen are ignored, so deactivateUnderlayBox must run
		// before the animation can restart with new targets.
		if (!boxOnScreen) {
			// X starts and ends at 0, so the box slides sideways from x 0 to the target and back.
			ctrXp_start = 0f;
			ctrXp_mid = pTargetXp;
			ctrXp_end = 0f;
			ctrXp_cur = ctrXp_start;

			ctrYp_start = CameraPlacement.Instance.getViewBottomEdge() - 1f;
			ctrYp_mid = pTargetYp;
			ctrYp_end = CameraPlacement.Instance.getViewTopEdge() + 1f;
			ctrYp_cur = ctrYp_start;

			unitsWidth_start = 0f;
			unitsWidth_mid = pTargetWidth;
			unitsWidth_end = 0f;
			unitsWidth_cur = unitsWidth_start;

			unitsHeight_start = 0f;
			unitsHeight_mid = pTargetHeight;
			unitsHeight_end = 0f;
			unitsHeight_cur = unitsHeight_start;

			appearing = true;
			awaitinginput = false;
			disappearing = false;
			disappearcomplete = false;
			timeElapsedOnStage = 0f;
			appearTotalTime = pAppearTotalTime;
			disappearTotalTime = pDisappearTotalTime;

			gameObject.SetActive (true);
			boxOnScreen = true;

			// Renders at once so the first visible frame shows the zero-size start state rather
			// than the old transform.
			setRenderDetails ();
		}
	}

	public bool isUnderlayBoxOnScreen() {
		return boxOnScreen;
	}

	public void setRenderDetails () {
		Transform trans = GetComponent<Transform> ();

		// Y keyframes are offset by the camera's Y here, and only when a CameraPlacement instance
		// exists; X is not offset.
		float yStarYPos = ctrYp_cur;
		if (CameraPlacement.Instance != null) {
			yStarYPos += CameraPlacement.Instance.getCameraYPos ();
		}
			
		trans.position = new Vector3 (ctrXp_cur, yStarYPos, trans.position.z);
		trans.localScale = new Vector3 (unitsWidth_cur, unitsHeight_cur, 1f);
	}

	void Update() {
		if (isUnderlayBoxOnScreen ()) {
			timeElapsedOnStage += Time.deltaTime;

			// Stage changes are checked before interpolating, so the frame that reaches the stage
			// time already uses the next stage's values, e.g. with appearTotalTime 0.5 and the
			// timer at 0.52 the box snaps to its mid keyframe.
			if (appearing) {
				if (timeElapsedOnStage >= appearTotalTime) {
					appearing = false;
					awaitinginput = true;
					timeElapsedOnStage = 0f;
				}
			}
			// After this the box holds at the end keyframes while staying active and on screen
			// until deactivateUnderlayBox is called.
			if (disappearing) {
				if (timeElapsedOnStage >= disappearTotalTime) {
					disappearing = false;
					disappearcomplete = true;
					timeElapsedOnStage = 0f;
				}
			}

			float from_ctr_x = 0f;
			float to_ctr_x = 0f;
			float from_ctr_y = 0f;
			float to_ctr_y = 0f;
			float from_width = 0f;
			float to_width = 0f;
			float from_height = 0f;
			float to_height = 0f;

			int pos_curvePreType=Accelerator.CURVE_DECEL;
			int pos_curvePostType = Accelerator.CURVE_ACCDEC;

			float dimen_curve_phase = 0f;
			if (appearing) {
				from_ctr_x = ctrXp_start;
				to_ctr_x = ctrXp_mid;
				from_ctr_y = ctrYp_start;
				to_ctr_y = ctrYp_mid;

				from_width = unitsWidth_start;
				to_width = unitsWidth_mid;
				from_height = unitsHeight_start;
				to_height = unitsHeight_mid;

				pos_curvePreType = Accelerator.CURVE_DECEL;
				pos_curvePostType = Accelerator.CURVE_ACCDEC;

				// Lies in [0, 1) because the stage ends once the timer reaches the total; a total
				// of 0 ends the stage before this division. Example: total 2 and timer 0.5 give
				// phase 0.25, so a target width of 4 interpolates to 1 before the curve.
				dimen_curve_phase = timeElapsedOnStage / appearTotalTime;
			} else if (awaitinginput) {
				from_ctr_x = ctrXp_mid;
				to_ctr_x = ctrXp_mid;
				from_ctr_y = ctrYp_mid;
				to_ctr_y = ctrYp_mid;

				from_width = unitsWidth_mid;
				to_width = unitsWidth_mid;
				from_height = unitsHeight_mid;
				to_height = unitsHeight_mid;

				pos_curvePreType = Accelerator.CURVE_LINEAR;
				pos_curvePostType = Accelerator.CURVE_LINEAR;

				dimen_curve_phase = 0f; //doesn't matter, linear curve on way point equals waypoint
			} else if (disappearing) {
				from_ctr_x = ctrXp_mid;
				to_ctr_x = ctrXp_end;
				from_ctr_y = ctrYp_mid;
				to_ctr_y = ctrYp_end;

				from_width = unitsWidth_mid;
				to_width = unitsWidth_end;
				from_height = unitsHeight_mid;
				to_height = unitsHeight_end;

				pos_curvePreType = Accelerator.CURVE_ACCEL;
				pos_curvePostType = Accelerator.CURVE_ACCDEC;

				dimen_curve_phase = timeElapsedOnStage / disappearTotalTime;
			} else { //disappearcomplete
				from_ctr_x = ctrXp_end;
				to_ctr_x = ctrXp_end;
				from_ctr_y = ctrYp_end;
				to_ctr_y = ctrYp_end;

				from_width = unitsWidth_end;
				to_width = unitsWidth_end;
				from_height = unitsHeight_end;
				to_height = unitsHeight_end;

				pos_curvePreType = Accelerator.CURVE_LINEAR;
				pos_curvePostType = Accelerator.CURVE_LINEAR;

				dimen_curve_phase = 0f; //doesn't matter
			}

			// Interpolates linearly first, then linearValueToCurve remaps the value between from
			// and to. Position uses the pre curve type and size uses the post curve type.
			ctrXp_cur = from_ctr_x + (to_ctr_x - from_ctr_x) * dimen_curve_phase;
			ctrYp_cur = from_ctr_y + (to_ctr_y - from_ctr_y) * dimen_curve_phase;
			ctrXp_cur = Accelerator.linearValueToCurve (ctrXp_cur, from_ctr_x, to_ctr_x, pos_curvePreType);
			ctrYp_cur = Accelerator.linearValueToCurve (ctrYp_cur, from_ctr_y, to_ctr_y, pos_curvePreType);

			unitsWidth_cur = from_width + (to_width - from_width) * dimen_curve_phase;
			unitsHeight_cur = from_height + (to_height - from_height) * dimen_curve_phase;
			unitsWidth_cur = Accelerator.linearValueToCurve (unitsWidth_cur, from_width, to_width, pos_curvePostType);
			unitsHeight_cur = Accelerator.linearValueToCurve (unitsHeight_cur, from_height, to_height, pos_curvePostType);

			setRenderDetails ();
		}
	}

	/// <summary>
	/// Disappearing always starts from the mid keyframes, so calling this during the appear stage
	/// moves the box from its target rather than from its current place.
	/// </summary>
	public void startDisappearing() {
		if (isUnderlayBoxOnScreen ()) {
			appearing = false;
			awaitinginput = false;
			disappearing = true;
			disappearcomplete = false;
			timeElapsedOnStage = 0f;
		}
	}

}
