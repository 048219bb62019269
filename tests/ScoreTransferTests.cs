/*
 * Builds a scene holding only the data object and GameControl, then checks that each level-done
 * tally call drains the running score by one largest power of ten.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScoreTransferTests
{
	[Fact]
	public void LevelDoneTallyMovesTheLargestPowerOfTenEachCall()
	{
		Harness.Setup();
		EngineHost.RegisterScene("ScoreTransfer", () =>
		{
			new GameObject("PersistentLocalScript").AddComponent<PersistentLocalScript>();
			new GameObject("GameControl").AddComponent<GameControl>();
		});
		EngineHost.LoadScene("ScoreTransfer");
		PersistentLocalScript.Instance.SetRunningScore(12345);

		var moved = new List<long>();
		// From 12345: 10000 leaves 2345, then two 1000s, three 100s, four 10s and five 1s reach 0
		// in fifteen calls.
		for (int i = 0; i < 15; i++)
			moved.Add(GameControl.Instance.transferSomeScoreDuringLevelDone());

		Assert.Equal(new long[] { 10000, 1000, 1000, 100, 100, 100, 10, 10, 10, 10, 1, 1, 1, 1, 1 }, moved);
		// Once the score is empty, a call moves 0.
		Assert.Equal(0, GameControl.Instance.transferSomeScoreDuringLevelDone());
	}
}
