/*
 * Animates one of four start lights. receiveData places the light by its array position and sets
 * up a three-phase timeline, which Update advances only after GameControl reports the curtains
 * have started moving off and are completed. The light grows in over 0.25 s, holds for 2 s while
 * its frame goes red, off, then green, and drops below the bottom over 0.5 s. It then hides itself
 * and marks the cycle done. The waypoints shift each frame by the camera's scrolled distance, and
 * sounds play on frame changes during the hold.
 */
using UnityEngine;


public class StartLightScript : MonoBehaviour
{
	public static int NUMBER_OF_START_LIGHTS = 4;
	public Sprite[] availableFrames;
	private int imageNum;
	
	private float startScale;
	private float midScale;
	private float endScale;
	private float curScale;
	private int scaleAccelType;

	private Vector2 startPos;
	private Vector2 midPos;
	private Vector2 endPos;
	private Vector2 currPos;
	private int posAccelType;

	private float startAlpha;
	private float midAlpha;
	private float endAlpha;
	private float curAlpha;
	private int alphaAccelType;

	private float startTime;
	private float timeElapsed;
	/// <summary>
	/// Phase lengths in seconds: 0.25 in, 2 hold and 0.5 out, 2.75 in total.
	/// </summary>
	private float totlaTimeStartToMidPoint;
	private float totalTimeOnMidPoint;
	/// <summary>
	/// Seconds into the hold when the light turns off: 0, 0.5, 1 or 1.5 by position. The green
	/// switch is at 1.5 for every light.
	/// </summary>
	private float timeWithinMidToSwitchLightOff;
	private float timeWithinMidForGreenLightOn;
	private float totalTimeMidToEndPoint;

	private bool startLightActive;
	private bool startLightCycleDone;
	/// <summary>
	/// Set by giveGreenONSoundControlToLight; without it the light turns green silently.
	/// </summary>
	private bool thisLightControlsGreenONSound;


	public enum ARRAY_POSITIONS
	{
		POS_1 = 0,
		POS_2 = 1,
		POS_3 = 2,
		POS_4 = 3,
	}

	public enum AVAILABLE_FRAMES
	{
		LIGHT_RED = 0,
		LIGHT_OFF = 1,
		LIGHT_GREEN = 2,
	}


	void Awake()
	{
		startPos = new Vector2( 0f, 0f );
		midPos = new Vector2( 0f, 0f );
		endPos = new Vector2( 0f, 0f );
		currPos = new Vector2( 0f, 0f );
		thisLightControlsGreenONSound = false;
	}


	public void DisableItem()
	{
		this.gameObject.SetActive( false );
		startLightActive = false;
	}


	public void giveGreenONSoundControlToLight()
	{
		thisLightControlsGreenONSound = true;
	}


	public bool isLiveOnScreen()
	{
		return startLightActive;
	}

	
	public bool isCycleCompleted()
	{
		return startLightCycleDone;
	}


	/// <summary>
	/// Also true once the cycle has finished and the light has hidden itself.
	/// </summary>
	public bool isGreenLightOn()
	{
		if( isCycleCompleted() )
			return true;
		
		if( imageNum == (int)(AVAILABLE_FRAMES.LIGHT_GREEN) )
			return true;

		return false;
	}

	
	/// <summary>
	/// Unknown light numbers, like POS_1, keep the first column and a switch-off time of 0. Each
	/// later position adds 0.8 units, so POS_3 sits at planePos + 1.6.
	/// </summary>
	public void receiveData( int pLightNum )
	{
		float planePos = -10f;
		float slightLower = -1f;
		// Without CameraPlacement, the fallback X of -10 and bottom edge of -10 are used.
		if( CameraPlacement.Instance != null )
		{
			planePos = CameraPlacement.Instance.getViewVisibleLeftEdge() * 0.5f;
			planePos--;
		}
		float midPointOffset = 0f;
		if( pLightNum == (int)(ARRAY_POSITIONS.POS_2) )
		{
			planePos += 0.8f;
			midPointOffset = 0.5f;
		}
		if( pLightNum == (int)(ARRAY_POSITIONS.POS_3) )
		{
			planePos += 1.6f;
			midPointOffset = 1f;
		}
		if( pLightNum == (int)(ARRAY_POSITIONS.POS_4) )
		{
			planePos += 2.4f;
			midPointOffset = 1.5f;
		}

		imageNum = (int)(AVAILABLE_FRAMES.LIGHT_RED);
		//drop from zero to full for Scale
		startScale = 0f;
		midScale = 1f;
		endScale = 1f;
		curScale = startScale;
		scaleAccelType = Accelerator.CURVE_ACCEL;
		//drop from top to bottom Pos
		float bottomEdge = -10f;
		if( CameraPlacement.Instance != null )
			bottomEdge = CameraPlacement.Instance.getViewBottomEdge();
		// The fall ends 2 units below the bottom edge. fallDist = bottom + 1 - 2, so endPos.y = -1
		// + fallDist = bottom - 2; with the fallback -10 it ends at -12.
		float fallDist = bottomEdge - slightLower - 2f;

		// The start and mid points coincide, so the first phase only grows and fades in without
		// moving.
		startPos.x = planePos;
		startPos.y = slightLower;
		midPos.x = planePos;
		midPos.y = slightLower;
		endPos.x = planePos;
		endPos.y = slightLower + fallDist;
		currPos.x = planePos;
		currPos.y = slightLower;
		posAccelType = Accelerator.CURVE_ACCEL;

		//slighty transparent to 100% visible alpha
		startAlpha = 0.5f;
		midAlpha = 1f;
		endAlpha = 1f;
		curAlpha = startAlpha;
		alphaAccelType = Accelerator.CURVE_LINEAR;
		
		startTime = Time.time;
		timeElapsed = 0f;
		totlaTimeStartToMidPoint = 0.25f;
		totalTimeOnMidPoint = 2f;
		timeWithinMidToSwitchLightOff = midPointOffset;
		timeWithinMidForGreenLightOn = 1.5f;

		totalTimeMidToEndPoint = 0.5f;

		startLightActive = true;
		startLightCycleDone = false;
		this.gameObject.SetActive( true );
		// Drawn once at scale 0, so the light stays invisible until Update starts advancing it.
		setTransform();
	}

	
	private void setTransform()
	{
		Transform attachedTransform = this.GetComponent<Transform>();
		attachedTransform.position = new Vector3( currPos.x, currPos.y, attachedTransform.position.z );
		
		attachedTransform.localScale = new Vector3( curScale, curScale, attachedTransform.localScale.z );

		SpriteRenderer attachedSpriteRenderer = this.GetComponent<SpriteRenderer>();
		Color tempColor = attachedSpriteRenderer.color;
		tempColor.a = curAlpha;
		attachedSpriteRenderer.color = tempColor;

		if( imageNum >= 0 && imageNum < availableFrames.Length )
		{
			attachedSpriteRenderer.sprite = availableFrames[imageNum];
		}
	}


	/// <summary>
	/// Shifts the transform and every waypoint together, so later interpolation continues along the
	/// moved path.
	/// </summary>
	public void AdjustPosition( float xOff, float yOff )
	{
		Transform attachedTransform = this.GetComponent<Transform>();
		attachedTransform.position = new Vector3( attachedTransform.position.x + xOff,
		                                          attachedTransform.position.y + yOff, attachedTransform.position.z );
		currPos.x += xOff;
		currPos.y += yOff;

		startPos.x += xOff;
		startPos.y += yOff;
		midPos.x += xOff;
		midPos.y += yOff;
		endPos.x += xOff;
		endPos.y += yOff;
	}


	// Update is called once per frame
	void Update ()
	{
		bool startMoving = false;
		// Until both curtain checks pass, time does not advance and the light keeps its
		// receiveData pose.
		if( GameControl.Instance.haveCurtainsStartedMovingOff() && GameControl.Instance.areCurtainsCompleted() )
			startMoving = true;
		if( isLiveOnScreen() && startMoving )
		{
			timeElapsed += Time.deltaTime; //in sync with the frame's scroll
			float totalTime = totlaTimeStartToMidPoint + totalTimeOnMidPoint + totalTimeMidToEndPoint;
			// After 2.75 s the light hides itself, and isCycleCompleted then returns true.
			if( timeElapsed >= totalTime )
			{
				DisableItem();
				startLightCycleDone = true;
			}
			else
			{
				float percent = 0f;
				float trackTime = timeElapsed;
				//0 = start to mid
				//1 = mid to pause/switch off
				//2 = mid to end
				int midCounter = 0;
				// Strict comparisons put an exact boundary in the earlier phase: at 0.25 s the
				// first phase runs with percent 1.
				if( trackTime > totlaTimeStartToMidPoint + totalTimeOnMidPoint )
				{
					trackTime -= totlaTimeStartToMidPoint + totalTimeOnMidPoint;
					percent = trackTime / totalTimeMidToEndPoint;
					midCounter = 2;
				}
				else if( trackTime > totlaTimeStartToMidPoint )
				{
					trackTime -= totlaTimeStartToMidPoint;
					percent = trackTime / totalTimeOnMidPoint;
					midCounter = 1;
				}
				else
				{
					percent = trackTime / totlaTimeStartToMidPoint;
					midCounter = 0;
				}
				
				if( percent < 0f )
					percent = 0f;
				if( percent > 1f )
					percent = 1f;

				// All waypoints move down by the camera's scrolled distance each frame before
				// interpolation.
				startPos.y -= CameraPlacement.Instance.getDistanceScrolledThisFrame();
				midPos.y -= CameraPlacement.Instance.getDistanceScrolledThisFrame();
				endPos.y -= CameraPlacement.Instance.getDistanceScrolledThisFrame();

				if( midCounter == 0 )
				{
					curScale = startScale + ((midScale - startScale) * percent);
					curAlpha = startAlpha + ((midAlpha - startAlpha) * percent);
					currPos.x = startPos.x + ((midPos.x - startPos.x) * percent);
					currPos.y = startPos.y + ((midPos.y - startPos.y) * percent);

					// Each value is first lerped by percent, then reshaped by
					// Accelerator.linearValueToCurve within the same start and end range, using
					// its curve type.
					curScale = Accelerator.linearValueToCurve( curScale, startScale, midScale, scaleAccelType );
					curAlpha = Accelerator.linearValueToCurve( curAlpha, startAlpha, midAlpha, alphaAccelType );
					currPos.x = Accelerator.linearValueToCurve( currPos.x, startPos.x, midPos.x, posAccelType );
					currPos.y = Accelerator.linearValueToCurve( currPos.y, startPos.y, midPos.y, posAccelType );

					imageNum = (int)(AVAILABLE_FRAMES.LIGHT_RED);
				}
				else if( midCounter == 1 )
				{
					//pause
					curScale = midScale;
					curAlpha = midAlpha;
					currPos.x = midPos.x;
					currPos.y = midPos.y;

					int prevImageNum = imageNum;
					// The frame is recomputed from hold time every frame: red, then off once the
					// position's switch-off time is reached, then green at 1.5 s. POS_4 reaches
					// both times at 1.5 s, so it goes straight from red to green and plays neither
					// sound.
					imageNum = (int)(AVAILABLE_FRAMES.LIGHT_RED);
					if( trackTime >= timeWithinMidToSwitchLightOff )
						imageNum = (int)(AVAILABLE_FRAMES.LIGHT_OFF);
					if( trackTime >= timeWithinMidForGreenLightOn )
						imageNum = (int)(AVAILABLE_FRAMES.LIGHT_GREEN);

					// Sounds fire only on the frame where the image changes, found by comparing
					// with the previous frame number.
					if( prevImageNum == (int)(AVAILABLE_FRAMES.LIGHT_RED) )
					{
						if( imageNum == (int)(AVAILABLE_FRAMES.LIGHT_OFF) )
						{
							PersistentLocalScript.Instance.PlayOneShotSound(
								(int)(PersistentLocalScript.SOUND_FX_ONESHOT.START_LIGHT),//sound order, sound choice
								0.5f//volume
							);
						}
					}
					else if( prevImageNum == (int)(AVAILABLE_FRAMES.LIGHT_OFF) )
					{
						// The controlling light plays START_LIGHT twice at full volume when it
						// turns green.
						if( imageNum == (int)(AVAILABLE_FRAMES.LIGHT_GREEN) && thisLightControlsGreenONSound == true )
						{
							PersistentLocalScript.Instance.PlayOneShotSound(
								(int)(PersistentLocalScript.SOUND_FX_ONESHOT.START_LIGHT),//sound order, sound choice
								1f//volume
							);

							PersistentLocalScript.Instance.PlayOneShotSound(
								(int)(PersistentLocalScript.SOUND_FX_ONESHOT.START_LIGHT),//sound order, sound choice
								1f//volume
							);
						}
					}
				}
				else if( midCounter == 2 )
				{
					curScale = midScale + ((endScale - midScale) * percent);
					curAlpha = midAlpha + ((endAlpha - midAlpha) * percent);
					currPos.x = midPos.x + ((endPos.x - midPos.x) * percent);
					currPos.y = midPos.y + ((endPos.y - midPos.y) * percent);

					curScale = Accelerator.linearValueToCurve( curScale, midScale, endScale, scaleAccelType );
					curAlpha = Accelerator.linearValueToCurve( curAlpha, midAlpha, endAlpha, alphaAccelType );
					currPos.x = Accelerator.linearValueToCurve( currPos.x, midPos.x, endPos.x, posAccelType );
					currPos.y = Accelerator.linearValueToCurve( currPos.y, midPos.y, endPos.y, posAccelType );
					// Green is held for the whole fall.
					imageNum = (int)(AVAILABLE_FRAMES.LIGHT_GREEN);
				}

				setTransform();
			}
		}
	}
}
