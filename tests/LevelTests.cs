using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// Level01 jobs played through the player's scene and commands, then the rules they rest on.
public class LevelTests
{
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Assert.True(Program.Run(line), line);
	}

	/// Boots, opens level select from the title with `level` selected and starts it, then waits for
	/// the curtains and the start lights.
	static void StartLevel(int level)
	{
		Harness.Start();
		Run("frames 200");
		PersistentLocalScript p = PersistentLocalScript.Instance;
		p.notifySettingsAccessed();
		p.notifyInstructionsAccessed();
		p.UnlockLevel(level);
		p.PrepareForNewGame(level);
		Run("click 0.5 0.3", "frames 100", "button Jump on", "frames 2", "button Jump off", "frames 300");
		Assert.Equal("Level01", EngineHost.CurrentScene);
	}

	static float[] Motors() => Frame.Instance.GetComponents<WheelJoint2D>().Select(j => j.motor.motorSpeed).ToArray();
	static long Score() => PersistentLocalScript.Instance.GetCurrentScore();
	static float Fuse() => BikeMaster.Instance.getTotalTimeRemainingAtEndLevel();
	static bool Over() => GameControl.Instance.isGameOverSetToTrue();
	static void NoExceptions() => Assert.DoesNotContain(EngineHost.Lines, l => l.StartsWith("EXCEPTION"));

	// Images of the score pop-ups on screen (FlyingScoreScript.SCORE_VALUES indices; 16 "+2s", 17 "+5s")
	static int[] Popups() => UnityEngine.Object.FindObjectsOfType<FlyingScoreScript>()
		.Select(f => Array.IndexOf(f.availableFrames, f.GetComponent<SpriteRenderer>().sprite)).ToArray();

	[Fact]
	public void DriveSpeedsUpToTheTopSpeedAndNoInputBrakesToAStop()
	{
		StartLevel(1);
		Run("axis Horizontal 1", "frames 30");
		float before = Motors()[1];
		Run("frames 10");
		// 2 x (6 - max/500) a frame for the default bike, whose top speed is -1050 (forward is negative)
		Assert.Equal(before - 81f, Motors()[1], 2);
		Run("frames 200");
		Assert.Equal(new[] { -1050f, -1050f }, Motors());
		Run("axis Horizontal 0", "frames 30");
		Assert.Equal(new[] { 0f, 0f }, Motors());

		// A finger held on the left half jumps once; the pad on the right still steers beside it,
		// and again when its finger lifts and a new one comes down.
		Touch jumpFinger = new Touch { fingerId = 0, position = new Vector2(0.25f * Screen.width, 0.5f * Screen.height) };
		Touch padFinger = new Touch { fingerId = 1, position = new Vector2(0.99f * Screen.width, 0.85f * Screen.height) };
		Input.SetTouches(jumpFinger);
		Run("frames 12");
		Assert.True(Frame.Instance.isBikeInAir());
		Assert.False(Frame.Instance.isPerformingAerial());
		Input.SetTouches(jumpFinger, padFinger);
		Run("frames 2");
		Assert.True(UITrackSpot.Instance.isVisible());
		Input.SetTouches(jumpFinger);
		Run("frames 2");
		Assert.False(UITrackSpot.Instance.isVisible());
		padFinger.fingerId = 2;
		Input.SetTouches(jumpFinger, padFinger);
		Run("frames 2");
		Assert.True(UITrackSpot.Instance.isVisible());
		NoExceptions();
	}

	[Fact]
	public void RearWheelieTiltsTo70AndScoresEveryHalfSecondWhileMoving()
	{
		StartLevel(1);
		Run("axis Vertical 1", "frames 6");
		Assert.Equal(36f, Frame.Instance.getLastKnownRotation(), 2);
		Run("frames 54");
		Assert.Equal(70f, Frame.Instance.getLastKnownRotation(), 2);
		Assert.Equal(70f, Frame.Instance.GetRotationAboutZAxis(), 2);
		Assert.True(WheelRear.Instance.isTouchingGround());
		Assert.False(WheelFront.Instance.isTouchingGround());
		Assert.Equal(0, Score()); // standing still
		Run(FormattableString.Invariant($"place {Frame.Instance.getXp()} {Frame.Instance.getYp()} 1 0"), "frames 160"); // rolling right
		Assert.Equal(10 + 20 + 25 + 50 + 75, Score());
		NoExceptions();
	}

	[Fact]
	public void JumpLiftsTheBikeAndAFreshPressInTheAirSpinsItOnceAndScores()
	{
		StartLevel(1);
		Run("button Jump on", "frames 1");
		Assert.True(Frame.Instance.isBikeInAir());
		Assert.True(Frame.Instance.GetComponent<Rigidbody2D>().velocity.y > 0.25f);
		Run("button Jump off", "frames 10", "button Jump on", "frames 25");
		Assert.True(Frame.Instance.isPerformingAerial());
		Assert.InRange(Math.Abs(Frame.Instance.getLastKnownRotation()), 150f, 180f);
		Run("frames 30");
		Assert.False(Frame.Instance.isPerformingAerial());
		Assert.Equal(0f, Frame.Instance.getLastKnownRotation(), 2);
		Assert.Equal(50, Score());
		// Landed after the full turn, the bike rears up as it does from a standstill.
		Run("button Jump off", "axis Vertical 1", "place -10.25 -2.175 0 -1", "frames 6");
		Assert.False(Frame.Instance.isBikeInAir());
		Assert.Equal(36f, Frame.Instance.getLastKnownRotation(), 2);
		NoExceptions();
	}

	[Fact]
	public void DrivingOffTheRightEdgeClimbsARowAndTheFlagOnTheTopLineEndsTheLevel()
	{
		StartLevel(1);
		Run("place 13 -2.175", "frames 2");
		Assert.Equal(-12f, Frame.Instance.getXp(), 2);
		Assert.Equal(2.825f, Frame.Instance.getYp(), 2);
		Assert.False(GameControl.Instance.isLevelCompleteSetToTrue());
		Run("place 5.5 17.825", "frames 1"); // level 1's top ground line is 17, the flag at x 6
		Assert.True(Frame.Instance.isAtEnd());
		Assert.True(GameControl.Instance.isLevelCompleteSetToTrue());
		Assert.Contains("Switching Bike to Kinematic", EngineHost.Lines);
		float fuse = Fuse();
		Run("frames 60");
		Assert.Equal(fuse, Fuse());
		NoExceptions();
	}

	[Fact]
	public void PickupsChangeTheBikeAddFuseTimeAndCountGems()
	{
		StartLevel(1);
		BikeMaster.Instance.applyCollectableToBike(15); // wheel 3, so a frame sound keyed on the wheel would differ
		Run("frames 600", "place 0 -1", "frames 2"); // FRAME_2 bobbing about (0,-1)
		Assert.Equal(2, BikeMaster.Instance.GetCurrentFrameType());
		Assert.Equal(2, PersistentLocalScript.Instance.GetBikeFrameType());
		Assert.True(PersistentLocalScript.Instance.QueryPlayingOneShotSound(30)); // upgrade
		Assert.False(PersistentLocalScript.Instance.QueryPlayingOneShotSound(10));
		float fuse = Fuse();
		Run("place -6 4", "frames 1"); // cherry at (-6,4): +5 s, and its pop-up says so
		Assert.Equal(fuse + 5f - 1f / 60f, Fuse(), 3);
		Assert.Contains(17, Popups());
		Assert.DoesNotContain(16, Popups());
		long score = Score();
		fuse = Fuse();
		Run("place 6 -2", "frames 1"); // gem at (6,-2)
		Assert.Equal(1, GameControl.Instance.getTotalGemsCollected());
		Assert.Equal(fuse + 5f - 1f / 60f, Fuse(), 3);
		Assert.True(Score() > score);
		Run("place -10 -2.175", "frames 1", "place 6 -2", "frames 1"); // taken items do not come back
		Assert.Equal(1, GameControl.Instance.getTotalGemsCollected());
		NoExceptions();
	}

	[Fact]
	public void TheFuseRunningOutBlowsTheBikeUp()
	{
		StartLevel(1);
		Run("frames 2500");
		Assert.False(Over());
		Run("frames 300");
		Assert.True(Over());
		Assert.True(Fuse() <= 0f);
		NoExceptions();
	}

	static bool Overlap(Collider2D a, Collider2D b) =>
		a.bounds.min.x < b.bounds.max.x && b.bounds.min.x < a.bounds.max.x && a.bounds.min.y < b.bounds.max.y && b.bounds.min.y < a.bounds.max.y;

	static void AssertOnlyTheRearWheelTouches(Collider2D hazard)
	{
		Assert.True(Overlap(WheelRear.Instance.GetComponent<Collider2D>(), hazard));
		Assert.All(Frame.Instance.GetComponents<Collider2D>(), c => Assert.False(Overlap(c, hazard)));
		Assert.False(Over());
	}

	// Level 4 holds an arc whose bottom node stands on the y = 12 line (x = -3, drawn at -2.5), a spider at (10, 9),
	// a bomb over the top line at (2, 19), which spawns once the camera has climbed there, and an obstacle on the
	// y = 2 line at x = -3.5.
	[Fact]
	public void AnArcNodeACreatureABombOrAnObstacleBlowsTheBikeUpButAWheelOnTheArcOrObstacleDoesNot()
	{
		StartLevel(4);
		Run("place -1.9 12.825", "frames 60");
		AssertOnlyTheRearWheelTouches(UnityEngine.Object.FindObjectsOfType<ElectricArcScript>()
			.Select(a => a.GetComponent<Collider2D>()).OrderBy(c => (c.bounds.center - new Vector3(-3f, 12f, 0f)).magnitude).First());
		Run("place -2.5 12.3", "frames 3"); // the frame itself on the node
		Assert.True(Over());

		StartLevel(4);
		Run("place -2.4 2.825", "frames 30");
		AssertOnlyTheRearWheelTouches(UnityEngine.Object.FindObjectsOfType<ObstacleScript>().Single().GetComponent<Collider2D>());
		Run("place -3.5 2.825", "frames 3"); // the frame on the obstacle
		Assert.True(Over());

		foreach (string[] moves in new[] { new[] { "place 10 9.825" }, new[] { "place 0 17.825", "frames 90", "place 2 18.6" } })
		{
			StartLevel(4);
			Run(moves);
			Run("frames 3");
			Assert.True(Over(), moves.Last());
		}
		NoExceptions();
	}

	[Fact]
	public void NextLevelRecordsTheTrophyFromTheGemsAndUnlocksTheLevel()
	{
		StartLevel(1);
		Run("place 6 -2", "frames 1", "place -10 -2.175", "frames 1", "place 5.5 17.825", "frames 1");
		Assert.True(GameControl.Instance.isLevelCompleteSetToTrue());
		int loads = EngineHost.Lines.Count(l => l == "scene Level01");
		Run("button Jump on", "frames 400");
		PersistentLocalScript p = PersistentLocalScript.Instance;
		Assert.Equal(loads + 1, EngineHost.Lines.Count(l => l == "scene Level01"));
		Assert.Equal(2, p.GetSelectedLevelNumber());
		Assert.False(p.IsLevelLocked(2));
		Assert.Equal(1, p.GetTrophySettingForLevel(1));
		NoExceptions(); // the bronze trophy on show has a scale
	}

	[Fact]
	public void GameOverReplaysTheLevelOrGoesBackToTheIntro()
	{
		StartLevel(10);
		Run("place 0 -1", "frames 60"); // bomb bobbing about (0,-1)
		Assert.True(Over());
		Run("button Jump on", "frames 120", "button Jump off"); // replay is preselected
		Assert.Equal("Level01", EngineHost.CurrentScene);
		Assert.False(Over());
		Assert.Equal(10, PersistentLocalScript.Instance.GetSelectedLevelNumber());
		Assert.Equal(0, Score());
		Run("frames 300", "place 0 -1", "frames 60");
		Assert.True(Over());
		Assert.True(Score() > 0);
		// The mouse, moved once onto replay and then left still, does not undo a keyboard choice.
		Input.SetMousePosition(new Vector3(0.75f * Screen.width, 0.5f * Screen.height, 0f));
		Run("frames 2", "axis Horizontal -1", "frames 2", "button Fire1 on", "frames 120");
		Assert.Equal("IntroScreen", EngineHost.CurrentScene);
		Assert.Equal(0, Score());
		NoExceptions();
	}

	[Fact]
	public void EscapeLeavesForTheIntroAndMenuQuitsAndSaves()
	{
		StartLevel(1);
		Run("place -3 -2.175", "frames 1"); // banana: some points
		Assert.True(Score() > 0);
		Run("key Escape", "frames 120");
		Assert.Equal("IntroScreen", EngineHost.CurrentScene);
		Assert.Equal(0, Score());

		StartLevel(1);
		Run("key Menu", "frames 120");
		Assert.True(EngineHost.QuitRequested);
		Assert.Contains("Saving Persistent Data File 1", EngineHost.Lines);
		Assert.Contains("Saving Persistent Data File 2", EngineHost.Lines);
		Assert.True(File.Exists(Path.Combine(EngineHost.DataPath, "savedat.dat")));
		NoExceptions();
	}

	[Fact]
	public void MotorsFollowTheFrameEaseDownAfterADowngradeCruiseAtZeroAndHoldAfterAJump()
	{
		StartLevel(1);
		BikeMaster.Instance.applyCollectableToBike(3); // frame 3: top speed -1750
		Run("axis Horizontal 1", "frames 220");
		Assert.Equal(new[] { -1750f, -1750f }, Motors());
		Run("axis Horizontal 0", "axis Vertical 0.1", "frames 20"); // x exactly 0: cruise, not brake
		Assert.Equal(new[] { -1750f, -1750f }, Motors());
		BikeMaster.Instance.applyCollectableToBike(0); // frame 0: top speed -700, 2 x 7.4 a frame back to it
		Run("axis Vertical 0", "axis Horizontal 1", "frames 12");
		float before = Motors()[1];
		Run("frames 10");
		Assert.Equal(before + 148f, Motors()[1], 2);
		Run("frames 80");
		Assert.Equal(new[] { -700f, -700f }, Motors());
		Run("button Jump on", "frames 1", "button Jump off", "axis Horizontal 0", "frames 30"); // in the air, wheels still on the ground: no brake
		Assert.Equal(new[] { -700f, -700f }, Motors());
		NoExceptions();
	}

	[Fact]
	public void CrashAngle_AWheelieAt70OnTheGroundSurvivesAndASpinPast75Explodes()
	{
		StartLevel(1);
		Run("axis Vertical 1", "frames 20", "place -10.25 -2.9", "frames 10");
		Assert.Equal(70f, Frame.Instance.getLastKnownRotation(), 2);
		Assert.True(Frame.Instance.checkFrameCollidersForGroundCollide());
		Assert.False(Over());

		StartLevel(1);
		Run("button Jump on", "frames 1", "button Jump off", "frames 10", "button Jump on", "frames 13");
		Assert.InRange(Math.Abs(Frame.Instance.getLastKnownRotation()), 80f, 90f);
		Assert.False(Over());
		Run("place -10.25 -2.9", "frames 1");
		Assert.True(Over());
		NoExceptions();
	}

	[Fact]
	public void ClockwiseAndAnticlockwiseAerialsBothEndLevel()
	{
		StartLevel(1);
		BikeMaster.Instance.applyCollectableToBike(5); // spring 1: a 0.875 s spin ends a few degrees short
		Run("frames 1", "button Jump on", "frames 1");
		bool clockwise = false, anticlockwise = false;
		for (int i = 0; i < 8 && !(clockwise && anticlockwise); i++)
		{
			Run("button Jump off", "frames 10", "button Jump on", "frames 2");
			clockwise |= Frame.Instance.getLastKnownRotation() < 0;
			anticlockwise |= Frame.Instance.getLastKnownRotation() > 0;
			for (int f = 0; f < 60 && Frame.Instance.isPerformingAerial(); f++)
				Run("frames 1");
			Assert.False(Frame.Instance.isPerformingAerial());
			Assert.Equal(0f, Frame.Instance.getLastKnownRotation(), 2);
		}
		Assert.True(clockwise && anticlockwise);
	}

	[Fact]
	public void FuseBarColourFollowsTheQuarterOfTimeLeftAndFlickersIntoTheNext()
	{
		Harness.Setup();
		BikeMaster bike = new GameObject("BikeMaster").AddComponent<BikeMaster>();
		// elapsed of 100 s -> colour: plain bands 0..3, flicker early in a band, band 3 flickers to 2
		var cases = new (float elapsed, int colour)[] { (10f, 0), (40f, 1), (60f, 2), (90f, 3), (72.5f, 3), (97.5f, 2) };
		Assert.Equal(cases.Select(c => c.colour), cases.Select(c => bike.calcBarColor(c.elapsed, 100f)));
	}

	[Fact]
	public void NextLevelKeepsTheBestTrophyWrapsAfter16AndUnlocks()
	{
		Harness.Start();
		PersistentLocalScript p = PersistentLocalScript.Instance;
		p.PrepareForNewGame(3);
		p.PrepareForNextLevel(5);
		Assert.Equal(3, p.GetTrophySettingForLevel(3)); // gold at most
		Assert.Equal(4, p.GetSelectedLevelNumber());
		Assert.False(p.IsLevelLocked(4));
		Assert.True(p.IsLevelLocked(5));
		p.PrepareForNewGame(3);
		p.PrepareForNextLevel(1);
		Assert.Equal(3, p.GetTrophySettingForLevel(3)); // a worse run keeps gold
		p.PrepareForNewGame(16);
		p.PrepareForNextLevel(2);
		Assert.Equal(2, p.GetTrophySettingForLevel(16));
		Assert.Equal(1, p.GetSelectedLevelNumber());
	}

	[Fact]
	public void ArcStagesFollowTheTimerStepsWholeSecondsShiftAndCycle()
	{
		// timer 9 steps 2, 2, 2, 4 s; timers past the table use the last (4, 4, 4, 4)
		var cases = new (int timer, int shift, float t, int stage)[]
		{
			(9, 0, 1.99f, 0), (9, 0, 2f, 1), (9, 0, 4.5f, 2), (9, 0, 9.99f, 3), (9, 0, 10f, 0), (9, 5, 7.8f, 1), (99, 0, 12f, 3),
		};
		Assert.Equal(cases.Select(c => c.stage), cases.Select(c => LevelSpecifics.CalcArcStage(c.timer, c.shift, c.t)));
	}

	[Fact]
	public void CreatureRangesFollowTheirType()
	{
		StartLevel(1);
		MovingObjectScript creature = GameControl.Instance.Creatures.GetComponent<MovingObjectArrayScript>().CreaturesArray[0]
			.GetComponent<MovingObjectScript>();
		creature.enableCreature((int)MovingObjectScript.CREATURE_TYPES.BIRD, 1, 0, 2f, 5f, 4f, 0f, 0f);
		Assert.Equal(new[] { -2f, 6f, 5f, 5f }, new[] { creature.getMapXpMin(), creature.getMapXpMax(), creature.getMapYpMin(), creature.getMapYpMax() });
		creature.enableCreature((int)MovingObjectScript.CREATURE_TYPES.SPIDER_BODY, 1, 0, 2f, 5f, 4f, 0f, 0f);
		Assert.Equal(new[] { 2f, 2f, 4f, 6.5f }, new[] { creature.getMapXpMin(), creature.getMapXpMax(), creature.getMapYpMin(), creature.getMapYpMax() });
	}
}
