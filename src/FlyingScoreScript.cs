/*
 * Animates one pooled score element from a start point to a target over a set lifetime.
 * receiveData loads the path, scale, alpha, curve types and colour, activates the object and draws
 * its first frame. Update then advances the elapsed time, interpolates each value linearly by the
 * time ratio, reshapes it through Accelerator.linearValueToCurve and redraws through setTransform.
 * When the lifetime is reached the element disables itself, and isLiveOnScreen reports that to the
 * pool owner. The static tables are indexed in AVAILABLE_SCORES order, so each needs 19 entries in
 * that same order.
 */
using UnityEngine;
using System;

public class FlyingScoreScript : MonoBehaviour 
{
	
	/// <summary>
	/// One sprite per score type, indexed like AVAILABLE_SCORES.
	/// </summary>
	public Sprite[] availableFrames;
	
	
	private int  imageNum;
	private float startScale;
	private float endScale;
	private float currentScale;
	private int scaleAccelType;
	
	private Vector2 startPosition;
	private Vector2 currentPosition;
	private Vector2 endPosition;
	
	private int positionXAccelType;
	private int positionYAccelType;
	
	private float startAlpha;
	private float endAlpha;
	private float curAlpha;
	private int alphaAccelType;
	
	private float startTime;
	private float timeElapsed;
	private float timeToExistFor;
	
	
	/// <summary>
	/// Colour ceiling for this element, copied from SCORE_RGB_MAX; the sparkle effect only ever
	/// scales these values down.
	/// </summary>
	private float maxR;
	private float maxG;
	private float maxB;
	private bool sparkleRGB;


	public enum AVAILABLE_SCORES { SCORE_10, SCORE_20, SCORE_25, SCORE_50, SCORE_75, 
		SCORE_100, SCORE_200, SCORE_250, SCORE_500, SCORE_750, SCORE_1000, SCORE_1500, 
		SCORE_2000, SCORE_2500, SCORE_5000, SCORE_10000, TIME_2_SECS, TIME_5_SECS, TIME_10_SECS }
	
	
	/// <summary>
	/// Points per type; the three TIME entries are worth 0.
	/// </summary>
	public static int[] SCORE_VALUES = new int[] { 	10, 20, 25, 50, 75,   100, 200, 250, 500, 750,
		1000, 1500, 2000, 2500, 5000,  10000, 0, 0, 0 };
	
	/// <summary>
	/// Starting size per type, larger for bigger scores; each element then shrinks toward the end
	/// scale it is given.
	/// </summary>
	public static float[] SCORE_START_SCALES = new float[] { 
		0.65f, 0.65f, 0.65f, 0.65f, 0.65f,
		0.7f, 0.7f, 0.7f, 0.75f, 0.75f,
		0.8f, 0.8f, 0.85f, 0.9f, 0.95f,
		1.0f, 0.65f, 0.75f, 1.0f};
	
	
	/// <summary>
	/// Per-type maximum red, green and blue in x, y and z.
	/// </summary>
	public static Vector3[] SCORE_RGB_MAX = new Vector3[] {
		new Vector3( 1.00f, 0.25f, 0.25f ),
		new Vector3( 1.00f, 0.50f, 0.25f ),
		new Vector3( 1.00f, 0.75f, 0.25f ),
		new Vector3( 1.00f, 1.00f, 0.25f ),
		new Vector3( 0.75f, 1.00f, 0.25f ),
		new Vector3( 0.25f, 1.00f, 0.25f ),
		new Vector3( 0.25f, 0.75f, 1.00f ),
		new Vector3( 0.25f, 1.00f, 1.00f ),
		new Vector3( 0.25f, 0.25f, 1.00f ),
		new Vector3( 1.00f, 0.25f, 0.50f ),
		new Vector3( 1.00f, 0.25f, 0.75f ),
		new Vector3( 1.00f, 0.25f, 1.00f ),
		new Vector3( 1.00f, 1.00f, 1.00f ),
		new Vector3( 1.00f, 1.00f, 1.00f ),
		new Vector3( 1.00f, 1.00f, 1.00f ),
		new Vector3( 1.00f, 1.00f, 1.00f ),
		new Vector3( 0.75f, 1.00f, 0.25f ),
		new Vector3( 1.00f, 1.00f, 0.25f ),
		new Vector3( 1.00f, 0.75f, 0.25f ) };
	
	
	/// <summary>
	/// True from receiveData until the lifetime ends or DisableItem runs.
	/// </summary>
	private bool scoreElementActive;
	
	private static Vector3 UpVec = new Vector3(0f, 1f, 0f);
	
	
	
	
	void Awake()
	{
		startPosition = new Vector2(0f, 0f);
		currentPosition = new Vector2(0f, 0f);
		endPosition = new Vector2(0f, 0f);
	}

	public void DisableItem()
	{
		gameObject.SetActive(false);
		scoreElementActive = false;
	}
	
	public bool isLiveOnScreen()
	{
		return scoreElementActive;
	}
	
	
	
	public void receiveData(float pXpStart, float pYpStart, float pXpTarget, float pYpTarget, 
	                        int pXAccelType, int pYAccelType, int pScoreImage, float pStartScale, 
	                        float pEndScale, int pScaleAccelType, float pStartAlpha, float pEndAlpha, 
	                        int pAlphaAccelType, float pTimeToExistFor)
	{
		// Clamping keeps imageNum a valid index into the 19-entry tables.
		if (pScoreImage < 0) { pScoreImage = 0; }
		if (pScoreImage > 18) { pScoreImage = 18; }
		imageNum = pScoreImage;
		startScale = pStartScale;
		endScale = pEndScale;
		currentScale = pStartScale;
		scaleAccelType = pScaleAccelType;
		positionXAccelType = pXAccelType;
		positionYAccelType =  pYAccelType;
		
		
		startPosition.x = pXpStart;
		startPosition.y = pYpStart;
		
		currentPosition.x = pXpStart;
		currentPosition.y = pYpStart;
		
		endPosition.x = pXpTarget;
		endPosition.y = pYpTarget;
		
		startAlpha = pStartAlpha;
		endAlpha = pEndAlpha;
		curAlpha = pStartAlpha;
		alphaAccelType = pAlphaAccelType;
		
		startTime = Time.time;
		timeElapsed = 0f;
		timeToExistFor = pTimeToExistFor;
		
		maxR = SCORE_RGB_MAX[imageNum].x;
		maxG = SCORE_RGB_MAX[imageNum].y;
		maxB = SCORE_RGB_MAX[imageNum].z;
		
		
		sparkleRGB = false;
		// Types from SCORE_1000 upward, the TIME entries included, get a flickering colour.
		if (imageNum >= 10)
		{
			sparkleRGB = true;
		}
		
		scoreElementActive = true;
		
		if (imageNum >= 0 && imageNum < availableFrames.Length)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = availableFrames[imageNum];
		}
		
		gameObject.SetActive(true);
		
		// Drawing now places the element at its start point before its first Update.
		setTransform();
	}
	
	
	private void setTransform()
	{
		Transform thisTrans = gameObject.transform;
		
		float scl = currentScale;
		
		// Only x and y change here; the z values of position and scale are kept from the
		// transform.
		thisTrans.position = new Vector3(currentPosition.x, currentPosition.y, thisTrans.position.z);
		thisTrans.localScale = new Vector3(scl, scl, thisTrans.localScale.z);
		
		SpriteRenderer thisRen = gameObject.GetComponent<SpriteRenderer>();
		Color thisCol = thisRen.color;
		
		thisCol.a = curAlpha;
		float setR = maxR;
		float setG = maxG;
		float setB = maxB;
		// Each channel is multiplied by a fresh random value from 0 to 1 every frame, so a white
		// maximum flickers through random colours that are never brighter than white.
		if (sparkleRGB == true)
		{
			setR *= UnityEngine.Random.Range(0f,1f);
			setG *= UnityEngine.Random.Range(0f,1f);
			setB *= UnityEngine.Random.Range(0f,1f);
		}
		
		thisCol.r = setR;
		thisCol.g = setG;
		thisCol.b = setB;
		
		thisRen.color = thisCol;
		
		thisRen.sprite = availableFrames[imageNum];
	} // end of setTransform
	
	
	/// <summary>
	/// Moves the element and its whole path by the same offset, so the next Update keeps
	/// interpolating along the shifted path instead of jumping back.
	/// </summary>
	public void AdjustPosition(float xOff, float yOff)
	{
		Transform thisTrans = gameObject.transform;
		thisTrans.position = new Vector3(thisTrans.position.x + xOff, 
		                                 thisTrans.position.y + yOff, thisTrans.position.z);
		
		currentPosition.x += xOff;
		currentPosition.y += yOff;
		startPosition.x += xOff;
		startPosition.y += yOff;
		endPosition.x += xOff;
		endPosition.y += yOff;
	}
	
	
	
	
	void Update () 
	{
		if (isLiveOnScreen())
		{
			float dt = Time.deltaTime;
			timeElapsed += dt;
			// With a lifetime of zero or less this branch is taken on the first frame, so the
			// division below never divides by zero.
			if (timeElapsed >= timeToExistFor)
			{
				DisableItem();
			}
			else
			{
				
				float pTimeRatio = timeElapsed/timeToExistFor;
				if (pTimeRatio < 0f) { pTimeRatio = 0f; }
				if (pTimeRatio > 1f) { pTimeRatio = 1f; }
				
				// Both ends are shifted by the distance scrolled this frame, which keeps the path
				// in step with the scroll.
				startPosition.y -= CameraPlacement.Instance.getDistanceScrolledThisFrame();
				
				endPosition.y -= CameraPlacement.Instance.getDistanceScrolledThisFrame();
				
				// Example: a lifetime of 2 s with 0.5 s elapsed gives a ratio of 0.25, so a scale
				// going from 1.0 to 0.25 is 0.8125 before the curve reshapes it.
				currentScale = startScale + (endScale - startScale)*pTimeRatio;
				currentScale = Accelerator.linearValueToCurve(currentScale, startScale, endScale, scaleAccelType);
				
				float xPos1 = startPosition.x + (endPosition.x - startPosition.x)*pTimeRatio;
				currentPosition.x = Accelerator.linearValueToCurve(xPos1, startPosition.x, endPosition.x, positionXAccelType);
				
				float yPos1 =  startPosition.y + (endPosition.y - startPosition.y)*pTimeRatio;
				currentPosition.y = Accelerator.linearValueToCurve(yPos1, startPosition.y, endPosition.y, positionYAccelType);
				
				curAlpha = startAlpha + (endAlpha - startAlpha)*pTimeRatio;
				curAlpha = Accelerator.linearValueToCurve(curAlpha, startAlpha, endAlpha, alphaAccelType);
				
				setTransform();
			}
		} //end of if isLiveOnScreen
	}
} /// end of class
