using System.IO;
using UnityEngine;
using Xunit;

/// The intro screen's jobs and the rules they rest on, played through typed commands on a
/// 16:9 screen. Texts are the English string table's.
public class IntroTests
{
	const string VisitSettings = "Please visit Settings first", ReadInstructions = "Please read the Instructions first";
	static readonly string[] KeysPage = { "Up arrow: rear wheelie", "Down arrow: front wheelie",
		"Left arrow or no key: slow down", "Right arrow: accelerate", "Space: jump" };

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Assert.True(Program.Run(command), command);
	}

	static PersistentLocalScript Data => PersistentLocalScript.Instance;

	// Settings, back, Instructions, back, Start: each screen change waits out its 1 s animation.
	static void ToLevelSelect()
	{
		Do("frames 120", "click 0.75 0.33", "frames 80", "key Escape", "frames 80",
			"click 0.25 0.33", "frames 80", "key Escape", "frames 80", "click 0.5 0.33", "frames 80");
	}

	[Fact]
	public void SettingsOpensFromTheMenuAndEscapeReturnsToTheTitle()
	{
		Harness.Start();
		Do("frames 120");
		Assert.Equal(new[] { VisitSettings }, GUI.Drawn);

		Do("click 0.75 0.33", "frames 80");
		Assert.True(Data.haveSettingsBeenAccessed());

		Do("key Escape", "frames 80");
		Assert.Equal(new[] { ReadInstructions }, GUI.Drawn);
	}

	[Fact]
	public void SettingsClicksSetRiderMusicAndLanguage()
	{
		Harness.Start();
		Do("frames 120", "click 0.75 0.33", "frames 80");

		Do("click 0.55 0.25", "frames 3");
		Assert.Contains("Female rider", GUI.Drawn);
		Assert.False(Data.IsRiderMale());

		Do("frames 30", "click 0.55 0.425", "frames 3");
		Assert.Contains("Music off", GUI.Drawn);
		Assert.False(Data.IsMusicSwitchedON());

		Do("frames 30", "click 0.55 0.675", "frames 3");
		Assert.Contains("Русский", GUI.Drawn);
		Assert.Equal("Russian", Data.GetCurrentLanguageIdentifier());

		// The title's prompt is now drawn in the chosen language.
		Do("frames 30", "key Escape", "frames 80");
		Assert.Equal(new[] { "Сначала прочитайте Инструкции" }, GUI.Drawn);
	}

	[Fact]
	public void InstructionsOpenOnTheKeysPageAndATouchTurnsToTheTouchPage()
	{
		Harness.Start();
		Do("frames 120", "click 0.75 0.33", "frames 80", "key Escape", "frames 80", "click 0.25 0.33", "frames 80");
		Assert.Equal(KeysPage, GUI.Drawn);

		Do("touch 0.4 0.325 2", "frames 5");
		Assert.Equal(new[] { "Pad (right half) up: rear wheelie", "Pad down: front wheelie",
			"Pad left, or lift your finger: slow down", "Pad right: accelerate",
			"Tap the left half of the screen: jump" }, GUI.Drawn);
	}

	[Fact]
	public void PrivacyLinkOpensThePolicyAndEscapeReturnsToTheTitle()
	{
		Harness.Start();
		Do("frames 120", "click 0.95 0.2", "frames 80");
		Assert.Equal(new[] { "The button opens our privacy policy website" }, GUI.Drawn);

		Do("click 0.5 0.25");
		Assert.Single(EngineHost.Lines, l => l.StartsWith("OpenURL https://"));

		Do("frames 80", "key Escape", "frames 80");
		Assert.Equal(new[] { VisitSettings }, GUI.Drawn);
	}

	[Fact]
	public void TopHalfOfLevelOneTileStartsLevelOne()
	{
		Harness.Start();
		ToLevelSelect();
		Assert.Contains("gui: Select a level", EngineHost.Lines);

		// Above the tile's centre: the bell area begins only above the top row.
		Do("click 0.275 0.72", "frames 3");
		Assert.Contains("Get ready!", GUI.Drawn);
		Do("frames 100");
		Assert.Equal("Level01", EngineHost.CurrentScene);
		Assert.Equal(1, Data.GetSelectedLevelNumber());
	}

	[Fact]
	public void BellShowsTheVideoAndUnlocksTheNextLevel()
	{
		Harness.Start();
		ToLevelSelect();
		Do("frames 400");
		Assert.Contains("gui: Watch a video to unlock the next level", EngineHost.Lines);

		Do("click 0.5 0.9", "frames 5");
		Assert.Contains("The ad was successfully shown.", EngineHost.Lines);
		Assert.Equal(new[] { "Level unlocked!" }, GUI.Drawn);
		Assert.False(Data.IsLevelLocked(2));
		Assert.True(Data.IsLevelLocked(3));
	}

	[Fact]
	public void EscapeOnTheTitleClosesTheCurtainsSavesAndQuits()
	{
		string folder = Harness.Start();
		Do("frames 120", "click 0.75 0.33", "frames 80", "click 0.55 0.25", "frames 30", "key Escape", "frames 80");

		Do("key Escape");
		Assert.False(EngineHost.QuitRequested);
		Do("frames 200");
		Assert.True(EngineHost.QuitRequested);
		Assert.True(CurtainControllerScript.Instance.areAllCurtainsMovedOn());
		Assert.Contains("Saving Persistent Data File 1", EngineHost.Lines);
		Assert.Contains("Saving Persistent Data File 2", EngineHost.Lines);
		Assert.True(File.Exists(Path.Combine(folder, "savedat.dat")));
		Assert.True(File.Exists(Path.Combine(folder, "savedatfile2.dat")));

		// The next run reads both back: the rider, and settings seen (so the prompt moves on).
		Harness.Start(folder);
		Do("frames 120");
		Assert.Contains("Loading Persistent Data File 1", EngineHost.Lines);
		Assert.Contains("Loading Persistent Data File 2", EngineHost.Lines);
		Assert.False(Data.IsRiderMale());
		Assert.Equal(new[] { ReadInstructions }, GUI.Drawn);
	}

	// The first run is led through Settings, then Instructions, before Start opens level select;
	// the title prompts 48, then 49, then nothing.
	[Fact]
	public void FirstRunGateLeadsStartThroughSettingsThenInstructions()
	{
		Harness.Start();
		Do("frames 120", "click 0.45 0.33", "frames 80");
		Assert.True(Data.haveSettingsBeenAccessed());
		Assert.False(Data.haveInstructionsBeenAccessed());
		Assert.DoesNotContain("Select a level", GUI.Drawn);

		Do("key Escape", "frames 80");
		Assert.Equal(new[] { ReadInstructions }, GUI.Drawn);
		Do("click 0.5 0.33", "frames 80");
		Assert.True(Data.haveInstructionsBeenAccessed());
		Assert.Equal(KeysPage, GUI.Drawn);

		Do("key Escape", "frames 80");
		Assert.Empty(GUI.Drawn);
		Do("click 0.55 0.33", "frames 80");
		Assert.Equal(new[] { "Select a level" }, GUI.Drawn);
	}

	// A locked level answers with a message and stays on the menu; once unlocked, a tap on the top
	// half of its tile starts it.
	[Fact]
	public void LockedLevelRefusesUntilUnlocked()
	{
		Harness.Start();
		ToLevelSelect();
		Do("click 0.425 0.62", "frames 3");
		Assert.Equal(new[] { "This level is locked" }, GUI.Drawn);
		Do("frames 100");
		Assert.Equal("IntroScreen", EngineHost.CurrentScene);
		Assert.Equal(1, Data.GetSelectedLevelNumber());
		// Once the first message has gone, the locked notice still stays up.
		Do("click 0.425 0.62", "frames 30");
		Assert.Equal(new[] { "This level is locked" }, GUI.Drawn);

		Do("click 0.5 0.9", "frames 200", "touch 0.425 0.7 2", "frames 2");
		Assert.Contains("Get ready!", GUI.Drawn);
		Do("frames 100");
		Assert.Equal("Level01", EngineHost.CurrentScene);
		Assert.Equal(2, Data.GetSelectedLevelNumber());
	}
}
