using UnityEngine;

/// <summary>
/// Static access to the menu and room settings saved in PlayerPrefs. The room name lives under
/// UserDataKit's key and the victory count under "VictoryNumber", which GameCenterProcess reports.
/// </summary>
public static class UserDataController
{
	// Rooms carry this string; the room list shows only rooms of the same version.
	private const string strVersion = "1.0";
	
	private const int defaultRoundTime = 15;
	
	// Loading tips, one of them shown at random.
	private static readonly string[] tips = new string[]
	{
		"Robbers win by blowing up the jail or escaping by boat; cops win when the time runs out.",
		"Robbers: carry a bomb into the command center to plant it. The jail blows up 15 s later.",
		"Cops: step into the command center and defuse a planted bomb before it goes off.",
		"The boat leaves only when both the captain and the pilot are ready in their boxes.",
		"Knock a valve to open or close its doors.",
		"Fit a valve or a ladder where one is missing; each fit spends one.",
		"Hit a prop box to open it and get a random prop.",
		"Walk over a prop to pick it up and add its weapon.",
		"Tap a prop icon to switch to that weapon.",
		"Chests appear every minute; bombs and valves turn up later in the round.",
		"Open a sprint potion, then tap use to sprint. The next one can be used 300 s later.",
		"Falling from high places hurts. Use the ladders.",
		"Your health regenerates over time.",
		"Cops: step into a portal and tap transmit to reach the hall, the maze or the boat.",
		"A killed robber can respawn. A killed cop ends the round.",
		"Pirate weapons hit harder.",
		"Spend coins in the store on skins and weapon upgrades.",
		"Send quick phrases from the chat bar to talk to other players.",
	};
	
	/// <summary>
	/// True until the terms were accepted once.
	/// </summary>
	public static bool IsFirstUseApp()
	{
		return PlayerPrefs.GetInt("TermsAccepted", 0) == 0;
	}
	
	public static void SetIsFirstUseApp()
	{
		PlayerPrefs.SetInt("TermsAccepted", 1);
	}
	
	/// <summary>
	/// True once the game was rated or "never remind" was chosen.
	/// </summary>
	public static bool HasRatedInAppstore()
	{
		return PlayerPrefs.GetInt("AppstoreRated", 0) == 1;
	}
	
	public static void VerifyAppstoreRating()
	{
		PlayerPrefs.SetInt("AppstoreRated", 1);
	}
	
	public static bool HasDownloadedRecommend()
	{
		return PlayerPrefs.GetInt("RecommendDownloaded", 0) == 1;
	}
	
	public static void VerifyDownloadRecommend()
	{
		PlayerPrefs.SetInt("RecommendDownloaded", 1);
	}
	
	public static string GetRandomTips()
	{
		return tips[Random.Range(0, tips.Length)];
	}
	
	/// <summary>
	/// Round time in minutes, 15 until set.
	/// </summary>
	public static int GetRoundTimeSetting()
	{
		return PlayerPrefs.GetInt("RoundTimeSetting", defaultRoundTime);
	}
	
	public static void SetRoundTimeSetting(int minutes)
	{
		PlayerPrefs.SetInt("RoundTimeSetting", minutes);
	}
	
	public static string GetMyRoomName()
	{
		return UserDataKit.GetMyRoomName();
	}
	
	public static void SetMyRoomName(string name)
	{
		UserDataKit.SetMyRoomName(name);
	}
	
	public static string GetStrVersion()
	{
		return strVersion;
	}
	
	public static void AddOneVictoryRoundNum()
	{
		PlayerPrefs.SetInt("VictoryNumber", PlayerPrefs.GetInt("VictoryNumber", 0) + 1);
	}
}
