// Stands in for the Game Center binding (sign-in and leaderboards): it keeps the sign-in, the last
// score reported per leaderboard and the leaderboard view's state, and logs each call.
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { AllTime }

public static class GameCenterBinding
{
	static bool authenticated;
	static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	/// <summary>True while the leaderboard view is shown, with the time scope it shows.</summary>
	public static bool isLeaderboardShowing { get; private set; }
	public static GameCenterLeaderboardTimeScope leaderboardTimeScope { get; private set; }

	public static void authenticateLocalPlayer()
	{
		authenticated = true;
		Debug.Log("GameCenter: local player signed in");
	}

	/// <summary>Keeps the score as the last one of that leaderboard (the service needs a signed-in player).</summary>
	public static void reportScore(long score, string leaderboardId)
	{
		if (!authenticated)
		{
			Debug.Log("GameCenter: score " + score + " for " + leaderboardId + " not sent: not signed in");
			return;
		}
		scores[leaderboardId] = score;
		Debug.Log("GameCenter: score " + score + " reported to " + leaderboardId);
	}

	/// <summary>The last score reported to each leaderboard.</summary>
	public static ICollection<long> reportedScores
	{
		get { return scores.Values; }
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		isLeaderboardShowing = true;
		leaderboardTimeScope = timeScope;
		Debug.Log("GameCenter: leaderboard shown (" + timeScope + ")");
	}
}
