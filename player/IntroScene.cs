/*
 * Registers, by resource path, factories that build the intro prefabs and the sound-effect
 * prefabs, then registers the IntroScreen scene builder. Registering builds nothing: a prefab is
 * created only when its path is loaded. The Prefabs table goes through Kit.Register, and the
 * Sounds table goes through the loop in Register. Register has to run before the scene loads, and
 * Boot.Setup calls it before Boot.Start. Both tables are static readonly, so the factories share
 * no changing state.
 */
using System;
using UnityEngine;

/// <summary>
/// The IntroScreen scene, the intro's prefabs, and the prefabs both scenes share (background,
/// edge masks, curtains, score digits, the 43 sound effects).
/// </summary>
public static class IntroScene
{
	/// <summary>
	/// Path prefixes joined to a prefab name to form the resource path. Kit.Register names the
	/// built object after the part after the last '/'. For example, Arr + "EdgeMask" is registered
	/// as "Prefabs/InGameObjects/ArrayObjects/EdgeMask", and the object is named "EdgeMask".
	/// </summary>
	const string Arr = "Prefabs/InGameObjects/ArrayObjects/";
	const string Intro = "Prefabs/IntroSpecific/";

	// path, script, has a SpriteRenderer, extra set-up, Sprite[] fields with their counts
	static readonly (string path, Type type, bool renderer, Action<GameObject> extra, (string, int)[] sprites)[] Prefabs =
	{
		("Prefabs/Background/BackgroundController", typeof(BackgroundControl), false, null, new (string, int)[0]),
		("Prefabs/Background/Sky", typeof(SkyScaler), true, null, new[] { ("SkyAvailableFrames", 24) }),
		("Prefabs/Background/SingleStar", typeof(StarBehaviour), true, null, new[] { ("StarAvailableFrames", 1) }),
		("Prefabs/Background/LowCloud", typeof(LowCloudBehaviour), true, null, new[] { ("LowCloudAvailableFrames", 4) }),
		("Prefabs/Background/HighCloud", typeof(HighCloudBehaviour), true, null, new[] { ("HighCloudAvailableFrames", 8) }),
		("Prefabs/Overlay/EdgeMaskController", typeof(EdgeMaskControlScript), false, null, new (string, int)[0]),
		(Arr + "EdgeMask", typeof(EdgeMaskScript), true, null, new (string, int)[0]),
		(Arr + "CurtainBackPart", typeof(CurtainBackPartScript), true, null, new (string, int)[0]),
		(Arr + "CurtainFrontPart", typeof(CurtainFrontPartScript), true, null, new[] { ("availableFrames", 4) }),
		(Arr + "ScoreElement", typeof(ScoreElementScript), true, null, new[] { ("availableFrames", 10) }),
		(Intro + "TitleGraphic", typeof(TitleScript), true, null, new[] { ("availableFrames", 1) }),
		(Intro + "HighScoreArray", typeof(HighScoreArrayScript), false, null, new (string, int)[0]),
		(Intro + "HighIntroTitleElement", typeof(HighIntroTitleScript), true, null, new[] { ("availableFrames", 2) }),
		(Intro + "IntroMainButton", typeof(IntroMainButtonScript), true, null, new[] { ("availableFrames", 12) }),
		(Intro + "PrivacyButton", typeof(PrivacyButtonScript), true, null, new[] { ("availableFrames", 4) }),
		(Intro + "InstructionsButton", typeof(InstructionButtonScript), true, null, new[] { ("availableFrames", 10) }),
		(Intro + "InstructGraphic", typeof(InstructGraphicScript), true, null, new (string, int)[0]),
		(Intro + "LevelSelectButton", typeof(LevelSelectButtonScript), true, null, new[] { ("availableFrames", 23) }),
		(Intro + "SettingsButton", typeof(SettingsButtonScript), true, null, new[] { ("availableFrames", 34) }),
		(Intro + "GUIBoxContainer", typeof(GUIBoxContainerScript), false,
			go => go.GetComponent<GUIBoxContainerScript>().customGUIStyle = new GUIStyle { fontSize = 24 }, new (string, int)[0]),
	};

	// Prefabs/SoundEffects/<name> and its script, in the order PersistentLocalScript loads them
	static readonly (string name, Type type)[] Sounds =
	{
		("ButtonPress02", typeof(ButtonPress02Script)), ("ButtonPress03", typeof(ButtonPress03Script)),
		("arc_on", typeof(ArcOn_SoundFXScript)), ("arc_warning", typeof(ArcWarn_SoundFXScript)),
		("batterycollected", typeof(BatteryCollect_SoundFXScript)), ("bikeexplode", typeof(BikeExplode_SoundFXScript)),
		("birdturns", typeof(BirdTurn_SoundFXScript)), ("cherrycollected", typeof(CherryCollected_SoundFXScript)),
		("clockcollected", typeof(ClockCollected_SoundFXScript)), ("clocktick", typeof(ClockTick_SoundFXScript)),
		("downgradecollected", typeof(DowngradeCollected_SoundFXScript)),
		("fruitcollected01", typeof(FruitCollect01_SoundFXScript)), ("fruitcollected02", typeof(FruitCollect02_SoundFXScript)),
		("fruitcollected03", typeof(FruitCollect03_SoundFXScript)), ("fruitcollected04", typeof(FruitCollect04_SoundFXScript)),
		("fruitcollected05", typeof(FruitCollect05_SoundFXScript)), ("gameover_lost", typeof(GameOverLost_SoundFXScript)),
		("gemcollected", typeof(GemCollect_SoundFXScript)), ("gemcollected01", typeof(GemCollect01_SoundFXScript)),
		("gemcollected02", typeof(GemCollect02_SoundFXScript)), ("gemcollected03", typeof(GemCollect03_SoundFXScript)),
		("hitground", typeof(HitGround_SoundFXScript)), ("level_completed", typeof(LevelComplete_SoundFXScript)),
		("levelselected", typeof(LevelSel_SoundFXScript)), ("playerjumps", typeof(PlayerJump_SoundFXScript)),
		("slide01", typeof(Slide01_SoundFXScript)), ("spiderdrops", typeof(SpiderDrop_SoundFXScript)),
		("startlights", typeof(StartLight_SoundFXScript)), ("stopcollected", typeof(StopCollected_SoundFXScript)),
		("timerunningout", typeof(TimeRunningOut_SoundFXScript)), ("upgradecollected", typeof(UpgradeCollect_SoundFXScript)),
		("Engine1", typeof(Engine1_SoundFXScript)), ("Engine2", typeof(Engine2_SoundFXScript)),
		("Engine3", typeof(Engine3_SoundFXScript)), ("Engine4", typeof(Engine4_SoundFXScript)),
		("birdflaps", typeof(BirdFlaps_SoundFXScript)), ("caterpillar1", typeof(Caterpillar1_SoundFXScript)),
		("caterpillar2", typeof(Caterpillar2_SoundFXScript)), ("penguin", typeof(Penguin_SoundFXScript)),
		("rowup01", typeof(RowUp01_SoundFXScript)), ("rowup02", typeof(RowUp02_SoundFXScript)),
		("rowup03", typeof(RowUp03_SoundFXScript)), ("rowup04", typeof(RowUp04_SoundFXScript)),
	};

	public static void Register()
	{
		// Kit.Register looks up every named Sprite[] field now and throws ArgumentException if one
		// is missing or is not a public Sprite[]. A misspelt table entry therefore stops
		// Boot.Setup before any scene loads.
		Kit.Register(Prefabs);
		foreach (var s in Sounds)
		{
			// Each foreach iteration has its own s, so every factory keeps its own sound name and
			// script type rather than the last one in the table.
			EngineHost.RegisterResource("Prefabs/SoundEffects/" + s.name, () =>
			{
				// The object is named by the bare sound name, not by the full path it is
				// registered under.
				GameObject go = EngineHost.NewPrefab(s.name);
				// The clip has 44100 samples at 44100 Hz, so its length is 44100 / 44100 = 1
				// second. With the audio stub, isPlaying stays true for 1 s of game time at pitch
				// 1, or 0.5 s at pitch 2, because the length is divided by |pitch|.
				go.AddComponent<AudioSource>().clip = AudioClip.Create(s.name, 44100, 1, 44100, false);
				// The script goes on after the AudioSource, so SoundFXScript's
				// GetComponent<AudioSource> in Awake finds one.
				go.AddComponent(s.type);
				return go;
			});
		}
		// The name must match the one Boot.Start passes to EngineHost.LoadScene. Build runs each
		// time that scene is loaded.
		EngineHost.RegisterScene("IntroScreen", Build);
	}

	/// <summary>
	/// Builds the scene's root objects as plain GameObjects with one script each. The camera comes
	/// from the same helper Level01Scene uses, so both scenes get an orthographic camera of size
	/// 6.75 at z = -10.
	/// </summary>
	static void Build()
	{
		new GameObject("PersistentLocalScript").AddComponent<PersistentLocalScript>();
		Kit.MainCamera();
		new GameObject("CurtainController").AddComponent<CurtainControllerScript>();
		new GameObject("IntroControl").AddComponent<IntroControlScript>();
	}
}
