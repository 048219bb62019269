// Stand-in for the Unity Ads service: no ad is shown; Show hands the result callback the result
// the host has chosen (Finished unless set otherwise).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		// Host-facing: the id given to Initialize, the result Show hands on, and the Show calls made.
		public static string GameId { get; private set; }
		public static ShowResult NextResult = ShowResult.Finished;
		public static int ShowCount;

		public static void Initialize(string gameId, bool testMode)
		{
			GameId = gameId;
			isInitialized = true;
		}

		public static bool IsReady() => isInitialized;
		public static bool IsReady(string placementId) => isInitialized;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowCount++;
			showOptions?.resultCallback?.Invoke(NextResult);
		}

		// The initialisation stays, as the game's own record of it does for the whole process.
		internal static void Reset()
		{
			NextResult = ShowResult.Finished;
			ShowCount = 0;
		}
	}
}
