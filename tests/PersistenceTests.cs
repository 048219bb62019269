using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// Saving and loading through PersistentLocalScript across boots on one data folder, the first-run
/// language, and the ads around scene switches, played through typed commands.
public class PersistenceTests
{
	const string Press = "button Jump on\nframes 1\nbutton Jump off\nframes 120";

	static string Tap(string axis, int value) => $"axis {axis} {value}\nframes 2\naxis {axis} 0\nframes 2";

	// First run by keyboard: Settings (female rider, music off, the language one flag left),
	// Instructions, then Start on to level select.
	static readonly string ToLevelSelect = string.Join("\n", "frames 200", Press,
		Tap("Vertical", 1), Tap("Horizontal", 1), Tap("Vertical", 1), Tap("Horizontal", 1), Tap("Vertical", 1), Tap("Horizontal", -1),
		"key Escape\nframes 100", Press, "key Escape\nframes 100", Tap("Horizontal", 1), Press);

	// Level 1: its three gems, then the top line past the flag with Jump held through the tally.
	const string CompleteLevel1 = "place 6.5 -1.5\nframes 20\nplace 6.5 9.5\nframes 20\nplace -8 18\nframes 20\n"
		+ "place 5.5 17.825\nbutton Jump on\nframes 400\nbutton Jump off";

	static void Play(params string[] scripts)
	{
		foreach (string script in scripts)
			foreach (string command in script.Split('\n'))
				Assert.True(Program.Run(command), command);
	}

	static PersistentLocalScript Data => PersistentLocalScript.Instance;

	[Serializable]
	public class ForeignSave { public long highScore = 999999; }

	[Fact]
	public void ProgressAndSettingsComeBackOnTheNextBoot()
	{
		string folder = Harness.Start();
		int firstLanguage = Data.GetCurrentLanguageNumber();
		Play(ToLevelSelect, Press, "frames 150", CompleteLevel1);
		Assert.Equal(2, Data.GetSelectedLevelNumber());
		long high = Data.GetHighScore();
		int language = Data.GetCurrentLanguageNumber();
		Play("quit");

		Harness.Start(folder);
		Play("frames 200");
		Assert.True(high > 0);
		Assert.Equal(high, Data.GetHighScore());
		Assert.False(Data.IsLevelLocked(2));
		Assert.True(Data.IsLevelLocked(3));
		Assert.Equal(3, Data.GetTrophySettingForLevel(1));
		Assert.NotEqual(firstLanguage, language);
		Assert.Equal(language, Data.GetCurrentLanguageNumber());
		Assert.True(Data.IsRiderFemale());
		Assert.True(Data.IsMusicSwitchedOFF());
		Assert.DoesNotContain(EngineHost.Lines, line => line.StartsWith("gui: ") && line != "gui: (none)");
	}

	[Fact]
	public void FirstRunFollowsTheSystemLanguageThenTheSavedOneWins()
	{
		string lcAll = Environment.GetEnvironmentVariable("LC_ALL"), lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			Environment.SetEnvironmentVariable("LC_ALL", null);
			Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
			string folder = Harness.Start();
			Play("frames 200", "quit");
			Assert.Contains("gui: Veuillez d'abord ouvrir les Réglages", EngineHost.Lines);

			Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
			Harness.Start(folder);
			Play("frames 200");
			Assert.Contains("gui: Veuillez d'abord ouvrir les Réglages", EngineHost.Lines);
		}
		finally
		{
			Environment.SetEnvironmentVariable("LC_ALL", lcAll);
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void SecondCountedSceneSwitchShowsTheAdAndTheNextTitlePressIsSwallowed()
	{
		string folder = Harness.Start();
		Play(ToLevelSelect, Press, "frames 150");
		Assert.Equal("Level01", EngineHost.CurrentScene);
		Assert.Equal(0, Advertisement.ShowCount);

		Play("key Escape\nframes 200");
		Assert.Equal("IntroScreen", EngineHost.CurrentScene);
		Assert.Equal(1, Advertisement.ShowCount);
		Assert.Contains("Ad Finished", EngineHost.Lines);

		// Start, then two presses: the first only clears the flag, so level select is not left yet.
		Play(Tap("Horizontal", -1), Press, Press, "frames 150");
		Assert.Equal("IntroScreen", EngineHost.CurrentScene);
		Play(Press, "frames 150");
		Assert.Equal("Level01", EngineHost.CurrentScene);

		// The copy of the data object that the intro's return makes saves nothing, so a boot after
		// the game is killed starts from the defaults.
		Harness.Start(folder);
		Play("frames 200");
		Assert.True(Data.IsLevelLocked(2));
	}

	[Fact]
	public void SkippedOrFailedRewardedVideoUnlocksNothing()
	{
		Harness.Start();
		Play(ToLevelSelect, Tap("Vertical", 1));
		foreach ((ShowResult result, string line) in new[] { (ShowResult.Skipped, "The ad was skipped before reaching the end."),
			(ShowResult.Failed, "ERROR: The ad failed to be shown.") })
		{
			Advertisement.NextResult = result;
			Play(Press);
			Assert.Contains(line, EngineHost.Lines);
			Assert.True(Data.IsLevelLocked(2));
		}
		Assert.Equal(2, Advertisement.ShowCount);
	}

	[Fact]
	public void SaveFileHoldingAnotherTypeIsRefused()
	{
		string folder = Harness.NewDataFolder();
		using (FileStream file = File.Create(Path.Combine(folder, "savedat.dat")))
			new BinaryFormatter().Serialize(file, new ForeignSave());

		Harness.Start(folder);
		Assert.Contains(EngineHost.Lines, line => line.Contains("Unexpected type in save data: " + typeof(ForeignSave).FullName));
		Assert.Equal(0, Data.GetHighScore());
		Assert.True(Data.IsLevelLocked(2));
	}
}
