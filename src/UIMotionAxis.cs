using UnityEngine;

//NOTE: Visual UI Axis is fixed on screen only in X coordinate.
//      In the Y coordinate the visual UI Axis can "float" with the visual bounds of the camera.
//      Keep this in mind when drawing PC platform geometry that interacts with any of
//      the UI elements

public class UIMotionAxis : MonoBehaviour {

	/// <summary>
	/// Pad height is 40% of the current view height; its width is then 1.5 times that height,
	/// whatever the sprite's own aspect.
	/// </summary>
	private static float RENDER_HEIGHT_AS_PROPORTION_OF_SCREEN_HEIGHT = 0.40f;
	private static float RENDER_WIDTH_TO_HEIGHT_FACTOR = 1.50f;
	/// <summary>
	/// Touch and mouse input are clamped to this fraction of the rendered size, so a 4-unit-tall
	/// pad gives an active radius of about 1.81 units.
	/// </summary>
	private static float ACTIVE_RADIUS_AS_PROPORTION_OF_SPRITE_SIZE_FOR_MOUSE = 0.453125f;

	public static UIMotionAxis Instance;

	private float renderHeightInUnits;
	private float renderWidthInUnits;

	// ------------------------------
	private float visualXpCtrInUnits;
	private float visualYpCtrInUnits;
	private float activeHRadiusActualInUnits;
	private float activeVRadiusActualInUnits;

	private bool greenLightsDetected;
	private bool mouseInUse;
	private bool touchInUse;

	private bool axisTouchDetected;
	private int axisTouchID;
	private bool jumpTouchDetected;
	private int jumpTouchID;

	private bool runJumpCode_For2ndTouch;
	private bool runJumpCode_ForRightMouseBtn;

	/// <summary>
	/// Keyboard input keeps the marker inside the drawn oval by shrinking full deflection to about
	/// 84% of the active radius.
	/// </summary>
	private static float ACTIVE_RADIUS_REDUCER_FOR_KEYBOARD = 0.8448276f;

	//========================================================
	void Awake() {
		// First instance wins; any later copy destroys its whole GameObject, so only one pad
		// drives the bike.
		if (Instance == null){
			Instance = this;
		}
		else if (Instance != this){
			Destroy (gameObject);
		}

		if (Instance == this){
		}
	}

	// Use this for initialization
	void Start () {

		float verticalViewSizeInUnits = CameraPlacement.Instance.getViewHeightUnits();

		//----------------------------------
		Transform trans = GetComponent<Transform>();
		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		float imgWidth;
		float imgHeight;
		imgWidth = sr.sprite.bounds.size.x;
		imgHeight = sr.sprite.bounds.size.y;

		//----------------------------------
		// Now, make sure we maintain the aspect ratio of the underlying sprite image
		//----------------------------------
		float currentViewHeight_units;
		// Falls back to the minimum view height when no camera placement exists yet, but the lines
		// around this one already call CameraPlacement.Instance directly.
		currentViewHeight_units = CameraPlacement.MIN_MAP_UNITS_PER_SCREEN_HGT;
		if (CameraPlacement.Instance != null){
			currentViewHeight_units = CameraPlacement.Instance.getViewHeightUnits();
		}
		float renderHeightTemp = RENDER_HEIGHT_AS_PROPORTION_OF_SCREEN_HEIGHT * currentViewHeight_units;
		// Each axis is scaled separately, so the sprite is stretched to a 1.5 width-to-height
		// ratio instead of keeping its own aspect.
		float xScale = renderHeightTemp * RENDER_WIDTH_TO_HEIGHT_FACTOR/imgWidth;
		float yScale = renderHeightTemp/imgHeight;
		//
		renderHeightInUnits = imgHeight*yScale;
		renderWidthInUnits = imgWidth*xScale;

		trans.localScale = new Vector3(xScale, yScale, 1.0f);

		//-------------
		// Keep in mind the render height corresponds
		// to the sprite's diameter
		activeHRadiusActualInUnits = renderWidthInUnits*ACTIVE_RADIUS_AS_PROPORTION_OF_SPRITE_SIZE_FOR_MOUSE;
		activeVRadiusActualInUnits = renderHeightInUnits*ACTIVE_RADIUS_AS_PROPORTION_OF_SPRITE_SIZE_FOR_MOUSE;

		//----------------------------------
		// Intitial placement of pos ctr: --------------
		visualXpCtrInUnits = CameraPlacement.Instance.getViewVisibleRightEdge() - 0.5f - renderWidthInUnits*0.5f;
		visualYpCtrInUnits = CameraPlacement.Instance.getCameraYPos() + CameraPlacement.Instance.getViewTopEdge() - 0.5f - renderHeightInUnits*0.5f;

		//------------------
		trans.position = new Vector3(visualXpCtrInUnits,
			visualYpCtrInUnits, trans.position.z);

		//================
		greenLightsDetected = false;
		mouseInUse = false;
		touchInUse = false;

		axisTouchDetected = false;
		jumpTouchDetected = false;
		
		runJumpCode_For2ndTouch = false;
		runJumpCode_ForRightMouseBtn = false;

		// Clears the persistent ad-shown flag each time this pad starts.
		PersistentLocalScript.Instance.clearAdJustShownFlag();

		return;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Transform trans = GetComponent<Transform>();
		// Jump requests from touch or right mouse last one frame only, so they are reset before
		// input is read.
		runJumpCode_For2ndTouch = false;
		runJumpCode_ForRightMouseBtn = false;

		// Position is recomputed every frame because the camera can move vertically; only X is
		// tied to the screen edge.
		visualXpCtrInUnits = CameraPlacement.Instance.getViewVisibleRightEdge() - 0.5f - renderWidthInUnits*0.5f; //1st Unit is Arbitary
		visualYpCtrInUnits = CameraPlacement.Instance.getCameraYPos() + CameraPlacement.Instance.getViewTopEdge() - 0.5f - renderHeightInUnits*0.5f;
		
		// The flag latches: once green lights are seen it stays true for the life of this
		// component.
		if ((greenLightsDetected == false) && StartLightController.Instance.areGreenLightsOn ()){
			greenLightsDetected = true;
		}

		//Keep position centered correctly, if any camera transformation has come into play
		trans.position = new Vector3( visualXpCtrInUnits, visualYpCtrInUnits, trans.position.z);

		//---------------
		//Invalid retVal states below for xVal indicate 'no axis hit' (alt use UI button hit)
		float xVal = -1.0f;	// hard right is 1, hard left is -1
		float xUnreducedForCanvasAnimation = 0.0f;
		float yVal = 0.0f;	// hard up (wheelie) is 1, hard down (lean fwd) is -1
		bool axisPressed = false; //For event trigger

		bool allowMotionwheelies = true;

		// Before the start lights or after the end, no input is read and the bike gets xVal -1 and
		// yVal 0.
		if ((Frame.Instance.isAtEnd() == true) || (greenLightsDetected == false)) {
			axisPressed = false;
			allowMotionwheelies = false;
		} else {

			//-----------------
			//First, look for any hits on mobile platform, since keyboard has some
			//possibility of controller connected to platform:
			if (Input.touchSupported == true) {
				if (Input.touchCount > 0){
					bool tripSecondaryAxisCheck;

					// Once any touch is seen this flag is never cleared here, so mouse and
					// keyboard steering stay off for the rest of the session.
					touchInUse = true;

					tripSecondaryAxisCheck = false;
					if (axisTouchDetected == false){
						bool attemptToAddTouch;
						attemptToAddTouch = true;
						int candidateIndex = 0;
						if (jumpTouchDetected == true){
							// A finger already used as the jump touch must not also become the
							// axis touch.
							if (Input.GetTouch(0).fingerId == jumpTouchID){
								if (Input.touchCount > 1){
									candidateIndex = 1;
								}
								else {
									attemptToAddTouch = false; //Ignore jump button press for axis
								}
							}
						}

						if (attemptToAddTouch == true){
							float horzInPixels = Input.GetTouch(candidateIndex).position.x;
							float vertInPixels = Input.GetTouch(candidateIndex).position.y;
							// Screen pixels become -0.5..+0.5 around the centre, then world units
							// relative to the camera.
							horzInPixels /= Screen.width;
							vertInPixels /= Screen.height;
							horzInPixels -= 0.5f;
							vertInPixels -= 0.5f;

							// Only a touch on the right half of the screen claims the axis;
							// a left-half touch becomes a jump touch instead.
							if (horzInPixels >= 0){
								//ignore touches on the left
								axisTouchID = Input.GetTouch(candidateIndex).fingerId;
								axisTouchDetected = true;
								
								horzInPixels *= CameraPlacement.Instance.getView_ActualWidthUnits();
								vertInPixels *= CameraPlacement.Instance.getViewHeightUnits();
								vertInPixels += CameraPlacement.Instance.getCameraYPos();
							}
							else {
								// Left-half touches are sent to the jump check below.
								tripSecondaryAxisCheck = true;
							}
						}
					} 
					else {
						int axisTouchIndex;
	
						axisTouchIndex = -1;
						for (int i = 0; i < Input.touchCount; i++){
							if (Input.GetTouch(i).fingerId == axisTouchID){
								axisTouchIndex = i;
								// Setting i to the count ends the loop at the first match.
								i = Input.touchCount;
							}
						}
						
						if (axisTouchIndex >= 0){
							float horzInPixels = Input.GetTouch (axisTouchIndex).position.x;
							float vertInPixels = Input.GetTouch (axisTouchIndex).position.y;
							horzInPixels /= Screen.width;
							vertInPixels /= Screen.height;

							horzInPixels -= 0.5f;
							vertInPixels -= 0.5f;
							//Values now range -0.5 to +0.5

							horzInPixels *= CameraPlacement.Instance.getView_ActualWidthUnits();
							vertInPixels *= CameraPlacement.Instance.getViewHeightUnits();
							vertInPixels += CameraPlacement.Instance.getCameraYPos();

							//--------
							float horzFromTrans = horzInPixels - visualXpCtrInUnits;
							float vertFromTrans = vertInPixels - visualYpCtrInUnits;

							// Horizontal distance is squeezed by height/width so the wide oval pad
							// is treated as a circle of the vertical radius.
							horzFromTrans *= renderHeightInUnits/renderWidthInUnits;
												
							float horzToVertScale = renderWidthInUnits/renderHeightInUnits;

							Vector2 vec = new Vector2(horzFromTrans, vertFromTrans);
							float mag = vec.magnitude;
							
							// Touches outside the active circle are pulled back onto its edge, so
							// xVal and yVal stay within -1..+1.
							if (mag > activeVRadiusActualInUnits){
								float scaler = activeVRadiusActualInUnits/mag;
								horzFromTrans *= scaler;
								vertFromTrans *= scaler;
							}
							axisPressed = true;
							// The marker is drawn back in oval space by undoing the horizontal
							// squeeze.
							UITrackSpot.Instance.enableAtPosition(visualXpCtrInUnits + horzFromTrans*horzToVertScale, visualYpCtrInUnits + vertFromTrans);

							// A touch exactly on the centre has zero magnitude; the values are
							// then left at their defaults rather than divided.
							if (mag > 0.0f){
								xVal = horzFromTrans/activeVRadiusActualInUnits;
								xUnreducedForCanvasAnimation = xVal;
								yVal = vertFromTrans/activeVRadiusActualInUnits;
							}
						} //Axis Touch ID
						else {
							axisTouchDetected = false;
						}
					} //Axis Touch Detected check

					//look for any single touch gesture, if tripSecondaryAxisCheck is on:
					//Also allow secondary touch to trigger jump if axis is already in effect:
					if ((Input.touchCount > 1) || (tripSecondaryAxisCheck == true)){
						if (jumpTouchDetected == false){
							jumpTouchDetected = true;

							// A left-half first touch takes finger 0; otherwise the second finger
							// becomes the jump finger.
							if (tripSecondaryAxisCheck == true){
								jumpTouchID = Input.GetTouch(0).fingerId;
							}
							else if (Input.touchCount > 1){
								jumpTouchID = Input.GetTouch(1).fingerId;
							}

							//Can also "lie" to below check:
							runJumpCode_For2ndTouch = true;
						}
					}
					else {
						// With one finger down, no left-half trip and that finger not the jump
						// finger, the jump touch is released so a later second finger can jump again.
						if (Input.GetTouch(0).fingerId != jumpTouchID){
							jumpTouchDetected = false;
						}
					}
				}
				else {
					// No fingers down releases both axis and jump touches.
					axisTouchDetected = false;
					jumpTouchDetected = false;
				}
			} // Input.touchSupported

			//-----------------
			if (touchInUse == false){
				//really a "PC/Mac/Linux" check
				if (Input.mousePresent == true){
					// Left button drags the pad the same way a touch does, with the same clamp to
					// the active circle.
					if (Input.GetMouseButton (0) == true) {
						float horzInPixels = Input.mousePosition.x;
						float vertInPixels = Input.mousePosition.y;
						
						horzInPixels /= Screen.width;
						vertInPixels /= Screen.height;
						
						horzInPixels -= 0.5f;
						vertInPixels -= 0.5f;
						
						horzInPixels *= CameraPlacement.Instance.getView_ActualWidthUnits();
						vertInPixels *= CameraPlacement.Instance.getViewHeightUnits();
						vertInPixels += CameraPlacement.Instance.getCameraYPos();
						
						//---------------
						mouseInUse = true;
						
						//--------
						float horzFromTrans = horzInPixels - visualXpCtrInUnits;
						float vertFromTrans = vertInPixels - visualYpCtrInUnits;
						
						horzFromTrans *= renderHeightInUnits/renderWidthInUnits;
						
						float horzToVertScale = renderWidthInUnits/renderHeightInUnits;
						
						Vector2 vec = new Vector2 (horzFromTrans, vertFromTrans);
						float mag = vec.magnitude;
						
						if (mag > activeVRadiusActualInUnits) {
							float scaler = activeVRadiusActualInUnits / mag;
							horzFromTrans *= scaler;
							vertFromTrans *= scaler;
						}
						axisPressed = true;
						UITrackSpot.Instance.enableAtPosition (visualXpCtrInUnits + horzFromTrans * horzToVertScale, visualYpCtrInUnits + vertFromTrans);
						
						if (mag > 0.0f) {
							xVal = horzFromTrans / activeVRadiusActualInUnits;
							xUnreducedForCanvasAnimation = xVal;
							yVal = vertFromTrans / activeVRadiusActualInUnits;
						}
					}
					else {
						mouseInUse = false;
					}
					
					//Right or middle mouse button also triggers the jump:
					if ((Input.GetMouseButton(1) == true) || (Input.GetMouseButton(2) == true)){
						runJumpCode_ForRightMouseBtn = true;
					}
				}
			}

			// Keyboard and gamepad axes are read only when neither touch nor mouse is steering.
			if ((touchInUse == false) && (mouseInUse == false)){
				xVal = Input.GetAxis ("Horizontal");
				xUnreducedForCanvasAnimation = xVal;

				yVal = Input.GetAxis ("Vertical");

				//Does not look as though keyboard arrow key inputs should be trimmed prior to movement function inputs.
				//
				//Arrow keys: This forces full speed. This forces full back/fwd wheelie
				//That said, checks are done inside Frame's motion functions
							
				float xSpotPos = 0.0f;
				float ySpotPos = 0.0f;

				//Check for nothing hit on the keyboard to avoid nan check on normalization
				if ((xVal == 0.0f) && (yVal == 0.0f)){
					xVal = -1.0f; //Signify "Tap Wheelies" are off
				}
				else {
					//Make sure keyboard inputs have the 'spot' within the "oval"
					//	of the descriptive UI axis
					xSpotPos = visualXpCtrInUnits + activeVRadiusActualInUnits*xVal*ACTIVE_RADIUS_REDUCER_FOR_KEYBOARD;
					ySpotPos = visualYpCtrInUnits + activeVRadiusActualInUnits*yVal*ACTIVE_RADIUS_REDUCER_FOR_KEYBOARD;
					Vector2 ctrPos = new Vector2(visualXpCtrInUnits, visualYpCtrInUnits);
					Vector2 spotPos = new Vector2(xSpotPos, ySpotPos);
					float distToCtr = Vector2.Distance(ctrPos, spotPos);

					// Diagonal keys give a length above 1 (about 1.19 after the 0.845 reduction),
					// so both axes are scaled back onto the circle.
					if (distToCtr > activeVRadiusActualInUnits){
						//Not as simple as normalizing:
						float scaler = activeVRadiusActualInUnits/distToCtr;
						xVal *= scaler;
						xUnreducedForCanvasAnimation *= scaler;
						yVal *= scaler;
					}

					xSpotPos = visualXpCtrInUnits + activeHRadiusActualInUnits*xVal*ACTIVE_RADIUS_REDUCER_FOR_KEYBOARD;
					ySpotPos = visualYpCtrInUnits + activeVRadiusActualInUnits*yVal*ACTIVE_RADIUS_REDUCER_FOR_KEYBOARD;
					UITrackSpot.Instance.enableAtPosition (xSpotPos, ySpotPos);
					axisPressed = true;
				}
			}

			//----------------
			// Dead-zone map circa +/-0.20f
			if (yVal > 0.0f){
				if (yVal> 0.20f){
					yVal -= 0.20f;
					yVal *= 1.25f;
				}
				else {
					yVal = 0.0f;
				}
			}
			else if (yVal < 0.0f){
				if (yVal< -0.20f){
					yVal += 0.20f;
					yVal *= 1.25f;
				}
				else {
					yVal = 0.0f;
				}
			}
		} // else (gameover and greenlights off) do...

		//--------
		//And now a "quadrant" of sorts for the canvas animation:
		bool canvasClockWise = false;
		bool canvasAntiClockWise = false;
		bool canvasForward = false;

		// Rider lean uses the x value taken before the dead zone, and counts it only above 0.4.
		if (xUnreducedForCanvasAnimation > 0.4f){
			canvasClockWise = true;
		}

		if (yVal > 0.0f){
			canvasAntiClockWise = true;
		}

		if (yVal < 0.0f){
			canvasForward = true;
		}

		//--------
		Frame.Instance.adjustWheelMotors(xVal, xUnreducedForCanvasAnimation, allowMotionwheelies);
		Frame.Instance.adjustWheelie(yVal, axisPressed);

		Rider.Instance.maintainAnimation(canvasClockWise, canvasAntiClockWise, canvasForward);

		// The marker is hidden on any frame with no axis input.
		if (axisPressed == false){
			UITrackSpot.Instance.disableTrackSpot();
		}


		//----------
		// With mostly the stuff below, I'm trying to emulate more or less
		// what the Input Axis class for Jump would do if this were exclusively a PC game

		if (greenLightsDetected == true) {
			// On the ground jump repeats while a button is held; in the air only a fresh press, or
			// the one-frame touch and mouse requests, starts an aerial.
			if (Frame.Instance.isBikeInAir() == false) {
				//Support constant pressing of jump key.
				if (Input.GetButton ("Jump") == true || (Input.GetButton("Fire1") == true) || (Input.GetButton("Fire2") == true) ||
					(Input.GetButton("Fire3") == true) || (runJumpCode_For2ndTouch == true || runJumpCode_ForRightMouseBtn == true)) {
					Frame.Instance.jump ();
				}
			} else {
				if (Input.GetButtonDown ("Jump") == true || (Input.GetButtonDown("Fire1") == true) || (Input.GetButtonDown("Fire2") == true) ||
					(Input.GetButtonDown("Fire3") == true) || (runJumpCode_For2ndTouch == true || runJumpCode_ForRightMouseBtn == true)) {
					Frame.Instance.attemptStartAerial ();
				}
			}
		}
	}
}
