/*
 * Drives the main menu scene and the scenes around it through scene loads, simulated clicks and
 * stepped engine time, then checks the loaded level name, active panels, labels and what Game
 * Center and the engine recorded. Shown folds the four start-up panels into one string, so a
 * single assertion covers which pop-up is up. LaunchMenu marks every start-up pop-up as answered
 * before loading, so tests that only need the bare menu skip them. LoadedBy builds on LaunchMenu
 * to turn one menu button into the scene name it loads. Pop-up answers persist across Load calls
 * within a test, which PopUpOrderAtStart relies on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Hierarchy paths for Click, Active and Text; every pop-up panel sits under the root panel, so
	/// Root prefixes each path.
	/// </summary>
	const string Root = "UIRoot/Panel(Root)";
	const string Menu = Root + "/Panel(MainMenu)";
	const string Terms = Root + "/Panel(Terms)";
	const string Rating = Root + "/Panel(Rating)";
	const string Recommend = Root + "/Panel(Recommend)";

	/// <summary>Which of the main menu and its pop-ups are shown.</summary>
	static string Shown()
	{
		// Names come out in this fixed order, joined by commas: menu plus Terms gives
		// "MainMenu,Terms", and nothing active gives "". So asserting "Terms" also asserts that
		// the menu panel itself is hidden.
		return string.Join(",", new[] { "MainMenu", "Terms", "Rating", "Recommend" }.Where(p => Active(Root + "/Panel(" + p + ")")));
	}

	/// <summary>The main menu of a player who has answered every pop-up.</summary>
	static void LaunchMenu()
	{
		// The three calls stand for answering Terms, Rating and Recommend. The rating test shows
		// that the first call alone still leaves the Rating pop-up to appear.
		UserDataController.SetIsFirstUseApp();
		UserDataController.VerifyAppstoreRating();
		UserDataController.VerifyDownloadRecommend();
		Load("MainMenu");
	}

	/// <summary>
	/// Reloads a fresh menu on every call, so one test can try several buttons in a row. The level
	/// name is read straight after the click, with no extra engine step.
	/// </summary>
	static string LoadedBy(string button)
	{
		LaunchMenu();
		Click(Menu + "/Button(" + button + ")");
		return Application.loadedLevelName;
	}

	[Fact]
	public void SplashGoesToMainMenuAfterTwoSeconds()
	{
		Load("LoadingToMenu");
		// 1.9 s and then 0.2 s more bracket the splash delay: still on the splash just before two
		// seconds, on the menu just after.
		Engine.RunSeconds(1.9f);
		Assert.Equal("LoadingToMenu", Application.loadedLevelName);
		Engine.RunSeconds(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TermsAcceptShowsMenuAndShowAgreementReopensThemWithOk()
	{
		Load("MainMenu");
		Assert.Equal("Terms", Shown());
		Assert.Equal("ACCEPT", Text(Terms + "/Button(Accept)/Label"));
		Click(Terms + "/Button(Accept)");
		Assert.Equal("MainMenu", Shown());

		Click(Menu + "/Button(ShowAgreement)");
		Assert.Equal("Terms", Shown());
		Assert.Equal("OK", Text(Terms + "/Button(Accept)/Label"));
		Click(Terms + "/Button(Accept)");
		Assert.Equal("MainMenu", Shown());
	}

	[Fact]
	public void PopUpOrderAtStart()
	{
		Load("MainMenu");
		Assert.Equal("Terms", Shown());
		// Terms keeps returning on every load until accepted.
		Load("MainMenu");
		Assert.Equal("Terms", Shown());
		Click(Terms + "/Button(Accept)");

		Load("MainMenu");
		Assert.Equal("Rating", Shown());
		// RemindLater brings Rating back on the next load, while NeverRemind moves the queue on to
		// Recommend. Close on Recommend does not stop it, and none of these buttons opens a URL.
		Click(Rating + "/Button(RemindLater)");
		Assert.Equal("MainMenu", Shown());
		Load("MainMenu");
		Assert.Equal("Rating", Shown());
		Click(Rating + "/Button(NeverRemind)");
		Assert.Equal("MainMenu", Shown());

		Load("MainMenu");
		Assert.Equal("Recommend", Shown());
		Click(Recommend + "/Button(Close)");
		Assert.Equal("MainMenu", Shown());
		Load("MainMenu");
		Assert.Equal("Recommend", Shown());
		Assert.Null(Engine.LastOpenedURL);
	}

	[Fact]
	public void RateNowAndDownloadOpenTheirPagesAndStopTheirPopUps()
	{
		UserDataController.SetIsFirstUseApp();
		Load("MainMenu");
		Click(Rating + "/Button(RateNow)");
		Assert.Equal("MainMenu", Shown());
		// Kept so the Download button can be shown to open a different page from Rate Now.
		string ratePage = Engine.LastOpenedURL;
		Assert.NotNull(ratePage);
		Load("MainMenu");
		Assert.Equal("Recommend", Shown());
		Click(Recommend + "/Button(Download)");
		Assert.Equal("MainMenu", Shown());
		Assert.NotNull(Engine.LastOpenedURL);
		Assert.NotEqual(ratePage, Engine.LastOpenedURL);
		Load("MainMenu");
		Assert.Equal("MainMenu", Shown());
	}

	[Fact]
	public void GameCenterSignsInAtStartAndReportsVictoriesOnce()
	{
		// A preset victory count of 42 is the score expected to reach Game Center.
		PlayerPrefs.SetInt("VictoryNumber", 42);
		var log = new List<string>();
		Engine.Log = log.Add;
		LaunchMenu();
		Assert.Contains("GameCenter: local player signed in", log);
		// The report is delayed: nothing after 100 frames, exactly one score after two more
		// seconds.
		Engine.Frames(100);
		Assert.DoesNotContain(42L, GameCenterBinding.reportedScores);
		Engine.RunSeconds(2f);
		Assert.Equal(new long[] { 42 }, GameCenterBinding.reportedScores);
		// A victory added afterwards produces no second report within ten seconds.
		UserDataController.AddOneVictoryRoundNum();
		Engine.RunSeconds(10f);
		Assert.Equal(new long[] { 42 }, GameCenterBinding.reportedScores);
	}

	[Fact]
	public void MultiplayerButtonsLoadTheSelectScenes()
	{
		StartRoomServer();
		LaunchMenu();
		// OnClick is sent straight to the button instead of clicking, so the loading overlay and
		// hidden root can be checked before the scene changes on the next Step.
		Obj(Menu + "/Button(LocalMultiplayer)").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.True(Active("UIRoot/LUIRoot(Loading)"));
		Assert.False(Active(Root));
		Engine.Step();
		Assert.Equal("LocalMultiplayerSelect", Application.loadedLevelName);

		// Both online buttons lead to the same select scene.
		Assert.Equal("MultiplayerSelect", LoadedBy("WorldwideMultiplayer"));
		Assert.Equal("MultiplayerSelect", LoadedBy("CNR"));
		Assert.Equal("LocalMultiplayerSelect", LoadedBy("MultiplayerLocal"));
	}

	[Fact]
	public void PlayModeButtonsLoadTheirMaps()
	{
		Assert.Equal("FreeRun3", LoadedBy("SinglePlayer"));
		for (int i = 1; i <= 3; i++)
		{
			// Mod1 to Mod3 load CRScene1 to CRScene3.
			Assert.Equal("CRScene" + i, LoadedBy("Mod" + i));
		}
	}

	[Fact]
	public void StoreCoinsMoreGamesAndMainMenuButtons()
	{
		const string coinPage = Root + "/Panel(Coins)";
		Assert.Equal("Store", LoadedBy("Store"));
		// Store and Coins load the same scene; after one step the coin panel is open only when
		// Coins was the entry point.
		Engine.Step();
		Assert.False(Active(coinPage));
		Assert.Equal("Store", LoadedBy("Coins"));
		Engine.Step();
		Assert.True(Active(coinPage));

		Assert.Equal("MoreGame", LoadedBy("MoreGame"));
		// The MoreGame scene's menu button returns through the LoadingToMenu splash rather than
		// straight to the menu.
		Click("UIRoot/Button(MainMenu)");
		Assert.Equal("LoadingToMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LeaderboardButtonsShowGameCenterAndTheLocalBoard()
	{
		const string local = Root + "/Panel(LocalLeaderboard)";
		LaunchMenu();
		Engine.Frames(3);
		Assert.False(Active(local));
		Click(Menu + "/Button(InnerLeaderboard)");
		Assert.True(Active(local));
		Click(local + "/Button(Back)");
		Engine.Frames(3);
		Assert.False(Active(local));

		Click(Menu + "/Button(Leaderboard)");
		Assert.True(GameCenterBinding.isLeaderboardShowing);
		// The Game Center board opens with the all-time scope.
		Assert.Equal(GameCenterLeaderboardTimeScope.AllTime, GameCenterBinding.leaderboardTimeScope);
	}

	[Fact]
	public void InnerLeaderboardOpensAfterAPopUp()
	{
		UserDataController.SetIsFirstUseApp();
		Load("MainMenu");
		Engine.Frames(3);
		// Dismissing a pop-up must leave the menu buttons working.
		Click(Rating + "/Button(RemindLater)");
		Engine.Frames(3);
		Click(Menu + "/Button(InnerLeaderboard)");
		Assert.True(Active(Root + "/Panel(LocalLeaderboard)"));
	}

	[Fact]
	public void SensitivitySliderRandomTipsAndMenuSounds()
	{
		PlayerPrefs.SetFloat("Sensitivity", 4f);
		var tips = new HashSet<string>();
		for (int i = 0; i < 4; i++)
		{
			Load("LoadingToMenu");
			tips.Add(Text("UIRoot/Panel(Loading)/Label(Tips)"));
		}
		// Four splash loads must give no empty tip and at least two different ones, so the tip is
		// chosen at random.
		Assert.DoesNotContain("", tips);
		Assert.True(tips.Count > 1);

		LaunchMenu();
		Assert.Equal(0.5f, Obj(Menu + "/Slider(Sensitivity)").GetComponent<UISlider>().sliderValue, 3);
		AudioSource audio = Obj("UIRoot").audio;
		int playing = 0;
		// Counts the steps out of 600 in which the UI audio plays. The 30 to 400 range requires
		// sounds to recur without playing all the time.
		for (int i = 0; i < 600; i++)
		{
			Engine.Step();
			if (audio.isPlaying) playing++;
		}
		Assert.InRange(playing, 30, 400);
	}

	[Fact]
	public void ScreenRecordingButtonAndInfo()
	{
		const string record = "UIRoot/Panel(TopBar)/Button(Record)";
		Load("CRScene1");
		Click(record);
		Assert.True(VideoRecordController.IsRecording());
		// While recording, the label shows .REC and the sprite switches to the stop icon; stopping
		// clears the label and restores the start icon.
		Assert.Equal(".REC", Text(record + "/Label"));
		Assert.Equal("VideoRecord_Stop", Obj(record + "/Sprite").GetComponent<UISprite>().spriteName);
		Engine.RunSeconds(3f);
		Click(record);
		Assert.False(VideoRecordController.IsRecording());
		Assert.Equal("", Text(record + "/Label"));
		Assert.Equal("VideoRecord_Start", Obj(record + "/Sprite").GetComponent<UISprite>().spriteName);

		var log = new List<string>();
		Engine.Log = log.Add;
		LaunchMenu();
		Click(Menu + "/Button(ShowVideo)");
		// The three seconds of recording run between the two clicks come back in the log as 3.0 s.
		Assert.Contains("VideoRecord: last recording 3.0 s", log);
	}
}
