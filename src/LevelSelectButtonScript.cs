/*
 * Drives one button on the level-select screen: a sprite whose frame comes from saved progress
 * (theme, lock, trophy, video flash) and whose position, scale, rotation and alpha tween between
 * numbered preset stages. setType must run first; it fixes the type, caches the raw sprite size
 * and snaps every value to stage 0. startAnimating sets from/to targets, Update advances the tween
 * each frame and always ends with SetTransform. For the sixteen level types, both base and state,
 * SetTransform swaps the tweened position and scale for a 4x4 grid slot worked out from the camera
 * view, so only rotation and alpha animate; isPointWithinHotspot tests against those written
 * values.
 */
using UnityEngine;

public class LevelSelectButtonScript : MonoBehaviour {
	
	// ================================================================================================
	// enums
	// stuff
	// ================================================================================================
	
	public enum BUTTON_TYPES {
		/// <summary>
		/// Index 0 is EXIT, 1-16 are the base buttons for levels 1-16, 17-32 the state buttons for
		/// the same levels, 33 PLAY_VIDEO and MAX is 34; GetPresetArray and getImageNum test these
		/// as the bare numbers 0 and 33.
		/// </summary>
		EXIT = 0,
		LEVEL_01_BASE,
		LEVEL_02_BASE,
		LEVEL_03_BASE,
		LEVEL_04_BASE,
		LEVEL_05_BASE,
		LEVEL_06_BASE,
		LEVEL_07_BASE,
		LEVEL_08_BASE,
		LEVEL_09_BASE,
		LEVEL_10_BASE,
		LEVEL_11_BASE,
		LEVEL_12_BASE,
		LEVEL_13_BASE,
		LEVEL_14_BASE,
		LEVEL_15_BASE,
		LEVEL_16_BASE,
		LEVEL_01_STATE,
		LEVEL_02_STATE,
		LEVEL_03_STATE,
		LEVEL_04_STATE,
		LEVEL_05_STATE,
		LEVEL_06_STATE,
		LEVEL_07_STATE,
		LEVEL_08_STATE,
		LEVEL_09_STATE,
		LEVEL_10_STATE,
		LEVEL_11_STATE,
		LEVEL_12_STATE,
		LEVEL_13_STATE,
		LEVEL_14_STATE,
		LEVEL_15_STATE,
		LEVEL_16_STATE,
		PLAY_VIDEO,
		MAX
	}
	/// <summary>
	/// Returns 34, the count of real button types before MAX.
	/// </summary>
	public static int GET_TOTAL_BUTTONS() {
		return (int)BUTTON_TYPES.MAX;
	}
	
	// ================================================================================================
	// member vars
	// stuff
	// ================================================================================================

	public Sprite[] availableFrames;
	/// <summary>
	/// A BUTTON_TYPES value stored as an int; it must be set through setType before any frame,
	/// preset or grid lookup.
	/// </summary>
	int buttonType;
	// buttons remember their state?
	bool buttonSelected;
	/// <summary>
	/// The level currently highlighted on the screen, passed in by selectButton and deselectButton;
	/// calcLevelScale shrinks every level button whose level differs from it.
	/// </summary>
	int curLevelSelected;
	
	// top level transform data
	float xpFrom;
	float xpTo;
	/// <summary>
	/// Base is the tweened value from Update; actual is what SetTransform last wrote, which for
	/// level buttons is the grid value instead of the base.
	/// </summary>
	float xpCurBase;
	float xpCurActual;
	int xpAccelType;
	
	float ypFrom;
	float ypTo;
	float ypCurBase;
	float ypCurActual;
	int ypAccelType;
	
	float scaleFrom;
	float scaleTo;
	float scaleCurBase;
	float scaleCurActual;
	int scaleAccelType;
	
	float rotateFrom;
	float rotateTo;
	/// <summary>
	/// Rotation and alpha have no base/actual split because every button type animates them
	/// directly.
	/// </summary>
	float rotateCur;
	int rotateAccelType;
	
	float alphaFrom;
	float alphaTo;
	float alphaCur;
	int alphaAccelType;
	
	// other member vars    
	int currentPresetNum;
		
	bool animationInProgress;
	int presetAnimatingTo;
	float timeElapsedOnAnim;
	float totalTimeForAnim;
	
	float rawSpriteWid;
	float rawSpriteHgt;
	
	// ================================================================================================
	// member funcs
	// stuff
	// ================================================================================================
	
	static bool isButtonForLevelBase(int pIconNum) {
		// True for 1-16, the LEVEL_xx_BASE range.
		if ((pIconNum >= 1) && (pIconNum <= 16)) {
			return true;
		}
		return false;
	}
	static bool isButtonForLevelState(int pIconNum) {
		// True for 17-32, the LEVEL_xx_STATE range.
		if ((pIconNum >= 17) && (pIconNum <= 32)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps a level button type to its level through ICONS_MAP_TO_LEVEL, e.g. LEVEL_04_STATE (20)
	/// gives 4; every other type gives -1.
	/// </summary>
	static int getLevelThatButtonMapsTo(int pIconNum) {
		if (isButtonForLevelBase(pIconNum) || isButtonForLevelState(pIconNum)) {
			return ICONS_MAP_TO_LEVEL[pIconNum];
		}
		return -1;
	}
	
	// level stage: base
	// 1 2 3 4
	// 5 6 7 8
	// 9 10 11 12
	// 13 14 15 16
		
	// level stage: states
	// 1 2 3 4
	// 5 6 7 8
	// 9 10 11 12
	// 13 14 15 16
	
	static int[] ICONS_MAP_TO_LEVEL = new int[] {
	   -1,	// OUT OF BOUNDS
	// BASE
		1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16,
	// STATES
		1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16,
	   -1	// OUT OF BOUNDS
	};
	

	void Awake() {
	}
	
	// Hard code these values just bc Unity sucks.
	
	// exit
	private static float[] EXIT_TRANSFORM_DATA_VP = new float[] {
		// start preset (things start invisible (a = 0) so they kind of compress/stretch in and out of existence)
		//  ALL VALUES ARE (CENTER PIVOT)
		// start,
		-1.2f, -1.2f,							// preset pos
		0f, 0f, -180f,							// preset rotation
		0f,										// preset alpha
		// level0,
		-1.2f, -1.2f,	  0f, 0f,		// preset pos, width, height
		-180f, 0f,									// preset rotation, alpha
		// level0.2,
		-1.2f,  -1.2f,   0f,  0f,
		-180, 0,
		// level0.4,
		-0.75f,  -0.75f,   0.125f,  0.15f,
		0, 1,
		// level0.6,
		-1.2f,  -1.2f,   0f,  0f,
		-180, 0,
		// level0.8,
		-1.2f,  -1.2f,   0f,  0f,
		-180, 0,
		// offscreen
		0f, 2f,
		0f, 0f, -180f,
		0f
		};
	
	// play en
	private static float[] PLAY_EN_TRANSFORM_DATA_VP = new float[] {
		// start preset
		-1.2f, -1.2f,							// preset pos
		0f, 0f, -180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		-1.2f, -1.2f,	  0f, 0f,		// preset pos, width, height
		-180f, 0f,									// preset rotation, alpha
		// preset center
		-1.2f,  -1.2f,   0f,  0f,
		-180, 0,
		// preset right (good)
		0f,  0.75f,   0.125f,  0.15f,
		0, 1,
		// preset offscreen left
		-1.2f,  -1.2f,	  0f,  0f,
		-180, 0,
		// preset offscreen right
		-1.2f,  -1.2f,	  0f,  0f,
		-180, 0,
		// preset end
		0f, 2f,
		0f, 0f, -180f,
		0f
		};
	
	// generic transform
	private static float[] GENERIC_TRANSFORM_DATA_VP = new float[] {
		// start preset
		-1.2f, -1.2f,							// preset pos
		0f, 0f, -180f,							// preset rotation
		0f,										// preset alpha
		// preset left
		-1.2f, -1.2f,	  0f, 0f,		// preset pos, width, height
		-180f, 0f,									// preset rotation, alpha
		// preset center
		-1.2f,  -1.2f,   0f,  0f,
		-180, 0,
		// preset right
		0f, 0f,   0.15f,  0.15f,
		0, 1,
		// preset offscreen left
		-1.2f,  -1.2f,	  0f,  0f,
		-180, 0,
		// preset offscreen right
		-1.2f,  -1.2f,	  0f,  0f,
		-180, 0,
		// preset end
		0f, 2f,
		0f, 0f, -180f,
		0f
		};
	
	/// <summary>
	/// Type 0 (EXIT) and 33 (PLAY_VIDEO) have their own stage tables; all level types share the
	/// generic one, whose position and scale SetTransform then replaces, so only its rotation and
	/// alpha are seen.
	/// </summary>
	float[] GetPresetArray() {
		if (buttonType == 0) {
			return EXIT_TRANSFORM_DATA_VP;
		}
		else if (buttonType == 33) {// PLAY VIDEO
			return PLAY_EN_TRANSFORM_DATA_VP;
		}
		return GENERIC_TRANSFORM_DATA_VP;
	}
	
	// Use this for initialization
	void Start () {
		// Parks the object far away at zero scale; Update calls SetTransform every frame, so this
		// lasts only until the first Update.
		Transform cachedTransform = GetComponent<Transform>();
		cachedTransform.position = new Vector3(-1000f, -1000f, cachedTransform.position.z);
		cachedTransform.localScale = new Vector3(0f, 0f, cachedTransform.localScale.z);
		
	}
	
	// gets the right array index
	int getImageNum() {
		
		// check selected status
		int status = 0;
		// The frame index is a base plus 1 when selected, so frames come in pairs; the highest
		// index reached is 22, so availableFrames needs at least 23 entries.
		if (buttonSelected == true) {
			status = 1;
		}
		
		// check button type
		int baseImageNum = 0;
		if (buttonType == 0) {
			baseImageNum = 0;
		}
		else if (buttonType == 33) {
			// The video button uses frames 21/22 and shows 22 whenever saved progress asks it to
			// flash, even when not selected.
			baseImageNum = 21;
			if (PersistentLocalScript.Instance.ShouldFlashVideoButtonToSelected()) {
				status = 1;			
			}
		}
		else if (isButtonForLevelBase(buttonType)) {
			// Base level buttons pick a frame pair by the theme saved for their level, e.g. level
			// 3 on SAND while selected gives 6 + 1 = 7; a theme matching none of these keeps base
			// 0, the exit frames.
			int levelThatButtonMapsTo = getLevelThatButtonMapsTo(buttonType);
			int themeBeingUsed = PersistentLocalScript.Instance.GetThemeForSpecifiedLevel(levelThatButtonMapsTo);
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.GRASS) {
				baseImageNum = 2;
			}
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.SOIL) {
				baseImageNum = 4;
			}
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.SAND) {
				baseImageNum = 6;
			}
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.BRICK) {
				baseImageNum = 8;
			}
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.STONE) {
				baseImageNum = 10;
			}
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.SNOW) {
				baseImageNum = 12;
			}
			if (themeBeingUsed == (int)PersistentLocalScript.THEMES.ICE) {
				baseImageNum = 14;
			}
		}
		else if (isButtonForLevelState(buttonType)) {
			// State buttons ignore selection and show one frame: 16 when locked, otherwise 17-20
			// by trophy, with any trophy value other than NONE, BRONZE or SILVER falling to 20.
			status = 0;
			int levelThatButtonMapsTo = getLevelThatButtonMapsTo(buttonType);
			if (PersistentLocalScript.Instance.IsLevelLocked(levelThatButtonMapsTo)) {
				baseImageNum = 16;
			}
			else {
				int trophySettingForLevel = PersistentLocalScript.Instance.GetTrophySettingForLevel(levelThatButtonMapsTo);
				if (trophySettingForLevel == (int)PersistentLocalScript.TROPHY_SETTING.NONE) {
					baseImageNum = 17;
				}
				else if (trophySettingForLevel == (int)PersistentLocalScript.TROPHY_SETTING.BRONZE) {
					baseImageNum = 18;
				}
				else if (trophySettingForLevel == (int)PersistentLocalScript.TROPHY_SETTING.SILVER) {
					baseImageNum = 19;
				}
				else {
					baseImageNum = 20;
				}
			}
		}

		
		int imageNum = baseImageNum + status;
		return imageNum;
	}
	
	// Hard set type of button
	public void setType(int pButtonType) {
		// The type has to be stored first because getImageNum and GetPresetArray below both read
		// it.
		buttonType = pButtonType;
		
		buttonSelected = false;
		
		// set sprites
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		renderer.sprite = availableFrames[getImageNum()];
		
		// The raw size is taken from the frame chosen now and never read again, so later frame
		// changes do not change the hotspot or grid scale.
		rawSpriteWid = renderer.sprite.bounds.size.x;
		rawSpriteHgt = renderer.sprite.bounds.size.y;
		
		// Every value starts at stage 0 with from, to and current equal, so nothing moves until
		// startAnimating picks another stage.
		int startAnimStage = 0;
		currentPresetNum = startAnimStage;
		float[] presetArray = GetPresetArray();
		xpFrom = IntroControlScript.GetActualTranslateXForStage(startAnimStage, presetArray);
		xpTo = xpFrom;
		xpCurBase = xpFrom;
		xpCurActual = xpFrom;
		xpAccelType = Accelerator.CURVE_LINEAR;
		
		ypFrom = IntroControlScript.GetActualTranslateYForStage(startAnimStage, presetArray);
		ypTo = ypFrom;
		ypCurBase = ypFrom;
		ypCurActual = ypFrom;
		ypAccelType = Accelerator.CURVE_LINEAR;
		
		scaleFrom = IntroControlScript.GetActualScaleForStage(startAnimStage, presetArray, rawSpriteWid, rawSpriteHgt, false, true);
		scaleTo = scaleFrom;
		scaleCurBase = scaleFrom;
		scaleCurActual = scaleFrom;
		scaleAccelType = Accelerator.CURVE_LINEAR;
		
		rotateFrom = IntroControlScript.GetRotationForStage(startAnimStage, presetArray);
		rotateTo = rotateFrom;
		rotateCur = rotateFrom;
		rotateAccelType = Accelerator.CURVE_LINEAR;
		
		alphaFrom = IntroControlScript.GetAlphaForStage(startAnimStage, presetArray);
		alphaTo = alphaFrom;
		alphaCur = alphaFrom;
		alphaAccelType = Accelerator.CURVE_LINEAR;
		
		animationInProgress = false;
		presetAnimatingTo = startAnimStage;
		timeElapsedOnAnim = 0f;
		// Not read while animationInProgress is false; startAnimating replaces it.
		totalTimeForAnim = 1f;
		
		// Applies the stage-0 values at once rather than waiting for the next Update.
		SetTransform();
	}
	
	public bool IsAnimating() {
		return animationInProgress;
	}
	
	public int GetCurrentAnimStage() {
		return currentPresetNum;
	}
	
	public int GetTargetAnimStage() {
		return presetAnimatingTo;
	}

	/// <summary>
	/// The check is against the target stage, not the current one: repeating the same target
	/// mid-tween does nothing, while a new target restarts the clock from the present values. A
	/// time of zero or less makes the next Update snap straight to the target.
	/// </summary>
	public void startAnimating(int pToStage, float pTimeToTake) {
		// check for no real change
		if (GetTargetAnimStage() != pToStage) {
			// NOTE: KEEP BASE HERE BC WE'RE MODIFIYING BASE POSITION
			xpFrom = xpCurBase;
			xpTo = IntroControlScript.GetActualTranslateXForStage(pToStage, GetPresetArray()); 
			xpAccelType = Accelerator.CURVE_DECEL;
			
			ypFrom = ypCurBase;
			ypTo = IntroControlScript.GetActualTranslateYForStage(pToStage, GetPresetArray()); 
			ypAccelType = Accelerator.CURVE_DECEL;
			
			scaleFrom = scaleCurBase;
			scaleTo = IntroControlScript.GetActualScaleForStage(pToStage, GetPresetArray(), rawSpriteWid, rawSpriteHgt, false, true); 
			scaleAccelType = Accelerator.CURVE_DECEL;
			
			// Rotation and alpha have no base copy, so the tween restarts from their current
			// values.
			rotateFrom = rotateCur;
			rotateTo = IntroControlScript.GetRotationForStage(pToStage, GetPresetArray());
			rotateAccelType = Accelerator.CURVE_ACCDEC;
			
			alphaFrom = alphaCur;
			alphaTo = IntroControlScript.GetAlphaForStage(pToStage, GetPresetArray()); 
			alphaAccelType = Accelerator.CURVE_LINEAR;
			
			animationInProgress = true;
			presetAnimatingTo = pToStage;
			timeElapsedOnAnim = 0f;
			totalTimeForAnim = pTimeToTake;
		}
	}
	
	// position
	public bool isPointWithinHotspot(float pointXp, float pointYp) {
		// first check CameraPlacementObject
		if (CameraPlacement.Instance != null) {
			// Uses the values from the last SetTransform, so level buttons are hit-tested at their
			// grid slot; the box is axis-aligned, ignores rotation and includes its edges. With
			// scale 2 and raw width 0.5 the box is 1 wide, so a centre at x 1 covers 0.5 to 1.5.
			float cameraHotspotXp = xpCurActual;
			float cameraHotspotYp = ypCurActual;
			float cameraHotspotScale = scaleCurActual;
			
			float scaleActual = cameraHotspotScale;
			
			float widActual = scaleActual * rawSpriteWid; // spriteWidth doesn't change
			float hgtActual = scaleActual * rawSpriteHgt;
			
			float halfWid = widActual * 0.5f;
			float halfHgt = hgtActual * 0.5f;
			
			float topY = cameraHotspotYp + halfHgt;
			float botY = cameraHotspotYp - halfHgt;
			
			float leftX = cameraHotspotXp - halfWid;
			float rightX = cameraHotspotXp + halfWid;
			
			// just make this super not pretty
			if ((pointXp >= leftX) && (pointXp <= rightX) && (pointYp >= botY) && (pointYp <= topY)) {
				return true;
			}
		}
		// Also the result whenever CameraPlacement.Instance is null.
		return false;
	}
	
	
	// opacity
	public void selectButton(int pCurLevelSel) {
		// Selection changes only the frame and, for level buttons, the scale; both are re-read on
		// the next SetTransform.
		buttonSelected = true;
		curLevelSelected = pCurLevelSel;
	}
	
	public void deselectButton(int pCurLevelSel) {
		buttonSelected = false;
		curLevelSelected = pCurLevelSel;
	}
	
	/// <summary>
	/// Maps the highlighted level to its row, 1-4 to 0 up to 13-16 to 3, and anything else to -1.
	/// </summary>
	int calcSelectedRow() {
		int levelWeHighlighted = curLevelSelected;
		if ((levelWeHighlighted >= 1) && (levelWeHighlighted <= 16)) {
			if (levelWeHighlighted < 5) {
				return 0;
			}
			if (levelWeHighlighted < 9) {
				return 1;
			}
			if (levelWeHighlighted < 13) {
				return 2;
			}
			else {
				return 3;
			}
		}
		return -1;
	}
	
	
	// Returns 0-3 for specified level
	int getRowThatSpecifiedLevelIsOn(int pLevel) {
		// Rows count top-down in the 4x4 layout; -1 outside 1-16.
		if ((pLevel >= 1) && (pLevel <= 4)) {
			return 0;
		}
		if ((pLevel >= 5) && (pLevel <= 8)) {
			return 1;
		}
		if ((pLevel >= 9) && (pLevel <= 12)) {
			return 2;
		}
		if ((pLevel >= 13) && (pLevel <= 16)) {
			return 3;
		}
		
		return -1;
	}
	// returns 0-3 for specified level
	int getColumnThatSpecifiedLevelIsOn(int pLevel) {
		// Columns count left to right; callers here only pass 1-16, so the fallback 4 is not
		// reached from them.
		if ((pLevel == 1) || (pLevel == 5) || (pLevel == 9) || (pLevel == 13)) {
			return 0;
		}
		if ((pLevel == 2) || (pLevel == 6) || (pLevel == 10) || (pLevel == 14)) {
			return 1;
		}
		if ((pLevel == 3) || (pLevel == 7) || (pLevel == 11) || (pLevel == 15)) {
			return 2;
		}
		if ((pLevel == 4) || (pLevel == 8) || (pLevel == 12) || (pLevel == 16)) {
			return 3;
		}
		
		return 4; // problem
	}
	
	// xpos
	float calcLevelXP() {
		// the level we use to calc location with
		int calcAtLevel = getLevelThatButtonMapsTo(buttonType);

		// The grid spans 0.6 of the visible view width in four columns centred on x 0; the camera
		// X is not added. With a width of 10 the span is 6, the step 1.5 and the columns sit at
		// -2.25, -0.75, 0.75 and 2.25.
		if ((calcAtLevel >= 1) && (calcAtLevel <= 16)) {
			float worldWid = CameraPlacement.Instance.getViewVisibleWidthUnits(); // just get vis, not virtual!
			worldWid *= 0.6f;
			
			float incrementX = worldWid / 4f;
			float startX = -worldWid * 0.5f + (incrementX * 0.5f);
			
			int levelWeAreOn = 0;
			levelWeAreOn = getColumnThatSpecifiedLevelIsOn(calcAtLevel);
			
			return startX + levelWeAreOn * incrementX;
		}
		return 0f;
	}
	// ypos
	float calcLevelYp() {
		// the level we use to calc location with
		int calcAtLevel = getLevelThatButtonMapsTo(buttonType);

		// Rows span 0.7 of the view height below the camera Y, the first a full step under the top
		// edge. With height 10 and camera Y 0 the step is 1.75, the first row is at 3.5 - 1.75 =
		// 1.75 and the rows follow at 0, -1.75 and -3.5.
		if ((calcAtLevel >= 1) && (calcAtLevel <= 16)) {
			float worldHgt = CameraPlacement.Instance.getViewHeightUnits();
			worldHgt *= 0.7f;
			
			float incrementY = worldHgt / 4f;
			float cameraY = 0f;
			if (CameraPlacement.Instance != null) {
				cameraY = CameraPlacement.Instance.getCameraYPos();
			}						
			float startY = cameraY + worldHgt * 0.5f - incrementY * 1f;
			
			int levelWeAreOn = 0;
			levelWeAreOn = getRowThatSpecifiedLevelIsOn(calcAtLevel);
			
			return startY - incrementY * levelWeAreOn;
		}
		return 0f;
	}
	
	// scale
	float calcLevelScale() {
		// the level we use to calc location with
		int calcAtLevel = getLevelThatButtonMapsTo(buttonType);

		// The base and state buttons of a level get the same slot and the same scale, so they
		// overlap.
		if ((calcAtLevel >= 1) && (calcAtLevel <= 16)) {
			
			// figure out width:height ratio for x and y
			float worldHgt = CameraPlacement.Instance.getViewHeightUnits();
			worldHgt *= 0.7f;
			
			float incrementY = worldHgt / 4f;
			
			float worldWid = CameraPlacement.Instance.getViewVisibleWidthUnits(); // get vis, not the extended version!
			// This uses 0.7 of the width, not the 0.6 used for placement, so cells here are a
			// little wider than the column step.
			worldWid *= 0.7f;
			
			float incrementX = worldWid / 4f;
						
			// apply base transform stuff
			float scaleX = incrementX / rawSpriteWid;
			float scaleY = incrementY / rawSpriteHgt;
			
			// which scale do we use?
			float scaleTRANS = scaleX;
			// The smaller axis ratio wins so the sprite fits its cell. A 1.75 by 1.75 cell and a
			// 0.5 by 0.7 sprite give 3.5 and 2.5, so 2.5; not the highlighted level makes 2.25,
			// and locked as well makes 2.025.
			if (scaleY < scaleTRANS) {
				scaleTRANS = scaleY;
			}
			float scaleDown = scaleTRANS;
			if (calcAtLevel != curLevelSelected) {
				scaleDown *= 0.9f;
			}
			if (PersistentLocalScript.Instance.IsLevelLocked(calcAtLevel)) {
				scaleDown *= 0.9f;
			}
			
			return scaleDown;
		}
		return 0f;
	}

	// Updates the actual transforms of the object
	private void SetTransform() {
		Transform cachedTransform = GetComponent<Transform>();
		
		// Non-level buttons copy the tweened base values; level buttons keep tweening their base
		// values, but those go unused here.
		bool useLevelCode = false;
		int calcAtLevel = getLevelThatButtonMapsTo(buttonType);
		if ((calcAtLevel < 1) || (calcAtLevel > 16)) { // not a level
			ypCurActual = ypCurBase;
			xpCurActual = xpCurBase;
			scaleCurActual = scaleCurBase;
		}
		else {
			ypCurActual = calcLevelYp();
			xpCurActual = calcLevelXP();
			scaleCurActual = calcLevelScale();
			
			useLevelCode = true;
		}
		
		cachedTransform.position = new Vector3(xpCurActual, ypCurActual, cachedTransform.position.z);
		cachedTransform.localRotation = Quaternion.Euler(0f, 0f, rotateCur);
		cachedTransform.localScale = new Vector3(scaleCurActual, scaleCurActual, cachedTransform.localScale.z);
		
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		
		var tempC = renderer.color;
		tempC.a = alphaCur;
		renderer.color = tempC;
		
		// Base and state buttons go on different named sorting layers; other buttons keep whatever
		// layer they already had.
		if (useLevelCode) {
			if (isButtonForLevelBase(buttonType)) {
				renderer.sortingLayerName = "UI Top InGame";
			}
			else {
				renderer.sortingLayerName = "bike wheels";
			}
		}
		
		// The frame is picked again every frame, so selection or saved-progress changes show
		// without calling setType.
		renderer.sprite = availableFrames[getImageNum()];
	}
		
	// Update is called once per frame
	void Update () {
		if (IsAnimating()) {
			timeElapsedOnAnim += Time.deltaTime;
			// special case if we overshoot the main binder
			if (timeElapsedOnAnim >= totalTimeForAnim) {
				animationInProgress = false;
				currentPresetNum = presetAnimatingTo;
				
				timeElapsedOnAnim = 0f;
				
				// reset values
				xpCurBase = xpTo;
				xpFrom = xpTo;
				ypCurBase = ypTo;
				ypFrom = ypTo;
				
				scaleCurBase = scaleTo;
				scaleFrom = scaleTo;
				
				rotateCur = rotateTo;
				rotateFrom = rotateTo;
				
				alphaCur = alphaTo;
				alphaFrom = alphaTo;
			}
			else {
				// t stays below 1 here; a zero total time never reaches this division because the
				// branch above catches it first. Each value is first interpolated linearly, then
				// passed with its endpoints and curve type to Accelerator.linearValueToCurve.
				float t = timeElapsedOnAnim / totalTimeForAnim;
				
				xpCurBase = (xpFrom + (xpTo - xpFrom) * t);
				ypCurBase = (ypFrom + (ypTo - ypFrom) * t);
				scaleCurBase = (scaleFrom + (scaleTo - scaleFrom) * t);
				rotateCur = (rotateFrom + (rotateTo - rotateFrom) * t);
				alphaCur = (alphaFrom + (alphaTo - alphaFrom) * t);
				
				xpCurBase = Accelerator.linearValueToCurve(xpCurBase, xpFrom, xpTo, xpAccelType);
				ypCurBase = Accelerator.linearValueToCurve(ypCurBase, ypFrom, ypTo, ypAccelType);
				scaleCurBase = Accelerator.linearValueToCurve(scaleCurBase, scaleFrom, scaleTo, scaleAccelType);
				rotateCur = Accelerator.linearValueToCurve(rotateCur, rotateFrom, rotateTo, rotateAccelType);
				alphaCur = Accelerator.linearValueToCurve(alphaCur, alphaFrom, alphaTo, alphaAccelType);
			}
		}
		
		// update transform data
		SetTransform();		
	}
}
