/*
 * Boots the game, then reads commands from standard input, one per line, until a quit is requested
 * or input ends. Run dispatches each line on its first word plus its word count. Commands set
 * simulated input and step the engine through Frames. Frames prints the GUI text whenever it
 * differs from shownGui, the one piece of state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Boots the game and plays it from typed commands, one a line (see the README).
/// </summary>
public static class Program
{
	/// <summary>
	/// Holds the last GUI text printed. It starts empty, so frames that draw nothing print nothing
	/// until some text has appeared. If the text later vanishes, "(none)" is printed.
	/// </summary>
	static List<string> shownGui = new List<string>();

	public static void Main()
	{
		EngineHost.Output = Console.WriteLine;
		Boot.Setup();
		Boot.Start();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Blank lines are skipped because Run indexes w[0], which needs at least one word.
			if (line.Trim().Length > 0 && !Run(line))
			{
				EngineHost.Print("unknown command");
			}
		}
		// When input simply ends, Quit still runs, so every object is deactivated.
		if (!EngineHost.QuitRequested)
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse with a dot whatever the locale.
	/// </summary>
	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Takes fractions of the screen. On an 800 x 600 screen, "0.5 0.25" gives pixel (400, 150).
	/// </summary>
	static Vector3 Pixels(string x, string y)
	{
		return new Vector3(F(x) * Screen.width, F(y) * Screen.height, 0f);
	}

	/// Runs one typed command (the tests drive the game through this too); false when it is unknown.
	public static bool Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// For example, "place 1 2" makes "place 3" and "place 1 2 0 3" makes "place 5". A known
		// word with the wrong count falls through to false.
		switch (w[0] + " " + w.Length)
		{
			case "frames 2":
				Frames(int.Parse(w[1]));
				return true;
			case "key 2":
				if (w[1] != "Escape" && w[1] != "Menu") return false;
				Input.SetKeyDown(w[1] == "Escape" ? KeyCode.Escape : KeyCode.Menu);
				Frames(1);
				return true;
			case "axis 3":
				if (w[1] != "Horizontal" && w[1] != "Vertical") return false;
				// Only stores the input state; it takes effect when later frames run.
				Input.SetAxis(w[1], F(w[2]));
				return true;
			case "button 3":
				if (!new[] { "Jump", "Fire1", "Fire2", "Fire3" }.Contains(w[1]) || (w[2] != "on" && w[2] != "off")) return false;
				Input.SetButton(w[1], w[2] == "on");
				return true;
			case "click 3":
				Input.SetMousePosition(Pixels(w[1], w[2]));
				Input.SetMouseButton(0, true);
				Frames(1);
				Input.SetMouseButton(0, false);
				Frames(1);
				return true;
			case "touch 4":
				Touch t = new Touch { fingerId = 0, position = Pixels(w[1], w[2]), phase = TouchPhase.Began };
				// "touch 0.5 0.5 3" sends Began for one frame, then Stationary for two, then
				// clears the touches. The loop ends early on quit.
				for (int i = int.Parse(w[3]); i > 0 && !EngineHost.QuitRequested; i--)
				{
					Input.SetTouches(t);
					Frames(1);
					t.phase = TouchPhase.Stationary;
				}
				Input.SetTouches();
				return true;
			case "place 3":
				Level01Scene.Place(F(w[1]), F(w[2]));
				return true;
			case "place 5":
				Level01Scene.Place(F(w[1]), F(w[2]), new Vector2(F(w[3]), F(w[4])));
				return true;
			case "status 1":
				EngineHost.Print(Status());
				return true;
			case "quit 1":
				Application.Quit();
				return true;
		}
		return false;
	}

	// Steps frame by frame, printing the GUI text whenever it changes.
	static void Frames(int n)
	{
		// Stepping stops as soon as a quit is requested, even partway through n.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
		{
			EngineHost.Step();
			if (!GUI.Drawn.SequenceEqual(shownGui))
			{
				shownGui = GUI.Drawn.ToList();
				foreach (string text in shownGui.DefaultIfEmpty("(none)"))
				{
					EngineHost.Print("gui: " + text);
				}
			}
		}
	}

	static string Status()
	{
		string s = "scene " + EngineHost.CurrentScene;
		PersistentLocalScript p = PersistentLocalScript.Instance;
		if (p != null)
		{
			IEnumerable<int> levels = Enumerable.Range(1, 16);
			s += " | level " + p.GetSelectedLevelNumber() + " | score " + p.GetCurrentScore() + " | high " + p.GetHighScore()
				+ " | locked " + string.Join(",", levels.Where(p.IsLevelLocked))
				+ " | trophies " + string.Concat(levels.Select(p.GetTrophySettingForLevel))
				+ " | language " + p.GetCurrentLanguageIdentifier() + " | rider " + (p.IsRiderMale() ? "male" : "female")
				+ " | music " + (p.IsMusicSwitchedON() ? "on" : "off");
		}
		if (GameControl.Instance != null)
		{
			s += " | gems " + GameControl.Instance.getTotalGemsCollected() + " | complete " + GameControl.Instance.isLevelCompleteSetToTrue()
				+ " | over " + GameControl.Instance.isGameOverSetToTrue();
		}
		if (BikeMaster.Instance != null)
		{
			s += " | fuse " + BikeMaster.Instance.getTotalTimeRemainingAtEndLevel().ToString("0.00", CultureInfo.InvariantCulture);
		}
		if (Frame.Instance != null)
		{
			// Index 0 is the front wheel joint and index 1 the rear, in the order
			// Level01Scene.BuildBike adds them.
			WheelJoint2D[] joints = Frame.Instance.GetComponents<WheelJoint2D>();
			Vector2 v = Frame.Instance.GetComponent<Rigidbody2D>().velocity;
			s += string.Format(CultureInfo.InvariantCulture, " | bike {0:0.00},{1:0.00} | angle {2:0.0} | velocity {3:0.00},{4:0.00} | motors {5:0.0},{6:0.0}",
				Frame.Instance.getXp(), Frame.Instance.getYp(), Frame.Instance.getLastKnownRotation(), v.x, v.y,
				joints[0].motor.motorSpeed, joints[1].motor.motorSpeed);
		}
		return s;
	}
}
