/*
 * Shows the running score as a row of up to eight pooled digit sprites near the top of the view.
 * At game over, when the score is at or above the stored high score, it also animates a two-word
 * message. Awake builds both pools once on the singleton; LateUpdate then reads the score, splits
 * it into decimal digits from left to right, and places each visible digit through
 * ScoreElementScript.setEverything. The message uses five independent cycle timers, which advance
 * only while it shows and are reset whenever it is hidden.
 */
using UnityEngine;

public class ScoreArrayScript : MonoBehaviour
{
	/// <summary>
	/// A second instance destroys its own GameObject in Awake and builds no pools.
	/// </summary>
	public static ScoreArrayScript Instance;

	private static int MAX_DIGITS = 8;
	private static float DIGIT_SCALE = 0.8f;
	/// <summary>
	/// Replaced in Awake by eight instantiated digits: index 0 is the ten-millions place and index
	/// 7 the units place.
	/// </summary>
	public GameObject[] scoreDigits;
	/// <summary>
	/// Index 0 shows the WORD_HIGH frame and index 1 the WORD_SCORE frame.
	/// </summary>
	public GameObject[] highScoreMessage;
	private long currentScoreValueOnDisplay;
	private int totalDigitsVisible;

	private float highXp;
	private float scoreXp;
	/// <summary>
	/// Each animated property pairs a running time with a cycle length in seconds; the running time
	/// wraps when it reaches the length.
	/// </summary>
	private float hiscXPCycleTime;
	private float hiscXPCycleTotalTime;

	private float highYp;
	private float scoreYp;
	private float hiscYPCycleTime;
	private float hiscYPCycleTotalTime;

	private float highRotation;
	private float scoreRotation;
	private float hiscRotateCycleTime;
	private float hiscRotateCycleTotalTime;

	private float highScale;
	private float scoreScale;
	private float hiscScaleCycleTime;
	private float hiscScaleCycleTotalTime;

	private float highR, highG, highB;
	private float scoreR, scoreG, scoreB;
	private float hiscColorCycleTime;
	private float hiscColorCycleTotalTime;
	
	
	void Awake()
	{
		if( Instance == null )
			Instance = this;
		else if( Instance != this )
			Destroy( gameObject );
		
		// A destroyed duplicate still finishes this Awake, so this check keeps it from loading
		// prefabs or spawning objects.
		if( Instance == this )
		{
			//make the scoreDigits
			GameObject sampleDigit = Resources.Load( "Prefabs/InGameObjects/ArrayObjects/ScoreElement" ) as GameObject;
			scoreDigits = new GameObject[ MAX_DIGITS ];
			for( int i = 0; i < MAX_DIGITS; i++ )
			{
				scoreDigits[i] = Instantiate( sampleDigit ) as GameObject;
				scoreDigits[i].GetComponent<ScoreElementScript>().DisableItem();
			}
			currentScoreValueOnDisplay = 0L;
			totalDigitsVisible = 0;

			GameObject highScoreElements = Resources.Load( "Prefabs/InGameObjects/SingleObjects/HighScoreOnGameOver" ) as GameObject;
			highScoreMessage = new GameObject[2];
			for( int i = 0; i < 2; i++ )
			{
				highScoreMessage[i] = Instantiate( highScoreElements ) as GameObject;
				highScoreMessage[i].GetComponent<HighScoreOnGameOverScript>().DisableItem();
			}

			highXp = 0f;
			scoreXp = 0f;
			hiscXPCycleTime = 0f;
			// These starting values are repeated in the reset branch of LateUpdate, and the two
			// sets must match.
			hiscXPCycleTotalTime = 5f;

			highYp = 3f;
			scoreYp = 2f;
			hiscYPCycleTime = 0f;
			hiscYPCycleTotalTime = 4f;

			highRotation = 0f;
			scoreRotation = 0f;
			hiscRotateCycleTime = 0f;
			hiscRotateCycleTotalTime = 6f;

			highScale = 1f;
			scoreScale = 1f;
			hiscScaleCycleTime = 0f;
			hiscScaleCycleTotalTime = 3.5f;

			highR = 1f;
			highG = 1f;
			highB = 1f;
			scoreR = 1f;
			scoreG = 1f;
			scoreB = 1f;
			hiscColorCycleTime = 0f;
			hiscColorCycleTotalTime = 0.25f;
		}
	}


	/// <summary>
	/// Returns 0 for a score of 0, so nothing is drawn. Any value of 10,000,000 or more, even past
	/// eight digits, returns 8. Example: 1234 returns 4.
	/// </summary>
	private int countDigitsRequiredForScoreValue( long pVal )
	{
		if( pVal == 0 )
			return 0;
		if( pVal >= 10000000 )
			return 8;
		if( pVal >= 1000000 )
			return 7;
		if( pVal >= 100000 )
			return 6;
		if( pVal >= 10000 )
			return 5;
		if( pVal >= 1000 )
			return 4;
		if( pVal >= 100 )
			return 3;
		if( pVal >= 10 )
			return 2;

		return 1;
	}

	/// <summary>
	/// Each digitFor helper is plain integer division by its place value. The caller subtracts the
	/// result times that place before moving to the next smaller place, so each call sees only the
	/// remainder.
	/// </summary>
	private int digitFor10000000s( long pVal )
	{
		return (int)( pVal / 10000000 );
	}
	
	private int digitFor1000000s( long pVal )
	{
		return (int)( pVal / 1000000 );
	}
	
	private int digitFor100000s( long pVal )
	{
		return (int)( pVal / 100000 );
	}
	
	private int digitFor10000s( long pVal )
	{
		return (int)( pVal / 10000 );
	}
	
	private int digitFor1000s( long pVal )
	{
		return (int)( pVal / 1000 );
	}
	
	private int digitFor100s( long pVal )
	{
		return (int)( pVal / 100 );
	}
	
	private int digitFor10s( long pVal )
	{
		return (int)( pVal / 10 );
	}
	
	private int digitFor1s( long pVal )
	{
		return (int)( pVal / 1 );
	}


	// LateUpdate is called after all frame-to-frame logic in Update occurs
	void LateUpdate ()
	{
		if( scoreDigits != null )
		{
			// The persistent score is replaced by the transfer value while GameControl reports a
			// score transfer.
			currentScoreValueOnDisplay = PersistentLocalScript.Instance.GetCurrentScore();

			if( GameControl.Instance.isTransferringScore() )
			{
				currentScoreValueOnDisplay = GameControl.Instance.getScoreInTransfer();
			}

			totalDigitsVisible = countDigitsRequiredForScoreValue( currentScoreValueOnDisplay );

			//simulates digit printing location, since Unity doesn't calculate until .Update, OnEnable
			long simScore = currentScoreValueOnDisplay;

			//make a grid that anchors in the middle(?) of the visible digits
			float xGridPoint = ( (float)totalDigitsVisible - 1.0f );
			// Centres the row on x = 0. With 4 digits the first is at (4 - 1) * -0.4 = -1.2, and
			// stepping by 0.8 gives -1.2, -0.4, 0.4 and 1.2.
			xGridPoint *= -( 0.5f * DIGIT_SCALE );

			// The row sits 0.6 units (0.75 of a digit) below getViewTopEdge and is shifted by the
			// camera's Y position.
			float yGridStart = CameraPlacement.Instance.getViewTopEdge();
			yGridStart -= DIGIT_SCALE * 0.75f;
			yGridStart += CameraPlacement.Instance.getCameraYPos();

			//first, ignore all digits that will not be visible
			for( int i = 0; i < MAX_DIGITS - totalDigitsVisible; i++ )
			{
				// Places above the highest digit are hidden, so no leading zeros appear; a score
				// of 0 hides all eight.
				scoreDigits[ i ].GetComponent<ScoreElementScript>().DisableItem();
			}
			
			//then print from the left
			int digitVal = 0;
			// Starts at the highest place the score needs. For 1234: i = 4 gives 1234 / 1000 = 1,
			// leaving 234; then 2 leaves 34, 3 leaves 4, and 4 leaves 0.
			for( int i = MAX_DIGITS - totalDigitsVisible; i < MAX_DIGITS; i++ )
			{
			if( i == 0 )
				{
					digitVal = digitFor10000000s( simScore );
					simScore -= ( digitVal * 10000000 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 1 )
				{
					digitVal = digitFor1000000s( simScore );
					simScore -= ( digitVal * 1000000 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 2 )
				{
					digitVal = digitFor100000s( simScore );
					simScore -= ( digitVal * 100000 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 3 )
				{
					digitVal = digitFor10000s( simScore );
					simScore -= ( digitVal * 10000 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 4 )
				{
					digitVal = digitFor1000s( simScore );
					simScore -= ( digitVal * 1000 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 5 )
				{
					digitVal = digitFor100s( simScore );
					simScore -= ( digitVal * 100 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 6 )
				{
					digitVal = digitFor10s( simScore );
					simScore -= ( digitVal * 10 );
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}
				if( i == 7 )
				{
					digitVal = digitFor1s( simScore );
					simScore -= digitVal;
					if( digitVal > 9 )
						digitVal = 9; //in case of rollover, should never happen
				}

				scoreDigits[ i ].GetComponent<ScoreElementScript>().setEverything(
					true, xGridPoint, yGridStart, DIGIT_SCALE, 0f, digitVal );

				xGridPoint += DIGIT_SCALE;
			}
		}

		//additionally, if the player broke the high score, demonstrate it on screen
		bool displayHSMessage = false;
		// Checked every frame apart from the digit row, using the persistent score rather than any
		// transfer value.
		if( GameControl.Instance.isGameOverSetToTrue() && PersistentLocalScript.Instance.GetCurrentScore() >= PersistentLocalScript.Instance.GetHighScore() )
		{
			displayHSMessage = true;
		}

		if( displayHSMessage )
		{
			if( highScoreMessage != null )
			{
				hiscXPCycleTime += Time.deltaTime;
				if( hiscXPCycleTime >= hiscXPCycleTotalTime )
				{
					hiscXPCycleTime -= hiscXPCycleTotalTime;
				}

				// Turns the 5-second cycle into a triangle wave: 0 rising to 1 over the first
				// quarter, back to 0, down to -1, then back to 0. For example, modVal 0.6 gives
				// -0.4.
				float modVal = hiscXPCycleTime / hiscXPCycleTotalTime;;
				float xMod = 0f;
				if( modVal < 0.25f )
				{
					xMod = modVal * 4f;
				}
				else if( modVal < 0.50f )
				{
					xMod = 1f - ( ( modVal - 0.25f ) * 4f );
				}
				else if( modVal < 0.75f )
				{
					xMod = -( ( modVal - 0.50f ) * 4f );
				}
				else
				{
					xMod = -1f + ( ( modVal - 0.75f ) * 4f );
				}

				// The wave is reshaped by Accelerator.linearValueToCurve over -1..1, then scaled
				// to half of getViewVisibleRightEdge. The two words move as mirror images about x
				// = 0.
				xMod = Accelerator.linearValueToCurve( xMod, -1f, 1f, Accelerator.CURVE_ACCDEC );
				xMod *= CameraPlacement.Instance.getViewVisibleRightEdge() * 0.5f;

				highXp = xMod;
				scoreXp = -xMod;


				hiscYPCycleTime += Time.deltaTime;
				if( hiscYPCycleTime >= hiscYPCycleTotalTime )
				{
					hiscYPCycleTime -= hiscYPCycleTotalTime;
				}
				// A sine wave with a 4-second period and amplitude 1. The HIGH word rises while
				// the SCORE word, one digit height lower, falls by the same amount.
				modVal = hiscYPCycleTime / hiscYPCycleTotalTime;;
				modVal *= 2f * Mathf.PI;
				modVal = Mathf.Sin( modVal );
				float yStart = CameraPlacement.Instance.getViewTopEdge();
				// The base height is 1.6 units (two digit heights) below the top edge, shifted by
				// the camera's Y position.
				yStart -= DIGIT_SCALE * 2f;
				yStart += CameraPlacement.Instance.getCameraYPos();
				highYp = yStart + modVal;
				scoreYp = yStart - DIGIT_SCALE - modVal;


				hiscRotateCycleTime += Time.deltaTime;
				if( hiscRotateCycleTime >= hiscRotateCycleTotalTime )
				{
					hiscRotateCycleTime -= hiscRotateCycleTotalTime;
				}
				modVal = hiscRotateCycleTime / hiscRotateCycleTotalTime;;
				// Each word makes one full turn every 6 seconds, and the two turn in opposite
				// directions.
				highRotation = 360f * modVal;
				scoreRotation = -360f * modVal;


				hiscScaleCycleTime += Time.deltaTime;
				if( hiscScaleCycleTime >= hiscScaleCycleTotalTime )
				{
					hiscScaleCycleTime -= hiscScaleCycleTotalTime;
				}
				modVal = hiscScaleCycleTime / hiscScaleCycleTotalTime;;
				// Folds the 3.5-second cycle into a triangle that rises from 0 to 0.5 and falls
				// back, then centres it on zero.
				if( modVal > 0.5f )
				{
					modVal = 1 - modVal; //0 to 0.5
				}
				modVal -= 0.25f;
				modVal = modVal * 2; //-0.5f to 0.5f
				modVal = Accelerator.linearValueToCurve( modVal, -0.5f, 0.5f, Accelerator.CURVE_ACCDEC );
				modVal++; // 0.5 to 1.5
				highScale = DIGIT_SCALE * modVal;
				// The negative scale flips the SCORE sprite on both X and Y while keeping the same
				// size as HIGH.
				scoreScale = DIGIT_SCALE * -modVal;


				hiscColorCycleTime += Time.deltaTime;
				// Colour changes in steps. When the random interval runs out, the timer restarts
				// from 0 with a new interval of 0.15 to 0.45 seconds, and each channel gets a new
				// value from 0.5 to 1.
				if( hiscColorCycleTime >= hiscColorCycleTotalTime )
				{
					hiscColorCycleTime = 0;
					hiscColorCycleTotalTime = Random.Range( 0.15f, 0.45f );
					highR = Random.Range( 0.5f, 1f );
					highG = Random.Range( 0.5f, 1f );
					highB = Random.Range( 0.5f, 1f );
					scoreR = Random.Range( 0.5f, 1f );
					scoreG = Random.Range( 0.5f, 1f );
					scoreB = Random.Range( 0.5f, 1f );
				}


				for( int i = 0; i < highScoreMessage.Length; i++ )
				{
					if( !highScoreMessage[i].GetComponent<HighScoreOnGameOverScript>().isLiveOnScreen() )
					{
						highScoreMessage[i].GetComponent<HighScoreOnGameOverScript>().ActivateItem();
					}
				}

				highScoreMessage[0].GetComponent<HighScoreOnGameOverScript>().setEverything(
					true, highXp, highYp, highScale, highRotation, 0, highR, highG, highB );
				highScoreMessage[1].GetComponent<HighScoreOnGameOverScript>().setEverything(
					true, scoreXp, scoreYp, scoreScale, scoreRotation, 1, scoreR, scoreG, scoreB );

				return; //don't reset values, since on-display
			}
		}
		else
		{
			if( highScoreMessage != null )
			{
				for( int i = 0; i < highScoreMessage.Length; i++ )
				{
					if( highScoreMessage[i].GetComponent<HighScoreOnGameOverScript>().isLiveOnScreen() )
					{
						highScoreMessage[i].GetComponent<HighScoreOnGameOverScript>().DisableItem();
					}
				}
			}

			// Hiding the message resets every cycle and colour to the Awake values, so each new
			// display starts from the same pose.
			highXp = 0f;
			scoreXp = 0f;
			hiscXPCycleTime = 0f;
			hiscXPCycleTotalTime = 5f;
			
			highYp = 3f;
			scoreYp = 2f;
			hiscYPCycleTime = 0f;
			hiscYPCycleTotalTime = 4f;
			
			highRotation = 0f;
			scoreRotation = 0f;
			hiscRotateCycleTime = 0f;
			hiscRotateCycleTotalTime = 6f;
			
			highScale = 1f;
			scoreScale = 1f;
			hiscScaleCycleTime = 0f;
			hiscScaleCycleTotalTime = 3.5f;
			
			highR = 1f;
			highG = 1f;
			highB = 1f;
			scoreR = 1f;
			scoreG = 1f;
			scoreB = 1f;
			hiscColorCycleTime = 0f;
			hiscColorCycleTotalTime = 0.25f;
		}
	}
}
