using UnityEngine;



/*
	Utility class that takes a linear value (from RangeFrom to RangeTo, along a straight line) and translates the original value to an alternative value with a different shape:
		1. Accelerate - starts slowly and speeds up
		2. Decelerate - starts quickly and slows down
		3. Accelerate then decelerate, or decelerate then accelerate, switching in the middle
		4. Accelerate or decelerate over the last quarter only
*/
public abstract class Accelerator : MonoBehaviour {

	/// <summary>
	/// Selectors for linearValueToCurve. Any other value falls through to linear.
	/// </summary>
	public static int CURVE_LINEAR = 0;
	public static int CURVE_ACCEL = 1;
	public static int CURVE_DECEL = 2;
	public static int CURVE_ACCDEC = 3;
	public static int CURVE_DECACC = 4;
	public static int CURVE_ACCEL_LASTQUARTER = 5;
	public static int CURVE_DECEL_LASTQUARTER = 6;


	// Use for (Smooth) Speed up
	// Uses Sine shifted by 270 degrees so that it is -1 (slowest speed) at the start, rising to 0 at the end
	// Sine +1 normalises to the 0 to 1 range
	public static float AccelerateLinearValue(float pLinearVal, float pRangeFrom, float pRangeTo) {
		float accelValue = pLinearVal;										// default to 'as is'
		if (pRangeFrom != pRangeTo) {										// avoid dividing by zero
			float totDistRange = pRangeTo - pRangeFrom;
			float linearRate = (pLinearVal - pRangeFrom) / totDistRange;
			linearRate *= 90f;
			// Maps t in 0..1 to sin(270°..360°)+1, which runs from 0 to 1 slowly at first. For
			// example, t = 0.5 gives sin(315°)+1 = 0.293.
			linearRate += 270f;
			linearRate = Mathf.Sin (linearRate * Mathf.Deg2Rad);
			linearRate += 1f;
			accelValue = pRangeFrom + (linearRate * totDistRange);
		}
		return accelValue;
	}


	// Use for (Smooth) Slow down
	public static float DecelerateLinearValue(float pLinearVal, float pRangeFrom, float pRangeTo) {
		float accelValue = pLinearVal;										// default to 'as is'
		if (pRangeFrom != pRangeTo) {										// avoid dividing by zero
			float totDistRange = pRangeTo - pRangeFrom;
			float linearRate = (pLinearVal - pRangeFrom) / totDistRange;
			linearRate *= 90f;
			// sin(0°..90°) runs from 0 to 1 quickly at first. For example, t = 0.5 gives 0.707.
			linearRate = Mathf.Sin (linearRate * Mathf.Deg2Rad);
			accelValue = pRangeFrom + (linearRate * totDistRange);
		}
		return accelValue;
	}


	// Use for (Smooth) Speed up and slow it back down
	public static float AccelDecelLinearValue(float pLinearVal, float pRangeFrom, float pRangeTo) {
		float accelValue = pLinearVal;										// default to 'as is'
		if (pRangeFrom != pRangeTo) {										// avoid dividing by zero
			float totDistRange = pRangeTo - pRangeFrom;
			float proportion = (pLinearVal - pRangeFrom) / totDistRange;

			if (proportion < 0.5f) {
				// The half-ranges keep the result continuous: each half maps back into itself,
				// meeting at exactly 0.5.
				proportion = AccelerateLinearValue (proportion, 0f, 0.5f);
			} else {
				proportion = DecelerateLinearValue (proportion, 0.5f, 1f);
			}

			accelValue = pRangeFrom + (proportion * totDistRange);
		}
		return accelValue;
	}


	// Use for (Smooth) Slow down and then speed back up again
	public static float DecelAccelLinearValue(float pLinearVal, float pRangeFrom, float pRangeTo) {
		float accelValue = pLinearVal;										// default to 'as is'
		if (pRangeFrom != pRangeTo) {										// avoid dividing by zero
			float totDistRange = pRangeTo - pRangeFrom;
			float proportion = (pLinearVal - pRangeFrom) / totDistRange;

			if (proportion < 0.5f) {
				proportion = DecelerateLinearValue (proportion, 0f, 0.5f);
			} else {
				proportion = AccelerateLinearValue (proportion, 0.5f, 1f);
			}

			accelValue = pRangeFrom + (proportion * totDistRange);
		}
		return accelValue;
	}


	// Accelerates over the last quarter only, linear before that
	public static float AccelLastQuarterLinearValue(float pLinearVal, float pRangeFrom, float pRangeTo) {
		float accelValue = pLinearVal;										// default to 'as is'
		if (pRangeFrom != pRangeTo) {										// avoid dividing by zero
			float totDistRange = pRangeTo - pRangeFrom;
			float proportion = (pLinearVal - pRangeFrom) / totDistRange;

			// Below three quarters, the raw input is returned rather than a normalised value,
			// which is the same point on the linear line.
			if (proportion < 0.75f) {
				return pLinearVal;
			}

			// The last quarter is eased within 0.75..1, so the curve joins the linear part at 0.75
			// and ends at 1.
			proportion = AccelerateLinearValue (proportion, 0.75f, 1f);

			accelValue = pRangeFrom + (proportion * totDistRange);
		}
		return accelValue;
	}


	// Decelerates over the last quarter only, linear before that
	public static float DecelLastQuarterLinearValue(float pLinearVal, float pRangeFrom, float pRangeTo) {
		float accelValue = pLinearVal;										// default to 'as is'
		if (pRangeFrom != pRangeTo) {										// avoid dividing by zero
			float totDistRange = pRangeTo - pRangeFrom;
			float proportion = (pLinearVal - pRangeFrom) / totDistRange;

			if (proportion < 0.75f) {
				return pLinearVal;
			}

			// Same join at 0.75 as the accelerating version, but the curve falls off quickly
			// toward 1.
			proportion = DecelerateLinearValue (proportion, 0.75f, 1f);

			accelValue = pRangeFrom + (proportion * totDistRange);
		}
		return accelValue;
	}


	public static float linearValueToCurve(float pLinearVal, float pRangeFrom, float pRangeTo, int pAccelType) {
		if (pAccelType == CURVE_ACCEL) {
			return AccelerateLinearValue (pLinearVal, pRangeFrom, pRangeTo);
		} else if (pAccelType == CURVE_DECEL) {
			return DecelerateLinearValue (pLinearVal, pRangeFrom, pRangeTo);
		} else if (pAccelType == CURVE_ACCDEC) {
			return AccelDecelLinearValue (pLinearVal, pRangeFrom, pRangeTo);
		} else if (pAccelType == CURVE_DECACC) {
			return DecelAccelLinearValue (pLinearVal, pRangeFrom, pRangeTo);
		} else if (pAccelType == CURVE_ACCEL_LASTQUARTER) {
			return AccelLastQuarterLinearValue (pLinearVal, pRangeFrom, pRangeTo);
		} else if (pAccelType == CURVE_DECEL_LASTQUARTER) {
			return DecelLastQuarterLinearValue (pLinearVal, pRangeFrom, pRangeTo);
		}

		return pLinearVal;
	}


}
