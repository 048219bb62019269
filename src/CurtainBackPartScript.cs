/*
 * Drives one sprite panel that covers a full, half, quarter or strip-shaped share of the camera
 * view and animates it onto or off the screen. RecieveActivationData reads the panel's size and
 * its resting and off-screen positions from per-type tables. It fills a From/To/Cur set for
 * position, x and y scale, rotation and alpha, then activates the object and draws the start pose.
 * Each frame, Update advances a timer unless the animation is held until beginAnimation,
 * interpolates every value by the elapsed ratio, reshapes it with an Accelerator curve and writes
 * it out through setRenderDetails. The static pickers return a random starting type.
 */
using UnityEngine;

public class CurtainBackPartScript : MonoBehaviour {
	
	/// <summary>
	/// The values 0 to 51 are used directly as indexes into the two proportion tables and the four
	/// position tables below, which have 52 entries each. The rows of those tables must therefore
	/// stay in the same order as these members.
	/// </summary>
	public enum CURTAIN_TYPES {FULL_SCREEN_MOVE_UP		= 0,
		                      FULL_SCREEN_MOVE_RT		= 1,
		                      FULL_SCREEN_MOVE_DN		= 2,
		                      FULL_SCREEN_MOVE_LF		= 3,
		                      
		                      HALF_SCREEN_LEFT_MOVE_OUT	= 4,
		                      HALF_SCREEN_RIGHT_MOVE_OUT= 5,
		                      HALF_SCREEN_LEFT_MOVE_UP	= 6,
		                      HALF_SCREEN_RIGHT_MOVE_DN	= 7,
		                      HALF_SCREEN_LEFT_MOVE_DN	= 8,
		                      HALF_SCREEN_RIGHT_MOVE_UP	= 9,
		                      HALF_SCREEN_TOP_MOVE_OUT	= 10,
		                      HALF_SCREEN_BTM_MOVE_OUT	= 11,
		                      HALF_SCREEN_TOP_MOVE_RT	= 12,
		                      HALF_SCREEN_BTM_MOVE_LF	= 13,
		                      HALF_SCREEN_TOP_MOVE_LF	= 14,
		                      HALF_SCREEN_BTM_MOVE_RT	= 15,
		                      
		                      QUARTER_TOP_LEFT_MOVE_DIAG		= 16,
		                      QUARTER_TOP_RIGHT_MOVE_DIAG		= 17,
		                      QUARTER_BTM_RIGHT_MOVE_DIAG		= 18,
		                      QUARTER_BTM_LEFT_MOVE_DIAG		= 19,
		                      
		                      QUARTER_TOP_LEFT_MOVE_LEFT	= 20,
		                      QUARTER_TOP_RIGHT_MOVE_UP		= 21,
		                      QUARTER_BTM_RIGHT_MOVE_RIGHT	= 22,
		                      QUARTER_BTM_LEFT_MOVE_DOWN	= 23,
		                      
		                      QUARTER_TOP_LEFT_MOVE_UP		= 24,
		                      QUARTER_TOP_RIGHT_MOVE_RIGHT	= 25,
		                      QUARTER_BTM_RIGHT_MOVE_DOWN	= 26,
		                      QUARTER_BTM_LEFT_MOVE_LEFT	= 27,
		                      
		                      QUARTER_STRIP_TOP_TOP_MOVE_UP	= 28,
		                      QUARTER_STRIP_TOP_CTR_MOVE_UP	= 29,
		                      QUARTER_STRIP_BTM_CTR_MOVE_DN	= 30,
		                      QUARTER_STRIP_BTM_BTM_MOVE_DN	= 31,
		                      
		                      QUARTER_STRIP_TOP_TOP_MOVE_RT	= 32,
		                      QUARTER_STRIP_TOP_CTR_MOVE_LF	= 33,
		                      QUARTER_STRIP_BTM_CTR_MOVE_RT	= 34,
		                      QUARTER_STRIP_BTM_BTM_MOVE_LF	= 35,
		                      
		                      QUARTER_STRIP_TOP_TOP_MOVE_LF	= 36,
		                      QUARTER_STRIP_TOP_CTR_MOVE_RT	= 37,
		                      QUARTER_STRIP_BTM_CTR_MOVE_LF	= 38,
		                      QUARTER_STRIP_BTM_BTM_MOVE_RT	= 39,
		                      
		                      QUARTER_STRIP_LFT_LFT_MOVE_LF	= 40,
		                      QUARTER_STRIP_LFT_CTR_MOVE_LF	= 41,
		                      QUARTER_STRIP_RGT_CTR_MOVE_RT	= 42,
		                      QUARTER_STRIP_RGT_RGT_MOVE_RT	= 43,
		                      
		                      QUARTER_STRIP_LFT_LFT_MOVE_UP	= 44,
		                      QUARTER_STRIP_LFT_CTR_MOVE_DN	= 45,
		                      QUARTER_STRIP_RGT_CTR_MOVE_UP	= 46,
		                      QUARTER_STRIP_RGT_RGT_MOVE_DN	= 47,
		                      
		                      QUARTER_STRIP_LFT_LFT_MOVE_DN	= 48,
		                      QUARTER_STRIP_LFT_CTR_MOVE_UP	= 49,
		                      QUARTER_STRIP_RGT_CTR_MOVE_DN	= 50,
		                      QUARTER_STRIP_RGT_RGT_MOVE_UP	= 51
	                         };
	
	
	/// <summary>
	/// Holds the four full-screen types as ints, and getRandomSingleCurtainFirstType returns one of
	/// them.
	/// </summary>
	public static int[] FIRST_CURTAIN_OPTIONS_FULLSCREEN = new int[]{(int)CURTAIN_TYPES.FULL_SCREEN_MOVE_UP,
		                                                             (int)CURTAIN_TYPES.FULL_SCREEN_MOVE_RT,
		                                                             (int)CURTAIN_TYPES.FULL_SCREEN_MOVE_DN,
		                                                             (int)CURTAIN_TYPES.FULL_SCREEN_MOVE_LF
	                                                                };
	
	/// <summary>
	/// Only the left-half and top-half types of the half-screen group are listed, six of its twelve
	/// members.
	/// </summary>
	public static int[] FIRST_CURTAIN_OPTIONS_HALFSCREEN = new int[]{(int)CURTAIN_TYPES.HALF_SCREEN_LEFT_MOVE_OUT,
		                                                             (int)CURTAIN_TYPES.HALF_SCREEN_LEFT_MOVE_UP,
		                                                             (int)CURTAIN_TYPES.HALF_SCREEN_LEFT_MOVE_DN,
		                                                             (int)CURTAIN_TYPES.HALF_SCREEN_TOP_MOVE_OUT,
		                                                             (int)CURTAIN_TYPES.HALF_SCREEN_TOP_MOVE_LF,
		 															 (int)CURTAIN_TYPES.HALF_SCREEN_TOP_MOVE_RT
	                                                                };
	
	/// <summary>
	/// From the quarter and strip groups, only the top-left quarter, top-strip and left-strip types
	/// are listed, nine values in all.
	/// </summary>
	public static int[] FIRST_CURTAIN_OPTIONS_QUARTERSCREEN = new int[]{(int)CURTAIN_TYPES.QUARTER_TOP_LEFT_MOVE_DIAG,
		                                                           (int)CURTAIN_TYPES.QUARTER_TOP_LEFT_MOVE_LEFT,
		                                                           (int)CURTAIN_TYPES.QUARTER_TOP_LEFT_MOVE_UP,
		                                                           (int)CURTAIN_TYPES.QUARTER_STRIP_TOP_TOP_MOVE_UP,
		                                                           (int)CURTAIN_TYPES.QUARTER_STRIP_TOP_TOP_MOVE_RT,
		                                                           (int)CURTAIN_TYPES.QUARTER_STRIP_TOP_TOP_MOVE_LF,
		                                                           (int)CURTAIN_TYPES.QUARTER_STRIP_LFT_LFT_MOVE_LF,
		                                                           (int)CURTAIN_TYPES.QUARTER_STRIP_LFT_LFT_MOVE_UP,
		                                                           (int)CURTAIN_TYPES.QUARTER_STRIP_LFT_LFT_MOVE_DN
																  }; 
	
	/// <summary>
	/// Maps a float drawn from Random.Range(0, n - 0.01) to an index. For n = 4 the draw lies in 0
	/// to 3.99, and Floor gives 0 to 3. The clamps keep the result in 0 to n-1 for any n of 1 or
	/// more. With n = 0 the first clamp gives 0, and the second then sets it to -1.
	/// </summary>
	private static int getRandomIndex(int pNumElements) {
		int myIndex = (int)Mathf.Floor(Random.Range(0f, pNumElements - 0.01f));
		
		if (myIndex < 0) { myIndex = 0; }
		if (myIndex >= pNumElements) { myIndex = pNumElements - 1; }
		
		return myIndex;
	}
	
	/// <summary>
	/// Each of the three pickers draws one position with getRandomIndex and returns the enum value
	/// stored there, not the position itself.
	/// </summary>
	public static int getRandomSingleCurtainFirstType() {
		int myIndex = getRandomIndex(FIRST_CURTAIN_OPTIONS_FULLSCREEN.Length);
		return FIRST_CURTAIN_OPTIONS_FULLSCREEN[myIndex];
	}
	
	public static int getRandomHalfCurtainFirstType() {
		int myIndex = getRandomIndex(FIRST_CURTAIN_OPTIONS_HALFSCREEN.Length);
		return FIRST_CURTAIN_OPTIONS_HALFSCREEN[myIndex];
	}
	
	public static int getRandomQuarterCurtainFirstType() {
		int myIndex = getRandomIndex(FIRST_CURTAIN_OPTIONS_QUARTERSCREEN.Length);
		return FIRST_CURTAIN_OPTIONS_QUARTERSCREEN[myIndex];
	}
	
	
	/// <summary>
	/// Width of each type as a fraction of the visible view width, indexed by curtain type;
	/// RecieveActivationData multiplies the view-to-sprite scale by it. Types 4 to 9 and 16 to 27
	/// take half the width, types 40 to 51 take a quarter, and the rest take the full width.
	/// </summary>
	private static float[] SCREEN_WIDTH_PROPORTION_FOR_TYPES = new float[]{ 1.0f,  1.0f,  1.0f,  1.0f,    //FULL SCREEN
		                                                                0.5f,  0.5f,  0.5f,  0.5f,	//HALF SCREEN LEFT/RIGHT
		                                                                0.5f,  0.5f,  1.0f,  1.0f,  //HALF SCREEN LEFT/RIGHT, HALF SCREEN TOP/BTM
		                                                                1.0f,  1.0f,  1.0f,  1.0f,  //HALF SCREEN TOP/BTM
		                                                                0.5f,  0.5f,  0.5f,  0.5f,  //QUARTER SCREEN TL TR BR BL
		                                                                0.5f,  0.5f,  0.5f,  0.5f,  //QUARTER SCREEN TL TR BR BL
		                                                                0.5f,  0.5f,  0.5f,  0.5f,  //QUARTER SCREEN TL TR BR BL
		                                                                1.0f,  1.0f,  1.0f,  1.0f,  //HORIZONTAL STRIPS
		                                                                1.0f,  1.0f,  1.0f,  1.0f,  //HORIZONTAL STRIPS
		                                                                1.0f,  1.0f,  1.0f,  1.0f,  //HORIZONTAL STRIPS
		                                                                0.25f, 0.25f, 0.25f, 0.25f, //VERTICAL STRIPS
		                                                                0.25f, 0.25f, 0.25f, 0.25f, //VERTICAL STRIPS
		                                                                0.25f, 0.25f, 0.25f, 0.25f  //VERTICAL STRIPS
	                                                                    };
	
	/// <summary>
	/// Height fraction per type, read the same way: types 10 to 27 take half the view height, types
	/// 28 to 39 take a quarter, and the rest take the full height.
	/// </summary>
	private static float[] SCREEN_HEIGHT_PROPORTION_FOR_TYPES = new float[]{ 1.0f,  1.0f,  1.0f,  1.0f,    //FULL SCREEN
		                                                                     1.0f,  1.0f,  1.0f,  1.0f,	//HALF SCREEN LEFT/RIGHT
		                                                                     1.0f,  1.0f,  0.5f,  0.5f,  //HALF SCREEN LEFT/RIGHT, HALF SCREEN TOP/BTM
		                                                                     0.5f,  0.5f,  0.5f,  0.5f,  //HALF SCREEN TOP/BTM
		                                                                     0.5f,  0.5f,  0.5f,  0.5f,  //QUARTER SCREEN TL TR BR BL
		                                                                     0.5f,  0.5f,  0.5f,  0.5f,  //QUARTER SCREEN TL TR BR BL
		                                                                     0.5f,  0.5f,  0.5f,  0.5f,  //QUARTER SCREEN TL TR BR BL
		                                                                     0.25f, 0.25f, 0.25f, 0.25f, //HORIZONTAL STRIPS
		                                                                     0.25f, 0.25f, 0.25f, 0.25f, //HORIZONTAL STRIPS
		                                                                     0.25f, 0.25f, 0.25f, 0.25f, //HORIZONTAL STRIPS
		                                                                     1.0f,  1.0f,  1.0f,  1.0f,  //VERTICAL STRIPS
		                                                                     1.0f,  1.0f,  1.0f,  1.0f,  //VERTICAL STRIPS
		                                                                     1.0f,  1.0f,  1.0f,  1.0f   //VERTICAL STRIPS
	                                                                         };
	
	
	/// <summary>
	/// Resting x per type, in units of half the view width measured from x = 0. For a left half
	/// (type 4), -0.5 gives -viewWid/4, the middle of the left half. The vertical-strip values
	/// -0.75, -0.25, 0.25 and 0.75 give the middles of four quarter-width columns.
	/// </summary>
	private static float[] FULLY_ON_VIEWPORT_X_TRANSLATE_FOR_TYPES = new float[]{ 0.00f, 0.00f, 0.00f, 0.00f,	//FULL SCREEN: centered
                                                                              -0.5f, 0.5f, -0.5f, 0.5f,     //HALF SCREEN LEFT/RIGHT
                                                                              -0.5f, 0.5f, 0.00f, 0.00f,    //HALF SCREEN LEFT/RIGHT, HALF SCREEN TOP/BTM
                                                                              0.00f, 0.00f, 0.00f, 0.00f,   //HALF SCREEN TOP/BTM
                                                                              -0.5f, 0.5f, 0.5f, -0.5f,     //QUARTER SCREEN TL TR BR BL
                                                                              -0.5f, 0.5f, 0.5f, -0.5f,     //QUARTER SCREEN TL TR BR BL
                                                                              -0.5f, 0.5f, 0.5f, -0.5f,     //QUARTER SCREEN TL TR BR BL
                                                                              0.00f, 0.00f, 0.00f, 0.00f,   //HORIZONTAL STRIPS: centered
                                                                              0.00f, 0.00f, 0.00f, 0.00f,   //HORIZONTAL STRIPS: centered
                                                                              0.00f, 0.00f, 0.00f, 0.00f,   //HORIZONTAL STRIPS: centered
                                                                              -0.75f, -0.25f, 0.25f, 0.75f, //VERTICAL STRIPS
                                                                              -0.75f, -0.25f, 0.25f, 0.75f, //VERTICAL STRIPS
                                                                              -0.75f, -0.25f, 0.25f, 0.75f  //VERTICAL STRIPS
	                                                                        };
	
	/// <summary>
	/// Resting y per type, in half view heights from the camera's y, which setRenderDetails adds. A
	/// top half (type 10) uses 0.5, placing it viewHgt/4 above the middle. The horizontal strips
	/// use 0.75 down to -0.75, one value per row of four.
	/// </summary>
	private static float[] FULLY_ON_VIEWPORT_Y_TRANSLATE_FOR_TYPES = new float[]{ 0.00f,  0.00f, 0.00f, 0.00f,	  //FULL SCREEN: centered
		                                                                          0.00f,  0.00f, 0.00f, 0.00f,    //HALF SCREEN LEFT/RIGHT
		                                                                          0.00f,  0.00f, 0.5f,  -0.5f,    //HALF SCREEN LEFT/RIGHT, HALF SCREEN TOP/BTM
		                                                                          0.5f,  -0.5f,  0.5f,  -0.5f,	  //HALF SCREEN TOP/BTM
		                                                                          0.5f,   0.5f,  -0.5f, -0.5f,    //QUARTER SCREEN TL TR BR BL
		                                                                          0.5f,   0.5f,  -0.5f, -0.5f,    //QUARTER SCREEN TL TR BR BL
		                                                                          0.5f,   0.5f,  -0.5f, -0.5f,    //QUARTER SCREEN TL TR BR BL
		                                                                          0.75f,  0.25f, -0.25f, -0.75f,   //HORIZONTAL STRIPS
		                                                                          0.75f,  0.25f, -0.25f, -0.75f,   //HORIZONTAL STRIPS
		                                                                          0.75f,  0.25f, -0.25f, -0.75f,   //HORIZONTAL STRIPS
		                                                                          0.00f,  0.00f, 0.00f, 0.00f,     //VERTICAL STRIPS: centered
		                                                                          0.00f,  0.00f, 0.00f, 0.00f,     //VERTICAL STRIPS: centered
		                                                                          0.00f,  0.00f, 0.00f, 0.00f      //VERTICAL STRIPS: centered
	                                                                            };
	
	/// <summary>
	/// Off-screen x per type, in the same units. For a full screen moving right (type 1), 2.1 x
	/// halfWid = 1.05 viewWid. A view-wide panel centred there spans 0.55 to 1.55 view widths, past
	/// the right edge at 0.5. Entries equal to the resting value, such as the last two
	/// vertical-strip rows, leave that axis still.
	/// </summary>
	private static float[] FULLY_OFF_VIEWPORT_X_TRANSLATE_FOR_TYPES = new float[]{ 0.0f, 2.1f, 0.0f, -2.1f,	//FULL SCREEN
		                                                                           -1.75f, 1.75f, -0.5f, 0.5f,	//HALF SCREEN LEFT/RIGHT
		                                                                            -0.5f, 0.5f, 0f, 0.0f,      //HALF SCREEN LEFT/RIGHT, HALF SCREEN TOP/BTM
		                                                                            2.1f, -2.1f, -2.1f, 2.1f,   //HALF SCREEN TOP/BTM
		                                                                            -1.75f, 1.75f, 1.75f, -1.75f,  //QUARTER SCREEN TL TR BR BL
		                                                                            -1.75f, 0.5f, 1.75f, -0.5f,    //QUARTER SCREEN TL TR BR BL
		                                                                            -0.5f, 1.75f, 0.5f, -1.75f,    //QUARTER SCREEN TL TR BR BL
		                                                                            0.0f, 0.0f, 0.0f, 0.0f,     //HORIZONTAL STRIPS
		                                                                            2.1f, -2.1f, 2.1f, -2.1f,   //HORIZONTAL STRIPS
		                                                                            -2.1f, 2.1f, -2.1f, 2.1f,   //HORIZONTAL STRIPS
		                                                                            -2.5f, -1.5f, 1.5f, 2.5f,   //VERTICAL STRIPS
		                                                                            -0.75f, -0.25f, 0.25f, 0.75f, //VERTICAL STRIPS
		                                                                            -0.75f, -0.25f, 0.25f, 0.75f  //VERTICAL STRIPS
	                                                                             };
	
	/// <summary>
	/// Off-screen y per type. A left half moving up (type 6) keeps its resting x and rises to 2.1 x
	/// halfHgt, just over one view height above the middle. The last two horizontal-strip rows keep
	/// their resting y, so those strips slide sideways only.
	/// </summary>
	private static float[] FULLY_OFF_VIEWPORT_Y_TRANSLATE_FOR_TYPES = new float[]{ 2.1f, 0.0f, -2.1f, 0.0f,	//FULL SCREEN
		                                                                           0f, 0.0f, 2.1f, -2.1f,	//HALF SCREEN LEFT/RIGHT
		                                                                            -2.1f, 2.1f, 1.75f, -1.75f, //HALF SCREEN LEFT/RIGHT, HALF SCREEN TOP/BTM
		                                                                            0.5f, -0.5f, 0.5f, -0.5f,   //HALF SCREEN TOP/BTM
		                                                                            1.75f, 1.75f, -1.75f, -1.75f,  //QUARTER SCREEN TL TR BR BL
		                                                                            0.5f, 1.75f, -0.5f, -1.75f,    //QUARTER SCREEN TL TR BR BL
		                                                                            1.75f, 0.5f, -1.75f, -0.5f,    //QUARTER SCREEN TL TR BR BL
		                                                                            2.5f, 1.5f, -1.5f, -2.5f,      //HORIZONTAL STRIPS
		                                                                            0.75f, 0.25f, -0.25f, -0.75f,  //HORIZONTAL STRIPS
		                                                                            0.75f, 0.25f, -0.25f, -0.75f,  //HORIZONTAL STRIPS
		                                                                            0.0f, 0.0f, 0.0f, 0.0f,        //VERTICAL STRIPS
		                                                                            2.1f, -2.1f, 2.1f, -2.1f,      //VERTICAL STRIPS
		                                                                            -2.1f, 2.1f, -2.1f, 2.1f       //VERTICAL STRIPS
	                                                                             };
	
	//CURTAIN TYPE = One of CURTAIN_TYPES, clamped to the valid range
	//STARTS-OFF-SCREEN = Boolean: TRUE = Start off screen and animate onto screen (translating, scaling, rotating and/or fading in)
	//STARTS-ON-SCREEN = Boolean: TRUE = Start ON screen and animate off
	//TRANSLATES = Boolean: TRUE = Translation somewhere (up or dn, lf or rt).  IF FALSE the curtain stays at its on-screen position
	//SCALES-X = Boolean: TRUE = scales horizontal while on-the-move
	//SCALES-Y = Boolean: TRUE = scales vertical while on-the-move
	//ROTATES-CW / ROTATES-CCW = Boolean: TRUE = rotates CW or CCW; if BOTH FALSE rotation stays 0f
	//FADES = Boolean: TRUE = fades either in or out, or if FALSE = alpha == 1f always
	//ROTATE-DEGREES-TOTAL = Float: Degrees to rotate while on-the-move
	//TOTAL-ANIMATION-TIME-IN-SECS = Float time until the animation is complete
	//HOLD-ACTIVATION = Boolean:  TRUE = Place the curtain and hold until beginAnimation() is called...IFF false JUST RUN-the-animation.
	
	
	public void RecieveActivationData(int pCurtainType,
		                              bool pStartOffScreen,
		                              bool pStartOnScreen,
		                              bool pTranslates,
		                              bool pScalesX,
	                                  bool pScalesY,
		                              bool pRotatesCW,
		                              bool pRotatesCCW,
		                              bool pFades,
		                              float pRotateDegreesTotal,
		                              float pTotalAnimTime,
		                              bool pHoldForActivation ) {
		
		// A held curtain is still placed and drawn by this call; Update only stops advancing its
		// timer until beginAnimation clears this flag.
		animationIsHeld = pHoldForActivation;
		
		// Clamping keeps every table lookup below inside the 52 entries, so an out-of-range type
		// becomes type 0 or type 51 instead of throwing.
		if (pCurtainType < 0) { pCurtainType = 0; }
		if (pCurtainType > 51) { pCurtainType = 51; }
		
		curtainType = pCurtainType;
		// Both completion flags are cleared so a reused curtain starts over. If both start flags
		// are set, the positions come from the moving-on branch below, but Update finishes the run
		// as a move off. If neither is set, the timer never advances and the ratio stays 0.
		isFullyOff = false;
		isFullyOn = false;
		isMovingOn = pStartOffScreen;
		isMovingOff = pStartOnScreen;
		isTranslating = pTranslates;
		isScalingX = pScalesX;
		isScalingY = pScalesY;
		isRotatingCW = pRotatesCW;
		isRotatingCCW = pRotatesCCW;
		isFading = pFades;
		
		// pTotalAnimTime becomes the divisor of Update's progress ratio, which is computed even
		// while held, so it is expected to be above zero.
		timeElapsedOnAnim = 0;
		totalTimeForAnim = pTotalAnimTime;
		
		// The renderer must already have a sprite, because its bounds give the unscaled size that
		// the view size is divided by.
		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		float xProportOfScreen = SCREEN_WIDTH_PROPORTION_FOR_TYPES[pCurtainType];   //So for FullScreen, it'll be 1.0f...it's the proportion that X is relative to FULL WIDTH
		float yProportOfScreen = SCREEN_HEIGHT_PROPORTION_FOR_TYPES[pCurtainType];   //So for FullScreen, it'll be 1.0f...it's the proportion that Y is relative to FULL HEIGHT
		
		float spriteWid = rend.sprite.bounds.size.x;
		float spriteHgt = rend.sprite.bounds.size.y;
		
		// View size in world units, taken from the CameraPlacement singleton, which must exist
		// when this runs.
		float viewWid =  (float)(CameraPlacement.Instance.getViewVisibleWidthUnits());
		float viewHgt = (float)(CameraPlacement.Instance.getViewHeightUnits());

		
		// Scale that stretches the sprite to its share of the view. With a view 10 units wide, a
		// sprite 2 units wide and proportion 0.5, xScaleMaster = (10 / 2) x 0.5 = 2.5, which makes
		// the sprite 5 units wide. Each axis is scaled separately, so the sprite's aspect is not
		// kept.
		xScaleMaster = ( viewWid / spriteWid ) * xProportOfScreen;
		yScaleMaster = ( viewHgt / spriteHgt ) * yProportOfScreen;
		//NOTE: At proportion 1.0f the sprite covers the full screen: QUARTER_CURTAINS use 0.5f of it on each axis
		
		
		float HALFVIEWPORTX = viewWid*0.5f;
		// The tables are in half-view units, so multiplying by these turns 1.0 into the view's
		// edge and 0.5 into the middle of one half, both measured from the centre.
		float HALFVIEWPORTY = viewHgt*0.5f;
		
		
		// Moving on: every value starts from its hidden state and ends at the resting state, which
		// is alpha 1, rotation 0, full scale and the resting position.
		if (pStartOffScreen) {
		
			if (pFades) {
				alphaCur = 0;
				alphaFrom = 0;
				alphaTo = 1.0f;
			}
			else {
				alphaCur = 1.0f;
				alphaFrom = 1.0f;
				alphaTo = 1.0f;
			}
			// A CW curtain starts at +pRotateDegreesTotal and falls to 0, and in the moving-off
			// branch it falls from 0 to -pRotateDegreesTotal. Both therefore decrease the z angle,
			// which Unity's default 2D view shows as clockwise. CW wins if both rotation flags are
			// set.
			if (pRotatesCW) {
				rotateCur = 0;
				rotateTo = 0;
				rotateFrom = 1.0f * (pRotateDegreesTotal);
			}
			else if (pRotatesCCW) {
				rotateCur = 0;
				rotateTo = 0;
				rotateFrom = -1.0f * (pRotateDegreesTotal);
			}
			else {
				rotateCur = 0;
				rotateFrom = 0;
				rotateTo = 0;
			}
			
			// A scaling axis grows from 0, while a non-scaling axis holds xScaleMaster for the
			// whole run.
			if (pScalesX) {
				xScaleCur = 0;
				xScaleFrom = 0;
				xScaleTo = xScaleMaster;
			}
			else {
				xScaleCur = xScaleMaster;
				xScaleFrom = xScaleMaster;
				xScaleTo = xScaleMaster;
			}
			
			if (pScalesY) {
				yScaleCur = 0;
				yScaleFrom = 0;
				yScaleTo = yScaleMaster;
			}
			else {
				yScaleCur = yScaleMaster;
				yScaleFrom = yScaleMaster;
				yScaleTo = yScaleMaster;
			}
			
			translateTo.x = FULLY_ON_VIEWPORT_X_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTX;
			translateTo.y = FULLY_ON_VIEWPORT_Y_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTY;
			
			// Without translation, From and To are both the resting position, so the curtain
			// animates in place.
			if (!(pTranslates)) {
				translateFrom.x = translateTo.x;
				translateFrom.y = translateTo.y;
			} else {
		
				translateFrom.x = FULLY_OFF_VIEWPORT_X_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTX;
				translateFrom.y = FULLY_OFF_VIEWPORT_Y_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTY;
			}
			
			// Cur starts at From so that setRenderDetails, called at the end, draws the start
			// pose.
			translateCur.x = translateFrom.x;
			translateCur.y = translateFrom.y;
		}
		else {
			//Animation running off-screen:
			
			if (pFades) {
				// Moving off mirrors the branch above: every value starts at the resting state and
				// ends hidden, and alpha falls to 0 only when fading.
				alphaCur = 1.0f;
				alphaFrom = 1.0f;
				alphaTo = 0;
			}
			else {
				alphaCur = 1.0f;
				alphaFrom = 1.0f;
				alphaTo = 1.0f;
			}
			// CW rotates from 0 to -degrees and CCW from 0 to +degrees.
			if (pRotatesCW) {
				rotateCur = 0;
				rotateFrom = 0;
				rotateTo = -1.0f * (pRotateDegreesTotal);
			}
			else if (pRotatesCCW) {
				rotateCur = 0;
				rotateFrom = 0;
				rotateTo = 1.0f * (pRotateDegreesTotal);
			}
			else {
				rotateCur = 0;
				rotateFrom = 0;
				rotateTo = 0;
			}
			
			if (pScalesX) {
				xScaleCur = xScaleMaster;
				xScaleFrom = xScaleMaster;
				xScaleTo = 0;
			}
			else {
				xScaleCur = xScaleMaster;
				xScaleFrom = xScaleMaster;
				xScaleTo = xScaleMaster;
			}
			
			if (pScalesY) {
				yScaleCur = yScaleMaster;
				yScaleFrom = yScaleMaster;
				yScaleTo = 0;
			}
			else {
				yScaleCur = yScaleMaster;
				yScaleFrom = yScaleMaster;
				yScaleTo = yScaleMaster;
			}
			
			// The resting position is now the start, and the off-screen position is the target.
			translateFrom.x = FULLY_ON_VIEWPORT_X_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTX;
			translateFrom.y = FULLY_ON_VIEWPORT_Y_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTY;
			
			if (!(pTranslates)) {
				translateTo.x = translateFrom.x;
				translateTo.y = translateFrom.y;
			} else {
				
				translateTo.x = FULLY_OFF_VIEWPORT_X_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTX;
				translateTo.y = FULLY_OFF_VIEWPORT_Y_TRANSLATE_FOR_TYPES[pCurtainType] * HALFVIEWPORTY;
				
			}
			
			translateCur.x = translateFrom.x;
			translateCur.y = translateFrom.y;
		}
		
		// ActivateItem turns the object on and sets the flag that Update checks. setRenderDetails
		// then applies the start pose at once, before any Update runs.
		ActivateItem();
		setRenderDetails();
	}
	
	/// <summary>
	/// Writes the Cur values to the transform and renderer, keeping the existing z of position and
	/// scale. Only y is shifted, by the camera's y when a CameraPlacement instance exists; x is
	/// used as stored.
	/// </summary>
	private void setRenderDetails() {
		Transform myTransform = GetComponent(typeof(Transform)) as Transform;
		
		float yAdjustedForCameraUnits = translateCur.y;
		
		if (CameraPlacement.Instance != null) {
			yAdjustedForCameraUnits = translateCur.y + CameraPlacement.Instance.getCameraYPos();
		}
		
		myTransform.position = new Vector3(translateCur.x, yAdjustedForCameraUnits, myTransform.position.z);
		myTransform.localScale = new Vector3(xScaleCur, yScaleCur, myTransform.localScale.z);
		myTransform.localRotation = Quaternion.Euler(0, 0, rotateCur);
		
		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		// Only alpha is replaced, so the renderer's existing RGB tint is kept.
		Color rendColor = rend.color;
		rendColor.a = alphaCur;
		rend.color = rendColor;
	}
		
	
	/// <summary>
	/// isFullyOff turns true once a move off completes and isFullyOn once a move on completes;
	/// RecieveActivationData clears both.
	/// </summary>
	public bool isCompleteAndOff() { return isFullyOff; }
	public bool isCompleteAndOn() { return isFullyOn; }
	
	
	/// <summary>
	/// Set by ActivateItem and cleared by DisableItem; Update does nothing while it is false.
	/// </summary>
	private bool liveAndOnScreen;
	private int curtainType;
	private bool isFullyOff;
	private bool isFullyOn;
	private bool isMovingOn;
	private bool isMovingOff;
	private bool isTranslating;
	private bool isScalingX;
	private bool isScalingY;
	private bool isRotatingCW;
	private bool isRotatingCCW;
	private bool isFading;
	/// <summary>
	/// True from a held RecieveActivationData until beginAnimation; it freezes the timer but not
	/// the per-frame redraw.
	/// </summary>
	private bool animationIsHeld;
	
	
	private float timeElapsedOnAnim;
	private float totalTimeForAnim;
	
	/// <summary>
	/// Each From/To/Cur group follows one pattern: RecieveActivationData sets From and To once per
	/// activation, and Update recomputes Cur from them each frame.
	/// </summary>
	private float alphaFrom;
	private float alphaTo;
	private float alphaCur;

	/// <summary>
	/// Full-size scale for the current type, recomputed on each activation and used as a scale
	/// endpoint.
	/// </summary>
	private float xScaleMaster;
	private float yScaleMaster;
	
	private float xScaleFrom;
	private float xScaleTo;
	private float xScaleCur;

	private float yScaleFrom;
	private float yScaleTo;
	private float yScaleCur;

	private float rotateFrom;
	private float rotateTo;
	private float rotateCur;

	/// <summary>
	/// These positions are relative to x = 0 and the camera's y; setRenderDetails adds the camera
	/// offset.
	/// </summary>
	private Vector2 translateFrom;
	private Vector2 translateTo;
	private Vector2 translateCur;

	/// <summary>
	/// Each curtain hides itself on waking and only shows and animates after RecieveActivationData
	/// activates it.
	/// </summary>
	void Awake() {
		translateFrom = new Vector2(0f, 0f);
		translateTo = new Vector2(0f, 0f);
		translateCur = new Vector2(0f, 0f);
		DisableItem();
	}
	
	
	private void ActivateItem() {
		this.gameObject.SetActive(true);
		liveAndOnScreen = true;
	}
	
	/// <summary>
	/// Hides the object and clears the live flag. A finished curtain stays active and live until
	/// this is called.
	/// </summary>
	public void DisableItem() {
		this.gameObject.SetActive(false);
		liveAndOnScreen = false;
	}
	
	public bool isLiveOnScreen() {
		return liveAndOnScreen;
	}
	
	/// <summary>
	/// Only clears the hold and leaves the timer as it is, so calling it on an unheld curtain
	/// changes nothing.
	/// </summary>
	public void beginAnimation() {
		animationIsHeld = false;
	}

	/// <summary>
	/// Each frame this advances the timer unless held, marks completion when the total is reached,
	/// then recomputes and draws every value. Once isFullyOff is set, later frames skip the whole
	/// block and the last pose stays drawn.
	/// </summary>
	void Update() {
		
		if ((isLiveOnScreen())) {
			if (!(isFullyOff)) {
				if (!animationIsHeld) {
					if (isMovingOff || isMovingOn) {
						// Time moves only while one of the moving flags is set.
						timeElapsedOnAnim += Time.deltaTime;
						
						if (timeElapsedOnAnim >= totalTimeForAnim) {
							// Clamping makes the final ratio exactly 1, so the last frame feeds
							// the To values in as the linear input.
							timeElapsedOnAnim = totalTimeForAnim;
							
							// isMovingOff is checked first, so a curtain flagged both ways
							// completes as fully off.
							if (isMovingOff) {
								isMovingOff = false;
								isFullyOff = true;
							} else {
								isMovingOn = false;
								isFullyOn = true;
							}
						}
					}
				}

				// Runs from 0 to 1; while held, it stays at whatever the timer had reached.
				float pRatioElapsed = timeElapsedOnAnim / totalTimeForAnim;
				
				// Curves are picked each frame from the moving flags: a move off accelerates away,
				// a move on decelerates in, and alpha is linear either way. On the completing
				// frame the flag has already been cleared, so that frame, and every later frame
				// after a move on, uses CURVE_ACCDEC.
				int translateEaseCurve = Accelerator.CURVE_ACCDEC;
				int scaleEaseCurve = Accelerator.CURVE_ACCDEC;
				int rotateEaseCurve = Accelerator.CURVE_ACCDEC;
				int alphaEaseCurve = Accelerator.CURVE_ACCDEC;
				
				if (isMovingOff) {
					translateEaseCurve = Accelerator.CURVE_ACCEL;
					scaleEaseCurve = Accelerator.CURVE_ACCEL;
					rotateEaseCurve = Accelerator.CURVE_ACCEL;
					alphaEaseCurve = Accelerator.CURVE_LINEAR;
				}
				else if (isMovingOn) {
					translateEaseCurve = Accelerator.CURVE_DECEL;
					scaleEaseCurve = Accelerator.CURVE_DECEL;
					rotateEaseCurve = Accelerator.CURVE_DECEL;
					alphaEaseCurve = Accelerator.CURVE_LINEAR;
				}
				
				//Translation
				float myYantic = translateFrom.x + ((translateTo.x - translateFrom.x)*pRatioElapsed);
				// Each value is first interpolated linearly between From and To, then passed with
				// both endpoints and the curve id to Accelerator.linearValueToCurve, whose result
				// becomes Cur.
				translateCur.x = Accelerator.linearValueToCurve(myYantic,
					                                            translateFrom.x,
					                                            translateTo.x,
					                                            translateEaseCurve);
				
				myYantic = translateFrom.y + ((translateTo.y - translateFrom.y)*pRatioElapsed);
				translateCur.y = Accelerator.linearValueToCurve(myYantic,
					                                            translateFrom.y,
					                                            translateTo.y,
					                                            translateEaseCurve);
				
				// Scale, rotation and alpha follow the same linear-then-curve pattern, each with
				// its own curve id.
				xScaleCur = xScaleFrom + ((xScaleTo - xScaleFrom)*pRatioElapsed);
				xScaleCur = Accelerator.linearValueToCurve(xScaleCur, xScaleFrom, xScaleTo, scaleEaseCurve);
				
				yScaleCur = yScaleFrom + ((yScaleTo - yScaleFrom)*pRatioElapsed);
				yScaleCur = Accelerator.linearValueToCurve(yScaleCur, yScaleFrom, yScaleTo, scaleEaseCurve);
				
				rotateCur = rotateFrom + ((rotateTo - rotateFrom)*pRatioElapsed);
				rotateCur = Accelerator.linearValueToCurve(rotateCur, rotateFrom, rotateTo, rotateEaseCurve);
				
				alphaCur = alphaFrom + ((alphaTo - alphaFrom)*pRatioElapsed);
				alphaCur = Accelerator.linearValueToCurve(alphaCur, alphaFrom, alphaTo, alphaEaseCurve);
				
				// Runs every frame while the curtain is live and not fully off, held frames
				// included.
				setRenderDetails();
			}
		}
	}
	
}
