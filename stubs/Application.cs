// Stand-in for the Unity engine: application, log, time, random numbers, resources and scene
// loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}

	public static class Application
	{
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
		{
			{ "fr", SystemLanguage.French }, { "de", SystemLanguage.German }, { "es", SystemLanguage.Spanish },
			{ "it", SystemLanguage.Italian }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian },
			{ "zh", SystemLanguage.Chinese }, { "ja", SystemLanguage.Japanese }, { "ar", SystemLanguage.Arabic },
		};

		static string Env(string name)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? null : value;
		}

		// EngineHost.DataPath, else GAME_DATA_PATH, else ~/.bikegame; the folder is created.
		public static string persistentDataPath
		{
			get
			{
				string path = EngineHost.DataPath ?? Env("GAME_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bikegame");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// From LC_ALL, then LANG: its first two letters.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string locale = Env("LC_ALL") ?? Env("LANG") ?? "";
				string code = locale.Length >= 2 ? locale.Substring(0, 2).ToLowerInvariant() : "";
				return languages.TryGetValue(code, out SystemLanguage language) ? language : SystemLanguage.English;
			}
		}

		// Every object is deactivated (so OnDisable runs) and the host is told to stop.
		public static void Quit()
		{
			foreach (GameObject go in EngineHost.objects.ToArray())
				go.SetActive(false);
			EngineHost.QuitRequested = true;
		}

		/// <summary>
		/// In this stub the address is only printed; Unity opens it in the system's handler.
		/// </summary>
		public static void OpenURL(string url) => EngineHost.Print("OpenURL " + url);
	}

	public static class Debug
	{
		static string Text(object message) => message == null ? "Null" : message.ToString();

		public static void Log(object message) => EngineHost.Print(Text(message));
		public static void LogError(object message) => EngineHost.Print("ERROR: " + Text(message));
	}

	public static class Time
	{
		/// <summary>
		/// This stub fixes deltaTime at 1/60 s, while Unity measures each frame. Game time
		/// therefore grows by exactly that amount per counted frame.
		/// </summary>
		public static float deltaTime => 1f / 60f;
		public static float fixedDeltaTime => 0.02f;
		public static int frameCount { get; internal set; }
		public static float time => frameCount * deltaTime;
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers unless InitState is called, unlike
		/// Unity.
		/// </summary>
		static System.Random generator = new System.Random(0);

		public static void InitState(int seed) => generator = new System.Random(seed);
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
		public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public static class Resources
	{
		// The object the host's factory built for this path, or null.
		public static Object Load(string path) => EngineHost.LoadResource(path);

		// A TextAsset comes from the file ResourcesFolder/<path>.xml or .txt.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			if (systemTypeInstance.IsInstanceOfType(o))
				return o;
			if (systemTypeInstance == typeof(TextAsset))
				foreach (string extension in new[] { ".xml", ".txt" })
				{
					string file = Path.Combine(EngineHost.ResourcesFolder, path + extension);
					if (File.Exists(file))
						return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Carried out at the end of the frame; the last call wins.
		public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
	}
}
