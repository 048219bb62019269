using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Boots the game as the player does, on a fresh engine and a data folder of its own.
static class Harness
{
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// Resets the engine, points the save files at `dataFolder` (a new one when null) and registers
	/// the player's scenes and prefabs.
	public static string Setup(string dataFolder = null)
	{
		EngineHost.Reset();
		EngineHost.Output = line => { };
		EngineHost.DataPath = dataFolder ?? NewDataFolder();
		Boot.Setup();
		return EngineHost.DataPath;
	}

	/// Setup, then loads IntroScreen as the player does.
	public static string Start(string dataFolder = null)
	{
		Setup(dataFolder);
		Boot.Start();
		return EngineHost.DataPath;
	}
}
