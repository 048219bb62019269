/*
 * Singleton that drives the eight letter sprites of the game-over title, created in Awake from a
 * Resources prefab and started disabled. Callers move it through passive, appearing, visible and
 * disappearing states; LateUpdate advances the timed scale and alpha fades and switches to visible
 * or passive when a fade's time runs out. Every frame it also sweeps a pulse band across the
 * letters, giving letters inside it a spin, a vertical dip and a changed tint. Each letter's state
 * is pushed to its GameOverTextScript through setEverything, with the letter index as the sprite
 * frame.
 */
using UnityEngine;

public class GameOverTextController : MonoBehaviour {


	public static GameOverTextController Instance;

	private static int TOTAL_CHARS = 8;
	private static float CHAR_SCALE = 1.25f;
	
	/// <summary>
	/// One X offset per letter, multiplied by CHAR_SCALE; its length has to match TOTAL_CHARS.
	/// </summary>
	private static float[] CHAR_X_OFFSET = new float[] {-3.5f, -2.5f, -1.5f, -0.5f, 1.4f, 2.3f, 3f, 3.75f};
	/// <summary>
	/// The pulse centre travels from -8 to 8 over 3.5 seconds with a band 4 units wide, all later
	/// scaled by CHAR_SCALE.
	/// </summary>
	private static float PULSE_TIME_TOTAL = 3.5f;
	private static float PULSE_LOW_LIMIT = -8f;
	private static float PULSE_HIGH_LIMIT = 8f;
	private static float PULSE_WIDTH = 4f;
	private static float PULSE_SIZE = 0.25f;

	public GameObject[] charArray;

	private bool passive;
	private bool appearing;
	private bool visible;
	private bool disappearing;

	private float curScale;
	private float scaleFrom;
	private float scaleTo;

	private float curAlpha;
	private float alphaFrom;
	private float alphaTo;

	private float stageTimeElapsed;
	private float stageTotalTime;


	private float pulseTimeElapsed;



	/// <summary>
	/// A duplicate instance destroys its own GameObject; only the surviving instance builds the
	/// letter objects.
	/// </summary>
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}

		if (Instance == this)
		{
			GameObject letterPref = Resources.Load("Prefabs/InGameObjects/ArrayObjects/GameOverTextElement") as GameObject;

			charArray = new GameObject[TOTAL_CHARS];
			for (int i=0;i<TOTAL_CHARS;i++)
			{
				charArray[i] = GameObject.Instantiate(letterPref) as GameObject;
				charArray[i].GetComponent<GameOverTextScript>().DisableItem();
			}

			makePassive();
		}
	}


	public bool isPassive()
	{
		return (passive);
	}
	public bool isAppearing()
	{
		return (appearing);
	}
	public bool isVisible()
	{
		return (visible);
	}
	public bool isDisappearing()
	{
		return (disappearing);
	}

	public void makePassive()
	{
		passive = true;
		appearing = false;
		visible = false;
		disappearing = false;

		curScale = 0f;
		curAlpha = 0f;

		pulseTimeElapsed = 0f;
	}

	/// <summary>
	/// A zero appear time is handled by LateUpdate, whose first check finds elapsed &gt;= total and
	/// goes straight to visible without dividing.
	/// </summary>
	public void startAppearing(float pAppearTime)
	{
		passive = false;
		appearing = true;
		visible = false;
		disappearing = false;

		curScale = 0f;
		scaleFrom = 0f;
		scaleTo = CHAR_SCALE;

		curAlpha = 0f;
		alphaFrom = 0f;
		alphaTo = 1f;

		stageTimeElapsed = 0f;
		stageTotalTime = pAppearTime;

		pulseTimeElapsed = 0f;
	}

	public void makeActiveAndVisible()
	{
		passive = false;
		appearing = false;
		visible = true;
		disappearing = false;

		curScale = CHAR_SCALE;

		curAlpha = 1f;
	}

	/// <summary>
	/// The pulse timer is not reset here, so the sweep carries on smoothly during the fade-out.
	/// </summary>
	public void startDisappearing(float pDisappearTime)
	{
		passive = false;
		appearing = false;
		visible = false;
		disappearing = true;

		curScale = CHAR_SCALE;
		scaleFrom = CHAR_SCALE;
		scaleTo = 0f;

		curAlpha = 1f;
		alphaFrom = 1f;
		alphaTo = 0f;

		stageTimeElapsed = 0f;
		stageTotalTime = pDisappearTime;
	}


	private void LateUpdate()
	{
		if (charArray!=null)
		{
			bool shouldBeOn = false;

			// While passive, shouldBeOn stays false and setEverything disables every letter each
			// frame.
			if (isPassive()==false)
			{
				shouldBeOn = true;


				if (appearing==true || disappearing==true)
				{
					stageTimeElapsed = stageTimeElapsed + Time.deltaTime;

					// When a fade's time is up the end state is applied directly; a finished
					// disappear turns the letters off in the same frame.
					if (stageTimeElapsed>=stageTotalTime)
					{
						if (appearing==true)
						{
							makeActiveAndVisible();
						}
						else if (disappearing==true)
						{
							makePassive();
							shouldBeOn = false;
						}
					}
					else
					{
						// Linear fade: with a 2 s appear time, 0.5 s in gives perc 0.25, scale
						// 0.3125 and alpha 0.25.
						float perc = stageTimeElapsed / stageTotalTime;
						curScale = scaleFrom + ((scaleTo-scaleFrom)*perc);
						curAlpha = alphaFrom + ((alphaTo-alphaFrom)*perc);
					}
				}
			}




			pulseTimeElapsed = pulseTimeElapsed + Time.deltaTime;
			if (pulseTimeElapsed>=PULSE_TIME_TOTAL)
			{
				// Subtracting the period rather than zeroing keeps the leftover time, so the sweep
				// does not stutter at wrap-around.
				pulseTimeElapsed = pulseTimeElapsed - PULSE_TIME_TOTAL;
			}
			float pulsePerc = pulseTimeElapsed / PULSE_TIME_TOTAL;
			// Example: 1.75 s into the pulse gives perc 0.5, centre 0, band -2 to 2, scaled to
			// -2.5 to 2.5.
			float pulseCenter = PULSE_LOW_LIMIT + ((PULSE_HIGH_LIMIT-PULSE_LOW_LIMIT)*pulsePerc);
			float pulseStart = pulseCenter - (PULSE_WIDTH*0.5f);
			float pulseEnd = pulseCenter + (PULSE_WIDTH*0.5f);

			float readScale = CHAR_SCALE;
			pulseStart = pulseStart*readScale;
			pulseEnd = pulseEnd*readScale;





			// Letters sit 1.5 units above the camera's Y position.
			float baseYpPos = 1.5f;
			baseYpPos += CameraPlacement.Instance.getCameraYPos();


			for (int i=0;i<TOTAL_CHARS;i++)
			{
				float radSpacing = 0.9f;
				float startAlp = 0.8f;
				float startG = 0.40f;

				float xpVal = CHAR_SCALE * CHAR_X_OFFSET[i];
				float ypVal = baseYpPos;
				float finalRotate = 0f;
				float extraVal = 0f;

				if (shouldBeOn==true)
				{
					if (xpVal>pulseStart && xpVal<pulseEnd)
					{
						// A letter's place across the band maps to 0 to 360 degrees; colorVal,
						// |180 - angle| / 180, is 1 at either edge and 0 at the centre, blending
						// the three tint values from their base at the centre toward 1 at the
						// edges.
						finalRotate = ((xpVal-pulseStart) / (pulseEnd-pulseStart));
						finalRotate = finalRotate * 360f;

						float colorVal = 180f - finalRotate;
						colorVal = colorVal / 180f;
						if (colorVal<0f)
						{
							colorVal = -colorVal;
						}

						radSpacing = radSpacing + (colorVal*(1f - radSpacing));
						startAlp = startAlp + (colorVal*(1f - startAlp));
						startG = startG + (colorVal*(1f - startG));

						// Sine of the angle in radians is positive in the band's first half and
						// negative in its second, so the letter dips then rises, by up to
						// PULSE_SIZE times CHAR_SCALE.
						extraVal = Mathf.Sin(finalRotate * 0.017453292f);
						extraVal = Accelerator.linearValueToCurve(extraVal, -1f, 1f, Accelerator.CURVE_DECACC);
						extraVal = extraVal * PULSE_SIZE * CHAR_SCALE;


						ypVal = ypVal - extraVal;


						finalRotate = Accelerator.linearValueToCurve(finalRotate, 0f, 360f, Accelerator.CURVE_ACCDEC);
					}
				}

				// The three tint values are passed as red, green and blue, and the rotation is
				// negated before use.
				charArray[i].GetComponent<GameOverTextScript>().setEverything
				(
					shouldBeOn,
					xpVal,
					ypVal,
					curScale,
					-finalRotate,
					radSpacing,
					startAlp,
					startG,
					curAlpha,
					i
				);
			}
		}
	}
}
