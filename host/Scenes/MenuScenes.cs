/*
 * Builds the menu scenes' object trees through SceneKit's path helpers. Each object is named by a
 * slash-separated path: Make creates any missing parents on first use, and later calls with the
 * same path return that same object, so a panel filled by Button and Label calls can be handed to
 * a director afterwards. Button attaches the enum's declaring script and sets its value. In the
 * two larger scenes, the directors are added after all widgets and get references to panels, some
 * already deactivated by Hide. BuildMultiplayerSelect serves both select scenes and adds the room
 * list parts only when worldwide is true.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The menu scenes: the splash, the main menu, the two multiplayer selects and the one-button scenes
/// (free-run maps, more games) that lead back to the main menu.
/// </summary>
public static class MenuScenes
{
	/// <summary>The splash: goes on to MainMenu after 2 s, with a random tip.</summary>
	public static void BuildLoading()
	{
		// The path has no slash, so Make creates a new scene root; no fields of the script are set
		// here.
		Make("LoadingToMainMenu", typeof(LoadingToMainMenu));
		Label("UIRoot/Panel(Loading)/Label(Loading)", "LOADING...");
		// The tip label starts with empty text, and RandomTipsShow is added on the same GameObject
		// as its UILabel.
		Label("UIRoot/Panel(Loading)/Label(Tips)", "").gameObject.AddComponent<RandomTipsShow>();
	}

	/// <summary>
	/// UIRoot carries the directors and audio, and Panel(MainMenu) carries the buttons. Of the
	/// panels under Panel(Root), only the three pop-ups start hidden; LUIRoot(Loading), a sibling
	/// of Panel(Root), is hidden too.
	/// </summary>
	public static void BuildMainMenu()
	{
		const string root = "UIRoot/Panel(Root)";
		const string menu = root + "/Panel(MainMenu)";
		// All four scripts sit on the UIRoot root, where the GetComponent calls below find
		// MenuRandomSoundEffect and UIMenuDirector.
		GameObject ui = Make("UIRoot", typeof(UIMenuDirector), typeof(UIMenuDirectorExt), typeof(GameCenterProcess),
			typeof(MenuRandomSoundEffect));
		// A null clip name leaves the AudioSource without a clip; the menu clips go to
		// MenuRandomSoundEffect instead.
		Audio(ui, null);
		// Each Clip is named as given and lasts one second.
		ui.GetComponent<MenuRandomSoundEffect>().mSoundEffects = new AudioClip[] { Clip("menu_1"), Clip("menu_2"), Clip("menu_3") };

		// Each Button call adds the enum's declaring class (UIButtonEventKit here) to the object
		// and sets that class's public field of the enum type to the value; the ShowAgreement
		// button therefore gets RatingPopButtonEvent instead.
		Button(menu + "/Button(LocalMultiplayer)", UIButtonEventKit.ButtonName.CRLocalMultiplayer);
		Button(menu + "/Button(WorldwideMultiplayer)", UIButtonEventKit.ButtonName.CRWorldwideMultiplayer);
		Button(menu + "/Button(Store)", UIButtonEventKit.ButtonName.Store);
		Button(menu + "/Button(Coins)", UIButtonEventKit.ButtonName.Coins);
		Button(menu + "/Button(Leaderboard)", UIButtonEventKit.ButtonName.Leaderboard);
		Button(menu + "/Button(MoreGame)", UIButtonEventKit.ButtonName.MoreGame);
		Button(menu + "/Button(ShowVideo)", UIButtonEventKit.ButtonName.ShowVideoBtn);
		Button(menu + "/Button(SinglePlayer)", UIButtonEventKit.ButtonName.SiglePlayer);
		Button(menu + "/Button(CNR)", UIButtonEventKit.ButtonName.CNR);
		Button(menu + "/Button(MultiplayerLocal)", UIButtonEventKit.ButtonName.MultiplayerLocalBtn);
		Button(menu + "/Button(Mod1)", UIButtonEventKit.ButtonName.Mod1);
		Button(menu + "/Button(Mod2)", UIButtonEventKit.ButtonName.Mod2);
		Button(menu + "/Button(Mod3)", UIButtonEventKit.ButtonName.Mod3);
		Button(menu + "/Button(InnerLeaderboard)", UIButtonEventKit.ButtonName.InnerLeaderboard);
		Button(menu + "/Button(ShowAgreement)", RatingPopButtonEvent.ButtonName.ShowAgreement);
		// The slider object gets UISlider and SensitivitySliderInit together, and no further
		// fields are set on either.
		Make(menu + "/Slider(Sensitivity)", typeof(UISlider), typeof(SensitivitySliderInit));
		Button(root + "/Panel(LocalLeaderboard)/Button(Back)", UIButtonEventKit.ButtonName.InnerLeaderboardBack);
		Label(root + "/Panel(LocalLeaderboard)/Label(Title)", "LEADERBOARD");

		Button(root + "/Panel(Terms)/Button(Accept)", RatingPopButtonEvent.ButtonName.AcceptTerms);
		Label(root + "/Panel(Terms)/Button(Accept)/Label", "ACCEPT");
		Button(root + "/Panel(Rating)/Button(RateNow)", RatingPopButtonEvent.ButtonName.RatingNow);
		Button(root + "/Panel(Rating)/Button(RemindLater)", RatingPopButtonEvent.ButtonName.RemindLater);
		Button(root + "/Panel(Rating)/Button(NeverRemind)", RatingPopButtonEvent.ButtonName.NeverRemind);
		Button(root + "/Panel(Recommend)/Button(Download)", RecommendPopButtonEvent.ButtonName.Download);
		Button(root + "/Panel(Recommend)/Button(Close)", RecommendPopButtonEvent.ButtonName.Close);
		Label("UIRoot/LUIRoot(Loading)/Label(Loading)", "LOADING...");
		Label("UIRoot/LUIRoot(Loading)/Label(Tips)", "").gameObject.AddComponent<RandomTipsShow>();

		// Added after the buttons, so their Starts (the inner leaderboard's looks up its still active
		// panel) run before this one hides the menu for a pop-up.
		MainMenuDirector director = ui.AddComponent<MainMenuDirector>();
		// Make returns the panel that the Button calls already created, because Found looks the
		// path up first.
		director.MainMenuPanel = Make(menu);
		// Hide deactivates each pop-up right away, so its buttons also start out inactive.
		director.TermsPopPanel = Hide(Make(root + "/Panel(Terms)"));
		director.RatingPopPanel = Hide(Make(root + "/Panel(Rating)"));
		director.RecommendPopPanel = Hide(Make(root + "/Panel(Recommend)"));
		director.AcceptBtnLabel = Make(root + "/Panel(Terms)/Button(Accept)/Label");
		UIMenuDirector menuDirector = ui.GetComponent<UIMenuDirector>();
		// The whole Panel(Root) becomes uiRootLoading, while the separate loading root starts
		// hidden.
		menuDirector.uiRootLoading = Make(root);
		menuDirector.lUIRootLoading = Hide(Make("UIRoot/LUIRoot(Loading)"));
	}

	/// <summary>
	/// LocalMultiplayerSelect (local maps, guide pages, free-run maps) and MultiplayerSelect (the
	/// worldwide room list and room creation) share one layout; only the worldwide one connects.
	/// </summary>
	public static void BuildMultiplayerSelect(bool worldwide)
	{
		// Choice, Local, WorldWide and Loading are four sibling roots under UIRoot. They are
		// assigned to the director and given TweenAlpha components in this same order.
		const string choice = "UIRoot/UIRoot(Choice)";
		const string local = "UIRoot/UIRoot(Local)";
		const string select = local + "/Panel(Select)";
		const string guide = local + "/Panel(Guide)";
		const string ww = "UIRoot/UIRoot(WorldWide)";
		const string create = ww + "/Panel(RoomCreate)";
		const string loading = "UIRoot/UIRoot(Loading)";
		// Texs names its textures with the prefix plus i+1, so this gives map_1 to map_3 and
		// guide_1 to guide_2, each 4x4.
		Texture2D[] maps = Texs("map_", 3);
		Texture2D[] guides = Texs("guide_", 2);

		Button(choice + "/Button(Local)", MapSelectButtonEvent.ButtonName.LocalChoice);
		Button(choice + "/Button(WorldWide)", MapSelectButtonEvent.ButtonName.WorldWideChoice);
		Button(choice + "/Button(Back)", MapSelectButtonEvent.ButtonName.ChoiceBack);

		// Both panels get a UIPanel; the guide's UIPanel is disabled at once while its GameObject
		// stays active.
		Make(select, typeof(UIPanel));
		// Both map widgets start on maps[0], and the same array is later handed to mWWMapTexture.
		TextureWidget(select + "/Texture(Map)", maps[0]);
		Button(select + "/Button(MapPre)", MapSelectButtonEvent.ButtonName.LWFMapPre);
		Button(select + "/Button(MapNext)", MapSelectButtonEvent.ButtonName.LWFMapNext);
		Button(select + "/Button(Start)", MapSelectButtonEvent.ButtonName.LWFStart);
		Button(select + "/Button(Back)", MapSelectButtonEvent.ButtonName.LocalBack);
		Button(select + "/Button(FreeRun3)", MapSelectButtonEvent.ButtonName.FreeRun3);
		Button(select + "/Button(FreeRun4)", MapSelectButtonEvent.ButtonName.FreeRun4);
		Button(select + "/Button(Guide)", MapSelectButtonEvent.ButtonName.Guide);
		Label(select + "/LoadingLabel", "");
		Make(guide, typeof(UIPanel)).GetComponent<UIPanel>().enabled = false;
		TextureWidget(guide + "/GuideTexture", guides[0]);
		// Button returns the GameObject, so GetComponent finds the MapSelectButtonEvent just
		// added. Only GuidePre and GuideNext receive the guide textures; GuideBack does not.
		Button(guide + "/Button(GuidePre)", MapSelectButtonEvent.ButtonName.GuidePre).GetComponent<MapSelectButtonEvent>().mGuideTexture = guides;
		Button(guide + "/Button(GuideNext)", MapSelectButtonEvent.ButtonName.GuideNext).GetComponent<MapSelectButtonEvent>().mGuideTexture = guides;
		Button(guide + "/Button(GuideBack)", MapSelectButtonEvent.ButtonName.GuideBack);

		Button(ww + "/Panel(RoomChoice)/Button(Create)", MapSelectButtonEvent.ButtonName.WWCreate);
		Button(ww + "/Panel(RoomChoice)/Button(Join)", MapSelectButtonEvent.ButtonName.WWJoin);
		Button(ww + "/Panel(RoomChoice)/Button(ListBack)", MapSelectButtonEvent.ButtonName.WWRoomListBack);
		Button(ww + "/Panel(RoomChoice)/Button(Back)", MapSelectButtonEvent.ButtonName.WorldWideBack);
		// The ping sprite starts on "ping_0" and carries PhotonPingShow.
		Sprite(ww + "/Panel(RoomChoice)/Sprite(Ping)", "ping_0").gameObject.AddComponent<PhotonPingShow>();
		TextureWidget(create + "/Texture(Map)", maps[0]);
		Button(create + "/Button(MapPre)", MapSelectButtonEvent.ButtonName.WWMapPre);
		Button(create + "/Button(MapNext)", MapSelectButtonEvent.ButtonName.WWMapNext);
		Button(create + "/Button(MaxPlayersAdd)", MapSelectButtonEvent.ButtonName.WWMaxNumAdd);
		Button(create + "/Button(MaxPlayersSub)", MapSelectButtonEvent.ButtonName.WWMaxNumSub);
		Button(create + "/Button(RoundTimeAdd)", MapSelectButtonEvent.ButtonName.WWMaxTimeAdd);
		Button(create + "/Button(RoundTimeSub)", MapSelectButtonEvent.ButtonName.WWMaxTimeSub);
		Button(create + "/Button(Start)", MapSelectButtonEvent.ButtonName.WWStart);
		Button(create + "/Button(Back)", MapSelectButtonEvent.ButtonName.WWRoomCreateBack);

		// Add creates a new root named MultiplayerSelectDirector that holds the director.
		MultiplayerSelectDirector director = Add<MultiplayerSelectDirector>("MultiplayerSelectDirector");
		// The worldwide flag is the only input that differs between the MultiplayerSelect and
		// LocalMultiplayerSelect scenes.
		director.curSceneType = worldwide ? MultiplayerSelectSceneType.Worldwide : MultiplayerSelectSceneType.Local;
		director.mUIRootChoice = Make(choice);
		director.mUIRootLocal = Make(local);
		director.mUIRootWorldWide = Make(ww);
		director.mUIRootLoading = Make(loading);
		director.TweenAlphaObj = new TweenAlpha[] { Add<TweenAlpha>(choice), Add<TweenAlpha>(local), Add<TweenAlpha>(ww), Add<TweenAlpha>(loading) };
		director.mLoadingLabel = Label(loading + "/Label(Loading)", "LOADING...");
		director.mTipsLabel = Label(loading + "/Label(Tips)", "");
		director.mRoomChoicePanel = Make(ww + "/Panel(RoomChoice)");
		director.mRoomCreatePanel = Make(create);
		// The rooms view is made in both modes; only in worldwide mode does its Grid child also
		// become roomListRoot.
		director.mRoomScrollViewRoot = Make("UIRoot/View UI(Rooms)");
		director.mWWMapTexture = maps;
		director.mWWMapUITexture = Make(create + "/Texture(Map)").GetComponent<UITexture>();
		director.mLWFMapUITexture = Make(select + "/Texture(Map)").GetComponent<UITexture>();
		director.mMaxNumLabel = Label(create + "/Label(MaxPlayers)", "");
		director.mMaxTimeLabel = Label(create + "/Label(RoundTime)", "");

		// In local mode there is no view camera, entry prefab or CNRConnectMenu, and
		// director.connectMenu keeps its default.
		if (worldwide)
		{
			// The room list: entries (made from the entry prefab under the grid) drag the list's camera.
			Make("View Camera", typeof(Camera), typeof(UIDraggableCamera));
			// Prefab adds RoomEntry to this scene's roots, so the Label and Sprite paths starting
			// with RoomEntry/ below attach to it.
			GameObject entry = Prefab("RoomEntry");
			entry.AddComponent<UIDragCamera>();
			Box(entry, new Vector3(4f, 0.5f, 0.1f), false, 0);
			CNRRoomInfo info = entry.AddComponent<CNRRoomInfo>();
			// CNRConnectMenu instantiates this prefab for each listed room and fills in the copy's
			// CNRRoomInfo name, map and player count.
			info.mapNameLabel = Label("RoomEntry/Label(Map)", "");
			info.roomNameLabel = Label("RoomEntry/Label(Room)", "");
			info.PlayerNumberLabel = Label("RoomEntry/Label(Players)", "");
			info.mapLogoSprite = Sprite("RoomEntry/Sprite(Map)", "");
			CNRConnectMenu connect = Add<CNRConnectMenu>("ConnectMenu");
			connect.roomEntryPrefab = entry;
			// Entries are parented to Grid, and RefreshRoomObjs places entry i at y = -i*80, for
			// example the third entry at -160.
			connect.roomListRoot = Make("UIRoot/View UI(Rooms)/Grid").transform;
			director.connectMenu = connect;
		}
	}

	/// <summary>FreeRun3, FreeRun4 and MoreGame: no script of the game lives there; a button leads back.</summary>
	public static void BuildBackOnly()
	{
		// The title shows the loaded level's name, so FreeRun3, FreeRun4 and MoreGame each display
		// their own scene name.
		Label("UIRoot/Label(Title)", Application.loadedLevelName);
		Button("UIRoot/Button(MainMenu)", UIButtonEventKit.ButtonName.Mainmenu);
	}
}
