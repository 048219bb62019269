using UnityEngine;

public class GUIBoxContainerScript : MonoBehaviour {

	public enum GUI_BOX_TYPES{
		INSTRUCT_REAR_WHEELIE_KEYS,
		INSTRUCT_FRONT_WHEELIE_KEYS,
		INSTRUCT_DECELERATE_KEYS,
		INSTRUCT_ACCELERATE_KEYS,
		INSTRUCT_JUMP_KEYS,
		INSTRUCT_REAR_WHEELIE_TOUCH,
		INSTRUCT_FRONT_WHEELIE_TOUCH,
		INSTRUCT_DECELERATE_TOUCH,
		INSTRUCT_ACCELERATE_TOUCH,
		INSTRUCT_JUMP_TOUCH,
		INSTRUCT_REAR_WHEELIE_MOUSE,
		INSTRUCT_FRONT_WHEELIE_MOUSE,
		INSTRUCT_DECELERATE_MOUSE,
		INSTRUCT_ACCELERATE_MOUSE,
		INSTRUCT_JUMP_MOUSE,
		INSTRUCT_REAR_WHEELIE_JOY,
		INSTRUCT_FRONT_WHEELIE_JOY,
		INSTRUCT_DECELERATE_JOY,
		INSTRUCT_ACCELERATE_JOY,
		INSTRUCT_JUMP_JOY,
		PRIVACY_LINE_1,
		PRIVACY_LINE_2,
		PRIVACY_LINE_3,
		PRIVACY_LINE_4,
		SETTINGS_RIDER_MALE,
		SETTINGS_RIDER_FEMALE,
		SETTINGS_MUSIC_ON,
		SETTINGS_MUSIC_OFF,
		SETTINGS_DETAIL_LOW,
		SETTINGS_DETAIL_MED,
		SETTINGS_DETAIL_HIGH,
		SETTINGS_PORTUGESE_BRASIL,
		SETTINGS_CHINESE,
		SETTINGS_FRENCH,
		SETTINGS_GERMAN,
		SETTINGS_ITALIAN,
		SETTINGS_JAPANESE,
		SETTINGS_PORTUGESE_PORTUGAL,
		SETTINGS_RUSSIAN,
		SETTINGS_SPANISH,
		SETTINGS_ENGLISH_UK,
		SETTINGS_ENGLISH_US,
		SETTINGS_ARABIC,
		LEVELSEL_CHOOSE_LEVEL,
		LEVELSEL_GETREADY,
		LEVELSEL_LOCKED,
		LEVELSEL_OFFERVIDEO,
		LEVELSEL_REWARDVIDEO,
		MAINSCREEN_NEED_TO_GOTO_SETTINGS,
		MAINSCREEN_NEED_TO_GOTO_INSTRUCTIONS,
	}

	private bool containerEnabled;
	private int contentStringRequested;
	private Lang localeBasedStringResources;
	private string currentLang = "English";
	public GUIStyle customGUIStyle; //The value is set in the editor of the game object itself!

	/// <summary>
	/// Alignment values are bit flags; each anchor combines one horizontal flag with one vertical
	/// flag.
	/// </summary>
	private static int V_CTR = 1;
	private static int V_TOP = 2;
	private static int V_BTM = 4;

	private static int H_CTR = 8;
	private static int H_LFT = 16;
	private static int H_RGT = 32;

	/// <summary>
	/// Each enum entry owns three consecutive ints in BOX_ANCHORS, so the enum, the anchor table
	/// and the string-id table must stay in the same order.
	/// </summary>
	private const int GUI_BOX_ANCHOR_INTS_PER_TEXT_REQUEST = 3;

	//NOTE: Bitpattern vertical align plus horz align for first int
	//	next non-zero, the next is xpx cent of screen num (in -50 to +50 range)
	//	next non-zero, the next is ypx cent of screen num (in -50 to +50 range)
	//		these must each also be multiplied by 0.01f, and they act like percentages
	//		starting from the *corner* of the GUI box as anchor; +X is to the *right*, umless
	//		overlarged from other params, and +Y is *up*
	public static int[] BOX_ANCHORS = new int[]
	{
		H_CTR | V_BTM, 0, +30, H_CTR | V_TOP, 0, +8, H_RGT | V_CTR, -9, +20, H_LFT | V_CTR, +9, +20, H_LFT | V_TOP, -2, -8, 
		H_CTR | V_BTM, 0, +30, H_CTR | V_TOP, 0, +8, H_RGT | V_CTR, -9, +20, H_LFT | V_CTR, +9, +20, H_LFT | V_TOP, -2, -8, 
		H_CTR | V_BTM, 0, +30, H_CTR | V_TOP, 0, +8, H_RGT | V_CTR, -9, +20, H_LFT | V_CTR, +9, +20, H_LFT | V_TOP, -2, -8, 
		H_CTR | V_BTM, 0, +30, H_CTR | V_TOP, 0, +8, H_RGT | V_CTR, -9, +20, H_LFT | V_CTR, +9, +20, H_LFT | V_TOP, -2, -8, 

		H_CTR | V_CTR, -6, +30, H_CTR | V_CTR, -2, +15, H_CTR | V_CTR, +2, 0, H_LFT | V_CTR, +5, -25, H_RGT | V_CTR, -10, -25, 
		H_LFT | V_CTR, +10, -25, H_RGT | V_CTR, -10, -7, H_LFT | V_CTR, +10, -7, H_RGT | V_CTR, -15, +10, H_RGT | V_CTR, -15, +10, 
		H_LFT | V_CTR, +15, +10, 
		H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, 
		H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, H_CTR | V_CTR, 0, +40, 

		H_CTR | V_CTR, 0, +40, //Choose level text, in ocean scene
		H_CTR | V_CTR, 0, -40, //GET READY text in ocean scene
		H_CTR | V_CTR, 0, -40, //Locked text in ocean scene
		H_CTR | V_CTR, 0, +40, //Offer video text in ocean scene
		H_CTR | V_CTR, 0, +40, //Reward video text in ocean scene
		H_LFT | V_CTR, +5, 0, //Text to left of main menu cog
		H_RGT | V_CTR, -5, 0, //Text to right of main menu bars
		0, 0, 0
	};




	/// <summary>
	/// Indexed by GUI_BOX_TYPES; several languages share an id, such as the two Portuguese and the
	/// two English entries.
	/// </summary>
	public static string[] BOX_CONTENTS_STRING_IDS = 
	{ "rearwheeliekeys", "frontwheeliekeys", "deceleratekeys", "acceleratekeys", "jumpkeys", 
		"rearwheelietouch", "frontwheelietouch", "deceleratetouch", "acceleratetouch", "jumptouch", 
		"rearwheeliemouse", "frontwheeliemouse", "deceleratemouse", "acceleratemouse", "jumpmouse",
		"rearwheeliejoy", "frontwheeliejoy", "deceleratejoy", "acceleratejoy", "jumpjoy",
		"privacyline1", "privacyline2", "privacyline3", "privacyline4",
		"settingsmalerider", "settingsfemalerider", "settingsmusicon", "settingsmusicoff", 
		"settingsdetaillow", "settingsdetailmed", "settingsdetailhigh",
		"settingsportugese", "settingschinese", "settingsfrench", "settingsgerman", "settingsitalian", 
		"settingsjapanese", "settingsportugese", "settingsrussian", "settingsspanish", "settingsenglish", "settingsenglish", "settingsarabic",
		"selectlevel", "getready", "levellocked", "offervideo", "rewardfromvideo", "needtogotosettings", "needtogotoinstructions"
	};

	void Awake () {
		containerEnabled = true;
		contentStringRequested = -1;

		// Strings load for English until ChangeLanguage is called.
		localeBasedStringResources = new Lang("Strings/lang", currentLang);
	}

	public void ChangeLanguage (string pLanguage) {
		currentLang = pLanguage;
		localeBasedStringResources.setLanguage("Strings/lang", currentLang);
	}

	public string getCurrentLanguage () {
		return currentLang;
	}

	public void disableContainer() {
		gameObject.SetActive(false);
		containerEnabled = false;
	}

	public void enableContainer() {
		gameObject.SetActive(true);
		containerEnabled = true;
	}

	//This method loads up a text box, depending
	//on which content string is requested
	public void requestTextBox(int pContentNum) {

		if (isContainerEnabled() == false) {
			enableContainer ();
		}

		contentStringRequested = pContentNum;

		return;
	}

	public int getCurrentRequestedNum() {
		return contentStringRequested;
	}

	void OnGUI() {

		if (contentStringRequested >= 0) {
			//We already require the 'portrait' screen setting
			float scrWidth = Screen.width;
			float scrHeight = Screen.height;
			int boxAnchorIndex = contentStringRequested*GUI_BOX_ANCHOR_INTS_PER_TEXT_REQUEST;
			int explicitContentNum = contentStringRequested;
			// Checks both tables, so a request with no matching string or anchor draws nothing.
			if ((explicitContentNum >= 0) &&
				( explicitContentNum < BOX_CONTENTS_STRING_IDS.Length) &&
				(boxAnchorIndex >= 0) && (boxAnchorIndex <= (BOX_ANCHORS.Length - GUI_BOX_ANCHOR_INTS_PER_TEXT_REQUEST))) {
				//--------------
				float width;
				float height;

				//--- NOTE: THIS CALCULATION decided a method of offsetting the text box ---
				GUIContent	retEntryText = new GUIContent(localeBasedStringResources.getString(BOX_CONTENTS_STRING_IDS[explicitContentNum]));
				Vector2 textSize = customGUIStyle.CalcSize(retEntryText);
				Vector2 textSizeInPx = customGUIStyle.CalcScreenSize(textSize);
				
				width = textSizeInPx.x;
				height = textSizeInPx.y;
				//NOTE: Whole point of adding extra 20% slop is to NOT require
				//		carriage returns in the localized strings, at VERY least (15% doesn't cover Chinese)
				//Needs to preclude a small horizontal scroll [this will be the case on screens
				//	with alternate aspect ratio values]
				//Needs to preclude a large vertical scroll [again, only time it'll be hit in the test game
				//	in code is if a differen aspect ratio...]
				width = Mathf.Floor(width*1.20f);
				height = Mathf.Floor(height*1.20f);
				
				float xpInUnits;
				float ypInUnits;
				int anchor;
				float horzPCent;
				float vertPCent;
				
				anchor = BOX_ANCHORS[boxAnchorIndex];
				// Table offsets of -50..+50 become 0..1 screen fractions; Y is flipped because
				// IMGUI measures down from the top. For example +30 gives 0.2 of the height from
				// the top.
				horzPCent = BOX_ANCHORS[boxAnchorIndex+1] + 50;
				vertPCent = 100 - (BOX_ANCHORS[boxAnchorIndex+2] + 50);
				
				horzPCent *= 0.01f; //ints held as scaled
				vertPCent *= 0.01f;

				//Also, many of the boxes (or text placed therein) look best centered, hence the 0.5f*box size:
				xpInUnits = 0.0f;
				ypInUnits = 0.0f;

				// Horizontal flags are checked centre, then left, then right; with none set the
				// box sits at x 0.
				if ((anchor & H_CTR) == H_CTR){
					xpInUnits = horzPCent*scrWidth - width*0.5f;
				}
				else if ((anchor & H_LFT) == H_LFT){
					xpInUnits = horzPCent*scrWidth;
				}
				else if ((anchor & H_RGT) == H_RGT){
					xpInUnits = horzPCent*scrWidth - width;
				}

				if ((anchor & V_CTR) == V_CTR){
					ypInUnits = vertPCent*scrHeight - height*0.5f;
				}
				else if ((anchor & V_TOP) == V_TOP){
					ypInUnits = vertPCent*scrHeight;
				}
				else if ((anchor & V_BTM) == V_BTM){
					ypInUnits = vertPCent*scrHeight - height;
				}

				GUI.Box(new Rect( xpInUnits, ypInUnits, width, height),
					localeBasedStringResources.getString(BOX_CONTENTS_STRING_IDS[explicitContentNum]), customGUIStyle);
			}
		}

		return;
	}

	public bool isContainerEnabled() {
		return containerEnabled;
	}

	public void destroyContainer() {
		GameObject.Destroy(gameObject);
	}
}
