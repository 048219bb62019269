/*
 * Animates one game-over button icon through a fixed lifecycle: activateIcon starts an appear
 * phase lasting APPEAR_TIME, then the icon waits for input until startDisappearing runs a
 * DISAPPEAR_TIME exit that ends in a disappear-complete state. setIconType must run before
 * activation, because it sets the start, middle and end position, scale and alpha that Update
 * interpolates between each frame. Update then calls setRenderDetails, which writes those values
 * to the transform and SpriteRenderer with Y offset by the camera position. A highlight-type icon
 * stays parked off-screen except while awaiting input and follows the selection given to
 * setCurrentSelection, and isPointWithinHotspot tests points against the icon's scaled sprite
 * bounds.
 */
using UnityEngine;

public class GameOverIconScript : MonoBehaviour {


	/// <summary>
	/// Shared layout and timing values in world units and seconds; icons rest at YP_ICONS, with the
	/// cancel and replay icons on opposite sides of centre.
	/// </summary>
	public static float YP_ICONS = -2f;
	public static float XP_CANCEL = -2.5f;
	public static float XP_REPLAY = 2.5f;
	public static float APPEAR_TIME = 0.75f;
	public static float DISAPPEAR_TIME = 0.25f;

	/// <summary>
	/// Sprites indexed by icon type; setRenderDetails reads index iconType for types 0 and 1 but
	/// index 4 for the highlight type, so the array needs five entries once highlight icons are
	/// drawn.
	/// </summary>
	public Sprite[] availableFrames;
	public enum AVAILABLE_IMAGES
	{ CANCEL_TO_INTRO=0,REPLAY_CURRENT_LEVEL=1,HIGHLIGHT=2 };
	
	/// <summary>
	/// Keyframes: start is where appearing begins, mid is the resting pose while awaiting input,
	/// end is where disappearing finishes; the curr values hold the result of the latest Update.
	/// </summary>
	private float startXp;
	private float startYp;
	private float midXp;
	private float midYp;
	private float endXp;
	private float endYp;
	
	private float currXp;
	private float currYp;
	
	private float startScale;
	private float midScale;
	private float endScale;
	
	private float currScale;
	
	private float startAlpha;
	private float midAlpha;
	private float endAlpha;
	
	private float currAlpha;
	
	/// <summary>
	/// Phase flags; the transitions in this class set at most one of them true at a time, and all
	/// are cleared by deactivateIcon.
	/// </summary>
	private bool appearing;
	private bool awaitinginput;
	private bool disappearing;
	private bool disappearcomplete;
	
	/// <summary>
	/// Seconds since the current phase began; reset to zero at each phase change so every phase is
	/// timed from its own start.
	/// </summary>
	private float timeElapsedOnStage;
	private int iconType;
	
	/// <summary>
	/// True between activateIcon and deactivateIcon; every is... query returns false while this is
	/// false.
	/// </summary>
	private bool elementOnScreen;

	private int currentIconSelection;




	/// <summary>
	/// Hides the object at once so the icon stays invisible until activateIcon is called.
	/// </summary>
	private void Awake()
	{
		deactivateIcon();
	}


	/// <summary>
	/// Disabling the GameObject also stops Update from running, and clearing every flag lets a
	/// later activateIcon start from a clean appear phase.
	/// </summary>
	public void deactivateIcon()
	{
		gameObject.SetActive(false);
		elementOnScreen = false;
		
		appearing = false;
		awaitinginput = false;
		disappearing = false;
		disappearcomplete = false;
	}

	/// <summary>
	/// Out-of-range types are clamped, so 5 becomes 2 (highlight) and -1 becomes 0 (cancel).
	/// </summary>
	public void setIconType(int pType)
	{
		if (pType<0)
		{
			pType = 0;
		}
		if (pType>2)
		{
			pType = 2;
		}
		
		iconType = pType;

		// Y starts at four times the resting height, -8 with the default values, so the icon rises
		// into place; endYp equals midYp, so leaving changes X but not Y.
		startYp = YP_ICONS * 4f;
		midYp = YP_ICONS;
		endYp = midYp;
		currYp = startYp;
		
		// Type 0 rests at XP_CANCEL; types 1 and 2 rest at XP_REPLAY, so the highlight starts over
		// the replay icon until setCurrentSelection moves it.
		if (pType==0)
		{
			startXp = 0f;
			midXp = XP_CANCEL;
			endXp = 0f;
			currXp = startXp;
		}
		else if (pType==1 || pType==2)
		{
			startXp = 0f;
			midXp = XP_REPLAY;
			endXp = 0f;
			currXp = startXp;			
		}
		
		
		startScale = 0f;
		midScale = 1f;
		endScale = 0f;
		currScale = startScale;
		
		startAlpha = 0f;
		midAlpha = 1f;
		endAlpha = 0f;
		currAlpha = startAlpha;
	}


	public float getYp()
	{
		return currYp;
	}

	/// <summary>
	/// Ignored while the icon is already on screen, so repeated calls do not restart the appear
	/// animation.
	/// </summary>
	public void activateIcon()
	{
		if (elementOnScreen==false)
		{
			gameObject.SetActive(true);
			elementOnScreen = true;
			
			timeElapsedOnStage = 0f;
			appearing = true;
			awaitinginput = false;
			disappearing = false;
			disappearcomplete = false;
		}
	}

	public bool isIconActivated()
	{
		return elementOnScreen;
	}
	public bool isAppearing()
	{
		return (isIconActivated()==true && appearing==true);
	}
	
	public bool isAwaitingInput()
	{
		return (isIconActivated()==true && awaitinginput==true);
	}
	
	public bool isDisappearing()
	{
		return (isIconActivated()==true && disappearing==true);
	}
	
	public bool isDisappearComplete()
	{
		return (isIconActivated()==true && disappearcomplete==true);
	}


	/// <summary>
	/// Only a highlight icon that is awaiting input moves: its midXp is set to the chosen button's
	/// X, and because Update pins the current values to mid while awaiting input, the highlight
	/// snaps there on the next frame. Other selection values leave it in place.
	/// </summary>
	public void setCurrentSelection(int pSel)
	{
		currentIconSelection = pSel;
		if (awaitinginput==true)
		{
			if (iconType==(int)AVAILABLE_IMAGES.HIGHLIGHT)
			{
				if (pSel==(int)AVAILABLE_IMAGES.CANCEL_TO_INTRO)
				{
					startXp = 0f;
					midXp = XP_CANCEL;
					endXp = 0f;
					currXp = startXp;			
				}
				else if (pSel==(int)AVAILABLE_IMAGES.REPLAY_CURRENT_LEVEL)
				{
					startXp = 0f;
					midXp = XP_REPLAY;
					endXp = 0f;
					currXp = startXp;			
				}
			}
		}
	}



	public void setRenderDetails()
	{
		// Camera Y is added so the icons keep their place relative to a moving camera.
		Transform tran = GetComponent<Transform>();
		float outputYp = currYp;
		if (CameraPlacement.Instance!=null)
		{
			outputYp = outputYp + CameraPlacement.Instance.getCameraYPos();
		}
		
		bool skipCalcs = false;
		
		if (iconType<(int)AVAILABLE_IMAGES.CANCEL_TO_INTRO)
		{
			tran.position = new Vector3(-1000f,outputYp,tran.position.z);
			skipCalcs = true;
		}
		// Hidden icons are parked at X -1000 instead of being disabled; the highlight is only
		// drawn while awaiting input, so it never slides in or out with the buttons.
		if (iconType==(int)AVAILABLE_IMAGES.HIGHLIGHT && awaitinginput==false)
		{
			tran.position = new Vector3(-1000f,outputYp,tran.position.z);
			skipCalcs = true;
		}
		if (skipCalcs==false)
		{
			tran.position = new Vector3(currXp,outputYp,tran.position.z);
			skipCalcs = true;
		
			tran.localScale = new Vector3(currScale, currScale, tran.localScale.z);
			
			int availFrameRef = iconType;
			if (iconType==(int)AVAILABLE_IMAGES.HIGHLIGHT)
			{
				availFrameRef = availFrameRef + 2;
			}
			
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			sr.sprite = availableFrames[availFrameRef];
			Color col = sr.color;
			col.a = currAlpha;
			sr.color = col;
			
			// With sorting order 0 against 1 for the buttons, the highlight draws behind the icon
			// it sits on.
			if (iconType==(int)AVAILABLE_IMAGES.HIGHLIGHT)
			{
				sr.sortingOrder = 0;
			}
			else
			{
				sr.sortingOrder = 1;
			}
		}
	}


	/// <summary>
	/// Expects a world-space point with camera Y already applied; returns false unless the icon is
	/// awaiting input and a CameraPlacement exists. The box is the sprite bounds times the current
	/// scale, centred on the icon, edges inclusive: a 2 by 1 sprite at scale 1 resting at X -2.5
	/// spans X -3.5 to -1.5.
	/// </summary>
	public bool isPointWithinHotspot(float pointXp, float pointYp)
	{
		bool output = false;
		
		if (awaitinginput==true)
		{
			if (CameraPlacement.Instance!=null)
			{
				float trueXp = currXp;
				float trueYp = currYp + CameraPlacement.Instance.getCameraYPos();
				float trueScale = currScale;
				
				SpriteRenderer sr = GetComponent<SpriteRenderer>();
				float spriteWidth = sr.sprite.bounds.size.x;
				float spriteHeight = sr.sprite.bounds.size.y;
				
				float scaledSpriteWidth = trueScale * spriteWidth;
				float scaledSpriteHeight = trueScale * spriteHeight;
				
				float halfWidth = scaledSpriteWidth * 0.5f;
				float halfHeight = scaledSpriteHeight * 0.5f;
				
				float topY = trueYp + halfHeight;
				float bottY = trueYp - halfHeight;
				float leftX = trueXp - halfWidth;
				float rightX = trueXp + halfWidth;
				
				if (pointXp>=leftX && pointXp<=rightX)
				{
					if (pointYp>=bottY && pointYp<=topY)
					{
						output = true;
					}
				}
			}
		}
		
		return output;
	}

	/// <summary>
	/// Works only on an activated icon and only once per activation. If called mid-appear, the exit
	/// interpolates from the mid pose, so the icon jumps to its full pose before shrinking.
	/// </summary>
	public void startDisappearing()
	{
		if (isIconActivated()==true)
		{
			if (disappearing==false && disappearcomplete==false)
			{
				appearing = false;
				awaitinginput = false;
				disappearing = true;
				timeElapsedOnStage = 0f;
			}
		}
	}

	void Update()
	{
		if (isIconActivated()==true)
		{
			// Phase timers are checked before values are computed, so a phase that ends this frame
			// is already drawn as the following phase.
			timeElapsedOnStage = timeElapsedOnStage + Time.deltaTime;
			
			if (appearing==true)
			{
				if (timeElapsedOnStage>=APPEAR_TIME)
				{
					appearing = false;
					awaitinginput = true;
					timeElapsedOnStage = 0f;
				}
			}
			
			if (disappearing==true)
			{
				if (timeElapsedOnStage>=DISAPPEAR_TIME)
				{
					disappearing = false;
					disappearcomplete = true;
					timeElapsedOnStage = 0f;
				}
			}
			
			float lastXp = 0f;
			float targetXp = 0f;
			float lastYp = 0f;
			float targetYp = 0f;
			float lastScale = 0f;
			float targetScale = 0f;
			float lastAlpha = 0f;
			float targetAlpha = 0f;
			
			int outputCurveXp = Accelerator.CURVE_DECEL;
			int outputCurveScale = Accelerator.CURVE_ACCEL;
			int outputCurveAlpha = Accelerator.CURVE_ACCEL;
			
			float curveVal = 0f;
			
			// curveVal is the fraction of the phase elapsed: 0.375 s into the 0.75 s appear gives
			// 0.5, so X is linearly halfway from 0 to -2.5, i.e. -1.25, before the curve remap
			// below.
			if (appearing==true)
			{
				lastXp = startXp;
				targetXp = midXp;
				lastYp = startYp;
				targetYp = midYp;
				lastScale = startScale;
				targetScale = midScale;
				lastAlpha = startAlpha;
				targetAlpha = midAlpha;
				
				outputCurveXp = Accelerator.CURVE_DECEL;
				outputCurveScale = Accelerator.CURVE_ACCEL;
				outputCurveAlpha = Accelerator.CURVE_LINEAR;
				curveVal = (timeElapsedOnStage / APPEAR_TIME);
			}
			else if (awaitinginput==true)
			{
				lastXp = midXp;
				targetXp = midXp;
				lastYp = midYp;
				targetYp = midYp;
				lastScale = midScale;
				targetScale = midScale;
				lastAlpha = midAlpha;
				targetAlpha = midAlpha;
				
				outputCurveXp = Accelerator.CURVE_LINEAR;
				outputCurveScale = Accelerator.CURVE_LINEAR;
				outputCurveAlpha = Accelerator.CURVE_LINEAR;
				curveVal = 0f;
			}
			else if (disappearing==true)
			{
				lastXp = midXp;
				targetXp = endXp;
				lastYp = midYp;
				targetYp = endYp;
				lastScale = midScale;
				targetScale = endScale;
				lastAlpha = midAlpha;
				targetAlpha = endAlpha;
				
				outputCurveXp = Accelerator.CURVE_ACCEL;
				outputCurveScale = Accelerator.CURVE_DECEL;
				outputCurveAlpha = Accelerator.CURVE_LINEAR;
				curveVal = (timeElapsedOnStage / DISAPPEAR_TIME);
			}
			else
			{
				lastXp = endXp;
				targetXp = endXp;
				lastYp = endYp;
				targetYp = endYp;
				lastScale = endScale;
				targetScale = endScale;
				lastAlpha = endAlpha;
				targetAlpha = endAlpha;
				
				curveVal = 0f;
			}
			
			currXp = lastXp + ((targetXp-lastXp)*curveVal);
			currYp = lastYp + ((targetYp-lastYp)*curveVal);
			currScale = lastScale + ((targetScale-lastScale)*curveVal);
			currAlpha = lastAlpha + ((targetAlpha-lastAlpha)*curveVal);
			
			// The linear value is remapped by Accelerator.linearValueToCurve over the same from-to
			// range with the chosen curve constant.
			currXp = Accelerator.linearValueToCurve(currXp, lastXp, targetXp, outputCurveXp);
			currYp = Accelerator.linearValueToCurve(currYp, lastYp, targetYp, outputCurveXp);
			currScale = Accelerator.linearValueToCurve(currScale, lastScale, targetScale, outputCurveScale);
			currAlpha = Accelerator.linearValueToCurve(currAlpha, lastAlpha, targetAlpha, outputCurveAlpha);
			
			
			setRenderDetails();
		}
	}


}
