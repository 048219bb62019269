/*
 * Holds game progress, player settings and session flags in a single object that survives scene
 * loads, and also routes sound-effect requests by integer code. Awake claims the static Instance,
 * fills defaults and instantiates the sound prefabs. Because Unity runs OnEnable after Awake, the
 * defaults are in place before LoadData overwrites them from two binary files. OnDisable writes
 * those files back through SaveData. Per-level data lives in sixteen lock flags and sixteen trophy
 * ints, which are reached by level number through if-chains that clamp or ignore out-of-range
 * numbers.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


/// <summary>
/// Only the first instance to wake becomes Instance. Later copies destroy their own GameObject in
/// Awake, and the Instance checks in OnEnable and OnDisable stop those copies from loading or
/// saving before the deferred destroy happens.
/// </summary>
public class PersistentLocalScript : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake by the first instance, and other scripts reach all of this state through
	/// it. This class never sets it back to null.
	/// </summary>
	public static PersistentLocalScript Instance = null;

	public static bool SHOW_TOUCH_OPTIONS_ONLY = true;
	/// <summary>
	/// Read only by LinkToWebsitePrivacyPolicy; when it is false, that method does nothing.
	/// </summary>
	public static bool LINK_TO_EXTERNAL_POLICY = true;

	// -----------------------------
	// Sound effects
	private GameObject ButtonPress02 = null;
	private GameObject ButtonPress03 = null;
	private GameObject ArcOn_Sound = null;
	private GameObject ArcWarn_Sound = null;
	private GameObject Battery_Sound = null;
	private GameObject Explode_Sound = null;
	private GameObject BirdTurn_Sound = null;
	private GameObject CollectCherry_Sound = null;
	private GameObject CollectClock_Sound = null;
	private GameObject ClockTick_Sound = null;
	private GameObject Downgrade_Sound = null;
	private GameObject Fruit_1_Sound = null;
	private GameObject Fruit_2_Sound = null;
	private GameObject Fruit_3_Sound = null;
	private GameObject Fruit_4_Sound = null;
	private GameObject Fruit_5_Sound = null;
	private GameObject GameOver_Sound = null;
	private GameObject Gem_Unused_Sound = null;
	private GameObject CollectGem_1_Sound = null;
	private GameObject CollectGem_2_Sound = null;
	private GameObject CollectGem_3_Sound = null;
	private GameObject HitGround_Sound = null;
	private GameObject LevelDone_Sound = null;
	private GameObject LevelSel_Sound = null;
	private GameObject PlayerJump_Sound = null;
	private GameObject Slide1_Sound = null;
	private GameObject SpiderDrop_Sound = null;
	private GameObject StartLight_Sound = null;
	private GameObject CollectStop_Sound = null;
	private GameObject TimeRunningOut_Sound = null;
	private GameObject Upgrade_Sound = null;
	private GameObject Engine1_Sound = null;
	private GameObject Engine2_Sound = null;
	private GameObject Engine3_Sound = null;
	private GameObject Engine4_Sound = null;
	private GameObject BirdFlap_Sound = null;
	private GameObject Caterpillar1_Sound = null;
	private GameObject Caterpillar2_Sound = null;
	private GameObject Penguin_Sound = null;
	private GameObject RowUp1_Sound = null;
	private GameObject RowUp2_Sound = null;
	private GameObject RowUp3_Sound = null;
	private GameObject RowUp4_Sound = null;

	/// <summary>
	/// The integer codes accepted by PlayOneShotSound, StopOneShotSound and
	/// QueryPlayingOneShotSound. MAX is one past the last sound and serves as the upper clamp bound
	/// in all three methods. A new sound therefore needs a value before MAX, MAX moved up by one,
	/// and a branch in each of the three methods.
	/// </summary>
	public enum SOUND_FX_ONESHOT
	{
		BUTTON_PRESS_02 = 0,
		BUTTON_PRESS_03 = 1,
		ARC_ON = 2,
		ARC_WARN = 3,
		BATTERY_COLLECTED = 4,
		BIKE_EXPLODE = 5,
		BIRD_TURN = 6,
		CHERRY_COLLECT = 7,
		CLOCK_COLLECT = 8,
		CLOCK_TICK = 9,
		DOWNGRADE_COLLECT = 10,
		FRUIT_COLLECT_1 = 11,
		FRUIT_COLLECT_2 = 12,
		FRUIT_COLLECT_3 = 13,
		FRUIT_COLLECT_4 = 14,
		FRUIT_COLLECT_5 = 15,
		GAMEOVER_LOST = 16,
		GEM_COLLECT = 17,
		GEM_COLLECT_1 = 18,
		GEM_COLLECT_2 = 19,
		GEM_COLLECT_3 = 20,
		HIT_GROUND = 21,
		LEVEL_COMPLETE = 22,
		LEVEL_SELECT = 23,
		PLAYER_JUMP = 24,
		SLIDE_1 = 25,
		SPIDER_DROP = 26,
		START_LIGHT = 27,
		STOP_COLLECT = 28,
		TIME_RUNNING_OUT = 29,
		UPGRADE_COLLECT = 30,
		ENGINE_1 = 31,
		ENGINE_2 = 32,
		ENGINE_3 = 33,
		ENGINE_4 = 34,
		BIRD_FLAPS = 35,
		CATERPILLAR_1 = 36,
		CATERPILLAR_2 = 37,
		PENGUIN = 38,
		ROW_UP_1 = 39,
		ROW_UP_2 = 40,
		ROW_UP_3 = 41,
		ROW_UP_4 = 42,

		MAX = 43
	}

	/// <summary>
	/// Holds seven pitch multipliers, the same count as the THEMES values before ENDOFLIST, so a
	/// THEMES value can index it. For example, SNOW (5) reads 1.3 and SOIL (1) reads 0.8.
	/// </summary>
	public static float[] ThemeSlideSoundPitch = new float[7] { 1.0f, 0.8f, 1.2f, 0.9f, 1.1f, 1.3f, 1.5f };

	private static int curEngineSoundPlaying = 0;
	
	/// <summary>
	/// Themes are stored as plain ints in LEVEL_BASE_THEMES and compared by the IsLevelTheme_
	/// helpers. ENDOFLIST is the count of real themes, not a theme itself.
	/// </summary>
	public enum THEMES
	{
		GRASS = 0,
		SOIL = 1,
		SAND = 2,
		BRICK = 3,
		STONE = 4,
		SNOW = 5,
		ICE = 6,
		ENDOFLIST = 7
	}

	/// <summary>
	/// Indexed directly by level number, so entry 0 sits under DUMMY_LEVEL_NONE.
	/// GetThemeForSpecifiedLevel clamps to 1..16 and so reads entries 1 to 16: level 1 gives SAND,
	/// level 10 gives SNOW, level 12 gives BRICK and level 16 gives ICE.
	/// </summary>
	private static int[] LEVEL_BASE_THEMES = new int[18] {
		(int) THEMES.GRASS,

		(int) THEMES.SAND,
		(int) THEMES.SAND,
		(int) THEMES.GRASS,
		(int) THEMES.GRASS,
		(int) THEMES.GRASS,
		(int) THEMES.GRASS,
		(int) THEMES.SOIL,
		(int) THEMES.SOIL,
		(int) THEMES.SOIL,

		(int) THEMES.SNOW,
		(int) THEMES.SAND,
		(int) THEMES.BRICK,
		(int) THEMES.BRICK,
		(int) THEMES.SNOW,
		(int) THEMES.ICE,
		(int) THEMES.ICE,
		(int) THEMES.GRASS

	};
	

	/// <summary>
	/// These values double as gem counts. PrepareForNextLevel stores a gem total clamped to 0..3
	/// directly into the trophy field, so one gem reads as BRONZE, two as SILVER and three as GOLD.
	/// </summary>
	public enum TROPHY_SETTING
	{
		NONE = 0,
		BRONZE = 1,
		SILVER = 2,
		GOLD = 3,
		ENDOFLIST = 4

	}

	
	/// <summary>
	/// Only the three fixed setters write currentDetailLevel. A value read from the save file is
	/// taken as stored, and if it is outside 0..2, all three IsDetailSetTo checks return false.
	/// </summary>
	public enum DETAIL_LEVEL
	{
		LOW = 0,
		MEDIUM = 1,
		HIGH = 2,
		ENDOFLIST = 3
	}
	
	/// <summary>
	/// Only SetMusicToON and SetMusicToOFF write currentMusicSetting in normal use. A loaded value
	/// other than 0 or 1 makes both IsMusicSwitched checks return false.
	/// </summary>
	public enum MUSIC_SETTING
	{
		MUSIC_ON = 0,
		MUSIC_OFF = 1,
		ENDOFLIST = 2
	}
	
	/// <summary>
	/// SetCurrentRiderGender uses ENDOFLIST as its exclusive bound, so any requested value ends up
	/// as 0 or 1.
	/// </summary>
	public enum RIDER_TYPES
	{
		MALE = 0,
		FEMALE = 1,
		ENDOFLIST = 2
	}
	
	
	/// <summary>
	/// Each value indexes LANGUAGE_CODES. SetCurrentLanguageNumber and GetCurrentLanguageIdentifier
	/// both clamp to 0 through 11 using ENDOFLIST.
	/// </summary>
	public enum LANGUAGES
	{
		BRASIL = 0,
		CHINA = 1,
		FRANCE = 2,
		GERMANY = 3,
		ITALY = 4,
		JAPAN = 5,
		PORTUGAL = 6,
		RUSSIA = 7,
		SPAIN = 8,
		UK = 9,
		US = 10,
		ARAB = 11,
		ENDOFLIST = 12
		
	}
	
	/// <summary>
	/// Indexed by a LANGUAGES value. For example, US (10) and UK (9) both give "English", BRASIL
	/// (0) and PORTUGAL (6) share the same string, and ARAB (11) gives "Arabic". Because of
	/// clamping, the reader never reaches the last entry at index 12.
	/// </summary>
	private static string[] LANGUAGE_CODES = new string[13] {
		
		"Portugese",
		"Chinese",
		"French",
		"German",
		"Italian",
		"Japanese",
		"Portugese",
		"Russian",
		"Spanish",
		"English",
		"English",
		"Arabic",
		"English"
		
	}; 
	
	
	/// <summary>
	/// DUMMY_LEVEL_NONE occupies 0 so that LEVEL_01 equals 1 and level numbers can index arrays and
	/// if-chains directly. ENDOFLIST (17) is the exclusive upper bound used when clamping.
	/// </summary>
	public enum LEVELS_LIST
	{
		DUMMY_LEVEL_NONE = 0,
		LEVEL_01 = 1,
		LEVEL_02 = 2,
		LEVEL_03 = 3,
		LEVEL_04 = 4,
		LEVEL_05 = 5,
		LEVEL_06 = 6,
		LEVEL_07 = 7,
		LEVEL_08 = 8,
		LEVEL_09 = 9,
		LEVEL_10 = 10,
		LEVEL_11 = 11,
		LEVEL_12 = 12,
		LEVEL_13 = 13,
		LEVEL_14 = 14,
		LEVEL_15 = 15,
		LEVEL_16 = 16,
		ENDOFLIST = 17
		
	}
	
	
	/// <summary>
	/// The level being played or about to be played. It is saved in the first file, advanced and
	/// wrapped by PrepareForNextLevel, and reused by the replay and quit helpers.
	/// </summary>
	int selectedLevelNumber;
	
	/// <summary>
	/// Saved in the first file. Only CheckAndTransferScoreToHigh changes it after load, and only
	/// ever to the current run's score.
	/// </summary>
	long highScore;
	
	/// <summary>
	/// Kept for the session only. Neither save file stores it, and Awake resets it to 0.
	/// </summary>
	int curtainsFrontImage;

	/// <summary>
	/// Bike parts for the current run. They are not saved, and PrepareForNewGame resets frame and
	/// wheel to 1 and shock and spring to 0.
	/// </summary>
	int bikeFrame;
	int bikeWheel;
	int bikeShock;
	int bikeSpring;
	
	/// <summary>
	/// Score of the current run. PrepareForNewGame clears it and CheckAndTransferScoreToHigh may
	/// copy it into highScore, but it is never written to disk itself.
	/// </summary>
	long runningScore;


	/// <summary>
	/// Counts the showAdIfRequired calls left before an interstitial may show. It starts at 2 and
	/// is reset to a value from 2 to 5 each time an ad is launched.
	/// </summary>
	int sceneSwitchCountdownForAd;
	/// <summary>
	/// The ad and video flags are session state only. They are reset in Awake, not saved, set by
	/// the setters or the show methods, and cleared by callers through the matching clear methods.
	/// </summary>
	bool adHasJustShown;
	bool adIsShowing;

	bool videoIsShowing;
	bool showRewardMessageToUser;
	bool flashVideoButtonToSelected;
	
	
	
	/// <summary>
	/// Saved in the first file. Language and rider pass through clamping setters, while music and
	/// detail are written only as fixed enum values unless they come from a loaded file.
	/// </summary>
	int currentLanguageSelection;
	int currentRiderGender;
	int currentMusicSetting;
	int currentDetailLevel;
	
	/// <summary>
	/// One flag per level, where true means locked. Awake leaves only level 1 open, LoadData forces
	/// level 1 open again after reading, and nothing in this class sets a flag back to true.
	/// </summary>
	bool level_1_Locked;
	bool level_2_Locked;
	bool level_3_Locked;
	bool level_4_Locked;
	bool level_5_Locked;
	bool level_6_Locked;
	bool level_7_Locked;
	bool level_8_Locked;
	bool level_9_Locked;
	bool level_10_Locked;
	bool level_11_Locked;
	bool level_12_Locked;
	bool level_13_Locked;
	bool level_14_Locked;
	bool level_15_Locked;
	bool level_16_Locked;
	
	
	/// <summary>
	/// Trophy per level as an int from 0 to 3, matching TROPHY_SETTING. The only writer after load
	/// is PrepareForNextLevel, which changes a value only when the new gem count is higher.
	/// </summary>
	int trophyGained_01;
	int trophyGained_02;
	int trophyGained_03;
	int trophyGained_04;
	int trophyGained_05;
	int trophyGained_06;
	int trophyGained_07;
	int trophyGained_08;
	int trophyGained_09;
	int trophyGained_10;
	int trophyGained_11;
	int trophyGained_12;
	int trophyGained_13;
	int trophyGained_14;
	int trophyGained_15;
	int trophyGained_16;
	
	
	/// <summary>
	/// Set to true once by the notify methods and stored in the second save file, so they survive
	/// restarts. Nothing in this class clears them.
	/// </summary>
	bool settingsAccessed;
	bool instructionsAccessed;
	
	/// <summary>
	/// Loaded from the second save file and written back to it unchanged by SaveData, so whatever
	/// they hold carries from one session to the next.
	/// </summary>
	bool emptyBool2;
	bool emptyBool3;
	bool emptyBool4;
	bool emptyBool5;
	bool emptyBool6;
	bool emptyBool7;
	bool emptyBool8;
	bool emptyBool9;
	
	int emptyint0;
	int emptyint1;
	int emptyint2;
	int emptyint3;
	int emptyint4;
	int emptyint5;
	int emptyint6;
	int emptyint7;
	int emptyint8;
	int emptyint9;
	
	
	/// <summary>
	/// BinaryFormatter asks this binder to resolve each type named in the stream. It matches on the
	/// full type name only, ignoring assemblyName, and any type other than GameData or
	/// GameDataPart2 raises a SerializationException that propagates out of Deserialize and out of
	/// LoadData.
	/// </summary>
	private sealed class SaveDataBinder : SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(GameData).FullName)
				return typeof(GameData);

			if (typeName == typeof(GameDataPart2).FullName)
				return typeof(GameDataPart2);

			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}
	
	
	/// <summary>
	/// Unity calls Awake before OnEnable on the same object. The defaults set here are therefore in
	/// place first, and OnEnable's LoadData overwrites whatever the save files supply.
	/// </summary>
	void Awake()
	{
		// The first instance claims the singleton. Any later copy destroys its own GameObject and
		// skips all of the setup below.
		if (Instance == null)
			Instance = this;
		else if (Instance != this)
			Destroy(gameObject);

		// A duplicate reaches this point with Instance != this and does nothing. Unity defers
		// Destroy to the end of the frame, which is why OnEnable and OnDisable repeat the same
		// check.
		if (Instance == this)
		{
			// Keeps the object alive when a new scene loads, so progress and settings carry across
			// scenes.
			DontDestroyOnLoad(this);

			// Set up the defaults here and then call LoadData() afterward.
			selectedLevelNumber = 1;

			highScore = 0;
		
			curtainsFrontImage = 0 ;

			// A starting value of 2 means the second call to showAdIfRequired is the first one
			// that can show an ad.
			sceneSwitchCountdownForAd = 2;
			adHasJustShown = false;
			adIsShowing = false;

			videoIsShowing = false;
			showRewardMessageToUser = false;
			flashVideoButtonToSelected = false;


			// - - - - - main settings / options
			
			SetCurrentLanguageNumber((int) LANGUAGES.UK);
			
			// These settings, along with the UK language set just above, are overwritten by
			// LoadData when the first file exists. When the second file is missing, LoadData picks
			// the language from the system language instead.
			SetRiderToMale();
			
			SetMusicToON();
			
			SetDetailToHIGH();
			
			// State for a fresh install: level 1 is playable and every other level stays locked
			// until PrepareForNextLevel or UnlockNextLockedLevel opens it.
			level_1_Locked = false;
			level_2_Locked = true;
			level_3_Locked = true; 
			level_4_Locked = true; 
			level_5_Locked = true; 
			
			level_6_Locked = true; 
			level_7_Locked = true; 
			level_8_Locked = true; 
			level_9_Locked = true; 
			level_10_Locked = true;
			
			level_11_Locked = true;
			level_12_Locked = true;
			level_13_Locked = true;
			level_14_Locked = true;
			level_15_Locked = true;
			
			level_16_Locked = true;
			
			
			
			// All trophies start at NONE (0), so the first completion with at least one gem
			// records a trophy.
			trophyGained_01 = (int) TROPHY_SETTING.NONE; 
			trophyGained_02 = (int) TROPHY_SETTING.NONE; 
			trophyGained_03 = (int) TROPHY_SETTING.NONE; 
			trophyGained_04 = (int) TROPHY_SETTING.NONE; 
			trophyGained_05 = (int) TROPHY_SETTING.NONE; 
			
			trophyGained_06 = (int) TROPHY_SETTING.NONE; 
			trophyGained_07 = (int) TROPHY_SETTING.NONE; 
			trophyGained_08 = (int) TROPHY_SETTING.NONE; 
			trophyGained_09 = (int) TROPHY_SETTING.NONE; 
			trophyGained_10 = (int) TROPHY_SETTING.NONE;
			
			trophyGained_11 = (int) TROPHY_SETTING.NONE; 
			trophyGained_12 = (int) TROPHY_SETTING.NONE; 
			trophyGained_13 = (int) TROPHY_SETTING.NONE; 
			trophyGained_14 = (int) TROPHY_SETTING.NONE; 
			trophyGained_15 = (int) TROPHY_SETTING.NONE;
			
			trophyGained_16 = (int) TROPHY_SETTING.NONE;
			

			// Both flags stay false until the notify methods run. When the second save file
			// exists, LoadData replaces them with the stored values.
			settingsAccessed = false;
			instructionsAccessed = false;


			// ------------------------------------------
			// Sound FX Initialise
			// Button press sounds
			GameObject tempPrefabButtonPress02 = Resources.Load("Prefabs/SoundEffects/ButtonPress02") as GameObject;
			ButtonPress02 = Instantiate(tempPrefabButtonPress02); 
			
			GameObject tempPrefabButtonPress03 = Resources.Load("Prefabs/SoundEffects/ButtonPress03") as GameObject;
			ButtonPress03 = Instantiate(tempPrefabButtonPress03); 
			
			
			GameObject tempPrefab_ArcOn_Sound = Resources.Load("Prefabs/SoundEffects/arc_on") as GameObject;
			ArcOn_Sound = Instantiate(tempPrefab_ArcOn_Sound); 
			
			GameObject tempPrefab_ArcWarn_Sound = Resources.Load("Prefabs/SoundEffects/arc_warning") as GameObject;
			ArcWarn_Sound = Instantiate(tempPrefab_ArcWarn_Sound); 
			
			GameObject tempPrefab_Battery_Sound = Resources.Load("Prefabs/SoundEffects/batterycollected") as GameObject;
			Battery_Sound = Instantiate(tempPrefab_Battery_Sound); 
			
			GameObject tempPrefab_Explode_Sound = Resources.Load("Prefabs/SoundEffects/bikeexplode") as GameObject;
			Explode_Sound = Instantiate(tempPrefab_Explode_Sound); 
			
			GameObject tempPrefab_BirdTurn_Sound = Resources.Load("Prefabs/SoundEffects/birdturns") as GameObject;
			BirdTurn_Sound = Instantiate(tempPrefab_BirdTurn_Sound); 
			
			GameObject tempPrefab_CollectCherry_Sound = Resources.Load("Prefabs/SoundEffects/cherrycollected") as GameObject;
			CollectCherry_Sound = Instantiate(tempPrefab_CollectCherry_Sound); 
			
			GameObject tempPrefab_CollectClock_Sound = Resources.Load("Prefabs/SoundEffects/clockcollected") as GameObject;
			CollectClock_Sound = Instantiate(tempPrefab_CollectClock_Sound); 
			
			GameObject tempPrefab_ClockTick_Sound = Resources.Load("Prefabs/SoundEffects/clocktick") as GameObject;
			ClockTick_Sound = Instantiate(tempPrefab_ClockTick_Sound); 
			
			GameObject tempPrefab_Downgrade_Sound = Resources.Load("Prefabs/SoundEffects/downgradecollected") as GameObject;
			Downgrade_Sound = Instantiate(tempPrefab_Downgrade_Sound); 
			
			GameObject tempPrefab_Fruit_1_Sound = Resources.Load("Prefabs/SoundEffects/fruitcollected01") as GameObject;
			Fruit_1_Sound = Instantiate(tempPrefab_Fruit_1_Sound); 
			
			GameObject tempPrefab_Fruit_2_Sound = Resources.Load("Prefabs/SoundEffects/fruitcollected02") as GameObject;
			Fruit_2_Sound = Instantiate(tempPrefab_Fruit_2_Sound); 
			
			GameObject tempPrefab_Fruit_3_Sound = Resources.Load("Prefabs/SoundEffects/fruitcollected03") as GameObject;
			Fruit_3_Sound = Instantiate(tempPrefab_Fruit_3_Sound); 
			
			GameObject tempPrefab_Fruit_4_Sound = Resources.Load("Prefabs/SoundEffects/fruitcollected04") as GameObject;
			Fruit_4_Sound = Instantiate(tempPrefab_Fruit_4_Sound); 
			
			GameObject tempPrefab_Fruit_5_Sound = Resources.Load("Prefabs/SoundEffects/fruitcollected05") as GameObject;
			Fruit_5_Sound = Instantiate(tempPrefab_Fruit_5_Sound); 
			
			GameObject tempPrefab_GameOver_Sound = Resources.Load("Prefabs/SoundEffects/gameover_lost") as GameObject;
			GameOver_Sound = Instantiate(tempPrefab_GameOver_Sound); 
			
			GameObject tempPrefab_Gem_Unused_Sound = Resources.Load("Prefabs/SoundEffects/gemcollected") as GameObject;
			Gem_Unused_Sound = Instantiate(tempPrefab_Gem_Unused_Sound); 
			
			GameObject tempPrefab_CollectGem_1_Sound = Resources.Load("Prefabs/SoundEffects/gemcollected01") as GameObject;
			CollectGem_1_Sound = Instantiate(tempPrefab_CollectGem_1_Sound); 
			
			GameObject tempPrefab_CollectGem_2_Sound = Resources.Load("Prefabs/SoundEffects/gemcollected02") as GameObject;
			CollectGem_3_Sound = Instantiate(tempPrefab_CollectGem_2_Sound); 
			
			GameObject tempPrefab_CollectGem_3_Sound = Resources.Load("Prefabs/SoundEffects/gemcollected03") as GameObject;
			CollectGem_3_Sound = Instantiate(tempPrefab_CollectGem_3_Sound); 
			
			GameObject tempPrefab_HitGround_Sound = Resources.Load("Prefabs/SoundEffects/hitground") as GameObject;
			HitGround_Sound = Instantiate(tempPrefab_HitGround_Sound); 
			
			GameObject tempPrefab_LevelDone_Sound = Resources.Load("Prefabs/SoundEffects/level_completed") as GameObject;
			LevelDone_Sound = Instantiate(tempPrefab_LevelDone_Sound); 
			
			GameObject tempPrefab_LevelSel_Sound = Resources.Load("Prefabs/SoundEffects/levelselected") as GameObject;
			LevelSel_Sound = Instantiate(tempPrefab_LevelSel_Sound); 
			
			GameObject tempPrefab_PlayerJump_Sound = Resources.Load("Prefabs/SoundEffects/playerjumps") as GameObject;
			PlayerJump_Sound = Instantiate(tempPrefab_PlayerJump_Sound); 
			
			GameObject tempPrefab_Slide1_Sound = Resources.Load("Prefabs/SoundEffects/slide01") as GameObject;
			Slide1_Sound = Instantiate(tempPrefab_Slide1_Sound); 
			
			GameObject tempPrefab_SpiderDrop_Sound = Resources.Load("Prefabs/SoundEffects/spiderdrops") as GameObject;
			SpiderDrop_Sound = Instantiate(tempPrefab_SpiderDrop_Sound); 
			
			GameObject tempPrefab_StartLight_Sound = Resources.Load("Prefabs/SoundEffects/startlights") as GameObject;
			StartLight_Sound = Instantiate(tempPrefab_StartLight_Sound); 
			
			GameObject tempPrefab_CollectStop_Sound = Resources.Load("Prefabs/SoundEffects/stopcollected") as GameObject;
			CollectStop_Sound = Instantiate(tempPrefab_CollectStop_Sound); 
			
			GameObject tempPrefab_TimeRunningOut_Sound = Resources.Load("Prefabs/SoundEffects/timerunningout") as GameObject;
			TimeRunningOut_Sound = Instantiate(tempPrefab_TimeRunningOut_Sound); 
			
			GameObject tempPrefab_Upgrade_Sound = Resources.Load("Prefabs/SoundEffects/upgradecollected") as GameObject;
			Upgrade_Sound = Instantiate(tempPrefab_Upgrade_Sound); 
			
			
			GameObject tempPrefab_Engine1_Sound = Resources.Load("Prefabs/SoundEffects/Engine1") as GameObject;
			Engine1_Sound = Instantiate(tempPrefab_Engine1_Sound); 
			
			GameObject tempPrefab_Engine2_Sound = Resources.Load("Prefabs/SoundEffects/Engine2") as GameObject;
			Engine2_Sound = Instantiate(tempPrefab_Engine2_Sound); 
			
			GameObject tempPrefab_Engine3_Sound = Resources.Load("Prefabs/SoundEffects/Engine3") as GameObject;
			Engine3_Sound = Instantiate(tempPrefab_Engine3_Sound); 
			
			GameObject tempPrefab_Engine4_Sound = Resources.Load("Prefabs/SoundEffects/Engine4") as GameObject;
			Engine4_Sound = Instantiate(tempPrefab_Engine4_Sound); 
			
			GameObject tempPrefab_BirdFlap_Sound = Resources.Load("Prefabs/SoundEffects/birdflaps") as GameObject;
			BirdFlap_Sound = Instantiate(tempPrefab_BirdFlap_Sound); 

			GameObject tempPrefab_Cat1_Sound = Resources.Load("Prefabs/SoundEffects/caterpillar1") as GameObject;
			Caterpillar1_Sound = Instantiate(tempPrefab_Cat1_Sound); 
			
			GameObject tempPrefab_Cat2_Sound = Resources.Load("Prefabs/SoundEffects/caterpillar2") as GameObject;
			Caterpillar2_Sound = Instantiate(tempPrefab_Cat2_Sound); 
			
			GameObject tempPrefab_Pen_Sound = Resources.Load("Prefabs/SoundEffects/penguin") as GameObject;
			Penguin_Sound = Instantiate(tempPrefab_Pen_Sound); 
			
			GameObject tempPrefab_RowUp1_Sound = Resources.Load("Prefabs/SoundEffects/rowup01") as GameObject;
			RowUp1_Sound = Instantiate(tempPrefab_RowUp1_Sound); 
			
			GameObject tempPrefab_RowUp2_Sound = Resources.Load("Prefabs/SoundEffects/rowup02") as GameObject;
			RowUp2_Sound = Instantiate(tempPrefab_RowUp2_Sound); 
			
			GameObject tempPrefab_RowUp3_Sound = Resources.Load("Prefabs/SoundEffects/rowup03") as GameObject;
			RowUp3_Sound = Instantiate(tempPrefab_RowUp3_Sound); 
			
			GameObject tempPrefab_RowUp4_Sound = Resources.Load("Prefabs/SoundEffects/rowup04") as GameObject;
			RowUp4_Sound = Instantiate(tempPrefab_RowUp4_Sound); 
			
			

			// Uses the level set above (1) to clear the bike parts and score. OnEnable's LoadData
			// runs next and replaces selectedLevelNumber with the saved level.
			PrepareForNewGame(selectedLevelNumber);
			
			
			Debug.Log("Persistent Data Object is Awake");
		}
		
		
	}


	/// <summary>
	/// The code is clamped to 0..42 first, so an out-of-range code plays a real sound instead of
	/// nothing: -1 plays BUTTON_PRESS_02 and 50 plays ROW_UP_4. Each branch compares for equality,
	/// so exactly one matches, and it passes pPitch unchanged to that sound's script.
	/// </summary>
	public void PlayOneShotSound(int pSoundToPlay, float pPitch)
	{
		if (pSoundToPlay < (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02) pSoundToPlay = (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02;
		if (pSoundToPlay >= (int) SOUND_FX_ONESHOT.MAX) pSoundToPlay = (int) SOUND_FX_ONESHOT.MAX - 1;

		// Each branch reaches its sound through that script's static Instance. That instance must
		// exist at the time of the call, otherwise the member call throws a
		// NullReferenceException.
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02)			{ ButtonPress02Script.Instance.PlaySound(pPitch); }
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.BUTTON_PRESS_03)			{ ButtonPress03Script.Instance.PlaySound(pPitch); }


		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ARC_ON)					{ ArcOn_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ARC_WARN)				{ ArcWarn_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.BATTERY_COLLECTED)		{ BatteryCollect_SoundFXScript.Instance.PlaySound(pPitch); }
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.BIKE_EXPLODE)			{ BikeExplode_SoundFXScript.Instance.PlaySound(pPitch); }
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.BIRD_TURN)				{ BirdTurn_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.CHERRY_COLLECT)			{ CherryCollected_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.CLOCK_COLLECT)			{ ClockCollected_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.CLOCK_TICK)				{ ClockTick_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.DOWNGRADE_COLLECT)		{ DowngradeCollected_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_1)			{ FruitCollect01_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_2)			{ FruitCollect02_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_3)			{ FruitCollect03_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_4)			{ FruitCollect04_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_5)			{ FruitCollect05_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.GAMEOVER_LOST)			{ GameOverLost_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.GEM_COLLECT)				{ GemCollect_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.GEM_COLLECT_1)			{ GemCollect01_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.GEM_COLLECT_2)			{ GemCollect02_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.GEM_COLLECT_3)			{ GemCollect03_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.HIT_GROUND)				{ HitGround_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.LEVEL_COMPLETE)			{ LevelComplete_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.LEVEL_SELECT)			{ LevelSel_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.PLAYER_JUMP)				{ PlayerJump_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.SLIDE_1)					{ Slide01_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.SPIDER_DROP)				{ SpiderDrop_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.START_LIGHT)				{ StartLight_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.STOP_COLLECT)			{ StopCollected_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.TIME_RUNNING_OUT)		{ TimeRunningOut_SoundFXScript.Instance.PlaySound(pPitch); }	
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.UPGRADE_COLLECT)			{ UpgradeCollect_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ENGINE_1)				{ Engine1_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ENGINE_2)				{ Engine2_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ENGINE_3)				{ Engine3_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ENGINE_4)				{ Engine4_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.BIRD_FLAPS)				{ BirdFlaps_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.CATERPILLAR_1)			{ Caterpillar1_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.CATERPILLAR_2)			{ Caterpillar2_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.PENGUIN)					{ Penguin_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ROW_UP_1)				{ RowUp01_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ROW_UP_2)				{ RowUp02_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ROW_UP_3)				{ RowUp03_SoundFXScript.Instance.PlaySound(pPitch); }	 
		if (pSoundToPlay == (int) SOUND_FX_ONESHOT.ROW_UP_4)				{ RowUp04_SoundFXScript.Instance.PlaySound(pPitch); }	 

	}


	/// <summary>
	/// Uses the same clamping as PlayOneShotSound, so 43 or higher stops ROW_UP_4 and a negative
	/// code stops BUTTON_PRESS_02. Only the matching script's StopSound is called.
	/// </summary>
	public void StopOneShotSound(int pSoundToStop)
	{
		if (pSoundToStop < (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02) pSoundToStop = (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02;
		if (pSoundToStop >= (int) SOUND_FX_ONESHOT.MAX) pSoundToStop = (int) SOUND_FX_ONESHOT.MAX - 1;	

		if (pSoundToStop == (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02)				{ ButtonPress02Script.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.BUTTON_PRESS_03)				{ ButtonPress03Script.Instance.StopSound(); }


		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ARC_ON)				{ ArcOn_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ARC_WARN)			{ ArcWarn_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.BATTERY_COLLECTED)	{ BatteryCollect_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.BIKE_EXPLODE)		{ BikeExplode_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.BIRD_TURN)			{ BirdTurn_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.CHERRY_COLLECT)		{ CherryCollected_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.CLOCK_COLLECT)		{ ClockCollected_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.CLOCK_TICK)			{ ClockTick_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.DOWNGRADE_COLLECT)	{ DowngradeCollected_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_1)		{ FruitCollect01_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_2)		{ FruitCollect02_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_3)		{ FruitCollect03_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_4)		{ FruitCollect04_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_5)		{ FruitCollect05_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.GAMEOVER_LOST)		{ GameOverLost_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.GEM_COLLECT)			{ GemCollect_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.GEM_COLLECT_1)		{ GemCollect01_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.GEM_COLLECT_2)		{ GemCollect02_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.GEM_COLLECT_3)		{ GemCollect03_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.HIT_GROUND)			{ HitGround_SoundFXScript.Instance.StopSound(); }

		if (pSoundToStop == (int) SOUND_FX_ONESHOT.LEVEL_COMPLETE)		{ LevelComplete_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.LEVEL_SELECT)		{ LevelSel_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.PLAYER_JUMP)			{ PlayerJump_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.SLIDE_1)				{ Slide01_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.SPIDER_DROP)			{ SpiderDrop_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.START_LIGHT)			{ StartLight_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.STOP_COLLECT)		{ StopCollected_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.TIME_RUNNING_OUT)	{ TimeRunningOut_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.UPGRADE_COLLECT)		{ UpgradeCollect_SoundFXScript.Instance.StopSound(); }
														
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ENGINE_1)			{ Engine1_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ENGINE_2)			{ Engine2_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ENGINE_3)			{ Engine3_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ENGINE_4)			{ Engine4_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.BIRD_FLAPS)			{ BirdFlaps_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.CATERPILLAR_1)			{ Caterpillar1_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.CATERPILLAR_2)			{ Caterpillar2_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.PENGUIN)			{ Penguin_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ROW_UP_1)			{ RowUp01_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ROW_UP_2)			{ RowUp02_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ROW_UP_3)			{ RowUp03_SoundFXScript.Instance.StopSound(); }
		if (pSoundToStop == (int) SOUND_FX_ONESHOT.ROW_UP_4)			{ RowUp04_SoundFXScript.Instance.StopSound(); }


	}

	
	/// <summary>
	/// Returns the isSoundPlaying result from the first matching branch. Because of clamping, an
	/// invalid code reports on the nearest end sound instead of failing.
	/// </summary>
	public bool QueryPlayingOneShotSound(int pSoundToQuery)
	{
		if (pSoundToQuery < (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02) pSoundToQuery = (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02;
		if (pSoundToQuery >= (int) SOUND_FX_ONESHOT.MAX) pSoundToQuery = (int) SOUND_FX_ONESHOT.MAX - 1;	

		
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.BUTTON_PRESS_02)		{  return ButtonPress02Script.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.BUTTON_PRESS_03)		{  return ButtonPress03Script.Instance.isSoundPlaying(); }

				
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ARC_ON)				{  return ArcOn_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ARC_WARN)			{  return ArcWarn_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.BATTERY_COLLECTED)	{  return BatteryCollect_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.BIKE_EXPLODE)		{  return BikeExplode_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.BIRD_TURN)			{  return BirdTurn_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.CHERRY_COLLECT)	{  return CherryCollected_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.CLOCK_COLLECT)		{  return ClockCollected_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.CLOCK_TICK)			{  return ClockTick_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.DOWNGRADE_COLLECT)	{  return DowngradeCollected_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_1)	{  return FruitCollect01_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_2)	{  return FruitCollect02_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_3)	{  return FruitCollect03_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_4)	{  return FruitCollect04_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.FRUIT_COLLECT_5)	{  return FruitCollect05_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.GAMEOVER_LOST)		{  return GameOverLost_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.GEM_COLLECT)		{  return GemCollect_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.GEM_COLLECT_1)		{  return GemCollect01_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.GEM_COLLECT_2)		{  return GemCollect02_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.GEM_COLLECT_3)		{  return GemCollect03_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.HIT_GROUND)			{  return HitGround_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.LEVEL_COMPLETE)		{  return LevelComplete_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.LEVEL_SELECT)		{  return LevelSel_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.PLAYER_JUMP)		{  return PlayerJump_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.SLIDE_1)			{  return Slide01_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.SPIDER_DROP)		{  return SpiderDrop_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.START_LIGHT)		{  return StartLight_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.STOP_COLLECT)		{  return StopCollected_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.TIME_RUNNING_OUT)	{  return TimeRunningOut_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.UPGRADE_COLLECT)	{  return UpgradeCollect_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ENGINE_1)			{  return Engine1_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ENGINE_2)			{  return Engine2_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ENGINE_3)			{  return Engine3_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ENGINE_4)			{  return Engine4_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.BIRD_FLAPS)			{  return BirdFlaps_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.CATERPILLAR_1)		{  return Caterpillar1_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.CATERPILLAR_2)		{  return Caterpillar2_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.PENGUIN)			{  return Penguin_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ROW_UP_1)			{  return RowUp01_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ROW_UP_2)			{  return RowUp02_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ROW_UP_3)			{  return RowUp03_SoundFXScript.Instance.isSoundPlaying(); }
		if (pSoundToQuery == (int) SOUND_FX_ONESHOT.ROW_UP_4)			{  return RowUp04_SoundFXScript.Instance.isSoundPlaying(); }

		// After clamping, every code from 0 to 42 returns from one of the branches above. This
		// line exists only because the compiler requires a return on every path.
		return false;
        
	}


	
	/// <summary>
	/// Reads two independent files from Application.persistentDataPath: savedat.dat holds progress
	/// and settings, and savedatfile2.dat holds the accessed flags and the spare fields. A missing
	/// file leaves the Awake defaults for its fields, and a missing second file also triggers
	/// language detection.
	/// </summary>
	void LoadData()
	{
		FileStream file ;
		GameData data;
		
		
		// A missing first file is the first-run case. Nothing is read and the defaults from Awake
		// stand.
		if (File.Exists (Application.persistentDataPath + "/savedat.dat") == false)
			Debug.Log ("No Persistent Data File 1 - starting with default values from Awake()");
		else
		{
			Debug.Log ("Loading Persistent Data File 1");
			
			BinaryFormatter binaryFormatter = new BinaryFormatter ();
			// With this binder attached, the stream may name only the two save classes.
			binaryFormatter.Binder = new SaveDataBinder ();
			
			
			file = File.Open (Application.persistentDataPath + "/savedat.dat", FileMode.Open);
			
			
			// A damaged or foreign file throws here; the stream is closed on that path too.
			try
			{
				data = (GameData) binaryFormatter.Deserialize (file);
			}
			finally
			{
				file.Close();
			}
			
			// Each saved field is copied over its default. The field list here must mirror
			// SaveData, because a field copied in only one direction would return to its default
			// every session.
			selectedLevelNumber = data.selectedLevelNumber;
			
			highScore = data.highScore;
			
			
			// Taken as stored without clamping. GetCurrentLanguageIdentifier clamps the value
			// later when it is read.
			currentLanguageSelection = data.currentLanguageSelection;	
			
			currentRiderGender = data.currentRiderGender;
			currentMusicSetting = data.currentMusicSetting;
			currentDetailLevel = data.currentDetailLevel;
			
			level_1_Locked = data.levelLocked_01;
			level_2_Locked = data.levelLocked_02;
			level_3_Locked = data.levelLocked_03;
			level_4_Locked = data.levelLocked_04;
			level_5_Locked = data.levelLocked_05;
			
			level_6_Locked = data.levelLocked_06;
			level_7_Locked = data.levelLocked_07;
			level_8_Locked = data.levelLocked_08;
			level_9_Locked = data.levelLocked_09;
			level_10_Locked = data.levelLocked_10;
			
			level_11_Locked = data.levelLocked_11;
			level_12_Locked = data.levelLocked_12;
			level_13_Locked = data.levelLocked_13;
			level_14_Locked = data.levelLocked_14;
			level_15_Locked = data.levelLocked_15;
			
			level_16_Locked = data.levelLocked_16;
			
			// Level 1 is forced open whatever the file says, so even a save with every level
			// locked leaves one level playable.
			level_1_Locked = false;
			
			
			
			// Trophy values are copied raw. A stored value outside 0..3 matches none of the
			// IsTrophyForLevel checks.
			trophyGained_01 = data.trophyGained_01;
			trophyGained_02 = data.trophyGained_02;
			trophyGained_03 = data.trophyGained_03;
			trophyGained_04 = data.trophyGained_04;
			trophyGained_05 = data.trophyGained_05;
			trophyGained_06 = data.trophyGained_06;
			trophyGained_07 = data.trophyGained_07;
			trophyGained_08 = data.trophyGained_08;
			trophyGained_09 = data.trophyGained_09;
			trophyGained_10 = data.trophyGained_10;
			
			trophyGained_11 = data.trophyGained_11;
			trophyGained_12 = data.trophyGained_12;
			trophyGained_13 = data.trophyGained_13;
			trophyGained_14 = data.trophyGained_14;
			trophyGained_15 = data.trophyGained_15;
			
			trophyGained_16 = data.trophyGained_16;
			
			
		}
		
		
		
		
		
		
		
		// Language detection depends only on whether this second file is missing, regardless of
		// whether the first file loaded. On a first launch it replaces the UK default. After
		// SaveData has written both files, later launches keep the saved language.
		if (File.Exists (Application.persistentDataPath + "/savedatfile2.dat") == false)  
		{
			Debug.Log ("No Persistent Data File 2 - start at default and query language");
			
			
			// Set the default language based on system language.
			if (Application.systemLanguage == SystemLanguage.French)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.FRANCE);
				Debug.Log ("Language set to French");
			}
			else if (Application.systemLanguage == SystemLanguage.German)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.GERMANY);
				Debug.Log ("Language set to German");
			}
			else if (Application.systemLanguage == SystemLanguage.Spanish)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.SPAIN);
				Debug.Log ("Language set to Spanish");
			}
			else if (Application.systemLanguage == SystemLanguage.Italian)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.ITALY);
				Debug.Log ("Language set to Italian");
			}
			else if (Application.systemLanguage == SystemLanguage.Portuguese)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.PORTUGAL);
				Debug.Log ("Language set to Portugese");
			}
			else if (Application.systemLanguage == SystemLanguage.Russian)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.RUSSIA);
				Debug.Log ("Language set to Russian");
			}
			else if ( (Application.systemLanguage == SystemLanguage.Chinese) ||
				     (Application.systemLanguage == SystemLanguage.ChineseSimplified) ||
				     (Application.systemLanguage == SystemLanguage.ChineseTraditional) )
			{
				SetCurrentLanguageNumber((int) LANGUAGES.CHINA);
				Debug.Log ("Language set to Chinese");
			}
			else if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.JAPAN);
				Debug.Log ("Language set to Japanese");
			}
			else if (Application.systemLanguage == SystemLanguage.Arabic)
			{
				SetCurrentLanguageNumber((int) LANGUAGES.ARAB);
				Debug.Log ("Language set to Arabic");
			}
			else
			{
				SetCurrentLanguageNumber((int) LANGUAGES.UK);
				Debug.Log ("Language set to English");
			}
		}
		else
		{
			Debug.Log ("Loading Persistent Data File 2");
			
			BinaryFormatter binaryFormatter2 = new BinaryFormatter ();
			// The same binder restriction as the first file applies, so only GameDataPart2 or
			// GameData can come back from this stream.
			binaryFormatter2.Binder = new SaveDataBinder ();
			
			FileStream file2 = File.Open (Application.persistentDataPath + "/savedatfile2.dat", FileMode.Open);
			
			GameDataPart2 data2;
			try
			{
				data2 = (GameDataPart2) binaryFormatter2.Deserialize(file2);
			}
			finally
			{
				file2.Close();
			}
			
			// All twenty fields are copied back. Combined with SaveData, this means the file
			// round-trips exactly, apart from the two flags the notify methods may have set during
			// the session.
			settingsAccessed = data2.settingsAccessed;
			instructionsAccessed  = data2.instructionsAccessed;
			emptyBool2 = data2.emptyBool2;
			emptyBool3 = data2.emptyBool3;
			emptyBool4 = data2.emptyBool4;
			emptyBool5 = data2.emptyBool5;
			emptyBool6 = data2.emptyBool6;
			emptyBool7 = data2.emptyBool7;
			emptyBool8 = data2.emptyBool8;
			emptyBool9 = data2.emptyBool9;
			emptyint0 = data2.emptyInt0;
			emptyint1 = data2.emptyInt1;
			emptyint2 = data2.emptyInt2;
			emptyint3 = data2.emptyInt3;
			emptyint4 = data2.emptyInt4;
			emptyint5 = data2.emptyInt5;
			emptyint6 = data2.emptyInt6;
			emptyint7 = data2.emptyInt7;
			emptyint8 = data2.emptyInt8;
			emptyint9 = data2.emptyInt9;
		}
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Rewrites both files in full on each call. FileMode.Create makes a new file or truncates an
	/// existing one, so older contents never mix with new ones. runningScore, the bike parts, the
	/// curtain image and the ad flags are not stored in either file.
	/// </summary>
	void SaveData()
	{
		Debug.Log ("Saving Persistent Data File 1");
		
		BinaryFormatter binaryFormatter = new BinaryFormatter ();
		
		FileStream file = File.Open (Application.persistentDataPath + "/savedat.dat", FileMode.Create);
		
		GameData data = new GameData();
		
		
		// ---------------------------------------------------
		// setup variables within data object to save
		data.selectedLevelNumber = selectedLevelNumber;
		// highScore is saved as it stands, so a record from the current run reaches disk only if
		// CheckAndTransferScoreToHigh ran before this point.
		data.highScore = highScore;
		data.currentLanguageSelection = currentLanguageSelection;	
		
		data.currentRiderGender = currentRiderGender;
		data.currentMusicSetting = currentMusicSetting;
		data.currentDetailLevel = currentDetailLevel;
		
		data.levelLocked_01 = level_1_Locked;
		data.levelLocked_02 = level_2_Locked;
		data.levelLocked_03 = level_3_Locked;
		data.levelLocked_04 = level_4_Locked;
		data.levelLocked_05 = level_5_Locked;
		
		data.levelLocked_06 = level_6_Locked;
		data.levelLocked_07 = level_7_Locked;
		data.levelLocked_08 = level_8_Locked;
		data.levelLocked_09 = level_9_Locked;
		data.levelLocked_10 = level_10_Locked;
		
		data.levelLocked_11 = level_11_Locked;
		data.levelLocked_12 = level_12_Locked;
		data.levelLocked_13 = level_13_Locked;
		data.levelLocked_14 = level_14_Locked;
		data.levelLocked_15 = level_15_Locked;
		
		data.levelLocked_16 = level_16_Locked;
		
		data.trophyGained_01 = trophyGained_01;
		data.trophyGained_02 = trophyGained_02;
		data.trophyGained_03 = trophyGained_03;
		data.trophyGained_04 = trophyGained_04;
		data.trophyGained_05 = trophyGained_05;
		
		data.trophyGained_06 = trophyGained_06;
		data.trophyGained_07 = trophyGained_07;
		data.trophyGained_08 = trophyGained_08;
		data.trophyGained_09 = trophyGained_09;
		data.trophyGained_10 = trophyGained_10;
		
		data.trophyGained_11 = trophyGained_11;
		data.trophyGained_12 = trophyGained_12;
		data.trophyGained_13 = trophyGained_13;
		data.trophyGained_14 = trophyGained_14;
		data.trophyGained_15 = trophyGained_15;
		
		data.trophyGained_16 = trophyGained_16;	
		
		
		
		// Writes the whole GameData object in one call. LoadData's binder matches on the type's
		// full name, so renaming GameData or moving it to another namespace would make existing
		// files fail to load.
		binaryFormatter.Serialize (file, data);
		file.Close ();
		
		

		
		Debug.Log ("Saving Persistent Data File 2");
		
		BinaryFormatter binaryFormatter2 = new BinaryFormatter ();
		// File 2 is written separately and after file 1, so the two files are independent and
		// either one can exist without the other.
		FileStream file2 = File.Open (Application.persistentDataPath + "/savedatfile2.dat", FileMode.Create);
		GameDataPart2 data2 = new GameDataPart2();
		
		data2.settingsAccessed = settingsAccessed; 
		data2.instructionsAccessed = instructionsAccessed;	 
		data2.emptyBool2 = emptyBool2;
		data2.emptyBool3 = emptyBool3;
		data2.emptyBool4 = emptyBool4;
		data2.emptyBool5 = emptyBool5;
		data2.emptyBool6 = emptyBool6; 
		data2.emptyBool7 = emptyBool7;
		data2.emptyBool8 = emptyBool8;
		data2.emptyBool9 = emptyBool9;
		
		data2.emptyInt0 = emptyint0;
		data2.emptyInt1 = emptyint1;
		data2.emptyInt2 = emptyint2;
		data2.emptyInt3 = emptyint3;
		data2.emptyInt4 = emptyint4;
		data2.emptyInt5 = emptyint5;
		data2.emptyInt6 = emptyint6;
		data2.emptyInt7 = emptyint7;
		data2.emptyInt8 = emptyint8;
		data2.emptyInt9 = emptyint9;
		
		
		binaryFormatter2.Serialize(file2, data2);
		file2.Close();
		

	}


	/// <summary>
	/// Runs straight after Awake on the instance that kept itself, so loading overwrites the
	/// defaults. The Instance check stops a duplicate, still enabled until its deferred destroy,
	/// from loading. Disabling and then re-enabling the kept instance saves and then reloads, so
	/// its state round-trips through the files.
	/// </summary>
	void OnEnable()
	{
		if (Instance == this)
			LoadData ();
	}
	

	/// <summary>
	/// Unity calls OnDisable when the object is disabled or destroyed, including when the
	/// application quits. This is the only place in this class that calls SaveData, so changes
	/// reach disk only at that point.
	/// </summary>
	void OnDisable()
	{
		if (Instance == this)
			SaveData ();
	}
	
	
	
	public int GetSelectedLevelNumber()
	{
		return selectedLevelNumber;
	}
	public long GetHighScore()
	{
		return highScore;
	}
	
	/// <summary>
	/// Uses &gt;=, so a tie rewrites the same value and a lower run leaves the record alone. For
	/// example, with a high score of 500, a run of 620 sets it to 620 and a run of 400 keeps 500.
	/// </summary>
	public void CheckAndTransferScoreToHigh()
	{
		if (GetCurrentScore() >= GetHighScore())
		{
			highScore = GetCurrentScore();
		}
	}
	
	
	public int GetCurtainFrontImage()
	{
		return curtainsFrontImage;
	}
	
	public void SetCurtainsFrontImage(int pImage)
	{
		curtainsFrontImage = pImage;
	}
	
	
	
	public int GetBikeFrameType()
	{
		return bikeFrame;
	}
	public int GetBikeWheelType()
	{
		return bikeWheel;
	}
	public int GetBikeShockType()
	{
		return bikeShock;
	}
	public int GetBikeSpringType()
	{
		return bikeSpring;
	}
	

	/// <summary>
	/// Returns the run score that AddToRunningScore and SetRunningScore maintain. This value is
	/// reset to 0 whenever PrepareForNewGame runs.
	/// </summary>
	public long GetCurrentScore()
	{
		return runningScore;
	}
	
	
	public void SetBikeFrameType(int pFrame)
	{
		bikeFrame = pFrame;
	}
	public void SetBikeWheelType(int pWheel)
	{
		bikeWheel = pWheel;
	}
	public void SetBikeSpringType(int pSpring)
	{
		bikeSpring = pSpring;
	}
	public void SetBikeShockType(int pShock)
	{
		bikeShock = pShock;
	}
	

	public void SetRunningScore(long pScore)
	{
		runningScore = pScore;
	}
	/// <summary>
	/// Adds without any limit, so a negative pVal lowers the score and the total can drop below
	/// zero.
	/// </summary>
	public void AddToRunningScore(long pVal)
	{
		runningScore = runningScore + pVal;
	}
	
	
	/// <summary>
	/// Opens the external privacy-policy page through Application.OpenURL, but only when
	/// LINK_TO_EXTERNAL_POLICY is true. Otherwise the call has no effect.
	/// </summary>
	public void LinkToWebsitePrivacyPolicy()
	{
		if (LINK_TO_EXTERNAL_POLICY == true)
		{
			Application.OpenURL ("https://privacy-policy.example/p/privacy-policy-for-mobile-and-desktop.html");
		}
		
	}
	
	/// <summary>
	/// These are one-way flags. Nothing in this class sets them back to false, and SaveData stores
	/// them in the second file.
	/// </summary>
	public void notifySettingsAccessed()
	{
		settingsAccessed = true;
	}
	public void notifyInstructionsAccessed()
	{
		instructionsAccessed = true;
	}
	
	public bool haveSettingsBeenAccessed()
	{
		return settingsAccessed;
	}
	
	public bool haveInstructionsBeenAccessed()
	{
		return instructionsAccessed;
	}
	
	
	
	/// <summary>
	/// showAdIfRequired sets this flag when it launches an ad, and it stays true until a caller
	/// calls clearAdJustShownFlag. A caller can therefore act on it once per ad.
	/// </summary>
	public bool hasAdJustShown()
	{
		return adHasJustShown;
	}
	public void clearAdJustShownFlag()
	{
		adHasJustShown = false;
	}
	
	/// <summary>
	/// Set and cleared only through these methods. showAdIfRequired does not change it, so callers
	/// own its whole lifecycle.
	/// </summary>
	public bool IsAdCurrentlyShowing()
	{
		return adIsShowing;
	}
	public void clearAdShowingFlag()
	{
		adIsShowing = false;
	}
	public void setAdShowingFlag()
	{
		adIsShowing = true;
	}
	
	/// <summary>
	/// showVideoIfValid sets this flag just before it starts a rewarded ad. Clearing it through
	/// clearVideoShowingFlag is left to callers.
	/// </summary>
	public bool IsVideoCurrentlyShowing()
	{
		return videoIsShowing;
	}
	public void clearVideoShowingFlag()
	{
		videoIsShowing = false;
	}
	public void setVideoShowingFlag()
	{
		videoIsShowing = true;
	}
	
	/// <summary>
	/// Set and cleared only by callers through the two methods below. Awake starts it as false and
	/// it is never saved.
	/// </summary>
	public bool IsRewardMessageRequired()
	{
		return showRewardMessageToUser;
	}
	
	public void clearRewardMessageFlag()
	{
		showRewardMessageToUser = false;
	}
	public void setRewardMessageFlag()
	{
		showRewardMessageToUser = true;
	}
	
	/// <summary>
	/// Works like the reward message flag: callers set and clear it, it starts as false, and it is
	/// never saved.
	/// </summary>
	public bool ShouldFlashVideoButtonToSelected()
	{
		return flashVideoButtonToSelected;
	}
	public void clearFlashVideoButtonToSelected()
	{
		flashVideoButtonToSelected = false;
	}
	public void setFlashVideoButtonToSelected()
	{
		flashVideoButtonToSelected = true;
	}
	

	/// <summary>
	/// Each call counts down by one. When the counter reaches zero and an ad is ready, the ad is
	/// shown and a new wait is drawn. Starting from 2, the first call leaves 1 with no ad, and the
	/// second call reaches 0 and shows an ad if one is ready.
	/// </summary>
	public void showAdIfRequired()
	{
		sceneSwitchCountdownForAd = sceneSwitchCountdownForAd - 1;
		
		// The counter stays at 0 while no ad is ready, so every later call retries instead of
		// waiting through another full countdown.
		if (sceneSwitchCountdownForAd <= 0)
		{
			sceneSwitchCountdownForAd = 0;
			
			if (InGameAds.IsAdReady() == true)
			{
				// Random.Range with float bounds includes both ends, so value lies between 0 and
				// 3.99 and its floor between 0 and 3. Adding 2 gives a wait of 2 to 5 calls; for
				// example, 2.7 floors to 2 and becomes 4.
				float value = Random.Range (0, 3.99f);
				int intValue = Mathf.FloorToInt (value);
				
				intValue = intValue + 2;
				
				sceneSwitchCountdownForAd = intValue;
				
				adHasJustShown = true;
				InGameAds.ShowAd ();
			}
		} 
	}
	
	/// <summary>
	/// Sets videoIsShowing and starts the rewarded ad only when InGameAds reports that one can be
	/// shown. Otherwise no flag changes and nothing starts.
	/// </summary>
	public void showVideoIfValid()
	{
		if (InGameAds.CanShowRewardedAd() == true)
		{
			videoIsShowing = true;
			InGameAds.ShowRewardedAd();
		}
	}
	
	
	
	/// <summary>
	/// Resets per-run state only: locks, trophies, settings and the high score are untouched.
	/// pStartLevel is stored without clamping, unlike the level handling in PrepareForNextLevel.
	/// </summary>
	public void PrepareForNewGame(int pStartLevel)
	{
		bikeFrame = 1;
		bikeWheel = 1;
		bikeShock = 0;
		bikeSpring = 0;
		
		runningScore = 0;

		selectedLevelNumber = pStartLevel;
	}
	
	/// <summary>
	/// Has the same effect as PrepareForReplayLevel. Both rerun PrepareForNewGame on the current
	/// level, which keeps the level but clears the score and bike parts.
	/// </summary>
	public void PrepareForQuitToIntro()
	{
		// just go back to the intro

		PrepareForNewGame (selectedLevelNumber);
		
	}
	
	public void PrepareForReplayLevel()
	{
		// no changes and go back into gameplay

		PrepareForNewGame (selectedLevelNumber);
	}
	
	
	/// <summary>
	/// Maps a level number to its trophy field through the else-if chain. Numbers outside 1..16 are
	/// not clamped here and return NONE, whereas IsLevelLocked clamps them to the nearest end.
	/// </summary>
	public int GetTrophySettingForLevel(int pLevel)
	{
		int tmpTrophy = (int) TROPHY_SETTING.NONE;
		
		
		if (pLevel == (int) LEVELS_LIST.LEVEL_01)
			tmpTrophy = trophyGained_01;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_02)
			tmpTrophy = trophyGained_02;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_03)
			tmpTrophy = trophyGained_03;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_04)
			tmpTrophy = trophyGained_04;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_05)
			tmpTrophy = trophyGained_05;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_06)
			tmpTrophy = trophyGained_06;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_07)
			tmpTrophy = trophyGained_07;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_08)
			tmpTrophy = trophyGained_08;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_09)
			tmpTrophy = trophyGained_09;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_10)
			tmpTrophy = trophyGained_10;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_11)
			tmpTrophy = trophyGained_11;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_12)
			tmpTrophy = trophyGained_12;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_13)
			tmpTrophy = trophyGained_13;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_14)
			tmpTrophy = trophyGained_14;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_15)
			tmpTrophy = trophyGained_15;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_16)
			tmpTrophy = trophyGained_16;
		
		
		return tmpTrophy;
	}
	
	
	
	
	/// <summary>
	/// The write side of the same mapping, private to this class. A number outside 1..16 matches no
	/// branch and changes nothing, and keeping pVal within 0..3 is left to the caller.
	/// </summary>
	private void setTrophySettingForLevel(int pLevel, int pVal)
	{
		if (pLevel == (int) LEVELS_LIST.LEVEL_01)
			trophyGained_01 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_02)
			trophyGained_02 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_03)
			trophyGained_03 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_04)
			trophyGained_04 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_05)
			trophyGained_05 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_06)
			trophyGained_06 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_07)
			trophyGained_07 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_08)
			trophyGained_08 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_09)
			trophyGained_09 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_10)
			trophyGained_10 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_11)
			trophyGained_11 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_12)
			trophyGained_12 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_13)
			trophyGained_13 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_14)
			trophyGained_14 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_15)
			trophyGained_15 = pVal;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_16)
			trophyGained_16 = pVal;  	
		
	}
	
	
	
	
	/// <summary>
	/// Order matters here: the trophy is recorded against the level just played before
	/// selectedLevelNumber advances, and the unlock then applies to the new level.
	/// </summary>
	public void PrepareForNextLevel(int totalGemsCollectedOnCurrent)
	{
		// record the trophy for the current level, then move on to the next level and unlock it
		
		

		if (selectedLevelNumber < (int) LEVELS_LIST.LEVEL_01)
			selectedLevelNumber = (int) LEVELS_LIST.LEVEL_01;
		
		// Together with the check above, this clamps the level to 1..16 so the trophy and lock
		// lookups hit a real level. For example, 0 becomes 1 and 20 becomes 16.
		if (selectedLevelNumber >= (int) LEVELS_LIST.LEVEL_16)
			selectedLevelNumber = (int) LEVELS_LIST.LEVEL_16;
		
		
		// Records only an improvement. With 2 stored and 3 gems the value becomes 3, and with 3
		// stored and 2 gems it is left unchanged. A count of 4 or more is stored as 3 (GOLD), so 7
		// gems store 3.
		if (totalGemsCollectedOnCurrent > GetTrophySettingForLevel(selectedLevelNumber))
		{
			if (totalGemsCollectedOnCurrent >= 4)
			{
				totalGemsCollectedOnCurrent = 3;
			}
			
			if (totalGemsCollectedOnCurrent < 0)
			{
				totalGemsCollectedOnCurrent = 0;
			}
			
			setTrophySettingForLevel(selectedLevelNumber, totalGemsCollectedOnCurrent);
		}
		
		
		// Play wraps from level 16 back to level 1. Level 1 is always open, so the unlock below
		// does nothing in that case.
		if (selectedLevelNumber == (int) LEVELS_LIST.LEVEL_16)
			selectedLevelNumber = (int) LEVELS_LIST.LEVEL_01;
		else
			selectedLevelNumber = selectedLevelNumber + 1;
		
		// Opens only the level just moved to: completing level 3 unlocks level 4 and no other.
		if (IsLevelLocked(selectedLevelNumber))
		{
			UnlockLevel(selectedLevelNumber);
		}	
	}
	
	
	/// <summary>
	/// Scans levels 1 through 16 inclusive, since LEVEL_16 + 1 is the exclusive bound. It does not
	/// stop at the first locked level, but the result is the same.
	/// </summary>
	public bool AreAnyLevelsStillLocked()
	{
		bool returnVal = false;
		int chkLevel;
		
		for (chkLevel = (int) LEVELS_LIST.LEVEL_01 ; chkLevel < (int) LEVELS_LIST.LEVEL_16 + 1 ; chkLevel++)
		{
			if (IsLevelLocked(chkLevel))
			{
				returnVal = true;
			}
		}
		
		return returnVal;
		
	}
	
	
	/// <summary>
	/// Opens only the lowest-numbered locked level. For example, with levels 1 to 4 open and levels
	/// 5 and 9 locked, it opens level 5. Setting i past the bound ends the loop after the first
	/// match.
	/// </summary>
	public void UnlockNextLockedLevel()
	{
		int i;
		int locLevelToUnlock;
		
		locLevelToUnlock = 0;
		
		for (i = (int) LEVELS_LIST.LEVEL_01 ; i < (int) LEVELS_LIST.LEVEL_16 + 1 ; i++)
		{
			if (IsLevelLocked(i))
			{
				locLevelToUnlock = i;
				i = (int) LEVELS_LIST.LEVEL_16 + 1;
			}
		}
		
		// locLevelToUnlock stays 0 when no level is locked, and this check then skips UnlockLevel.
		// Once every level is open, the method does nothing.
		if ((locLevelToUnlock > 0) && (locLevelToUnlock < (int) LEVELS_LIST.LEVEL_16 + 1))
		{
			UnlockLevel(locLevelToUnlock);
		}
		
	}
	
	
	
	public int GetCurrentLanguageNumber()
	{
		return currentLanguageSelection;
	}
	
	/// <summary>
	/// Clamps the request to 0..11: -3 becomes BRASIL (0) and 40 becomes ARAB (11), so the stored
	/// index always lands inside LANGUAGE_CODES.
	/// </summary>
	public void SetCurrentLanguageNumber(int pLanguageNum)
	{
		if (pLanguageNum < 0)
			pLanguageNum = 0;
		
		if (pLanguageNum >= (int) LANGUAGES.ENDOFLIST)
			pLanguageNum = (int) LANGUAGES.ENDOFLIST - 1;
		
		currentLanguageSelection = pLanguageNum;
	}
	
	/// <summary>
	/// Clamps the stored field itself, not just a local index, because LoadData takes the saved
	/// value unchecked. For example, a stored 15 is rewritten to 11 and the method returns
	/// "Arabic".
	/// </summary>
	public string GetCurrentLanguageIdentifier()
	{
		if (currentLanguageSelection < 0)
			currentLanguageSelection = 0;
		
		if (currentLanguageSelection >= (int) LANGUAGES.ENDOFLIST)
			currentLanguageSelection = (int) LANGUAGES.ENDOFLIST - 1;
		
		return LANGUAGE_CODES[currentLanguageSelection];
	}
	
	
	public int GetCurrentRiderGender()
	{
		return currentRiderGender;
	}
	
	/// <summary>
	/// Clamps to 0..1, so 5 becomes FEMALE and -2 becomes MALE.
	/// </summary>
	public void SetCurrentRiderGender(int pGender)
	{
		if (pGender < 0)
			pGender = 0;
		
		if (pGender >= (int) RIDER_TYPES.ENDOFLIST)
			pGender = (int) RIDER_TYPES.ENDOFLIST - 1;
		
		currentRiderGender = pGender;
	}
	
	/// <summary>
	/// IsRiderMale and IsRiderFemale are exact comparisons. After any setter call exactly one of
	/// them is true, but an out-of-range value loaded from disk makes both false until a setter
	/// runs.
	/// </summary>
	public bool IsRiderMale()
	{
		if (currentRiderGender == (int) RIDER_TYPES.MALE)
		{
			return true;
		}
		return false;
	}
	
	
	public bool IsRiderFemale()
	{
		if (currentRiderGender == (int) RIDER_TYPES.FEMALE)
		{
			return true;
		}
		return false;
	}
	
	public void SetRiderToMale()
	{
		SetCurrentRiderGender((int) RIDER_TYPES.MALE);
	}
	
	public void SetRiderToFemale()
	{
		SetCurrentRiderGender((int) RIDER_TYPES.FEMALE);
	}
	
	
	/// <summary>
	/// IsMusicSwitchedON and IsMusicSwitchedOFF compare exactly, so for a loaded value other than 0
	/// or 1 both return false.
	/// </summary>
	public bool IsMusicSwitchedON()
	{
		if (currentMusicSetting == (int) MUSIC_SETTING.MUSIC_ON)
		{
			return true;
		}
		return false;
	}
	
	public bool IsMusicSwitchedOFF()
	{
		if (currentMusicSetting == (int) MUSIC_SETTING.MUSIC_OFF)
		{
			return true;
		}
		return false;
	}
	
	
	public void SetMusicToON()
	{
		currentMusicSetting = (int) MUSIC_SETTING.MUSIC_ON;
	}
	
	public void SetMusicToOFF()
	{
		currentMusicSetting = (int) MUSIC_SETTING.MUSIC_OFF;
	}
	
	
	
	/// <summary>
	/// Each detail setter stores one fixed value, so these three checks are mutually exclusive
	/// unless a loaded value falls outside 0..2.
	/// </summary>
	public bool IsDetailSetToLOW()
	{
		if (currentDetailLevel == (int) DETAIL_LEVEL.LOW)
		{
			return true;
		}
		return false;
	}
	
	public bool IsDetailSetToMID()
	{
		if (currentDetailLevel == (int) DETAIL_LEVEL.MEDIUM)
		{
			return true;
		}
		return false;
	}
	
	public bool IsDetailSetToHIGH()
	{
		if (currentDetailLevel == (int) DETAIL_LEVEL.HIGH)
		{
			return true;
		}
		return false;
	}
	
	
	public void SetDetailToLOW()
	{
		currentDetailLevel = (int) DETAIL_LEVEL.LOW;
	}
	
	public void SetDetailToMID()
	{
		currentDetailLevel = (int) DETAIL_LEVEL.MEDIUM;
	}
	
	public void SetDetailToHIGH()
	{
		currentDetailLevel = (int) DETAIL_LEVEL.HIGH;
	}
	
	
	
	/// <summary>
	/// Clamps the level to 1..16 and then indexes LEVEL_BASE_THEMES by the level number itself. For
	/// example, level 13 returns BRICK (3) and level 99 is treated as 16 and returns ICE (6).
	/// </summary>
	public int GetThemeForSpecifiedLevel(int pLevel)
	{
		if (pLevel < (int) LEVELS_LIST.LEVEL_01)
		{
			pLevel = (int) LEVELS_LIST.LEVEL_01;
		}
		
		if (pLevel >= (int) LEVELS_LIST.ENDOFLIST)
		{
			pLevel = (int) LEVELS_LIST.LEVEL_16;
		}
		
		return LEVEL_BASE_THEMES[pLevel];
	}
	
	
	
	/// <summary>
	/// Each IsLevelTheme_ helper compares against the clamped lookup, so an out-of-range level
	/// answers for level 1 or level 16. For example, IsLevelTheme_SAND(0) returns true because
	/// level 1 is SAND.
	/// </summary>
	public bool IsLevelTheme_GRASS(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.GRASS)
		{
			return true;
		}
		return false;
	}
	
	public bool IsLevelTheme_SOIL(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.SOIL)
		{
			return true;
		}
		return false;
	}
	
	public bool IsLevelTheme_SAND(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.SAND)
		{
			return true;
		}
		return false;
	}
	
	public bool IsLevelTheme_BRICK(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.BRICK)
		{
			return true;
		}
		return false;
	}
	
	public bool IsLevelTheme_STONE(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.STONE)
		{
			return true;
		}
		return false;
	}
	
	public bool IsLevelTheme_SNOW(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.SNOW)
		{
			return true;
		}
		return false;
	}
	
	public bool IsLevelTheme_ICE(int pLevel)
	{
		if (GetThemeForSpecifiedLevel(pLevel) == (int) THEMES.ICE)
		{
			return true;
		}
		return false;
	}
	
	
	
	
	
	
	/// <summary>
	/// Clamps out-of-range numbers to the nearest end, so IsLevelLocked(0) reports level 1 and
	/// IsLevelLocked(30) reports level 16.
	/// </summary>
	public bool IsLevelLocked(int pLevel)
	{
		if (pLevel < (int) LEVELS_LIST.LEVEL_01)
			pLevel = (int) LEVELS_LIST.LEVEL_01;
		
		if (pLevel >= (int) LEVELS_LIST.ENDOFLIST)
			pLevel = (int) LEVELS_LIST.LEVEL_16;
		
		if (pLevel == (int) LEVELS_LIST.LEVEL_01)
			return level_1_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_02)
			return level_2_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_03)
			return level_3_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_04)
			return level_4_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_05)
			return level_5_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_06)
			return level_6_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_07)
			return level_7_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_08)
			return level_8_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_09)
			return level_9_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_10)
			return level_10_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_11)
			return level_11_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_12)
			return level_12_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_13)
			return level_13_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_14)
			return level_14_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_15)
			return level_15_Locked;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_16)
			return level_16_Locked;
		
		
		
		// After clamping, every level from 1 to 16 returns from a branch above. This return exists
		// only to satisfy the compiler.
		return false;
	}
	
	/// <summary>
	/// Plain negation of IsLevelLocked, so it uses the same clamping: IsLevelUnlocked(0) reports on
	/// level 1.
	/// </summary>
	public bool IsLevelUnlocked(int pLevel)
	{
		if (IsLevelLocked(pLevel) == true)
		{
			return false;
		}
		
		return true;
		
	}
	
	
	
	/// <summary>
	/// Only clears flags and never sets one, so calling it on an open level, or calling it more
	/// than once, changes nothing. Because of clamping, 0 opens level 1 and 20 opens level 16.
	/// </summary>
	public void UnlockLevel(int pLevel)
	{
		if (pLevel < (int) LEVELS_LIST.LEVEL_01)
			pLevel = (int) LEVELS_LIST.LEVEL_01;
		
		if (pLevel >= (int) LEVELS_LIST.ENDOFLIST)
			pLevel = (int) LEVELS_LIST.LEVEL_16;
		
		if (pLevel == (int) LEVELS_LIST.LEVEL_01)
			level_1_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_02)
			level_2_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_03)
			level_3_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_04)
			level_4_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_05)
			level_5_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_06)
			level_6_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_07)
			level_7_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_08)
			level_8_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_09)
			level_9_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_10)
			level_10_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_11)
			level_11_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_12)
			level_12_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_13)
			level_13_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_14)
			level_14_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_15)
			level_15_Locked = false;
		
		else if (pLevel == (int) LEVELS_LIST.LEVEL_16)
			level_16_Locked = false;
		
	}
	
	
	/// <summary>
	/// Each IsTrophyForLevel check compares the raw stored value. A loaded value outside 0..3
	/// matches none of the four, and a level outside 1..16 reads as NONE because
	/// GetTrophySettingForLevel does not clamp.
	/// </summary>
	public bool IsTrophyForLevel_None(int pLevel)
	{
		if (GetTrophySettingForLevel(pLevel) == (int) PersistentLocalScript.TROPHY_SETTING.NONE)
		{
			return true;
		}
		return false;
	}
	
	public bool IsTrophyForLevel_Bronze(int pLevel)
	{
		if (GetTrophySettingForLevel(pLevel) == (int) PersistentLocalScript.TROPHY_SETTING.BRONZE)
		{
			return true;
		}
		return false;
	}
	
	public bool IsTrophyForLevel_Silver(int pLevel)
	{
		if (GetTrophySettingForLevel(pLevel) == (int) PersistentLocalScript.TROPHY_SETTING.SILVER)
		{
			return true;
		}
		return false;
	}
	
	public bool IsTrophyForLevel_Gold(int pLevel)
	{
		if (GetTrophySettingForLevel(pLevel) == (int) PersistentLocalScript.TROPHY_SETTING.GOLD)
		{
			return true;
		}
		return false;
	}
	

	
}
