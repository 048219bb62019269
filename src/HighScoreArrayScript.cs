using UnityEngine;

/// <summary>
/// Singleton panel that slides the best score in and out below two title halves. Every LateUpdate
/// it reads the score again, lays out up to eight digits and spins and tints them.
/// </summary>
public class HighScoreArrayScript : MonoBehaviour
{
	public static HighScoreArrayScript Instance;

	public GameObject[] highScoreDigits; //8 fixed positions, corresponding to 10s of millions down to ones place, when you have N digits, 
										//the first 8-N will be deactivated.
	public GameObject[] highScoreTitleParts; //2 because the title is always HIGH SCORE, and can be split up left and right into 2 separate images.

	private static int MAX_DIGITS = 8; //must be kept up-to-date with the arrays above.
	private static int MAX_WORDS = 2;
	private static float DIGIT_SCALE = 0.8f;

	private long currentHighScoreValueOnDisplay; //just covers positive scores and 0

	private int totalDigitsVisible; //starts at 1 when no points, 1 beyond that dependant on score value

	//Display vars.
	private bool fullyVisible; //animating for appearing means fullyvisible is false;  static means true;
	private bool disappearing;  //animating for disappearing means disappearing is true; static means false;
	private bool fullyHidden; //stationary for being hidden means fullyhidden is true;  animating means false, static + visible means false;
	private bool appearing;  //animating means appearing is true;  static is false regardless.

	private float timeThruAnim;
	private float animTotalTime;
	private float yOffset; //distance from resting location that we are

	private float totalHiddenOffset; //assumes it fully slides from top of screen off to the bottom

	//RGB Display vars.
	bool iconNeedsRGBRandom;
	float timePerRGBChange; //how fast the random lights up to increase the Hue of the rgb
	float timeSinceRGBChange; //how long since the last say, random light up to increase the hue
	float totalTimeRGBChangeOn; //how long it's lit up before we wait, not with low lights
	float totalTimeRGBChangeOff; //how long we wait before we go back to low-lighting
	float currentTimeRGBChangeOnOff; //how much time we are spending on/off, will increment from 0 until reaching the sum of ON + OFF, then reset

	//Rotation vars. One direction goes from 0 to 360 (the current angle), over the specific rotation totaltime, the other goes 0 down to -360.
	bool rotating;
	bool ccw;
	float rotationTimer;
	float rotationTotalTime;
	float curBaseRotation;

	void Awake()
	{
		// The first instance claims Instance. Any later copy destroys its own GameObject and skips
		// the setup below, so the digit and title objects exist only once.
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
			// Both patterns are loaded by Resources path. If either path does not resolve, the
			// cast gives null and the Instantiate calls below fail.
			GameObject digitPattern = Resources.Load("Prefabs/InGameObjects/ArrayObjects/ScoreElement") as GameObject;
			highScoreDigits = new GameObject[MAX_DIGITS];

			GameObject titlePartPattern = Resources.Load("Prefabs/IntroSpecific/HighIntroTitleElement") as GameObject;
			highScoreTitleParts = new GameObject[MAX_WORDS];

			highScoreTitleParts[0] = (GameObject)Instantiate(titlePartPattern);
			highScoreTitleParts[0].GetComponent<HighIntroTitleScript>().DisableItem();

			highScoreTitleParts[1] = (GameObject)Instantiate(titlePartPattern);
			highScoreTitleParts[1].GetComponent<HighIntroTitleScript>().DisableItem();

			// Every digit starts disabled. LateUpdate enables only the right-hand slots the
			// current score needs.
			for ( int q=0; q<MAX_DIGITS; q++ )
			{
				highScoreDigits[ q ] = (GameObject)Instantiate(digitPattern);
				highScoreDigits[ q ].GetComponent<ScoreElementScript>().DisableItem();
			}

			/////////
			currentHighScoreValueOnDisplay = 0;
			// A score of 0 still shows one digit, "0". LateUpdate applies the same floor after
			// counting.
			totalDigitsVisible = 1;

			fullyVisible = false;
			disappearing = false;
			fullyHidden = true;
			appearing = false;

			timeThruAnim = 0;
			animTotalTime = 1; //animates fast, hopefully but not too fast.
			totalHiddenOffset = -4f; //assumes it fully slides from top of screen off to the bottom

			// The panel starts parked at the hidden offset with fullyHidden set, so
			// receiveState(true) is needed before it slides in.
			yOffset = totalHiddenOffset; //start at the hidden place by default. Always Resting to either fullyhidden or present, 0 offset

			iconNeedsRGBRandom = true; //the icon needs some rgbs to blink
			timePerRGBChange = 0.075f; //how fast the random lights up to increase the Hue of the rgb
			timeSinceRGBChange = 0; //how long since the last say, random light up to increase the hue
			totalTimeRGBChangeOn = 2f; //how long it's lit up before we wait, not with low lights
			totalTimeRGBChangeOff = 5f; //how long we wait before we go back to low-lighting
			currentTimeRGBChangeOnOff = 0f; //how much time we are spending on/off, will increment from 0 until reaching the sum of ON + OFF, then reset


			rotating = false; //start without rotating
			ccw = false; //start by being clockwise
			rotationTimer = 0f; //nothing has taken place
			rotationTotalTime = 4f;
			curBaseRotation = 0f; //whatever our current zero position should be.
		}
	}

	/// <summary>
	/// Returns 0 for 0 so callers can clamp to a single digit. Any value of 10,000,000 or more
	/// returns 8, and negatives fall through to 1. Example: 45,210 returns 5.
	/// </summary>
	int countDigitsRequiredForScoreValue(long pVal)
	{
		if (pVal == 0)
		{
			return 0;
		}

		if (pVal >= 10000000)
		{
			return 8;
		}
		else if (pVal >= 1000000)
		{
			return 7;
		}
		else if (pVal >= 100000)
		{
			return 6;
		}
		else if (pVal >= 10000)
		{
			return 5;
		}
		else if (pVal >= 1000)
		{
			return 4;
		}
		else if (pVal >= 100)
		{
			return 3;
		}
		else if (pVal >= 10)
		{
			return 2;
		}
		else
		{
			return 1; //1 digit case.
		}
	}

	/// <summary>
	/// Each digitFor helper is plain integer division. It only yields a single digit because
	/// LateUpdate first subtracts every higher place from the value. Example: 45,210 / 10,000 = 4,
	/// leaving 5,210 for the thousands.
	/// </summary>
	int digitFor10000000s(long pVal)
	{
		return (int)(pVal / 10000000);
	}

	int digitFor1000000s(long pVal)
	{
		return (int)(pVal / 1000000);
	}

	int digitFor100000s(long pVal)
	{
		return (int)(pVal / 100000);
	}

	int digitFor10000s(long pVal)
	{
		return (int)(pVal / 10000);
	}

	int digitFor1000s(long pVal)
	{
		return (int)(pVal / 1000);
	}

	int digitFor100s(long pVal)
	{
		return (int)(pVal / 100);
	}

	int digitFor10s(long pVal)
	{
		return (int)(pVal / 10);
	}

	int digitFor1s(long pVal)
	{
		return (int)(pVal / 1);
	}

	//high score array behaves different because it's not clear 'one on-off' sequence, so it's set to be a bridging function here. 
	public void receiveState(bool pShouldBeOn)
	{
		// A call that repeats the current direction leaves the animation alone. A reversal
		// restarts from the far end (hidden offset or 0), not from the current yOffset, so the
		// panel can jump.
		if ( pShouldBeOn )
		{
			//start appearing
			if ( ( appearing == false ) && (fullyVisible == false ) ) 
			{
				//if current state isn't appearing and isn't already shown, make the transition to starting the appearing
				appearing = true;
				disappearing = false;
				fullyVisible = false;
				fullyHidden = false;

				timeThruAnim = 0;
				yOffset = totalHiddenOffset;
			}
		}
		else
		{
			//start disappearing // transition down
			if ( !disappearing && !fullyHidden )
			{
				appearing = false;
				disappearing = true;
				fullyVisible = false;
				fullyHidden = false;

				timeThruAnim = 0;
				yOffset = 0;
			}
		}
	}

	void LateUpdate()
	{ //slide up-down display code
		// The slide is linear over animTotalTime. Appearing goes from -4 to 0, disappearing from 0
		// to -4. Example: 0.25 s into the 1 s appear gives (1 - 0.25) * -4 = -3.
		if ( ( appearing == true ) || ( disappearing == true ) )
		{
			timeThruAnim += Time.deltaTime;
			// Overshooting the duration snaps to the resting offset and sets the final flag. No
			// animation flag stays set afterwards.
			if ( timeThruAnim > animTotalTime )
			{
				if ( appearing == true )
				{
					appearing = false;
					fullyVisible = true;
					yOffset = 0;
				}
				else
				{
					disappearing = false;
					fullyHidden = true;
					yOffset = totalHiddenOffset;
				}
			}
			else
			{
				float timeRatio = (timeThruAnim / animTotalTime );
				if ( appearing == true )
				{
					yOffset = (1f - timeRatio) * totalHiddenOffset;
				}
				else
				{
					yOffset = timeRatio * totalHiddenOffset;
				}
			}
		}

		// The digits alternate a full turn with a rest. A spin lasts a random 1 to 3 s and a rest
		// a random 2 to 5 s. The direction flips at the start of each spin. The first phase is a 4
		// s rest.
		rotationTimer += Time.deltaTime;
		if ( rotationTimer >= rotationTotalTime )
		{
			if ( rotating == true )
			{
				rotating = false;
				rotationTimer = 0f;
				rotationTotalTime = Random.Range(2f, 5f);
			}
			else
			{
				rotating = true;
				ccw = !ccw;
				rotationTimer = 0f;
				rotationTotalTime = Random.Range(1f, 3f);
			}
		}

		if ( rotating == true )
		{
			float timeRatio = (rotationTimer / rotationTotalTime );
			// The angle grows from 0 to ±360 over the spin. It snaps back to 0 when resting, and
			// 360 looks the same as 0.
			curBaseRotation = (timeRatio) * 360; //should be 360 at full ratio of rotation timer (should all be relative to the rotationtimer changes, not linear changes
			if ( ccw == true )
			{
				curBaseRotation = -curBaseRotation;
			}
		}
		else
		{
			curBaseRotation = 0; //not moving, it's base is straight
		}

		float curR = 1;
		float curG = 1;
		float curB = 1;

		if (highScoreDigits != null)
		{
			if ( iconNeedsRGBRandom == true )
			{
				// The colour cycle lasts On + Off = 7 s. For the first 2 s each channel is a fresh
				// random 0.5 to 1 value every frame, scaled by a ramp from 0 to 1. For the
				// remaining 5 s the colour holds at (1, 1, 0.75).
				currentTimeRGBChangeOnOff += Time.deltaTime;
				if (currentTimeRGBChangeOnOff < totalTimeRGBChangeOn)
				{
					timeSinceRGBChange += Time.deltaTime;
					float lightLevel = (currentTimeRGBChangeOnOff / totalTimeRGBChangeOn);
					curR = lightLevel * Random.Range(0.5f, 1f); //random value between 0.5f and 1f
					curG = lightLevel * Random.Range(0.5f, 1f); //random value between 0.5f and 1f
					curB = lightLevel * Random.Range(0.5f, 1f); //random value between 0.5f and 1f
				}
				else
				{
					curR = 1;
					curG = 1;
					curB = 0.75f;
					
					if (currentTimeRGBChangeOnOff >= totalTimeRGBChangeOn + totalTimeRGBChangeOff)
					{
						// Subtracting the cycle length keeps the overshoot instead of resetting to
						// 0, so the cycle does not drift.
						currentTimeRGBChangeOnOff = currentTimeRGBChangeOnOff - (totalTimeRGBChangeOn + totalTimeRGBChangeOff);
					}
				}
			}

			// The score is read again every frame, so the display follows the stored high score
			// with no separate update call.
			currentHighScoreValueOnDisplay = PersistentLocalScript.Instance.GetHighScore();
			totalDigitsVisible = countDigitsRequiredForScoreValue(currentHighScoreValueOnDisplay); //can be 0, works just like the main score display.
			if ( totalDigitsVisible <= 0 )
			{
				totalDigitsVisible = 1;
			} 

			long associatedCounter = currentHighScoreValueOnDisplay;

			// Centres the row. The left edge is -(n - 1) * 0.5 * scale. Example: 5 digits start at
			// -1.6, and 0.8 steps place the last at +1.6.
			float xTracer = totalDigitsVisible - 1.0f; //starts out with one less come the zero point trace, assuming the basevalue is one. Measured in DIGIT_SCALE units, keeps track
			xTracer *= (-(0.5f) * HighScoreArrayScript.DIGIT_SCALE);

			//Setup the Y value to be the base height of the digits, determined at the view bottom edge.
			float yValue = CameraPlacement.Instance.getViewBottomEdge() +
				(HighScoreArrayScript.DIGIT_SCALE * 1.25f );
			yValue += CameraPlacement.Instance.getCameraYPos();

			//set the X positions of the dual labels for the title, 2 DIGIT_SCALE units left and right of the middle
			float highScoreTitleStartY = 0 - (2.0f * HighScoreArrayScript.DIGIT_SCALE); 
			float highScoreTitleEndY = 0 + (2.0f * HighScoreArrayScript.DIGIT_SCALE);

			//set 'title height' for digits, which is 1 full digit scale ABOVE the actual height of the digits.
			float titleDigitYValue = yValue + HighScoreArrayScript.DIGIT_SCALE;

			//also pass the offset for the views appear/go away animation; the title should be offset too.
			if ( yOffset != 0 )
			{
				// The title and digits get the same slide offset, so they move as one block.
				titleDigitYValue += yOffset; //correct title first
				yValue += yOffset;   //and then the digits after modifying the title ref.
			}

			//If Disabling items, lets do this first.
			for ( int q=0; q<(HighScoreArrayScript.MAX_DIGITS - totalDigitsVisible); q++ )
			{
				highScoreDigits[q].GetComponent<ScoreElementScript>().DisableItem();
			}

			int digitValue = 0;
			// Each slot takes its digit and then subtracts it from the counter, so the next place
			// divides a remainder below its own power of ten.
			for ( int q=(HighScoreArrayScript.MAX_DIGITS - totalDigitsVisible); q<HighScoreArrayScript.MAX_DIGITS; q++ )
			{
				if ( q == 0 )
				{ //there are 8 elements, 10s of millions (if any) down to ones place
					digitValue = digitFor10000000s(associatedCounter);
					associatedCounter -= (digitValue * 10000000L);
					// Only slot 0 can exceed 9, for scores of 100,000,000 and up. It then shows 9,
					// while the lower slots still show the true remainder.
					if ( digitValue > 9 )
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 1 )
				{
					digitValue = digitFor1000000s(associatedCounter);
					associatedCounter -= (digitValue * (1000000L));
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 2 )
				{
					digitValue = digitFor100000s(associatedCounter);
					associatedCounter -= (digitValue * (100000));
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 3 )
				{
					digitValue = digitFor10000s(associatedCounter);
					associatedCounter -= (digitValue * 10000);
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 4 )
				{
					digitValue = digitFor1000s(associatedCounter);
					associatedCounter -= (digitValue * 1000);
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 5 )
				{
					digitValue = digitFor100s(associatedCounter);
					associatedCounter -= (digitValue * 100);
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 6 )
				{
					digitValue = digitFor10s(associatedCounter);
					associatedCounter -= (digitValue * 10);
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9;
					}
				}
				if ( q == 7 )
				{
					digitValue = digitFor1s(associatedCounter);
					associatedCounter -= (digitValue);
					if (digitValue > 9)
					{ //don't show anything above the 10 million place, just show overlimit.
						digitValue = 9; //if by some remote chance the value can even get to this point.. show max.
					}
				}

				highScoreDigits[q].GetComponent<ScoreElementScript>().setEverything(true, xTracer, yValue, HighScoreArrayScript.DIGIT_SCALE, curBaseRotation, digitValue, curR, curG, curB ); 

				xTracer += HighScoreArrayScript.DIGIT_SCALE; //works left to right, from biggest to least digital place, don't trace a null digit at the end.
			}

			// The left title half counter-rotates against the digits and the right half rotates
			// with them. The 0 and 1 choose which half of the title each shows.
			highScoreTitleParts[0].GetComponent<HighIntroTitleScript>().setEverything(true, highScoreTitleStartY, titleDigitYValue, HighScoreArrayScript.DIGIT_SCALE, -curBaseRotation, 0, curR, curG, curB);
			highScoreTitleParts[1].GetComponent<HighIntroTitleScript>().setEverything(true, highScoreTitleEndY, titleDigitYValue, HighScoreArrayScript.DIGIT_SCALE, curBaseRotation, 1, curR, curG, curB);
		}
	}
}
