using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class IntroControlScript : MonoBehaviour
{

	public static IntroControlScript Instance;

	public GameObject Background;


	public GameObject titleImageForIntro;

	public GameObject[] mainOptions;

	public GameObject[] privacy_Options;

	public GameObject[] instructionsOptions;

	public GameObject instructionCtrGraphic;

	public GameObject[] levelSelectOptions;

	public GameObject[] settingsOptions;

	public GameObject highScoreDigits;

	public GameObject[] TextBoxContainers;

	private GameObject textObj;
	private int[] textBoxContainersRequired;
	private int languageNum;


	public GameObject EdgeMasks;

	private int holdCurtainsClosedFrameCount;
	private bool curtainsHaveStartedOpening;
	private bool curtainsClosing;

	//Defines the 5 main modes that the 2D stage camera can be in (although we can define some custom
	//positions if required too).
	//Intro_ON is when the 2D UI is viewing an unscaleable static (1:1) form of the 3D background map.
	//Title Screen is when the main scene area displays the title, selections etc, but also
	//there is a panel at the bottom displaying score, level, size etc.
	//Instruction screen is when the user selects an option, and the lower rectangle is replaced with
	//detailed instructions.
	//Level Selection screen is when the user selects the level select option, and they are allowed to
	//work their way between the levels on offer.
	//Settings Select screen displays the current settings, and allows the user to change language, rider type, and
	//other settings.
	public enum INTRO_PRESET_STATES : int { INTRO_SCREEN_OFF, 			//The screen is still displaying the static image
										
											TITLE_STAGE_ON, 			//The world map is scaled to show the play area and menus etc.
											SETTINGS_STAGE_ON, 			//The screen has changed to show the rider and settings
											LEVEL_SELECT_STAGE_ON,
											INSTRUCTION_STAGE_ON,
											PRIVACY_STAGE_ON,
											MAX_DEFINED_STAGE };		

	private int currentPresetStage;
	private bool presetStageAnimating;
	private int targetPresetStage;
	private float timeElapsedOnStageAnim;
	private float totalTimeForStageAnim;

	private float lastH_AxisValue;
	private float lastV_AxisValue;
	private bool mouseDeltaDetected;
	private float lastMouseX;
	private float lastMouseY;
	private bool mouseXYPolled;
	private bool touchInProgress;

	private int currentMainIntroButtonSelection;
	private bool mainOption_QuitGamePressed;
	private bool mainOption_InstructionsPressed;
	private bool mainOption_LevelSelectPressed;
	private bool mainOption_SettingsPressed;
	private bool mainOption_PrivacyPressed;
	private int mainScreenTextMessageRequired;
	private float mainScreenTextMessageRequiredFor;

	private int currentPrivacyButtonSelection;
	private bool privacyOptionExitPressed;
	private bool privacyOptionLinkPressed;

	private int currentInstructionButtonSelection;
	private int currentInstructionDialogOnDisplay;
	private int reqdInstructionDialogOnDisplay;
	private bool instructionsOption_ExitPressed;

	private int currentLevelSelectButtonSelection;
	private bool levelSelectOption_ExitPressed;

	private int currentSettingsCursorRow;
	private int currentSettingsRiderSel;
	private int currentSettingsMusicSel;
	private int currentSettingsFlagSel;
	private bool settingsOption_ExitPressed;
	private int settingsTextMessageRequired;
	private float settingsTextMessageRequiredFor;

	private bool levelSelectFirstMessageShown;
	private int levelSelectTextMessageRequired;
	private float levelSelectTextMessageRequiredFor;
	private bool levelSelectMessageOnVideoCycle;
	private bool startInProgress;

	private float offerVideoCurCycleTime;
	private float offerVideoFlashCycleTime;
	private float offerVideoCycleOnTime;
	private float offerVideoCycleOffTime;
	private bool offerVideoShowing;
	private bool flashVideoButtonOn;
	private float timeTillSwitchFlashVideoButton;
	private int offerCyclesCompleted;
	private bool rewardMessageShown;
	private float rewardMessageRequiredFor;

	//These numbers are used as a lookup below, so must be kept in step with the order
	//of enumerations - note this is NOT the same as the ordering of the map along the
	//X axis, and is NOT the same as the PAGE_NUMBER defined in the story.

	//Note the distinction between world coords and the viewport coords;
	//World coords are same mathematics as the world map, ranges from -64 to +64 in X and -32 to +32 in Y.
	//Viewport coords are the actual translate and scale required to set camera from one state to another,
	//and X ranges -1.0 to +1.0 scaling with the screen aspect ratio, Y ranges -1.0 to +1.0 regardless of screen.
	private static int TRANSFORM_IDX_XP = 0;
	private static int TRANSFORM_IDX_YP =1;
	private static int TRANSFORM_IDX_MAX_H_SCALE = 2;
	private static int TRANSFORM_IDX_MAX_V_SCALE = 3;
	private static int TRANSFORM_IDX_ROTATE = 4;
	private static int TRANSFORM_IDX_ALPHA = 5;
	private static int TRANSFORM_DATA_STRIDE = 6;

	private static int SETTINGS_ROW_EXIT = 0;
	private static int SETTINGS_ROW_RIDER = 1;
	private static int SETTINGS_ROW_MUSIC = 2;
	private static int SETTINGS_ROW_FLAG = 3;

	private static int ICON_RIDER_MALE = 0;
	private static int ICON_RIDER_FEMALE = 1;
	private static int ICON_MUSIC_ON = 0;
	private static int ICON_MUSIC_OFF = 1;
	private static int ICON_FLAG_BRASIL = 0;
	private static int ICON_FLAG_CHINA = 1;
	private static int ICON_FLAG_FRANCE = 2;
	private static int ICON_FLAG_GERMANY = 3;
	private static int ICON_FLAG_ITALY = 4;
	private static int ICON_FLAG_JAPAN = 5;
	private static int ICON_FLAG_PORTUGAL = 6;
	private static int ICON_FLAG_RUSSIA = 7;
	private static int ICON_FLAG_SPAIN = 8;
	private static int ICON_FLAG_UK = 9;
	private static int ICON_FLAG_US = 10;
	private static int ICON_FLAG_ARAB = 11;

	private static int MAX_TEXT_BOXES = 5;

	private const int INTRO_BUTTON_QUIT = 0;
	private const int INTRO_BUTTON_INSTRUCTIONS = 1;
	private const int INTRO_BUTTON_START = 2;
	private const int INTRO_BUTTON_SETTINGS = 3;
	private const int INTRO_BUTTON_PRIVACY = 4;

	private const int PRIVACY_BUTTON_WEBSITE = 0;
	private const int PRIVACY_BUTTON_EXIT = 1;
	private const int PRIVACY_BUTTON_MAX_POSN = 2;

	private const int INSTRUCTION_MODE_NONE = -1;
	private const int INSTRUCTION_MODE_EXIT = 0;
	private const int INSTRUCTION_MODE_RIDER = 1;
	private const int INSTRUCTION_MODE_STEERING = 2;
	private const int INSTRUCTION_MODE_TIMING = 3;
	private const int INSTRUCTION_MODE_HEALTH = 4;

	private const int LEVEL_SEL_EXIT = 0;
	private const int LEVEL_SEL_BELL_ICON = 33;

	private const float COMBO_BOX_FULL_WIDTH = 0.7f;
	private const float COMBO_TOP_GAP = 0.25f;
	private const float LEVEL_SELECT_BUTTON_FULL_WIDTH = 0.6f;

	/// <summary>
	/// An out-of-range stage falls back to stage 0, INTRO_SCREEN_OFF, rather than reading outside
	/// the table.
	/// </summary>
	private static int ValidateStageNumber(int pStage)
	{
		if (pStage < 0)
			pStage = 0;
		if (pStage >= (int)INTRO_PRESET_STATES.MAX_DEFINED_STAGE)
			pStage = 0;
		return pStage;
	}

	private static float GetViewportXpForStage(int pStage, float[] pArray)
	{
		pStage = ValidateStageNumber (pStage);
		// The table has six floats per stage. For example, stage 2 (SETTINGS_STAGE_ON) X is at 2*6
		// + 0 = 12 and its alpha is at 17.
		return pArray [pStage * TRANSFORM_DATA_STRIDE + TRANSFORM_IDX_XP];
	}

	private static float GetViewportYpForStage(int pStage, float[] pArray)
	{
		pStage = ValidateStageNumber (pStage);
		return pArray [pStage * TRANSFORM_DATA_STRIDE + TRANSFORM_IDX_YP];
	}

	private static float GetViewportMaxHScaleForStage(int pStage, float[] pArray)
	{
		pStage = ValidateStageNumber (pStage);
		return pArray [pStage * TRANSFORM_DATA_STRIDE + TRANSFORM_IDX_MAX_H_SCALE];
	}

	private static float GetViewportMaxVScaleForStage(int pStage, float[] pArray)
	{
		pStage = ValidateStageNumber (pStage);
		return pArray [pStage * TRANSFORM_DATA_STRIDE + TRANSFORM_IDX_MAX_V_SCALE];
	}

	public static float GetRotationForStage(int pStage, float[] pArray)
	{
		pStage = ValidateStageNumber (pStage);
		return pArray [pStage * TRANSFORM_DATA_STRIDE + TRANSFORM_IDX_ROTATE];
	}

	public static float GetAlphaForStage(int pStage, float[] pArray)
	{
		pStage = ValidateStageNumber (pStage);
		return pArray [pStage * TRANSFORM_DATA_STRIDE + TRANSFORM_IDX_ALPHA];
	}

	/// <summary>
	/// Without a CameraPlacement instance the raw viewport value is returned unscaled.
	/// </summary>
	public static float GetActualTranslateXForStage(int pStage, float[] pArray)
	{
		float aXp = GetViewportXpForStage(pStage, pArray);

		if (CameraPlacement.Instance != null)
			aXp = aXp * CameraPlacement.Instance.getViewVisibleRightEdge ();

		return aXp;
	}

	public static float GetActualTranslateYForStage(int pStage, float[] pArray)
	{
		float aYp = GetViewportYpForStage(pStage, pArray);

		if (CameraPlacement.Instance != null) 
		{
			//Viewport coords of ONE translate the rectangle to the very edge of the visible screen, so
			//multiply by the height of the screen.
			aYp = aYp * CameraPlacement.Instance.getViewTopEdge();
			//Then factor in the height of the screen above the Map which can vary between tablets and phones.
			aYp = aYp + CameraPlacement.Instance.getCameraYPos();
		}

		return aYp;
	}

	private static float ViewportScaleXToScaleX(float pSclX, float pSpriteWidth)
	{
		if (CameraPlacement.Instance != null) 
			//Viewport coords of ONE means THREE screen widths wide, in WCS units, and this is
			//restricted by the KEY dimension of the screen, which is the vertical resolution.
			pSclX = (CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH / pSpriteWidth) * pSclX;

		return pSclX;
	}

	private static float ViewportScaleYToScaleY(float pSclY, float pSpriteHeight)
	{
		if (CameraPlacement.Instance != null) 
			//Viewport coords of ONE means THREE screen widths wide, but this is NOT what we need to return
			//to set the camera, so must divide by the aspect ratio.
			pSclY = (CameraPlacement.MAP_UNITS_PER_SCREEN_WIDTH / Camera.main.aspect / pSpriteHeight) * pSclY;

		return pSclY;
	}

	/// <summary>
	/// A forced vertical scale takes precedence over a forced horizontal one. Without either, the
	/// smaller scale is used so the sprite fits both ways.
	/// </summary>
	public static float GetActualScaleForStage(int pStage, float[] pArray, float pSpriteWidth, float pSpriteHeight,
		bool pForceHScl, bool pForceVScl)
	{
		float aHScl = GetViewportMaxHScaleForStage(pStage, pArray);
		float aVScl = GetViewportMaxVScaleForStage(pStage, pArray);

		float aHScl2 = ViewportScaleXToScaleX (aHScl, pSpriteWidth);
		float aVScl2 = ViewportScaleYToScaleY(aVScl, pSpriteHeight);

		if (pForceVScl)
			return aVScl2;

		if (pForceHScl)
			return aHScl2;

		float aShr = aHScl2;
		if (aVScl2 < aHScl2)
			aShr = aVScl2;

		return aShr;
	}

	/// <summary>
	/// The first instance becomes the global one. Any later duplicate destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		//FOR THIS CLASS ONLY ---- GLOBAL
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);   
		}
	}

	// Use this for initialization
	void Start()
	{
		// Random.Range(0, 3.99) floored gives 0 to 3, so the background level is 16 to 19. 3.99
		// keeps the floor from reaching 4.
		int aRndNum = (int)Mathf.Floor(UnityEngine.Random.Range(0.0f,3.99f));
		aRndNum += 16;

		CameraPlacement.Instance.receiveLevelNumber (1);

		GameObject aGameObject = Resources.Load ("Prefabs/Background/BackgroundController") as GameObject;
		Background = Instantiate (aGameObject) as GameObject;
		// The random 16 to 19 number is passed only to the background.
		Background.GetComponent<BackgroundControl> ().setLevelNumber(aRndNum,false);

		//Most Menus, which have list of items, and sub-highlight, or text entry on focus etc use a standardised
		//text box container to control what GUI/Text items are on display to the user.

		TextBoxContainers = new GameObject[MAX_TEXT_BOXES];

		textObj = Resources.Load ("Prefabs/IntroSpecific/GUIBoxContainer") as GameObject;
		textBoxContainersRequired = new int[MAX_TEXT_BOXES];
		for (int i=0; i<MAX_TEXT_BOXES; i++)
		{
			TextBoxContainers [i] = null;
			textBoxContainersRequired [i] = -1;
		}
		languageNum = 0;

		GameObject aObj2 = Resources.Load ("Prefabs/Overlay/EdgeMaskController") as GameObject;
		EdgeMasks = Instantiate (aObj2) as GameObject;

		//----- New labels etc

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/TitleGraphic") as GameObject;
		titleImageForIntro = Instantiate (aObj2) as GameObject;

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/HighScoreArray") as GameObject;
		highScoreDigits = Instantiate (aObj2) as GameObject;

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/IntroMainButton") as GameObject;
		// Each button array is sized from its script's total, and setType gets the index. Code
		// below reads fixed indices: 5 main, 34 level select, 17 settings.
		mainOptions = new GameObject[IntroMainButtonScript.GET_TOTAL_BUTTONS ()];
		for (int i=0; i<IntroMainButtonScript.GET_TOTAL_BUTTONS (); i++) {
			mainOptions [i] = Instantiate (aObj2) as GameObject;
			mainOptions [i].GetComponent<IntroMainButtonScript> ().setType (i);
		}

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/PrivacyButton") as GameObject;
		privacy_Options = new GameObject[PrivacyButtonScript.GET_TOTAL_BUTTONS ()];
		for (int i=0; i<PrivacyButtonScript.GET_TOTAL_BUTTONS (); i++) {
			privacy_Options [i] = Instantiate (aObj2) as GameObject;
			privacy_Options [i].GetComponent<PrivacyButtonScript> ().setType (i);
		}
			
		aObj2 = Resources.Load ("Prefabs/IntroSpecific/InstructionsButton") as GameObject;
		instructionsOptions = new GameObject[InstructionButtonScript.GET_TOTAL_BUTTONS ()];
		for (int i=0; i<InstructionButtonScript.GET_TOTAL_BUTTONS (); i++) {
			instructionsOptions [i] = Instantiate (aObj2) as GameObject;
			instructionsOptions [i].GetComponent<InstructionButtonScript> ().setType (i);
		}

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/InstructGraphic") as GameObject;
		instructionCtrGraphic = Instantiate (aObj2) as GameObject;

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/LevelSelectButton") as GameObject;
		levelSelectOptions = new GameObject[LevelSelectButtonScript.GET_TOTAL_BUTTONS ()];
		for (int i=0; i<LevelSelectButtonScript.GET_TOTAL_BUTTONS (); i++) {
			levelSelectOptions [i] = Instantiate (aObj2) as GameObject;
			levelSelectOptions [i].GetComponent<LevelSelectButtonScript> ().setType (i);
		}

		aObj2 = Resources.Load ("Prefabs/IntroSpecific/SettingsButton") as GameObject;
		settingsOptions = new GameObject[SettingsButtonScript.GET_TOTAL_BUTTONS ()];
		for (int i=0; i<SettingsButtonScript.GET_TOTAL_BUTTONS (); i++) {
			settingsOptions [i] = Instantiate (aObj2) as GameObject;
			settingsOptions [i].GetComponent<SettingsButtonScript> ().setType (i);
		}
			
		// Update counts this down and opens the curtains when it reaches zero. A value of 2 holds
		// them shut for two frames that are not under an ad.
		holdCurtainsClosedFrameCount = 2;		//How long will we hold the curtains shut before starting the 3D
		currentPresetStage = (int)INTRO_PRESET_STATES.INTRO_SCREEN_OFF;
		presetStageAnimating = false;
		targetPresetStage = (int)INTRO_PRESET_STATES.INTRO_SCREEN_OFF;
		timeElapsedOnStageAnim = 0.0f;
		totalTimeForStageAnim = 1.0f;


		curtainsClosing = false;

		int frontImg = PersistentLocalScript.Instance.GetCurtainFrontImage ();
		CurtainControllerScript.Instance.initialiseCurtains (false, 1.0f, true, frontImg);
		// This is set again after initialiseCurtains, so the curtains still wait two frames from
		// here.
		holdCurtainsClosedFrameCount = 2;
		curtainsHaveStartedOpening = false;

		lastH_AxisValue = 0.0f;
		lastV_AxisValue = 0.0f;
		mouseDeltaDetected = false;
		mouseXYPolled = false;
		touchInProgress = false;

		// Settings is selected by default. The prompts below may move it to instructions once
		// settings has been seen.
		currentMainIntroButtonSelection = 3;		//INTRO_BUTTON_SETTINGS
		setMainSelectedButton();
		mainOption_QuitGamePressed =false;
		mainOption_InstructionsPressed = false;
		mainOption_LevelSelectPressed = false;
		mainOption_SettingsPressed = false;
		mainOption_PrivacyPressed = false;

		mainScreenTextMessageRequired = -1;
		mainScreenTextMessageRequiredFor = 0.0f;
		// First-run guidance: message 48 until settings is opened, then 49 until instructions are
		// opened.
		if (!PersistentLocalScript.Instance.haveSettingsBeenAccessed ()) 
		{
			mainScreenTextMessageRequired = 48;	//Language Appropriate
			mainScreenTextMessageRequiredFor = 3.0f;
		} 
		else if (!PersistentLocalScript.Instance.haveInstructionsBeenAccessed ()) 
		{
			mainScreenTextMessageRequired = 49;	//Language Appropriate
			mainScreenTextMessageRequiredFor = 2.5f;
			currentMainIntroButtonSelection = 1;		//INTRO_BUTTON_INSTRUCTIONS
			setMainSelectedButton();
		}

		currentPrivacyButtonSelection = 1;		//PRIVACY_BUTTON_EXIT
		setPrivacySelectedButton();
		
		privacyOptionExitPressed = false;
		privacyOptionLinkPressed = false;

		// Any value 0 to 4 here is overwritten by setInstructionsSelectedButton through
		// reqdInstructionDialogOnDisplay.
		currentInstructionButtonSelection = 1;		//INSTRUCTIONS_BUTTON_RIDER;	//Overwritten for display immediately.
		currentInstructionDialogOnDisplay = -1;
		setInstructionsSelectedButton();
		instructionsOption_ExitPressed = false;

		currentLevelSelectButtonSelection = 0;
		// Level selection starts at 0 (exit) here. It is replaced by the stored level when Start
		// is pressed on the title.
		setLevelSelectSelectedButton();
		levelSelectOption_ExitPressed = false;


		currentSettingsCursorRow = SETTINGS_ROW_EXIT;

		currentSettingsRiderSel = ICON_RIDER_MALE;
		if (PersistentLocalScript.Instance.IsRiderFemale())
			currentSettingsRiderSel = ICON_RIDER_FEMALE;

		currentSettingsMusicSel = ICON_MUSIC_ON;
		if (PersistentLocalScript.Instance.IsMusicSwitchedOFF ())
			currentSettingsMusicSel = ICON_MUSIC_OFF;
		
		// The flag selection takes the stored language number. setSettingsSelectedButtons assumes
		// it is between 0 and 11.
		currentSettingsFlagSel = PersistentLocalScript.Instance.GetCurrentLanguageNumber ();
		
		settingsTextMessageRequired = -1;
		settingsTextMessageRequiredFor = 0.0f;

		levelSelectFirstMessageShown = false;
		levelSelectTextMessageRequired = -1;
		levelSelectTextMessageRequiredFor = 0.0f;
		levelSelectMessageOnVideoCycle = false;
		
		offerVideoCurCycleTime = 2.5f;
		offerVideoFlashCycleTime = 0.0f;
		offerVideoCycleOnTime = 1.5f;
		offerVideoCycleOffTime = 4.0f;
		offerVideoShowing = false;

		flashVideoButtonOn = false;
		timeTillSwitchFlashVideoButton = 1.0f;

		offerCyclesCompleted = 0;

		rewardMessageShown = false;
		rewardMessageRequiredFor = 0.0f;

		// This runs after the rider, music and flag values are loaded, because it writes them back
		// to PersistentLocalScript.
		setSettingsSelectedButtons ();


		settingsOption_ExitPressed = false;

		startInProgress = false;

	}

	private bool doesTextBoxContainerExist(int pBoxNum)
	{
		if (pBoxNum >= 0)
		{
			if (pBoxNum < MAX_TEXT_BOXES)
			{
				if (TextBoxContainers [pBoxNum] != null)
					return true;
			}
		}
		return false;
	}

	private void ensureTextBoxContainerExists(int pBoxNum, string pLanguage)
	{
		if (pBoxNum >= 0)
		{
			if (pBoxNum < MAX_TEXT_BOXES)
			{
				if (TextBoxContainers [pBoxNum] == null)
				{
					// The container is created from the prefab in its language at creation. Later
					// language changes are handled by destroying it in showRequiredTextBoxes.
					TextBoxContainers [pBoxNum] = Instantiate (textObj) as GameObject;
					TextBoxContainers [pBoxNum].GetComponent<GUIBoxContainerScript> ().ChangeLanguage (pLanguage);
				}
			}
		}
	}

	private void setTextBoxRequirements(int pBox1, int pBox2, int pBox3, int pBox4, int pBox5)
	{
		textBoxContainersRequired[0] = pBox1;
		textBoxContainersRequired[1] = pBox2;
		textBoxContainersRequired[2] = pBox3;
		textBoxContainersRequired[3] = pBox4;
		textBoxContainersRequired[4] = pBox5;
	}

	//Sets up the Text Interface and the borders, according to current requirements.
	//Each requirement is -1 (none required), or the first GUIItemType string required by a GUIBoxContainer.
	//A box not required is destroyed; a box that exists but has the wrong language or the wrong
	//requested message (or a replace is asked for) is destroyed and created again.
	private void showRequiredTextBoxes(bool replaceIfAlreadyOn)
	{
		//First make sure the language is correct for any controls that need creating
		string aNewLanguageIdentifier = PersistentLocalScript.Instance.GetCurrentLanguageIdentifier();
		for (int i=0; i<MAX_TEXT_BOXES; i++)
		{
			bool aBoxIsRequired = false;

			if (textBoxContainersRequired [i] < 0)
			{
				//This text box -not- required, so destroy it (will do NOTHING if it doesnt exist).
				destroyTextBoxContainer(i);
				// The flag here means "this slot is dealt with", not "wanted": an unwanted slot is
				// set true so the creation step below is skipped for it.
				aBoxIsRequired = true;
			}

			if (!aBoxIsRequired)
			{
				//This box IS required (or at least we don't know yet) so now we check to make sure we
				//destroy any ones that shouldn't be here.
				//Detects if the box already exists, and if its asking for a replace it destroys it.
				//If it changes language it destroys it.
				//If the currently requested message is different, it destroys it.
				if (doesTextBoxContainerExist(i))
				{
					// Only an enabled container is checked for replacement; an existing but
					// disabled one falls through to the creation step, which leaves it in place
					// and sends requestTextBox to it again.
					if (TextBoxContainers[i].GetComponent<GUIBoxContainerScript>().isContainerEnabled())
					{
						if (replaceIfAlreadyOn)
						{
							destroyTextBoxContainer(i);
						}
						else
						{
							if  (aNewLanguageIdentifier !=
								TextBoxContainers[i].GetComponent<GUIBoxContainerScript>().getCurrentLanguage())
							{
								destroyTextBoxContainer(i);
							}
							else
							{
								// A container is kept only when it is enabled, no replace was
								// asked for, its language matches and it already shows the
								// requested message. Any other case destroys it or asks it again.
								if (textBoxContainersRequired[i] !=
									TextBoxContainers[i].GetComponent<GUIBoxContainerScript>().getCurrentRequestedNum())
								{
									destroyTextBoxContainer(i);
								}
								else
								{
									aBoxIsRequired = true;
								}
							}
						}
					}
				}
			

				//Now start ensuring that we have created all boxes in the order required so that text entry
				//boxes defocus correctly
				if (!aBoxIsRequired)
				{
					// Slots are handled in index order 0 to 4 so that containers are created in a
					// fixed order each frame.
					ensureTextBoxContainerExists(i, aNewLanguageIdentifier);
					if (doesTextBoxContainerExist(i))
					{
						TextBoxContainers[i].GetComponent<GUIBoxContainerScript>().requestTextBox(textBoxContainersRequired[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// This only asks the container to destroy itself. The slot reference stays until that object
	/// is actually gone.
	/// </summary>
	private void destroyTextBoxContainer(int pBoxNum)
	{
		if (pBoxNum >= 0)
		{
			if (pBoxNum < MAX_TEXT_BOXES)
			{
				if (TextBoxContainers [pBoxNum] != null)
				{
					TextBoxContainers [pBoxNum].GetComponent<GUIBoxContainerScript> ().destroyContainer ();
				}
			}
		}
	}

	/// <summary>
	/// The curtains are set up to close with no front image. The hold count is zeroed so Update
	/// cannot begin the animation a second time.
	/// </summary>
	public void prepareCurtainsForClosing()
	{
		CurtainControllerScript.Instance.initialiseCurtains (true, 1.0f, false, -1);
		holdCurtainsClosedFrameCount = 0;
		CurtainControllerScript.Instance.beginAnimating ();
	}

	public bool haveCurtainsStartedOpening()
	{
		return curtainsHaveStartedOpening;
	}

	public bool areCurtainsCompleted()
	{
		return CurtainControllerScript.Instance.areAllCurtainsAtTarget();
	}


	private void checkInstructionScreenDialog()
	{
	}

	/// <summary>
	/// Offer-cycle, flash and first-message state is reset only when the target changes, so every
	/// new screen starts its prompts fresh.
	/// </summary>
	private void checkForBeginAnimation(int pToStage)
	{
		if (targetPresetStage != pToStage)
		{
			//We have stopped animating, start a new animation.
			presetStageAnimating = true;
			targetPresetStage = pToStage;
			timeElapsedOnStageAnim = (float)0.0;
			totalTimeForStageAnim = (float)1.0;

			//Intialise this to break into a check immediate
			offerVideoCurCycleTime = (float)2.0;
			offerVideoFlashCycleTime = (float)0.0;
			offerVideoShowing = false;
			flashVideoButtonOn = false;
			timeTillSwitchFlashVideoButton = 1.0f;
			offerCyclesCompleted = 0;

			levelSelectFirstMessageShown = false;
			levelSelectTextMessageRequired = -1;
			levelSelectTextMessageRequiredFor = 0.0f;
			levelSelectMessageOnVideoCycle = false;

		}


		if (titleImageForIntro != null) 
		{
			if (titleImageForIntro.GetComponent<TitleScript> ().GetTargetAnimStage () != pToStage) 
			{
				// Each element animates only if its own target differs, so a call with an
				// unchanged target does nothing.
				titleImageForIntro.GetComponent<TitleScript> ().startAnimating (pToStage, 1.0f);
			}
		}

		if (mainOptions != null) 
		{
			for (int i = 0; i < mainOptions.Length; i++) 
			{
				if (mainOptions [i] != null) 
				{
					if (mainOptions [i].GetComponent<IntroMainButtonScript> ().GetTargetAnimStage () != pToStage) 
					{
						mainOptions [i].GetComponent<IntroMainButtonScript> ().startAnimating (pToStage, 1.0f);
					}
				}
			}

			// On return to the title, the guidance prompt and selection are set again from whether
			// settings and instructions have been seen. Once both are seen, the prompt is cleared.
			if (pToStage == (int)INTRO_PRESET_STATES.TITLE_STAGE_ON) 
			{
				//When user enters the title stage, change the selection and the message if they
				//haven't seen the settings or instructions screen yet.
				if (!PersistentLocalScript.Instance.haveSettingsBeenAccessed ()) 
				{
					mainScreenTextMessageRequired = 48;	//Language Appropriate
					mainScreenTextMessageRequiredFor = 3.0f;
					currentMainIntroButtonSelection = 3;		//INTRO_BUTTON_SETTINGS 
					setMainSelectedButton ();
				} 
				else if (!PersistentLocalScript.Instance.haveInstructionsBeenAccessed ()) 
				{
					mainScreenTextMessageRequired = 49;	//Language Appropriate
					mainScreenTextMessageRequiredFor = 2.5f;
					currentMainIntroButtonSelection = 1;		//INTRO_BUTTON_INSTRUCTIONS
					setMainSelectedButton ();
				}
				else
				{
					mainScreenTextMessageRequired = -1;
					mainScreenTextMessageRequiredFor = 0.0f;
				}
			}
		}

		if (privacy_Options != null) 
		{
			for (int i = 0; i < privacy_Options.Length; i++) 
			{
				if (privacy_Options [i] != null) 
				{
					if (privacy_Options [i].GetComponent<PrivacyButtonScript> ().GetTargetAnimStage () != pToStage) 
					{
						privacy_Options [i].GetComponent<PrivacyButtonScript> ().startAnimating (pToStage, 1.0f);
					}
				}
			}
		}

		if (instructionsOptions != null) 
		{
			for (int i = 0; i < instructionsOptions.Length; i++) 
			{
				if (instructionsOptions [i] != null) 
				{
					if (instructionsOptions [i].GetComponent<InstructionButtonScript> ().GetTargetAnimStage () != pToStage) 
					{
						instructionsOptions [i].GetComponent<InstructionButtonScript> ().startAnimating (pToStage, 1.0f);
					}
				}
			}

			if (instructionCtrGraphic != null) 
			{
				if (instructionCtrGraphic.GetComponent<InstructGraphicScript> ().GetTargetAnimStage () != pToStage) 
				{
					instructionCtrGraphic.GetComponent<InstructGraphicScript> ().startAnimating (pToStage, 1.0f);
				}
			}
		}
			
		if (levelSelectOptions != null) 
		{
			for (int i = 0; i < levelSelectOptions.Length; i++) 
			{
				if (levelSelectOptions [i] != null) 
				{
					if (levelSelectOptions [i].GetComponent<LevelSelectButtonScript> ().GetTargetAnimStage () != pToStage) 
					{
						levelSelectOptions [i].GetComponent<LevelSelectButtonScript> ().startAnimating (pToStage, 1.0f);
					}
				}
			}
		}

		if (settingsOptions != null) 
		{
			for (int i = 0; i < settingsOptions.Length; i++) 
			{
				if (settingsOptions [i] != null) 
				{
					if (settingsOptions [i].GetComponent<SettingsButtonScript> ().GetTargetAnimStage () != pToStage) 
					{
						settingsOptions [i].GetComponent<SettingsButtonScript> ().startAnimating (pToStage, 1.0f);
					}
				}
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		//Don't show windows when ad is showing, or about to show (just clicked on Quit, Instructions,..)
		if (!PersistentLocalScript.Instance.IsAdCurrentlyShowing () && !PersistentLocalScript.Instance.IsVideoCurrentlyShowing ())
		{
			//Make sure we reset touch every time, so it's always total for the current gesture (which may be
			//half over several Update() calls.
			touchInProgress = false;

			bool aPrepareBackgroundStateForIntroActive = true;

			// When the hold count reaches zero the curtains begin opening. That frame does not
			// mark the background active.
			if (holdCurtainsClosedFrameCount > 0)
			{
				holdCurtainsClosedFrameCount--;
				if (holdCurtainsClosedFrameCount <= 0)
				{
					//We have just released the mask, curtain controller will now start opening.
					CurtainControllerScript.Instance.beginAnimating ();
					curtainsHaveStartedOpening = true;
					aPrepareBackgroundStateForIntroActive = false;
				}
			}

			// While closing, input is blocked by the gate below. Once all curtains reach their
			// target, quit or the level load happens in that same frame.
			if (curtainsClosing)
			{
				//We are closing the curtains because we've been asked to close down the intro
				//and start the game instances.
				aPrepareBackgroundStateForIntroActive = false;
				if (areCurtainsCompleted ()) 
				{
					//Curtains closed, either quit or start the game
					if (mainOption_QuitGamePressed) 
					{
						Application.Quit();
					} 
					else if (mainOption_LevelSelectPressed) 
					{
						// The ad is requested before the scene load. Update skips its body while
						// an ad or video is showing.
						PersistentLocalScript.Instance.showAdIfRequired ();

						// Loading the scene ends this menu. Nothing after this relies on the menu
						// surviving.
						SceneManager.LoadScene("Level01"); 
						//Note, the Intro controller and background will also be destroyed.
					}
				}
			}

			if (presetStageAnimating)
			{
				//The main control panels are partway between one control mode and the next
				timeElapsedOnStageAnim += Time.deltaTime;
				if (timeElapsedOnStageAnim >= totalTimeForStageAnim)
				{
					timeElapsedOnStageAnim = (float)0.0;
					currentPresetStage = targetPresetStage;
					presetStageAnimating = false;
				}
				aPrepareBackgroundStateForIntroActive = false;
			}

			//Set Background Active mode, if it needs to change
			int aCurFullyDisplayedState = (int)INTRO_PRESET_STATES.TITLE_STAGE_ON;
			// These checks run in order, so a later flag overrides an earlier one. With several
			// flags set, privacy wins over settings, settings over level select, and so on.
			if (mainOption_QuitGamePressed)
			{
				aCurFullyDisplayedState = (int)INTRO_PRESET_STATES.INTRO_SCREEN_OFF;
			}
			if (mainOption_InstructionsPressed)
			{
				//LAST SCREEN WAS INSTRUCTIONS - default display should be the RIDER
				aCurFullyDisplayedState = (int)INTRO_PRESET_STATES.INSTRUCTION_STAGE_ON;
				// A negative selection is reset to the rider page so the instruction view never
				// opens on an empty selection.
				if (currentInstructionButtonSelection < 0)
				{
					currentInstructionButtonSelection = INSTRUCTION_MODE_RIDER;
					currentInstructionDialogOnDisplay = INSTRUCTION_MODE_NONE;
					reqdInstructionDialogOnDisplay = INSTRUCTION_MODE_RIDER;
				}
			}
			if (mainOption_LevelSelectPressed)
			{
				aCurFullyDisplayedState = (int)INTRO_PRESET_STATES.LEVEL_SELECT_STAGE_ON;
			}
			if (mainOption_SettingsPressed)
			{
				aCurFullyDisplayedState = (int)INTRO_PRESET_STATES.SETTINGS_STAGE_ON;
			}
			if (mainOption_PrivacyPressed)
			{
				aCurFullyDisplayedState = (int)INTRO_PRESET_STATES.PRIVACY_STAGE_ON;
			}
			// This is called every frame. checkForBeginAnimation restarts the timers only when the
			// target changes, so repeat calls are harmless.
			checkForBeginAnimation (aCurFullyDisplayedState);

			if (aCurFullyDisplayedState != (int)INTRO_PRESET_STATES.TITLE_STAGE_ON)
				aPrepareBackgroundStateForIntroActive = false;
			// The background is marked active only in a frame where the title is the goal, no
			// stage animation is running, curtains are not closing and the curtains did not just
			// start opening.
			HighScoreArrayScript.Instance.receiveState (aPrepareBackgroundStateForIntroActive);



			//Clear all required textboxes by default here.
			setTextBoxRequirements (-1, -1, -1, -1, -1);

			//We don't allow options to work until the panels are all in their right places, and
			//we haven't just pressed exit to come back out again.
			if ((!presetStageAnimating) &&
				(currentPresetStage == targetPresetStage) &&
				(curtainsHaveStartedOpening) && 
			    (areCurtainsCompleted()) &&
			    (!curtainsClosing))
			{
				if (currentPresetStage == (int)INTRO_PRESET_STATES.TITLE_STAGE_ON)
				{
					if (mainScreenTextMessageRequired >= 0)
					{
						// The prompt counts down in real time and is cleared at zero. For example,
						// message 48 lasts 3 s on entry.
						mainScreenTextMessageRequiredFor -= Time.deltaTime;
						if (mainScreenTextMessageRequiredFor <= (float)0.0)
						{
							mainScreenTextMessageRequired = -1;
							mainScreenTextMessageRequiredFor = 0.0f;
						}
					}
					checkTitleScreenInput ();
					setTextBoxRequirements (mainScreenTextMessageRequired, -1, -1, -1, -1);
				}

				if (currentPresetStage == (int)INTRO_PRESET_STATES.PRIVACY_STAGE_ON)
				{
					int aMouseOver = -1;
					// On the privacy page, message 23 is shown only when an external policy link
					// is configured.
					if (PersistentLocalScript.LINK_TO_EXTERNAL_POLICY)
						aMouseOver = 23;	//Language Appropriate

					checkPrivacyScreenInput ();
					setTextBoxRequirements (aMouseOver, -1, -1, -1, -1);
				}
					
				if (currentPresetStage == (int)INTRO_PRESET_STATES.INSTRUCTION_STAGE_ON)
				{
					checkInstructionsScreenInput ();
					checkInstructionScreenDialog ();
					// The requested dialog, set by setInstructionsSelectedButton, becomes the one
					// on display each frame.
					currentInstructionDialogOnDisplay = reqdInstructionDialogOnDisplay;

					//Display the correct five lines of text for the current mode, depending
					//on language.

					int aText = currentInstructionDialogOnDisplay;

					// Each instruction page is five consecutive message numbers: rider 0 to 4,
					// steering 5 to 9, timing 10 to 14, health 15 to 19. Exit is 0 and is left
					// unchanged, so it shows the rider lines.
					if (currentInstructionDialogOnDisplay == INSTRUCTION_MODE_RIDER)
						aText = 0;
					if (currentInstructionDialogOnDisplay == INSTRUCTION_MODE_STEERING)
						aText = 5;
					if (currentInstructionDialogOnDisplay == INSTRUCTION_MODE_TIMING)
						aText = 10;
					if (currentInstructionDialogOnDisplay == INSTRUCTION_MODE_HEALTH)
						aText = 15;
					setTextBoxRequirements (aText, aText+1, aText+2, aText+3, aText+4);
				}

				if (currentPresetStage == (int)INTRO_PRESET_STATES.LEVEL_SELECT_STAGE_ON)
				{
					//Detect if this is the first entry into the Level select screen.  If so
					//we display a message asking user to select a level number.
					if (levelSelectFirstMessageShown == false)
					{
						// The first entry shows message 43 for 1.5 s. The flag is reset when
						// leaving, so it shows again on each visit.
						levelSelectTextMessageRequired = 43;
						levelSelectTextMessageRequiredFor = 1.5f;
						levelSelectFirstMessageShown = true;
					}

					// A timed message counts down unless the video-offer cycle owns the message
					// slot.
					if ((levelSelectTextMessageRequired >= 0) && (!levelSelectMessageOnVideoCycle))
					{
						//Display messages to user if timeout expired
						levelSelectTextMessageRequiredFor -= Time.deltaTime;
						if (levelSelectTextMessageRequiredFor <= (float)0.0)
						{
							levelSelectTextMessageRequired = -1;
							levelSelectTextMessageRequiredFor = 0.0f;
						}

						//Allow user to preempt the message on exit by closing curtains at 0.25 sec
						//remaining in any message awaiting start.
						if ((startInProgress) && (levelSelectTextMessageRequiredFor <= 0.25))
						{
							prepareCurtainsForClosing ();
							curtainsClosing = true;
						}
					}
					else if (startInProgress)
					{
						//No message is awaiting return, because we are skipping one message
						//to enter the game.
						levelSelectMessageOnVideoCycle = false;
					}
					else
					{
						//No messages are awaiting return at this point, so only display modes are:
						//  Reward message.
						//  Offer video cycle.
						levelSelectMessageOnVideoCycle = true;
						if (rewardMessageShown)
						{
							//Keep displaying until it expires.
							if (rewardMessageRequiredFor > (float)0.0)
							{
								rewardMessageRequiredFor -= Time.deltaTime;
								if (rewardMessageRequiredFor < (float)0.0)
								{
									rewardMessageRequiredFor = (float)0.0;
								}
								levelSelectTextMessageRequired = 47;   //Language Appropriate
							}
							else
							{
								levelSelectTextMessageRequired = -1;
							}
						}
						else
						{
							if (PersistentLocalScript.Instance.IsRewardMessageRequired())
							{
								//init to display till expires
								rewardMessageShown = true;
								rewardMessageRequiredFor = (float)3.0;
								levelSelectTextMessageRequired = 47;   //Language Appropriate
								// The flag is cleared at once so that one reward shows its message
								// only once.
								PersistentLocalScript.Instance.clearRewardMessageFlag();
							}
							else
							{
								// The offer cycle alternates a 1.5 s show phase and a 4 s hide
								// phase. The first phase starts after 2.5 s in Start, or 2.0 s
								// after any stage change.
								offerVideoCurCycleTime -= Time.deltaTime;
								if (offerVideoCurCycleTime <= (float)0.0)
								{
									if (offerVideoShowing)
									{
										//Switch to the Hide phase
										offerVideoShowing = false;
										offerVideoCurCycleTime = offerVideoCycleOffTime;
										// Each hide phase starts a 2 s flash of the video button.
										offerVideoFlashCycleTime = (float)2.0;
									}
									else
									{
										//Switch to the Show phase.
										offerVideoShowing = true;
										offerVideoCurCycleTime = offerVideoCycleOnTime;
										// The count increments on each show phase, so message 46
										// appears only in the first three show phases.
										offerCyclesCompleted++;
									}
								}				

								if (offerVideoShowing)
								{
									//Only display if we havent yet shown this message 4 times.
									if (offerCyclesCompleted < 4)
									{
										levelSelectTextMessageRequired = 46;   //Language Appropriate
									}
								}
								else
								{
									levelSelectTextMessageRequired = -1;
								}

								//Flash the Video Button if necessary
								if (offerVideoFlashCycleTime > (float)0.0)
								{
									// The flash ends by clearing the button's selected look, so it
									// never stays highlighted after the 2 s.
									offerVideoFlashCycleTime -= Time.deltaTime;
									if (offerVideoFlashCycleTime <= (float)0.0)
									{
										offerVideoFlashCycleTime = (float)0.0;
										PersistentLocalScript.Instance.clearFlashVideoButtonToSelected();
									}
									else
									{
										timeTillSwitchFlashVideoButton -= Time.deltaTime;
										if (timeTillSwitchFlashVideoButton <= (float)0.0)
										{
											// The button toggles every 0.25 s, about eight toggles
											// over the 2 s flash. The first toggle waits the 1.0 s
											// set at reset.
											timeTillSwitchFlashVideoButton = (float)0.25;
											flashVideoButtonOn = !flashVideoButtonOn;
											if (flashVideoButtonOn == false)
											{
												PersistentLocalScript.Instance.clearFlashVideoButtonToSelected();
											}
											else
											{
												PersistentLocalScript.Instance.setFlashVideoButtonToSelected();
											}
										}
									}
								}							
							}
						}
					}

					//Check User Input
					checkLevelSelectScreenInput ();

					//During This Process messages might be displayed or removed and we need to update the display
					setTextBoxRequirements (levelSelectTextMessageRequired, -1, -1, -1, -1);
				}

				if (currentPresetStage == (int)INTRO_PRESET_STATES.SETTINGS_STAGE_ON)
				{
					// Settings messages (24 to 42) last 2 s each. A new press replaces the number
					// and restarts the timer.
					if (settingsTextMessageRequired >= 0)
					{
						settingsTextMessageRequiredFor -= Time.deltaTime;
						if (settingsTextMessageRequiredFor <= (float)0.0)
						{
							settingsTextMessageRequired = -1;
							settingsTextMessageRequiredFor = 0.0f;
						}
					}

					checkSettingsScreenInput ();

					//During This Process messages might be displayed or removed and we need to update the display
					setTextBoxRequirements (settingsTextMessageRequired, -1, -1, -1, -1);
				}
			}

			//NOW UPDATE THE DISPLAYED TEXTBOX STATE
			showRequiredTextBoxes (false);

		}
	}

	private void checkTitleScreenInput()
	{
		// Entering input handling on the title clears every sub-screen's exit flag from the last
		// visit.
		privacyOptionExitPressed = false;
		instructionsOption_ExitPressed = false;
		levelSelectOption_ExitPressed = false;
		settingsOption_ExitPressed = false;
		bool aRepeatLastScreen = false;

		//Make sure we reset touch every time, so it's always total for the current gesture (which may be
		//half over several Update() calls.
		touchInProgress = false;

		//FIRST CHECK IF THE ESCAPE KEY EXITS
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			currentMainIntroButtonSelection = INTRO_BUTTON_QUIT;
			mainIntroOptionPressed ();
			return;
		}
		
		//We need to track which keys were pressed to play select sounds
		int aStartMode = currentMainIntroButtonSelection;

		//First Check if any touch has been detected this frame
		if (Input.touchSupported && Input.touchCount > 0)
		{
			//Set this to make sure that the Mouse doesnt also get polled, as currently there
			//is no way to be sure if the user is using touch and clicking...
			touchInProgress = true;
			//Cycle through all active touches
			for (int i=0; i<Input.touchCount; i++)
			{

				float aX = Input.GetTouch(i).position.x;
				float aY = Input.GetTouch(i).position.y;

				//Convert this into Viewport Coords, 0.0 in middle, -0.5,0.5 at edges, in unit cube.
				aX /= (float)Screen.width;
				aY /= (float)Screen.height;
				aX -= 0.5f;
				aY -= 0.5f;

				//Convert into Viewport Edge coords.
				aX *= CameraPlacement.Instance.getView_ActualWidthUnits();
				aY *= CameraPlacement.Instance.getViewHeightUnits ();
				// Only Y gets the camera offset, so hotspots are tested in the same space the
				// buttons are placed in.
				aY += CameraPlacement.Instance.getCameraYPos ();

				//Touch detection should never be beyond the visible right edge of the screen, so extract
				//this value as a ration from the scaled viewport coordinates in the middle.
				float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
				// aVisRatio * aRightEdge is the visible right edge, so the bands are fractions of
				// the visible width, whatever the actual view width.
				float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
				// Five bands split at -0.66, -0.33, +0.33 and +0.66 of the visible edge.
				// Instructions and Start fall back to Settings until the screens they depend on
				// have been seen.
				if (aX < ((-0.66f) * aVisRatio) * aRightEdge)
				{
					currentMainIntroButtonSelection = INTRO_BUTTON_QUIT;
				}
				else if (aX < ((-0.33f) * aVisRatio) * aRightEdge)
				{
					if (PersistentLocalScript.Instance.haveSettingsBeenAccessed ())
						currentMainIntroButtonSelection = INTRO_BUTTON_INSTRUCTIONS;
					else
						currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
				}
				else if (aX < ((0.33f) * aVisRatio) * aRightEdge)
				{
					if (PersistentLocalScript.Instance.haveSettingsBeenAccessed () &&
						PersistentLocalScript.Instance.haveInstructionsBeenAccessed()) 
					{
						currentMainIntroButtonSelection = INTRO_BUTTON_START;
					}
					else if (PersistentLocalScript.Instance.haveSettingsBeenAccessed()) 
					{
						currentMainIntroButtonSelection = INTRO_BUTTON_INSTRUCTIONS;
					} 
					else
						currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
				}
				else if (aX < ((0.66f) * aVisRatio) * aRightEdge)
				{
					currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
				}
				else
				{
					currentMainIntroButtonSelection = INTRO_BUTTON_PRIVACY;
				}
				setMainSelectedButton ();
					
				//Wherever there has been some input, if the panels are in place, then
				//see if any of the buttons would have been activated by the screen presses.

				for (int j=0; j<5; j++)
				{
					// A fixed count of five is used here, so the main button array must have at
					// least five entries.
					if (mainOptions[j].GetComponent<IntroMainButtonScript> ().isPointWithinHotspot (aX,aY))
					{
						mainIntroOptionPressed ();
					}
				}
			}
		}


		// The mouse is polled only when no touch was seen this frame, so a touch that also drives
		// the mouse position is not counted twice.
		if ((!touchInProgress) && (Input.mousePresent))
		{
			//Convert to viewport coords
			float aMX = Input.mousePosition.x;
			float aMY = Input.mousePosition.y;

			aMX /= (float)Screen.width;
			aMY /= (float)Screen.height;
			aMX -= 0.5f;
			aMY -= 0.5f;

			aMX *= CameraPlacement.Instance.getView_ActualWidthUnits();
			aMY *= CameraPlacement.Instance.getViewHeightUnits ();
			aMY += CameraPlacement.Instance.getCameraYPos ();

			//Only display mouseover check if the mouse has moved in the interval
			if (mouseXYPolled)
			{
				mouseDeltaDetected = false;
				float aDiff = aMX - lastMouseX;
				float aDiffY = aMY - lastMouseY;
				if ((aDiff != 0.0f) || (aDiffY != 0.0f))
				{
					mouseDeltaDetected = true;
				}

				if (mouseDeltaDetected)
				{
					float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
					float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
					if (aMX < ((-0.66f) * aVisRatio) * aRightEdge)
					{
						currentMainIntroButtonSelection = INTRO_BUTTON_QUIT;
					}
					else if (aMX < ((-0.33f) * aVisRatio) * aRightEdge)
					{
						if (PersistentLocalScript.Instance.haveSettingsBeenAccessed ())
							currentMainIntroButtonSelection = INTRO_BUTTON_INSTRUCTIONS;
						else
							currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
					}
					else if (aMX < ((0.33f) * aVisRatio) * aRightEdge)
					{
						if (PersistentLocalScript.Instance.haveSettingsBeenAccessed () &&
							PersistentLocalScript.Instance.haveInstructionsBeenAccessed()) 
						{
							currentMainIntroButtonSelection = INTRO_BUTTON_START;
						}
						else if (PersistentLocalScript.Instance.haveSettingsBeenAccessed()) 
						{
							currentMainIntroButtonSelection = INTRO_BUTTON_INSTRUCTIONS;
						} 
						else
							currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
					}
					else if (aMX < ((0.66f) * aVisRatio) * aRightEdge)
					{
						currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
					}
					else
					{
						currentMainIntroButtonSelection = INTRO_BUTTON_PRIVACY;
					}
					setMainSelectedButton ();
				}
			}

			// A held button calls this every frame. Repeat presses aim at the same target, so no
			// animation restarts.
			if (Input.GetMouseButton (0))
			{
				// A mouse press suppresses keyboard and axis handling for the rest of this frame.
				aRepeatLastScreen = true;
				mainIntroOptionPressed();
			}

			lastMouseX = aMX;
			lastMouseY = aMY;
			mouseXYPolled = true;
		}

		//if the user selects an option by pressing a button on keyboard etc
		if ((!touchInProgress) && (!aRepeatLastScreen))
		{
			float h = Input.GetAxis ("Horizontal");

			//We only repeat option if the same key is pressed twice in a row
			if (lastH_AxisValue == 0.0f)
			{
				if (h > 0.0f)
				{
					if (currentMainIntroButtonSelection < INTRO_BUTTON_PRIVACY)
					{
						currentMainIntroButtonSelection++;
						// Moving right skips locked buttons. Instructions is skipped until
						// settings is seen, and Start until both screens are seen, landing on
						// Settings.
						if (currentMainIntroButtonSelection == INTRO_BUTTON_INSTRUCTIONS)
						{
							if (!PersistentLocalScript.Instance.haveSettingsBeenAccessed())
							{
								currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
							}
						}
						if (currentMainIntroButtonSelection == INTRO_BUTTON_START)
						{
							if ((!PersistentLocalScript.Instance.haveSettingsBeenAccessed()) ||
								(!PersistentLocalScript.Instance.haveInstructionsBeenAccessed()))
							{
								currentMainIntroButtonSelection = INTRO_BUTTON_SETTINGS;
							}
						}
					}
				}
				else
				{
					if (h < 0.0f)
					{
						if (currentMainIntroButtonSelection > INTRO_BUTTON_QUIT)
						{
							currentMainIntroButtonSelection--;
							// Moving left skips the same locked buttons, falling back to
							// Instructions or Quit.
							if (currentMainIntroButtonSelection == INTRO_BUTTON_INSTRUCTIONS)
							{
								if (!PersistentLocalScript.Instance.haveSettingsBeenAccessed())
								{
									currentMainIntroButtonSelection = INTRO_BUTTON_QUIT;
								}
							}
							if (currentMainIntroButtonSelection == INTRO_BUTTON_START)
							{
								if ((!PersistentLocalScript.Instance.haveSettingsBeenAccessed()) ||
									(!PersistentLocalScript.Instance.haveInstructionsBeenAccessed()))
								{
									if (PersistentLocalScript.Instance.haveSettingsBeenAccessed())
										currentMainIntroButtonSelection = INTRO_BUTTON_INSTRUCTIONS;
									else
										currentMainIntroButtonSelection = INTRO_BUTTON_QUIT;
								}
							}
						}
					}
				}
				setMainSelectedButton ();
			}
			lastH_AxisValue = h;


			//Then user may choose to just use ENTER to select, but pressing ENTER after moving with
			//a touch screen selection might do something unexpected...
			if (Input.GetButton ("Jump") || 
				Input.GetButton ("Fire1") || 
				Input.GetButton ("Fire2") ||
				Input.GetButton ("Fire3"))
			{
				mainIntroOptionPressed ();
			}
		}



		//Active Transition Sound Area
		if (currentMainIntroButtonSelection != aStartMode)
		{
			// Each button has its own transition pitch, from 1.0 for quit up to 1.25 for start.
			float aPitch = 1.0f;
			if (currentMainIntroButtonSelection == INTRO_BUTTON_QUIT)
				aPitch = 1.0f;
			if (currentMainIntroButtonSelection == INTRO_BUTTON_INSTRUCTIONS)
				aPitch = 1.05f;
			if (currentMainIntroButtonSelection == INTRO_BUTTON_START)
				aPitch = 1.25f;
			if (currentMainIntroButtonSelection == INTRO_BUTTON_SETTINGS)
				aPitch = 1.1f;
			if (currentMainIntroButtonSelection == INTRO_BUTTON_PRIVACY)
				aPitch = 1.2f;

			PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_03, aPitch); 	//SoundLibrary.MENU_TRANSITION_SND
		}
	}

	void setMainSelectedButton()
	{
		for (int i=0; i<mainOptions.Length; i++)
		{
			if (i == currentMainIntroButtonSelection)
			{
				mainOptions[i].GetComponent<IntroMainButtonScript>().selectButton();
			}
			else
			{
				mainOptions[i].GetComponent<IntroMainButtonScript>().deselectButton();
			}
		}
	}

	void mainIntroOptionPressed()
	{
		//First we check to see if any ADs are currently showing, in which case just ignore input so that
		//the user is actually concentrating on the AD and not the area behind it etc.
		if (!PersistentLocalScript.Instance.IsAdCurrentlyShowing ()) 
		{
			//Check to see if we JUST returned from an ad, in which case ignore input..
			if (PersistentLocalScript.Instance.hasAdJustShown ()) 
			{
				PersistentLocalScript.Instance.clearAdJustShownFlag ();
			} 
			else 
			{

				if (currentMainIntroButtonSelection == INTRO_BUTTON_QUIT) 
				{
					mainOption_QuitGamePressed = true;
					prepareCurtainsForClosing ();
					curtainsClosing = true;
					// Quit starts the curtains closing. Update calls Application.Quit once they
					// reach their target.
					checkForBeginAnimation ((int)INTRO_PRESET_STATES.INTRO_SCREEN_OFF);
					PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 0.8f);   //SoundLibrary.MENU_SELECT_SND
				} else if (currentMainIntroButtonSelection == INTRO_BUTTON_INSTRUCTIONS)
				{
					//The Instructions button is only enabled if the user has looked at the settings
					//page at least once, to ensure they have at least scanned, and hopefully set their
					//own language options...
					if (PersistentLocalScript.Instance.haveSettingsBeenAccessed())
					{
						mainOption_InstructionsPressed= true;
						checkForBeginAnimation ((int)INTRO_PRESET_STATES.INSTRUCTION_STAGE_ON);
						PersistentLocalScript.Instance.notifyInstructionsAccessed();
						PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.0f);   //SoundLibrary.MENU_SELECT_SND
					}
					else
					{
						// A locked Instructions press shows the settings prompt (48) for 2.5 s
						// instead.
						mainScreenTextMessageRequired = 48;	//Language Appropriate
						mainScreenTextMessageRequiredFor = 2.5f;
					}
				}
				else if (currentMainIntroButtonSelection == INTRO_BUTTON_START)
				{
					//The Start Game only activates if the settings screen has been seen AND the instructions
					//screen has been seen.
					if ((PersistentLocalScript.Instance.haveSettingsBeenAccessed()) &&
					    (PersistentLocalScript.Instance.haveInstructionsBeenAccessed()))
					{
						mainOption_LevelSelectPressed = true;

						//The current level number is whatever we last selected, but ensure displayed properly
						currentLevelSelectButtonSelection = PersistentLocalScript.Instance.GetSelectedLevelNumber ();
						checkForBeginAnimation ((int)INTRO_PRESET_STATES.LEVEL_SELECT_STAGE_ON);

						PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.2f);   //SoundLibrary.MENU_SELECT_SND
					}
					else
					{
						// A locked Start shows prompt 49 for 2.5 s instead.
						mainScreenTextMessageRequired = 49;	//Language Appropriate
						mainScreenTextMessageRequiredFor = 2.5f;
					}
				} else if (currentMainIntroButtonSelection == INTRO_BUTTON_SETTINGS)
				{
					mainOption_SettingsPressed = true;
					checkForBeginAnimation ((int)INTRO_PRESET_STATES.SETTINGS_STAGE_ON);
					// Opening settings marks it as seen, which unlocks Instructions on the title.
					PersistentLocalScript.Instance.notifySettingsAccessed();
					PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.05f);   //SoundLibrary.MENU_SELECT_SND
				} else if (currentMainIntroButtonSelection == INTRO_BUTTON_PRIVACY)
				{
					mainOption_PrivacyPressed = true;
					privacyOptionExitPressed = false;
					privacyOptionLinkPressed = false;
					checkForBeginAnimation ((int)INTRO_PRESET_STATES.PRIVACY_STAGE_ON);
					PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.1f);   //SoundLibrary.MENU_SELECT_SND
				}
			}
		}
	}





	//KEY CONTROLS FOR PRIVACY
	private void checkPrivacyScreenInput()
	{
		bool aRepeatLastScreen = false;

		//Make sure we reset touch every time, so it's always total for the current gesture (which may be
		//half over several Update() calls.
		touchInProgress = false;

		//FIRST CHECK IF THE ESCAPE KEY EXITS
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			currentPrivacyButtonSelection = PRIVACY_BUTTON_EXIT;
			PrivacyOptionPressed ();
			return;
		}

		//We need to track which keys were pressed to play select sounds
		int aStartMode = currentPrivacyButtonSelection;

		//First Check if any touch has been detected this frame
		if (Input.touchSupported && Input.touchCount > 0)
		{
			//Set this to make sure that the Mouse doesnt also get polled, as currently there
			//is no way to be sure if the user is using touch and clicking...
			touchInProgress = true;
			//Cycle through all active touches
			for (int i=0; i<Input.touchCount; i++)
			{

				float aX = Input.GetTouch(i).position.x;
				float aY = Input.GetTouch(i).position.y;

				//Convert this into Viewport Coords, 0.0 in middle, -0.5,0.5 at edges, in unit cube.
				aX /= (float)Screen.width;
				aY /= (float)Screen.height;
				aX -= 0.5f;
				aY -= 0.5f;

				//Convert into Viewport Edge coords.
				aX *= CameraPlacement.Instance.getView_ActualWidthUnits();
				aY *= CameraPlacement.Instance.getViewHeightUnits ();
				aY += CameraPlacement.Instance.getCameraYPos ();

				//Touch detection should never be beyond the visible right edge of the screen, so extract
				//this value as a ration from the scaled viewport coordinates in the middle.
				float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
				float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
				// On the privacy page everything left of -0.4 of the visible edge is exit. The
				// rest is the website button, or exit when no link is configured.
				if (aX < ((-0.4f) * aVisRatio) * aRightEdge)
				{
					currentPrivacyButtonSelection = PRIVACY_BUTTON_EXIT;
				}
				else if (PersistentLocalScript.LINK_TO_EXTERNAL_POLICY) 
				{
					currentPrivacyButtonSelection = PRIVACY_BUTTON_WEBSITE;
				}
				else 
				{
					currentPrivacyButtonSelection = PRIVACY_BUTTON_EXIT;
				}
				setPrivacySelectedButton ();
					
				//Wherever there has been some input, if the panels are in place, then
				//see if any of the buttons would have been activated by the screen presses.

				for (int j=0; j<PRIVACY_BUTTON_MAX_POSN; j++)
				{
					if (privacy_Options[j].GetComponent<PrivacyButtonScript> ().isPointWithinHotspot (aX,aY))
					{
						PrivacyOptionPressed ();
					}
				}
			}
		}

		if ((!touchInProgress) && (Input.mousePresent))
		{
			//Convert to viewport coords
			float aMX = Input.mousePosition.x;
			float aMY = Input.mousePosition.y;

			aMX /= (float)Screen.width;
			aMY /= (float)Screen.height;
			aMX -= 0.5f;
			aMY -= 0.5f;

			aMX *= CameraPlacement.Instance.getView_ActualWidthUnits();
			aMY *= CameraPlacement.Instance.getViewHeightUnits ();
			aMY += CameraPlacement.Instance.getCameraYPos ();

			//Only display mouseover check if the mouse has moved in the interval
			if (mouseXYPolled)
			{
				mouseDeltaDetected = false;
				float aDiff = aMX - lastMouseX;
				float aDiffY = aMY - lastMouseY;
				if ((aDiff != 0.0f) || (aDiffY != 0.0f))
				{
					mouseDeltaDetected = true;
				}

				if (mouseDeltaDetected)
				{
					float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
					float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
					if (aMX < ((-0.4f) * aVisRatio) * aRightEdge)
					{
						currentPrivacyButtonSelection = PRIVACY_BUTTON_EXIT;
					}
					else if (PersistentLocalScript.LINK_TO_EXTERNAL_POLICY) 
					{
						currentPrivacyButtonSelection = PRIVACY_BUTTON_WEBSITE;
					}
					else 
					{
						currentPrivacyButtonSelection = PRIVACY_BUTTON_EXIT;
					}
					setPrivacySelectedButton ();
				}
			}

			if (Input.GetMouseButton (0))
			{
				aRepeatLastScreen = true;
				PrivacyOptionPressed ();
			}

			lastMouseX = aMX;
			lastMouseY = aMY;
			mouseXYPolled = true;
		}

		//if the user selects an option by pressing a button on keyboard etc
		if ((!touchInProgress) && (!aRepeatLastScreen))
		{
			float h = Input.GetAxis ("Horizontal");

			//We only repeat option if the same key is pressed twice in a row
			if (lastH_AxisValue == 0.0f)
			{
				if (h > 0.0f)
				{
					// Right decrements and left increments here: the website (0) is on the right
					// of exit (1).
					currentPrivacyButtonSelection--;
				}
				else if (h < 0.0f)
				{
					currentPrivacyButtonSelection++;
				}

				//Limit upper and lower bound
				if (currentPrivacyButtonSelection < 0)
					currentPrivacyButtonSelection = 0;
				if (currentPrivacyButtonSelection >= PRIVACY_BUTTON_MAX_POSN)
					currentPrivacyButtonSelection = PRIVACY_BUTTON_MAX_POSN-1;
				// With no external link configured, the website index is never left selected.
				if (currentPrivacyButtonSelection == PRIVACY_BUTTON_WEBSITE)
				{
					if (!PersistentLocalScript.LINK_TO_EXTERNAL_POLICY)
						currentPrivacyButtonSelection = PRIVACY_BUTTON_MAX_POSN-1;
				}
				
				setPrivacySelectedButton ();
			}
			lastH_AxisValue = h;


			//Then user may choose to just use ENTER to select, but pressing ENTER after moving with
			//a touch screen selection might do something unexpected...
			if (Input.GetButton ("Jump") || 
				Input.GetButton ("Fire1") || 
				Input.GetButton ("Fire2") ||
				Input.GetButton ("Fire3"))
			{
				PrivacyOptionPressed ();
			}
		}



		//Active Transition Sound Area
		if (currentPrivacyButtonSelection != aStartMode)
		{
			float aPitch = 1.0f;
			if (currentPrivacyButtonSelection == PRIVACY_BUTTON_EXIT)
				aPitch = 1.0f;	
			else if (currentPrivacyButtonSelection == PRIVACY_BUTTON_WEBSITE)
				aPitch = 1.2f;

			PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_03, aPitch); 	//SoundLibrary.MENU_TRANSITION_SND
		}
	}


	void setPrivacySelectedButton()
	{
		for (int i=0; i<privacy_Options.Length; i++)
		{
			if (i == currentPrivacyButtonSelection)
			{
				privacy_Options[i].GetComponent<PrivacyButtonScript>().selectButton();
			}
			else
			{
				privacy_Options[i].GetComponent<PrivacyButtonScript>().deselectButton();
			}
		}
	}


	void PrivacyOptionPressed()
	{
		if (currentPrivacyButtonSelection == PRIVACY_BUTTON_EXIT)
		{
			//Play a sound for cancel
			mainOption_PrivacyPressed = false;
			privacyOptionExitPressed = true;
			checkForBeginAnimation ((int)INTRO_PRESET_STATES.TITLE_STAGE_ON);
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.0f);   //SoundLibrary.MENU_SELECT_SND

		} 

		else if (currentPrivacyButtonSelection == PRIVACY_BUTTON_WEBSITE)
		{
			//Play a sound for button preference
			mainOption_PrivacyPressed = true;
			privacyOptionExitPressed = false;
			checkForBeginAnimation ((int)INTRO_PRESET_STATES.TITLE_STAGE_ON);
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.2f);   //SoundLibrary.MENU_SELECT_SND

			//Only link to website if system has been defined to.
			if (PersistentLocalScript.Instance != null && PersistentLocalScript.LINK_TO_EXTERNAL_POLICY)
			{
				PersistentLocalScript.Instance.LinkToWebsitePrivacyPolicy ();
			}
		}
	}


	private void checkInstructionsScreenInput()
	{
		bool aRepeatLastScreen = false;

		//Make sure we reset touch every time, so it's always total for the current gesture (which may be
		//half over several Update() calls.
		touchInProgress = false;

		//FIRST CHECK IF THE ESCAPE KEY EXITS
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			currentInstructionButtonSelection = INSTRUCTION_MODE_EXIT;
			InstructionsOptionPressed ();
			return;
		}

		//We need to track which keys were pressed to play select sounds
		int aStartMode = currentInstructionButtonSelection;

		//First Check if any touch has been detected this frame
		if (Input.touchSupported && Input.touchCount > 0)
		{
			//Set this to make sure that the Mouse doesnt also get polled, as currently there
			//is no way to be sure if the user is using touch and clicking...
			touchInProgress = true;
			//Cycle through all active touches
			for (int i=0; i<Input.touchCount; i++)
			{

				float aX = Input.GetTouch(i).position.x;
				float aY = Input.GetTouch(i).position.y;

				//Convert this into Viewport Coords, 0.0 in middle, -0.5,0.5 at edges, in unit cube.
				aX /= (float)Screen.width;
				aY /= (float)Screen.height;
				aX -= 0.5f;
				aY -= 0.5f;

				//Convert into Viewport Edge coords.
				aX *= CameraPlacement.Instance.getView_ActualWidthUnits();
				aY *= CameraPlacement.Instance.getViewHeightUnits ();
				aY += CameraPlacement.Instance.getCameraYPos ();

				//Touch detection should never be beyond the visible right edge of the screen, so extract
				//this value as a ration from the scaled viewport coordinates in the middle.
				float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
				float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
				// Instruction bands split at -0.7, -0.4, 0 and +0.4 of the visible edge, matching
				// indices 0 to 4.
				if (aX < ((-0.7f) * aVisRatio) * aRightEdge)
				{
					currentInstructionButtonSelection = INSTRUCTION_MODE_EXIT;
				}
				else if (aX < ((-0.4f) * aVisRatio) * aRightEdge)
				{
					currentInstructionButtonSelection = INSTRUCTION_MODE_RIDER;
				}
				else if (aX < ((0f) * aVisRatio) * aRightEdge)
				{
					currentInstructionButtonSelection = INSTRUCTION_MODE_STEERING;
				}
				else if (aX < ((0.4f) * aVisRatio) * aRightEdge)
				{
					currentInstructionButtonSelection = INSTRUCTION_MODE_TIMING;
				}
				else
				{
					currentInstructionButtonSelection = INSTRUCTION_MODE_HEALTH;
				}
				setInstructionsSelectedButton ();
					
				//Wherever there has been some input, if the panels are in place, then
				//see if any of the buttons would have been activated by the screen presses.

				for (int j=0; j<5; j++)
				{
					// A fixed count of five is used here, so the instruction button array must
					// have at least five entries.
					if (instructionsOptions[j].GetComponent<InstructionButtonScript> ().isPointWithinHotspot (aX,aY))
					{
						InstructionsOptionPressed ();
					}
				}
			}
		}


		if ((!touchInProgress) && (Input.mousePresent))
		{
			//Convert to viewport coords
			float aMX = Input.mousePosition.x;
			float aMY = Input.mousePosition.y;

			aMX /= (float)Screen.width;
			aMY /= (float)Screen.height;
			aMX -= 0.5f;
			aMY -= 0.5f;

			aMX *= CameraPlacement.Instance.getView_ActualWidthUnits();
			aMY *= CameraPlacement.Instance.getViewHeightUnits ();
			aMY += CameraPlacement.Instance.getCameraYPos ();

			//Only display mouseover check if the mouse has moved in the interval
			if (mouseXYPolled)
			{
				mouseDeltaDetected = false;
				float aDiff = aMX - lastMouseX;
				float aDiffY = aMY - lastMouseY;
				if ((aDiff != 0.0f) || (aDiffY != 0.0f))
				{
					mouseDeltaDetected = true;
				}

				if (mouseDeltaDetected)
				{
					float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
					float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
					//Same as touch
					if (aMX < ((-0.7f) * aVisRatio) * aRightEdge)
					{
						currentInstructionButtonSelection = INSTRUCTION_MODE_EXIT;
					}
					else if (aMX < ((-0.4f) * aVisRatio) * aRightEdge)
					{
						currentInstructionButtonSelection = INSTRUCTION_MODE_RIDER;
					}
					else if (aMX < ((0f) * aVisRatio) * aRightEdge)
					{
						currentInstructionButtonSelection = INSTRUCTION_MODE_STEERING;
					}
					else if (aMX < ((0.4f) * aVisRatio) * aRightEdge)
					{
						currentInstructionButtonSelection = INSTRUCTION_MODE_TIMING;
					}
					else
					{
						currentInstructionButtonSelection = INSTRUCTION_MODE_HEALTH;
					}
					setInstructionsSelectedButton ();
				}
			}

			if (Input.GetMouseButton (0))
			{
				aRepeatLastScreen = true;
				InstructionsOptionPressed ();
			}

			lastMouseX = aMX;
			lastMouseY = aMY;
			mouseXYPolled = true;
		}

		//if the user selects an option by pressing a button on keyboard etc
		if ((!touchInProgress) && (!aRepeatLastScreen))
		{
			float h = Input.GetAxis ("Horizontal");

			//We only repeat option if the same key is pressed twice in a row
			if (lastH_AxisValue == 0.0f)
			{
				if (h > 0.0f)
				{
					// Indices are clamped to 0 to 4 with no wrap.
					if (currentInstructionButtonSelection < 4)
					{
						currentInstructionButtonSelection++;
					}
				}
				else
				{
					if (h < 0  )
					{
						if (currentInstructionButtonSelection > 0)
						{
							currentInstructionButtonSelection--;
						}
					}
				}
				setInstructionsSelectedButton ();
			}
			lastH_AxisValue = h;

			//Then user may choose to just use ENTER to select, but pressing ENTER after moving with
			//a touch screen selection might do something unexpected...
			if (Input.GetButton ("Jump") || 
				Input.GetButton ("Fire1") || 
				Input.GetButton ("Fire2") ||
				Input.GetButton ("Fire3"))
			{
				InstructionsOptionPressed ();
			}
		}



		//Active Transition Sound Area
		if (aStartMode != currentInstructionButtonSelection)
		{
			float aPitch = 1.0f;
			if (currentInstructionButtonSelection == INSTRUCTION_MODE_EXIT)
				aPitch = 1.0f;
			if (currentInstructionButtonSelection == INSTRUCTION_MODE_RIDER)
				aPitch = 1.1f;
			if (currentInstructionButtonSelection == INSTRUCTION_MODE_STEERING)
				aPitch = 1.2f;
			if (currentInstructionButtonSelection == INSTRUCTION_MODE_TIMING)
				aPitch = 1.3f;
			if (currentInstructionButtonSelection == INSTRUCTION_MODE_HEALTH)
				aPitch = 1.4f;

			PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_03, aPitch); 	//SoundLibrary.MENU_TRANSITION_SND
		}
	}



	void setInstructionsSelectedButton()
	{
		for (int i=0; i<instructionsOptions.Length; i++)
		{
			if (i == currentInstructionButtonSelection)
			{
				instructionsOptions[i].GetComponent<InstructionButtonScript>().selectButton();
				// Selecting a button also chooses the dialog that Update puts on display.
				reqdInstructionDialogOnDisplay = i;
			}
			else
			{
				instructionsOptions[i].GetComponent<InstructionButtonScript>().deselectButton();
			}
		}
	}

	void InstructionsOptionPressed()
	{
		//Only the Exit button does anything when pressed on this page; the others
		//just change the text on display when selected.
		if (currentInstructionButtonSelection == INSTRUCTION_MODE_EXIT)
		{
			//Play a sound for cancel
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.0f);   //SoundLibrary.MENU_SELECT_SND
			mainOption_InstructionsPressed = false;
			instructionsOption_ExitPressed = true;

			//Go back to the title screen
			checkForBeginAnimation ((int)INTRO_PRESET_STATES.TITLE_STAGE_ON);

		} 
	}





	//KEY CONTROLS FOR LEVEL SELECTION
	private void checkLevelSelectScreenInput()
	{
		bool aRepeatLastScreen = false;

		//Make sure we reset touch every time, so it's always total for the current gesture (which may be
		//half over several Update() calls.
		touchInProgress = false;

		//As soon as a level has been selected, and we are simply waiting for the message display to time, we
		//must ignore any input until the level has completely started 
		if (!startInProgress)
		{
			//FIRST CHECK IF THE ESCAPE KEY EXITS
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				currentLevelSelectButtonSelection = LEVEL_SEL_EXIT;
				LevelSelectOptionPressed ();
				return;
			}

			//We need to track which keys were pressed to play select sounds
			int aStartMode = currentLevelSelectButtonSelection;

			//First Check if we have any touch input which may indicate a level selection.
			if (Input.touchSupported && Input.touchCount > 0)
			{
				//Set this to make sure that the Mouse doesnt also get polled, as currently there
				//is no way to be sure if the user is using touch and clicking...
				touchInProgress = true;
				//Cycle through all active touches
				for (int i=0; i<Input.touchCount; i++)
				{

					float aX = Input.GetTouch(i).position.x;
					float aY = Input.GetTouch(i).position.y;

					//Convert this into Viewport Coords, 0.0 in middle, -0.5,0.5 at edges, in unit cube.
					aX /= (float)Screen.width;
					aY /= (float)Screen.height;
					aX -= 0.5f;
					aY -= 0.5f;

					//Convert into Viewport Edge coords.
					aX *= CameraPlacement.Instance.getView_ActualWidthUnits();
					aY *= CameraPlacement.Instance.getViewHeightUnits ();
					float aPreTransY = aY;
					aY += CameraPlacement.Instance.getCameraYPos ();

					//Work out the screen sizings to use within calculations
					float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
					float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
					float aVPHeight = CameraPlacement.Instance.getViewHeightUnits();
					// The row pitch is the view height * 0.7 * 0.25, which is 0.175 of the view
					// height. With a view height of 10 the pitch is 1.75. Rows split at +0.875,
					// -0.875 and -2.625 on the Y before the camera offset.
					aVPHeight *= COMBO_BOX_FULL_WIDTH;
					// aVPHeight * 1.5 is also the line above which the offset-free Y counts as
					// the bell area.
					aVPHeight *= COMBO_TOP_GAP;

					//First exit area left of level buttons
					if ((aX < ((-0.6f) * aVisRatio) * aRightEdge) &&
					    (aPreTransY < 0.7f * CameraPlacement.Instance.getViewBottomEdge()))
					{
						currentLevelSelectButtonSelection = LEVEL_SEL_EXIT;
					}
					//Then Bell area above the level buttons
					else if (aPreTransY > aVPHeight * (1.5f))
					{
					    currentLevelSelectButtonSelection = LEVEL_SEL_BELL_ICON;
					}
					else          //Level Select Area
					{
						int aRow = 0;
						int aCol = 0;
						//First work out row
						if (aPreTransY > (aVPHeight * 1 - (aVPHeight/2)))
						{
							aRow = 0;
						}
						else if (aPreTransY > (aVPHeight * 0 - (aVPHeight/2)))
						{
							aRow = 1;
						}
						else if (aPreTransY > (-aVPHeight * 1 - (aVPHeight/2)))
						{
							aRow = 2;
						}
						else
						{
							aRow = 3;
						}

						//Then column based on the Bounds for columns.
						float aVPWidth = CameraPlacement.Instance.getViewVisibleWidthUnits();
						aVPWidth *= LEVEL_SELECT_BUTTON_FULL_WIDTH;
						// The column pitch is a quarter of 0.6 of the visible width. With a
						// visible width of 20 the pitch is 3, so columns split at X = -3, 0 and
						// +3.
						aVPWidth *= 0.25f;
						if (aX < -1 * aVPWidth)
						{
							aCol = 0;
						}
						else if (aX < 0 * aVPWidth)
						{
							aCol = 1;
						}
						else if (aX < 1 * aVPWidth)
						{
							aCol = 2;
						}
						else
						{
							aCol = 3;
						}

						//Button sequence is:
						//1	 2	 3  4
						//5	 6	 7	8
						//9	 10	 11 12
						//13 14  15 16
						currentLevelSelectButtonSelection = (aRow * 4 + aCol + 1);
					}
					setLevelSelectSelectedButton ();
						
					//Wherever there has been some input, if the panels are in place, then
					//see if any of the buttons would have been activated by the screen presses.

					for (int j=0; j<34; j++)
					{
						// Every one of the 34 buttons is hit-tested, so indices 0 to 33 must all
						// exist.
						if (levelSelectOptions[j].GetComponent<LevelSelectButtonScript> ().isPointWithinHotspot (aX,aY))
						{
							LevelSelectOptionPressed ();
						}
					}
				}
			}

			if ((!touchInProgress) && (Input.mousePresent))
			{
				//Convert to viewport coords
				float aMX = Input.mousePosition.x;
				float aMY = Input.mousePosition.y;

				aMX /= (float)Screen.width;
				aMY /= (float)Screen.height;
				aMX -= 0.5f;
				aMY -= 0.5f;

				aMX *= CameraPlacement.Instance.getView_ActualWidthUnits();
				aMY *= CameraPlacement.Instance.getViewHeightUnits ();
				float aPreTransY = aMY;
				aMY += CameraPlacement.Instance.getCameraYPos ();

				//Only display mouseover check if the mouse has moved in the interval
				if (mouseXYPolled)
				{
					mouseDeltaDetected = false;
					float aDiff = aMX - lastMouseX;
					float aDiffY = aMY - lastMouseY;
					if ((aDiff != 0.0f) || (aDiffY != 0.0f))
					{
						mouseDeltaDetected = true;
					}

					if (mouseDeltaDetected)
					{
						float aRightEdge = CameraPlacement.Instance.getView_ActualRightEdge();
						float aVisRatio = (CameraPlacement.Instance.getViewVisibleRightEdge () / CameraPlacement.Instance.getView_ActualRightEdge ());
						float aVPHeight = CameraPlacement.Instance.getViewHeightUnits();
						aVPHeight *= COMBO_BOX_FULL_WIDTH;
						aVPHeight *= COMBO_TOP_GAP;
						// The mouse exit zone is wider than the touch one (-0.66 against -0.6) and
						// covers the full height.
						if (aMX < ((-0.66f) * aVisRatio) * aRightEdge)
						{
							currentLevelSelectButtonSelection = LEVEL_SEL_EXIT;
						}
						else if (aPreTransY > aVPHeight * (1.5f))
						{
							currentLevelSelectButtonSelection = LEVEL_SEL_BELL_ICON;
						}
						else          //Level Select Area
						{
							int aRow = 0;
							int aCol = 0;
							//First work out row
							if (aPreTransY > (aVPHeight * 1 - (aVPHeight/2)))
							{
								aRow = 0;
							}
							else if (aPreTransY > (aVPHeight * 0 - (aVPHeight/2)))
							{
								aRow = 1;
							}
							else if (aPreTransY > (-aVPHeight * 1 - (aVPHeight/2)))
							{
								aRow = 2;
							}
							else
							{
								aRow = 3;
							}
												
							//Then column
							float aVPWidth = CameraPlacement.Instance.getViewVisibleWidthUnits();
							aVPWidth *= LEVEL_SELECT_BUTTON_FULL_WIDTH;
							aVPWidth *= 0.25f;
							if (aMX < -1 * aVPWidth)
							{
								aCol = 0;
							}
							else if (aMX < 0 * aVPWidth)
							{
								aCol = 1;
							}
							else if (aMX < 1 * aVPWidth)
							{
								aCol = 2;
							}
							else
							{
								aCol = 3;
							}
												
							currentLevelSelectButtonSelection = (aRow * 4 + aCol + 1);
						}
						setLevelSelectSelectedButton ();
					}
				}

				if (Input.GetMouseButton (0))
				{
					aRepeatLastScreen = true;
					LevelSelectOptionPressed ();
				}

				lastMouseX = aMX;
				lastMouseY = aMY;
				mouseXYPolled = true;
			}

			//if the user selects an option by pressing a button on keyboard etc
			if ((!aRepeatLastScreen))
			{
				float h = Input.GetAxis ("Horizontal");
				float v = Input.GetAxis ("Vertical");

				//We only repeat option if the same key is pressed twice in a row
				if (lastH_AxisValue == 0.0f)
				{
					if (h > 0.0f)
					{
						// Right from exit enters level 1. Right stops at the end of each row (4,
						// 8, 12, 16) and does nothing on the bell.
						if (currentLevelSelectButtonSelection == LEVEL_SEL_EXIT)
						{
							currentLevelSelectButtonSelection = 1;
						}
						else if ((currentLevelSelectButtonSelection != LEVEL_SEL_BELL_ICON) &&
								 (currentLevelSelectButtonSelection != 4) && 
								 (currentLevelSelectButtonSelection != 8) &&
								 (currentLevelSelectButtonSelection != 12) &&
								 (currentLevelSelectButtonSelection != 16))
						{
							currentLevelSelectButtonSelection++;
						}
					}
					else if (h < 0f)
					{
						if ((currentLevelSelectButtonSelection != LEVEL_SEL_EXIT) &&
							(currentLevelSelectButtonSelection != LEVEL_SEL_BELL_ICON))
						{
							// Left from the first column (1, 5, 9, 13) goes to exit.
							if ((currentLevelSelectButtonSelection == 1) ||
								(currentLevelSelectButtonSelection == 5) ||
								(currentLevelSelectButtonSelection == 9) ||
								(currentLevelSelectButtonSelection == 13))
							{
								currentLevelSelectButtonSelection = LEVEL_SEL_EXIT;
							}
							else
							{
								currentLevelSelectButtonSelection--;
							}
						}
					}
					setLevelSelectSelectedButton ();
				}


				//We only repeat option if the same key is pressed twice in a row
				if (lastV_AxisValue == 0.0f)
				{
					if (v > 0.0f)
					{
						// Up from exit goes to level 13. Up from the top row goes to the bell.
						// Elsewhere it moves up one row (-4).
						if (currentLevelSelectButtonSelection == LEVEL_SEL_EXIT)
						{
							currentLevelSelectButtonSelection = 13;
						}
						else if (currentLevelSelectButtonSelection != LEVEL_SEL_BELL_ICON)
						{
							if ((currentLevelSelectButtonSelection != 1) &&
								(currentLevelSelectButtonSelection != 2) &&
								(currentLevelSelectButtonSelection != 3) &&
								(currentLevelSelectButtonSelection != 4))
							{
								currentLevelSelectButtonSelection -= 4;
							}
							else
							{
								currentLevelSelectButtonSelection = LEVEL_SEL_BELL_ICON;
							}
						}
					}
					else if (v < 0f)
					{
						if (currentLevelSelectButtonSelection != LEVEL_SEL_EXIT)
						{
							// Down from the bell goes to level 1, and down from the bottom row
							// goes to exit.
							if (currentLevelSelectButtonSelection == LEVEL_SEL_BELL_ICON)
							{
								currentLevelSelectButtonSelection = 1;
							}
							else if ((currentLevelSelectButtonSelection == 13) ||
								     (currentLevelSelectButtonSelection == 14) ||
								 	 (currentLevelSelectButtonSelection == 15) ||
								 	 (currentLevelSelectButtonSelection == 16))
							{
								currentLevelSelectButtonSelection = LEVEL_SEL_EXIT;
							}
							else
							{
								currentLevelSelectButtonSelection += 4;
							}
						}
					}
					setLevelSelectSelectedButton ();
				}

				lastH_AxisValue = h;
				lastV_AxisValue = v;

				//Choose to use ENTER to select
				if (Input.GetButton ("Jump") || 
					Input.GetButton ("Fire1") || 
					Input.GetButton ("Fire2") ||
					Input.GetButton ("Fire3"))
				{
					LevelSelectOptionPressed ();
				}
			}

			//Transition SFX
			if (aStartMode != currentLevelSelectButtonSelection)
			{
				// The pitch rises by 1/40 per index. Level 1 gives 1.025, level 16 gives 1.4, and
				// the bell (33) gives 1.825. Exit gives 1.0.
				float aPitch = 1.0f + (currentLevelSelectButtonSelection * 1.0f / 40);

				PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_03, aPitch); 	//SoundLibrary.MENU_TRANSITION_SND
			}
		}
	}

	void setLevelSelectSelectedButton()
	{
		for (int i=0; i<levelSelectOptions.Length; i++)
		{
			if (i == currentLevelSelectButtonSelection)
			{
				levelSelectOptions[i].GetComponent<LevelSelectButtonScript>().selectButton(currentLevelSelectButtonSelection);
			}
			else
			{
				levelSelectOptions[i].GetComponent<LevelSelectButtonScript>().deselectButton(currentLevelSelectButtonSelection);
			}
		}
	}


	void LevelSelectOptionPressed()
	{
		if (currentLevelSelectButtonSelection == LEVEL_SEL_EXIT)
		{
			//Play a sound for cancel
			mainOption_LevelSelectPressed = false;
			levelSelectOption_ExitPressed = true;

			//Go back to the title screen
			levelSelectFirstMessageShown = false;
			checkForBeginAnimation ((int)INTRO_PRESET_STATES.TITLE_STAGE_ON);
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.0f);   //SoundLibrary.MENU_SELECT_SND

		} 
		else if (currentLevelSelectButtonSelection == LEVEL_SEL_BELL_ICON)
		{
			//We simply treat this as a video request
			PersistentLocalScript.Instance.showVideoIfValid();
			// The bell is a video request only. No sound or message is set here.
			return;	//No further processing
		}
		else 
		{	
			//We are in the level select section, and are either simply displaying a message - or for real this time
			//in which case we wait for the message to time out then exit and load the game up.
			if (PersistentLocalScript.Instance.IsLevelLocked (currentLevelSelectButtonSelection))
			{
				//Display the locked message
				levelSelectTextMessageRequired = 45;   //Language Appropriate
				levelSelectTextMessageRequiredFor = 1.5f;
				levelSelectMessageOnVideoCycle = false;
				PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 0.5f);   //SoundLibrary.MENU_SELECT_SND
			}
			else	//We are actually starting the game now.
			{
				startInProgress = true;
				// The start message lasts 0.75 s. The curtains close when 0.25 s of it remains,
				// and the level loads once they are closed.
				levelSelectTextMessageRequired = 44;   //Language Appropriate
				levelSelectTextMessageRequiredFor = 0.75f;
				PersistentLocalScript.Instance.PrepareForNewGame(currentLevelSelectButtonSelection);					//Must be called first
				// This uses the same 1/40-per-level pitch as moving the cursor, so each level
				// sounds the same when it is entered as when it is selected.
				float aPitch = (float)1.0 + (currentLevelSelectButtonSelection * 1.0f / 40);
				PersistentLocalScript.Instance.PlayOneShotSound((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, aPitch); 	//SoundLibrary.MENU_TRANSITION_SND
			}
		}
	}







	//KEY CONTROLS FOR SETTINGS
	private void checkSettingsScreenInput()
	{
		bool aRepeatLastScreen = false;

		//Make sure we reset touch every time, so it's always total for the current gesture (which may be
		//half over several Update() calls.
		touchInProgress = false;

		//FIRST CHECK IF THE ESCAPE KEY EXITS
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			currentSettingsCursorRow = SETTINGS_ROW_EXIT;
			// 16 is the exit button index.
			SettingsOptionPressed (16);
			return;
		}

		
		//We need to track which keys were pressed to play select sounds
		int aStartMode = currentSettingsCursorRow;

		//If the user pressed the control keys, then the cursor Row also changes here
		int aStartVal = 0;
		// The value on the current row is recorded so a change of option within the row also
		// counts as a transition for the sound.
		if (aStartMode == SETTINGS_ROW_EXIT)
			aStartVal = 0;
		if (aStartMode == SETTINGS_ROW_RIDER)
			aStartVal = currentSettingsRiderSel;
		if (aStartMode == SETTINGS_ROW_MUSIC)
			aStartVal = currentSettingsMusicSel;
		if (aStartMode == SETTINGS_ROW_FLAG)
			aStartVal = currentSettingsFlagSel;


		//First Check if any touch has been detected this frame
		if (Input.touchSupported && Input.touchCount > 0)
		{
			//Set this to make sure that the Mouse doesnt also get polled, as currently there
			//is no way to be sure if the user is using touch and clicking...
			touchInProgress = true;
			//Cycle through all active touches
			for (int i=0; i<Input.touchCount; i++)
			{
				float aX = Input.GetTouch(i).position.x;
				float aY = Input.GetTouch(i).position.y;

				//Convert this into Viewport Coords, 0.0 in middle, -0.5,0.5 at edges, in unit cube.
				aX /= (float)Screen.width;
				aY /= (float)Screen.height;
				aX -= 0.5f;
				aY -= 0.5f;

				//Convert into Viewport Edge coords.
				aX *= CameraPlacement.Instance.getView_ActualWidthUnits();
				aY *= CameraPlacement.Instance.getViewHeightUnits ();
				float aPreTransY = aY;
				aY += CameraPlacement.Instance.getCameraYPos ();


				// Rows are bands of the Y before the camera offset, as fractions of the view top
				// edge: below -0.66 exit, then rider, music, and flags up to +0.375. Above that
				// the row does not change.
				if (aPreTransY < (-0.66f) * CameraPlacement.Instance.getViewTopEdge())
				{
					currentSettingsCursorRow = SETTINGS_ROW_EXIT;
				}
				else if (aPreTransY < (-0.325f) * CameraPlacement.Instance.getViewTopEdge())
				{
					currentSettingsCursorRow = SETTINGS_ROW_RIDER;
				}
				else if (aPreTransY < (0.005f) * CameraPlacement.Instance.getViewTopEdge())
				{
					currentSettingsCursorRow = SETTINGS_ROW_MUSIC;
				}
				else if (aPreTransY < (0.375f) * CameraPlacement.Instance.getViewTopEdge())
				{
					currentSettingsCursorRow = SETTINGS_ROW_FLAG;
				}
				setSettingsSelectedButtons ();
					
				//Wherever there has been some input, if the panels are in place, then
				//see if any of the buttons would have been activated by the screen presses.

				for (int j=0; j<17; j++)
				{
					// All 17 settings buttons are hit-tested, so indices 0 to 16 must exist.
					if (settingsOptions[j].GetComponent<SettingsButtonScript> ().isPointWithinHotspot (aX,aY))
					{
						SettingsOptionPressed (j);
					}
				}
			}
		}


		if ((!touchInProgress) && (Input.mousePresent))
		{
			//Convert to viewport coords
			float aMX = Input.mousePosition.x;
			float aMY = Input.mousePosition.y;

			aMX /= (float)Screen.width;
			aMY /= (float)Screen.height;
			aMX -= 0.5f;
			aMY -= 0.5f;

			aMX *= CameraPlacement.Instance.getView_ActualWidthUnits();
			aMY *= CameraPlacement.Instance.getViewHeightUnits ();
			float aPreTransY = aMY;
			aMY += CameraPlacement.Instance.getCameraYPos ();

			//Only display mouseover check if the mouse has moved in the interval
			if (mouseXYPolled)
			{
				mouseDeltaDetected = false;
				float aDiff = aMX - lastMouseX;
				float aDiffY = aMY - lastMouseY;
				if ((aDiff != 0.0f) || (aDiffY != 0.0f))
				{
					mouseDeltaDetected = true;
				}

				if (mouseDeltaDetected)
				{
					if (aPreTransY < (-0.66f) * CameraPlacement.Instance.getViewTopEdge())
					{
						currentSettingsCursorRow = SETTINGS_ROW_EXIT;
					}
					else if (aPreTransY < (-0.325f) * CameraPlacement.Instance.getViewTopEdge())
					{
						currentSettingsCursorRow = SETTINGS_ROW_RIDER;
					}
					else if (aPreTransY < (0.005f) * CameraPlacement.Instance.getViewTopEdge())
					{
						currentSettingsCursorRow = SETTINGS_ROW_MUSIC;
					}
					else if (aPreTransY < (0.375f) * CameraPlacement.Instance.getViewTopEdge())
					{
						currentSettingsCursorRow = SETTINGS_ROW_FLAG;
					}
					setSettingsSelectedButtons ();
				}
			}

			// Unlike the other pages, a click here presses only the button under the pointer, not
			// the current selection.
			if (Input.GetMouseButton(0))
			{
				aRepeatLastScreen = true;
				for (int j=0; j<17; j++)
				{
					if (settingsOptions[j].GetComponent<SettingsButtonScript> ().isPointWithinHotspot (aMX,aMY))
					{
						SettingsOptionPressed (j);
					}
				}
			}

			lastMouseX = aMX;
			lastMouseY = aMY;
			mouseXYPolled = true;
		}

		//if the user selects an option by pressing a button on keyboard etc or does nothing
		if (!aRepeatLastScreen)
		{
			float h = Input.GetAxis ("Horizontal");

			//THE USER CAN SELECT ROWS BY PULLING UP AND DOWN
			float v = Input.GetAxis ("Vertical");

			//We only repeat option if the same key is pressed twice in a row
			if (lastV_AxisValue == 0.0f)
			{
				// Up moves toward the flag row (3) and down toward exit (0), clamped with no wrap.
				if (v > 0.0f)
				{
					if (currentSettingsCursorRow < SETTINGS_ROW_FLAG)
					{
						currentSettingsCursorRow++;
					}
				}
				else
				{
					if (v < 0)
					{
						if (currentSettingsCursorRow > SETTINGS_ROW_EXIT)
						{
							currentSettingsCursorRow--;
						}
					}
				}
			}
			lastV_AxisValue = v;


			//We only repeat option if the same key is pressed twice in a row
			if (lastH_AxisValue == 0.0f)
			{
				if (h > 0.0f)
				{
					if (currentSettingsCursorRow == SETTINGS_ROW_RIDER)
					{
						if (currentSettingsRiderSel < 1)
						{
							currentSettingsRiderSel++;
							// The rider selection is the button index itself. For music the index
							// is 2 + selection, and for flags it is 4 + selection.
							SettingsOptionPressed (currentSettingsRiderSel);	//they are in same order
						}					
					}
					else if (currentSettingsCursorRow == SETTINGS_ROW_MUSIC)
					{
						if (currentSettingsMusicSel < 1)
						{
							currentSettingsMusicSel++;
							SettingsOptionPressed (2+currentSettingsMusicSel);	//they are in same order
						}					
					}
					else if (currentSettingsCursorRow == SETTINGS_ROW_FLAG)
					{
						// Flags run from 0 to 11, so button indices 4 to 15. The right key stops
						// at 11 and does not wrap.
						if (currentSettingsFlagSel < 11)
						{
							currentSettingsFlagSel++;
							SettingsOptionPressed (4+currentSettingsFlagSel);	//they are in same order
						}					
					}
				}
				else
				{
					if (h < 0)
					{
						if (currentSettingsCursorRow == SETTINGS_ROW_RIDER)
						{
							if (currentSettingsRiderSel > 0)
							{
								currentSettingsRiderSel--;
								SettingsOptionPressed (currentSettingsRiderSel);	//they are in same order
							}					
						}
						else if (currentSettingsCursorRow == SETTINGS_ROW_MUSIC)
						{
							if (currentSettingsMusicSel > 0)
							{
								currentSettingsMusicSel--;
								SettingsOptionPressed (2+currentSettingsMusicSel);	//they are in same order
							}					
						}
							else if (currentSettingsCursorRow == SETTINGS_ROW_FLAG)
						{
							if (currentSettingsFlagSel > 0 )
							{
								currentSettingsFlagSel--;
								SettingsOptionPressed (4+currentSettingsFlagSel);	//they are in same order
							}					
						}
					}
				}
				setSettingsSelectedButtons ();
			}

			lastH_AxisValue = h;

			//Enter only acts on the exit row
			if (Input.GetButton ("Jump") || 
				Input.GetButton ("Fire1") || 
				Input.GetButton ("Fire2") ||
				Input.GetButton ("Fire3"))
			{
				if (currentSettingsCursorRow == SETTINGS_ROW_EXIT)
				{
					SettingsOptionPressed (16);
				}
			}
		}	//Avoid KEY inputs if inputting by mouse

		//Now Play Sounds for transitions on this page
		bool aHasTransitioned = false;
		float aTransitionRoot = 1.0f;

		//Change either to control area or iteration in control area.
		if (aStartMode != currentSettingsCursorRow)
		{
			aHasTransitioned = true;
		}

		if (currentSettingsCursorRow == SETTINGS_ROW_EXIT)
		{
			aTransitionRoot = 1.0f;
		}

		if (currentSettingsCursorRow == SETTINGS_ROW_RIDER)
		{
			if (aStartVal != currentSettingsRiderSel)
			{
				aHasTransitioned = true;
			}
			// Rider pitch: male gives 1.1, female gives 1.1 + 1/5 = 1.3.
			aTransitionRoot = 1.1f + (currentSettingsRiderSel * 1.0f / 5);
		}

		// Music and flag pitch are keyed on the row the cursor was in at the start of the frame,
		// while rider pitch uses the row it is in now.
		if (aStartMode == SETTINGS_ROW_MUSIC)
		{
			if (aStartVal != currentSettingsMusicSel)
			{
				aHasTransitioned = true;
			}
			aTransitionRoot = 1.0f + (currentSettingsMusicSel * 1.0f / 5);
		}

		if (aStartMode == SETTINGS_ROW_FLAG)
		{
			if (aStartVal != currentSettingsFlagSel)
			{
				aHasTransitioned = true;
			}
			// Flag pitch steps by 1/20 from 1.25. Flag 0 gives 1.25 and flag 11 gives 1.8.
			aTransitionRoot = 1.25f + (currentSettingsFlagSel * 1.0f / 20);
		}

		if (aHasTransitioned)
		{
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_03, aTransitionRoot); 	//SoundLibrary.MENU_TRANSITION_SND
		}
	}



	/// <summary>
	/// Every call stores rider, music and language back to PersistentLocalScript, not only the
	/// highlight. This includes the call from Start, so opening the menu rewrites the stored values
	/// with the ones just read.
	/// </summary>
	private void setSettingsSelectedButtons()
	{
		if (currentSettingsCursorRow == SETTINGS_ROW_EXIT)
		{
			// Index 16 is the exit button. It is selected with alpha only while the cursor is on
			// the exit row.
			settingsOptions [16].GetComponent<SettingsButtonScript> ().selectButton (true, currentSettingsFlagSel);
		} 
		else
		{
			settingsOptions [16].GetComponent<SettingsButtonScript> ().deselectButton (false, currentSettingsFlagSel);
		}

		// The alpha flag is true only for the row holding the cursor. It is passed to both the
		// selected and the deselected icons of that row.
		bool aDoAlphaSettings = false;
		if (currentSettingsCursorRow == SETTINGS_ROW_RIDER)
		{
			aDoAlphaSettings = true;
		}

		if (currentSettingsRiderSel == ICON_RIDER_MALE)
		{
			settingsOptions [0].GetComponent<SettingsButtonScript> ().selectButton (aDoAlphaSettings, currentSettingsFlagSel);
			settingsOptions [1].GetComponent<SettingsButtonScript> ().deselectButton (aDoAlphaSettings, currentSettingsFlagSel);
			PersistentLocalScript.Instance.SetRiderToMale ();
		}
		else
		{
			settingsOptions [1].GetComponent<SettingsButtonScript> ().selectButton (aDoAlphaSettings, currentSettingsFlagSel);
			settingsOptions [0].GetComponent<SettingsButtonScript> ().deselectButton (aDoAlphaSettings, currentSettingsFlagSel);
			PersistentLocalScript.Instance.SetRiderToFemale ();
		}

		aDoAlphaSettings = false;
		if (currentSettingsCursorRow == SETTINGS_ROW_MUSIC)
		{
			aDoAlphaSettings = true;
		}
		if (currentSettingsMusicSel == ICON_MUSIC_ON)
		{
			settingsOptions [2].GetComponent<SettingsButtonScript> ().selectButton (aDoAlphaSettings, currentSettingsFlagSel);
			settingsOptions [3].GetComponent<SettingsButtonScript> ().deselectButton (aDoAlphaSettings, currentSettingsFlagSel);
			PersistentLocalScript.Instance.SetMusicToON ();
		}
		else
		{
			settingsOptions [3].GetComponent<SettingsButtonScript> ().selectButton (aDoAlphaSettings, currentSettingsFlagSel);
			settingsOptions [2].GetComponent<SettingsButtonScript> ().deselectButton (aDoAlphaSettings, currentSettingsFlagSel);
			PersistentLocalScript.Instance.SetMusicToOFF ();
		}

		aDoAlphaSettings = false;
		if (currentSettingsCursorRow == SETTINGS_ROW_FLAG)
		{
			aDoAlphaSettings = true;
		}



		// Indices 4 to 15 are the twelve flags. i - 4 gives the flag number compared with the
		// selection.
		for (int i = 4; i <= 15; i++)
		{
			if (i - 4 == currentSettingsFlagSel)
			{
				settingsOptions [i].GetComponent<SettingsButtonScript> ().selectButton (aDoAlphaSettings, currentSettingsFlagSel);
				// The language is stored only from the flag that matches the selection. Boxes pick
				// it up the next time showRequiredTextBoxes finds a different language and
				// rebuilds them.
				PersistentLocalScript.Instance.SetCurrentLanguageNumber (currentSettingsFlagSel);
			}
			else
			{
				settingsOptions [i].GetComponent<SettingsButtonScript> ().deselectButton (aDoAlphaSettings, currentSettingsFlagSel);
			}
		}
	}


	/// <summary>
	/// Button indices: 0 and 1 are the riders (equal to ICON_RIDER_*), 2 and 3 are music on and
	/// off, 4 to 15 are the flags (flag number = index - 4), and 16 is exit.
	/// </summary>
	void SettingsOptionPressed(int pBtn)
	{
		if (pBtn == 16)
		{
			//Play a sound for cancel
			mainOption_SettingsPressed = false;
			settingsOption_ExitPressed = true;
			settingsTextMessageRequired = -1;
			settingsTextMessageRequiredFor = 0.0f;
			checkForBeginAnimation ((int)INTRO_PRESET_STATES.TITLE_STAGE_ON);
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.0f);   //SoundLibrary.MENU_SELECT_SND
		} 
		else if (pBtn == ICON_RIDER_MALE)
		{
			//Play a sound for button preference
			currentSettingsRiderSel = ICON_RIDER_MALE;
			settingsTextMessageRequired = 24;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.1f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == ICON_RIDER_FEMALE)
		{
			//Play a sound for button preference
			currentSettingsRiderSel = ICON_RIDER_FEMALE;
			settingsTextMessageRequired = 25;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.3f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 2)
		{
			currentSettingsMusicSel = ICON_MUSIC_ON;
			settingsTextMessageRequired = 26;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.2f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 3)
		{
			currentSettingsMusicSel = ICON_MUSIC_OFF;
			settingsTextMessageRequired = 27;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 0.9f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 4)
		{
			currentSettingsFlagSel = ICON_FLAG_BRASIL;
			settingsTextMessageRequired = 31;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 5)
		{
			currentSettingsFlagSel = ICON_FLAG_CHINA;
			settingsTextMessageRequired = 32;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 6)
		{
			currentSettingsFlagSel = ICON_FLAG_FRANCE;
			settingsTextMessageRequired = 33;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 7)
		{
			currentSettingsFlagSel = ICON_FLAG_GERMANY;
			settingsTextMessageRequired = 34;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 8)
		{
			currentSettingsFlagSel = ICON_FLAG_ITALY;
			settingsTextMessageRequired = 35;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 9)
		{
			currentSettingsFlagSel = ICON_FLAG_JAPAN;
			settingsTextMessageRequired = 36;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 10)
		{
			currentSettingsFlagSel = ICON_FLAG_PORTUGAL;
			settingsTextMessageRequired = 37;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 11)
		{
			currentSettingsFlagSel = ICON_FLAG_RUSSIA;
			settingsTextMessageRequired = 38;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 12)
		{
			currentSettingsFlagSel = ICON_FLAG_SPAIN;
			settingsTextMessageRequired = 39;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 13)
		{
			//Play a sound for button preference
			currentSettingsFlagSel = ICON_FLAG_UK;
			settingsTextMessageRequired = 40;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 14)
		{
			currentSettingsFlagSel = ICON_FLAG_US;
			settingsTextMessageRequired = 41;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
		else if (pBtn == 15)
		{
			currentSettingsFlagSel = ICON_FLAG_ARAB;
			settingsTextMessageRequired = 42;	//Language Appropriate
			settingsTextMessageRequiredFor = 2.0f;
			setSettingsSelectedButtons ();
			PersistentLocalScript.Instance.PlayOneShotSound ((int)PersistentLocalScript.SOUND_FX_ONESHOT.BUTTON_PRESS_02, 1.4f);   //SoundLibrary.MENU_SELECT_SND
		}
	}
}
