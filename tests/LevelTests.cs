/*
 * Drives the game's levels end to end: each test loads a map, clicks UI objects by their path,
 * steers the on-screen stick and runs frames until the game reaches the state it asserts. Enter
 * makes the game the host of the map's room on the loopback room server, while JoinAsClient lets a
 * raw second player create the room first so that the game joins it as a client. Begin then picks
 * a team and walks the player into the entrance so a round runs, and the in-round tests call it
 * before anything else. Raw players named Bob raise events at the game, and Got reads back what
 * the game sent them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	const string Lobby = "UIRoot/Panel(Lobby)";
	const string Top = "UIRoot/Panel(TopBar)";
	const string Bottom = "UIRoot/Panel(BottomBar)";
	const string Chat = "UIRoot/Panel(Chat)";
	const string Bar = "UIRoot/CommandBar";
	const string ChatText = "UIRoot/Label(ChatText)";
	const string Hand = "ExampleCharacter/LookObject/Main Camera/Weapon Camera/WeaponManager/Hand/handother1/handright1";

	/// <summary>
	/// These singletons change when a scene loads (QuitLeavesTheRoomForTheMainMenu expects the
	/// manager to be null afterwards), so each property reads them anew on every use instead of
	/// caching them.
	/// </summary>
	static CRMultiplayerManager M { get { return CRMultiplayerManager.mInstance; } }
	static CRPlayer Player { get { return CRPlayer.mInstance; } }
	static Transform Me { get { return CRPlayer.mInstance.transform; } }
	static VCAnalogJoystickBase Stick { get { return VCAnalogJoystickBase.GetInstance("stick"); } }
	static List<CRProp> Props { get { return CRGameInfo.mInstance.props; } }
	/// <summary>
	/// The manager is looked up by tag on every call, so it follows whichever weapon manager the
	/// current scene holds.
	/// </summary>
	static CRWeaponManager Weapons { get { return GameObject.FindWithTag("WeaponManager").GetComponent<CRWeaponManager>(); } }

	/// <summary>A local game of the map: the player joins (or makes) the map's room and is its host when alone.</summary>
	static void Enter(string map = "CRScene1")
	{
		StartRoomServer();
		Load(map);
		// The game only becomes the room's host after network answers that arrive on later frames,
		// so the helper waits for the Server role and then runs one more frame before the test
		// goes on.
		Assert.True(RunUntil(() => M.myPlayerInfo.mServerOrClient == CRServerOrClient.Server));
		Engine.Step();
	}

	/// <summary>Picks the team, starts and walks into the entrance once it shows: the round runs.</summary>
	static void Begin(string team)
	{
		Click(Lobby + "/Button(" + team + ")");
		Click(Lobby + "/Button(Start)");
		// Holding the stick forward walks the player into the entrance. The loop ends when the
		// door flag reads 1, not after a fixed time, and the two extra frames let the round's
		// start settle.
		Stick.AxisY = 1f;
		Assert.True(RunUntil(() => M.mEDoorOpenOrClose == 1));
		Stick.AxisY = 0f;
		Engine.Frames(2);
	}

	static void Put(float x, float y, float z)
	{
		Me.position = new Vector3(x, y, z);
		Engine.Step();
	}

	static void WalkOnto(CRProp prop)
	{
		// Forward movement raises z, as the speed tests measure, so starting 1.5 units short of
		// the prop's z at ground height walks straight over it. The wait ends once the prop
		// compares equal to null, meaning it was picked up.
		Put(prop.transform.position.x, 0f, prop.transform.position.z - 1.5f);
		Stick.AxisY = 1f;
		Assert.True(RunUntil(() => prop == null));
		Stick.AxisY = 0f;
	}

	/// <summary>A prop of the type with no other prop at its place.</summary>
	static CRProp Lone(CRPropType type)
	{
		// Returns the first prop of the type that has every other prop more than 1 unit away, so
		// walking onto it picks up that prop alone. If no prop qualifies it gives null, and
		// WalkOnto then fails on the null prop.
		return Props.Find(p => p.m_Proptype == type && Props.TrueForAll(q => q == p || Vector3.Distance(q.transform.position, p.transform.position) > 1f));
	}

	static bool Holds(string weapon)
	{
		// Weapon switches take effect over frames, so this waits up to 3 seconds. It returns false
		// if the selected weapon never gets that name.
		return RunUntil(() => Weapons.SelectedWeapon.weaponName == weapon, 3f);
	}

	static void Hit(int damage)
	{
		// The message another player's weapon hit delivers (CRMultiplayerManager.sendMessageToPeersAdapt).
		Obj("ExampleCharacter").SendMessage("DamageToPlayerStrOnline", "9@" + damage);
		Engine.Step();
	}

	RoomClient Joined(string room)
	{
		RoomClient c = Raw();
		c.JoinRoom(room);
		Assert.NotNull(c.WaitFor("joined"));
		return c;
	}

	/// <summary>Another player makes the map's room first: the game joins it as a client.</summary>
	RoomClient JoinAsClient(string map)
	{
		RoomClient c = Raw();
		// This makes up to ten tries of half a second each. If none of them joins, the loop still
		// ends, and the later wait for PhotonNetwork.room is what fails the test.
		for (int i = 0; i < 10; i++)
		{
			// A room left by the last test may still be closing.
			c.CreateRoom(map, 8, new Dictionary<string, string>(), null, true, false);
			if (c.WaitFor("joined", 500) != null) break;
		}
		Load(map);
		Assert.True(RunUntil(() => PhotonNetwork.room != null));
		return c;
	}

	/// <summary>Whether the raw player got that message (an event of that code) since the last look.</summary>
	static bool Got(RoomClient c, string op, byte code = 0)
	{
		RoomMessage m;
		// Messages are dequeued up to and including the first match, and non-matching ones are
		// dropped for good. With playerLeft and then playerJoined queued, looking for playerLeft
		// removes only that message, so a later look for playerJoined still finds its message.
		while (c.Received.TryDequeue(out m))
		{
			if (m.Op == op && m.Code == code) return true;
		}
		return false;
	}

	/// <summary>The player info (CRMultiplayerManager's 17 fields) of Bob, a classic-theme player with 60 hp.</summary>
	static string[] BobsInfo(int id, CRTeamType team)
	{
		// The fields are in the order CRMultiplayerManager reads them. The first is Bob's own room
		// id, the ninth and tenth are the team and theme as enum numbers, and the eleventh is the
		// first skin name.
		return new[] { id.ToString(), "Bob", "60", "0", "(3.0, 0.0, 3.0)", "(0.0, 0.0, 0.0, 1.0)", "0", "0", ((int)team).ToString(),
			((int)CRThemeType.ThemeNormal).ToString(), GrowthManagerKit.GetAllSkinNameList()[0], "False", "False", "0", "-1", "0", "0" };
	}

	static void EnterWorldwide()
	{
		StartRoomServer();
		// The worldwide path connects first and waits for the lobby. It then creates a room with a
		// fresh unique name, so that rooms from other tests never collide, and loads the worldwide
		// map only once the game is inside that room.
		PhotonNetwork.ConnectUsingSettings(UserDataController.GetStrVersion());
		Assert.True(RunUntil(() => PhotonNetwork.insideLobby));
		PhotonNetwork.CreateRoom("ww-" + Guid.NewGuid().ToString("N"), true, true, 8, new System.Collections.Hashtable(), null);
		Assert.True(RunUntil(() => PhotonNetwork.room != null));
		Load("CRScene1_1");
	}

	[Fact]
	public void LobbyStartPicksATeamTogglesReadyAndLocksTheTeamWhileWaiting()
	{
		Enter();
		CRPlayerInfo me = M.myPlayerInfo;
		// The first Start picks a team on its own and puts the player into waiting, and the second
		// Start toggles to Ready.
		Click(Lobby + "/Button(Start)");
		Assert.NotEqual(CRTeamType.None, me.mTeam);
		Assert.Equal(CRConnectStatus.WaitForOtherPlayers, me.mConnnectStatus);
		Click(Lobby + "/Button(Start)");
		Assert.Equal(CRConnectStatus.Ready, me.mConnnectStatus);
		// Changing team is allowed while Ready. Once Start returns the player to waiting, the Cop
		// click must leave the team as Robber.
		Click(Lobby + "/Button(Robber)");
		Click(Lobby + "/Button(Start)");
		Click(Lobby + "/Button(Cop)");
		Assert.Equal(CRTeamType.Robber, me.mTeam);
		Assert.Equal(CRConnectStatus.WaitForOtherPlayers, me.mConnnectStatus);
	}

	[Fact]
	public void LocalRefreshLeavesAndRejoinsTheMapRoom()
	{
		Enter();
		RoomClient bob = Joined("CRScene1");
		Click(Lobby + "/Button(Refresh)");
		// Bob must see the game leave and then join again, and the game must end up back in the
		// room named after the map.
		Assert.True(RunUntil(() => Got(bob, "playerLeft")));
		Assert.True(RunUntil(() => Got(bob, "playerJoined")));
		Assert.True(RunUntil(() => PhotonNetwork.room != null && PhotonNetwork.room.name == "CRScene1"));
	}

	[Fact]
	public void WorldwideLobbyChangesTeamsAnytimeAndRefreshAsksThePlayersAgain()
	{
		EnterWorldwide();
		RoomClient bob = Joined(PhotonNetwork.room.name);
		Click(Lobby + "/Button(Start)");
		// Unlike the local lobby, the worldwide one accepts a team change while the player is
		// waiting, and it stays waiting.
		Click(Lobby + "/Button(Cop)");
		Assert.Equal(CRTeamType.Cop, M.myPlayerInfo.mTeam);
		Assert.Equal(CRConnectStatus.WaitForOtherPlayers, M.myPlayerInfo.mConnnectStatus);
		Click(Lobby + "/Button(Robber)");
		Assert.Equal(CRTeamType.Robber, M.myPlayerInfo.mTeam);
		Click(Lobby + "/Button(Refresh)");
		Assert.True(RunUntil(() => Got(bob, "event", CRMultiplayerManager.EV_INFO_REQUEST)));
	}

	[Fact]
	public void TeamChangeLabelTellsWhoTookATeamThenClears()
	{
		EnterWorldwide();
		Engine.Frames(300);
		RoomClient bob = Joined(PhotonNetwork.room.name);
		bob.RaiseEvent(CRMultiplayerManager.EV_PLAYER_INFO, BobsInfo(bob.Id, CRTeamType.Cop));
		// Bob announcing himself as a cop makes the lobby's team-change label name him.
		Assert.True(RunUntil(() => Text(Lobby + "/Label(TeamChange)").Contains("Bob")));
		// The label must still name Bob 250 frames later and be empty 7 frames after that, which
		// pins how long it shows.
		Engine.Frames(250);
		Assert.Contains("Bob", Text(Lobby + "/Label(TeamChange)"));
		Engine.Frames(7);
		Assert.Equal("", Text(Lobby + "/Label(TeamChange)"));
	}

	[Fact]
	public void EnteringTheEntranceOpensTheRoundForAllAndSendsTheCopToHisSpawnArmed()
	{
		Enter();
		Click(Lobby + "/Button(Cop)");
		Click(Lobby + "/Button(Start)");
		Vector3 entrance = Obj("SpawnPosition/EntrancePosition").transform.position;
		// Bob joins and the stick is pushed only once the portal has moved onto the entrance spawn
		// point.
		Assert.True(RunUntil(() => Obj("Portal/Entrance").transform.position == entrance));
		RoomClient bob = Joined("CRScene1");
		Stick.AxisY = 1f;
		Assert.True(RunUntil(() => M.mEDoorOpenOrClose == 1));
		Stick.AxisY = 0f;
		Assert.True(RunUntil(() => Got(bob, "event", CRMultiplayerManager.EV_DOOR)));
		// After the door opens, the cop is moved to (20, 0, 0) and given one sword and one bow,
		// and the weapon manager ends up with three weapons.
		Assert.True(RunUntil(() => Vector3.Distance(new Vector3(20f, 0f, 0f), Me.position) < 0.01f));
		Assert.Equal(1, Player.m_STProps[(int)CRPropType.PropSword].PropNum);
		Assert.Equal(1, Player.m_STProps[(int)CRPropType.PropBow].PropNum);
		Assert.True(RunUntil(() => Weapons.allWeapons.Count == 3));
	}

	[Fact]
	public void RobberWalksClimbsAFittedLadderFallsOffItsWallAndRegenerates()
	{
		Enter();
		Begin("Robber");
		Vector3 spawn = Me.position;
		// These are the robber spawn ranges; the respawn in KilledRobberGetsTheDiePanelAndRespawns
		// checks the same x range.
		Assert.InRange(spawn.x, -24f, -16f);
		Assert.InRange(spawn.z, -4f, 2f);
		Assert.Equal(0, Player.m_STProps[(int)CRPropType.PropSword].PropNum);
		Stick.AxisY = -1f;
		Engine.RunSeconds(1f);
		Stick.AxisY = 0f;
		// Walking backwards for a second covers about 3 units, the robber speed also checked in
		// TheTeamTakenInTheLobbySetsTheWalkingSpeed.
		Assert.InRange(spawn.z - Me.position.z, 2.7f, 3.3f);
		Assert.True(Obj("ExampleCharacter/PlayerFoot").audio.isPlaying);
		WalkOnto(Lone(CRPropType.PropLadder));
		Assert.True(Holds("ladder"));
		// Walking into the wall here without a placed ladder has to leave the player on the
		// ground.
		Put(-1f, 0f, -8f);
		Stick.AxisY = 1f;
		Engine.RunSeconds(1f);
		Assert.Equal(0f, Me.position.y, 2);
		Click(Bottom + "/Button(Use)");
		// Use places the held ladder as the wall's Ladder3 and spends it, after which the player
		// climbs above 2 units within 5 seconds.
		Assert.True(Obj("LadderStaticBox/Ladder3").GetComponent<CRLadder>().isVisible);
		Assert.Equal(0, Player.m_STProps[(int)CRPropType.PropLadder].PropNum);
		Assert.True(RunUntil(() => Me.position.y > 2f, 5f));
		// Pushed left on the ladder, the player moves to his left.
		Stick.AxisX = -1f;
		Stick.AxisY = 0f;
		Vector3 at = Me.position;
		Engine.Frames(2);
		// This projects the two-frame move on the player's right axis, his local +x turned to
		// world. A value below -0.1 means he moved to his left whichever way he faces.
		Assert.True(Vector3.Dot(Me.position - at, Me.TransformDirection(new Vector3(1f, 0f, 0f))) < -0.1f);
		Stick.AxisX = 0f;
		Stick.AxisY = 1f;
		Assert.True(RunUntil(() => Me.position.y > 6.9f, 5f));
		// Reaching the top above 6.9 costs no blood. Walking off the wall then drops the player to
		// 0, leaves 10 to 35 blood, and regeneration adds 4 to 6 points over the next 3.1 seconds.
		Assert.Equal(100, Player.getBlood());
		Assert.True(RunUntil(() => Me.position.y == 0f, 5f));
		Stick.AxisY = 0f;
		Engine.Step();
		int fallen = Player.getBlood();
		Assert.InRange(fallen, 10, 35);
		Engine.RunSeconds(3.1f);
		Assert.InRange(Player.getBlood() - fallen, 4, 6);
	}

	[Fact]
	public void JumpButtonMakesThePlayerJumpAndLand()
	{
		Enter();
		Click(Bottom + "/Button(Jump)");
		float top = 0f;
		// Samples the height over 15 frames and keeps the peak, which must pass 0.3. After 1.5
		// more seconds the player must be back at 0.
		for (int i = 0; i < 15; i++)
		{
			Engine.Step();
			top = Mathf.Max(top, Me.position.y);
		}
		Assert.True(top > 0.3f);
		Engine.RunSeconds(1.5f);
		Assert.Equal(0f, Me.position.y, 2);
	}

	[Fact]
	public void FirstPersonHandsWearTheSkinThenTheCopsHandAndWeaponsTheThemesMeshes()
	{
		string skin = GrowthManagerKit.GetAllSkinNameList()[3];
		// The skin and theme are stored before Enter because the scene reads them from PlayerPrefs
		// when it loads.
		PlayerPrefs.SetString("CurSettedSkin", skin);
		PlayerPrefs.SetInt("CurTheme", (int)CRThemeType.ThemeChristmas);
		Enter("CRScene3");
		Material hand = Obj(Hand + "/handright1_new").renderer.sharedMaterial;
		Assert.Equal(GrowthManagerKit.GetSkinItemInfoByName(skin).mHeadMaterialName, hand.mainTexture.name);
		Begin("Cop");
		Assert.Equal("CopHand2", hand.mainTexture.name);
		// The bow's hand shares the same material object, so the cop texture set on it shows on
		// both hands.
		Assert.Same(hand, Obj(Hand.Replace("/Hand/", "/Bow/") + "/handright1_new").renderer.sharedMaterial);
		string sword = Hand.Replace("/Hand/", "/Sword/") + "/";
		Assert.True(Obj(sword + "jianChristmas").renderer.enabled);
		Assert.False(Obj(sword + "jian").renderer.enabled || Obj(sword + "jianPirate").renderer.enabled);
		Assert.False(Obj(sword + "jianPirate/dao_L").activeSelf);
	}

	[Theory]
	[InlineData("Cop", 4.5f)]
	[InlineData("Robber", 3f)]
	public void TheTeamTakenInTheLobbySetsTheWalkingSpeed(string team, float speed)
	{
		Enter();
		Begin(team);
		Put(2f, 0f, -4f);
		Vector3 start = Me.position;
		Stick.AxisY = 1f;
		Engine.RunSeconds(1f);
		// This is a tolerance of one decimal place on the distance walked in one second: 4.5 for
		// cops and 3 for robbers.
		Assert.Equal(speed, Vector3.Distance(Me.position, start), 1);
	}

	[Fact]
	public void SprintPotionIsOpenedThenUsedAndCoolsDownOver300Seconds()
	{
		Enter();
		const string open = Bottom + "/Button(OpenPotion)", use = Bottom + "/Button(UsePotion)";
		Click(use);
		// Using the potion before it is opened only shows the tip.
		Assert.True(Active(Bottom + "/Tip(UsePotion)"));
		Click(open);
		// Opening the potion leaves 2 on its label and disables the open button.
		Assert.Equal("2", Text(open + "/Label"));
		Assert.False(Obj(open).GetComponent<UIImageButton>().isEnabled);
		Click(use);
		Put(2f, 0f, -4f);
		float z = Me.position.z;
		Stick.AxisY = 1f;
		Engine.RunSeconds(1f);
		Assert.InRange(Me.position.z - z, 4.6f, 5.6f);
		Engine.RunSeconds(5f);
		z = Me.position.z;
		Engine.RunSeconds(1f);
		Assert.InRange(Me.position.z - z, 2.7f, 3.3f);
		// The cooldown is read 7 seconds after use (1 + 5 + 1), so the fill is 1 - 7/300 ≈ 0.977,
		// checked to two places. The first second walks 4.6 to 5.6 units, and the second after 6
		// seconds is back to about 3.
		Assert.Equal(1f - 7f / 300f, Obj(use + "/Sprite(Front)").GetComponent<UISprite>().fillAmount, 2);
		Assert.True(Obj(open).GetComponent<UIImageButton>().isEnabled);
	}

	[Fact]
	public void ChatTextShowsPhrasesCommandsAndFilteredMessagesAndCanBeHidden()
	{
		Enter();
		string nick = M.GetMyNickName();
		Click(Top + "/Button(Chat)");
		Click(Chat + "/Button(QuickPhrase1)");
		Click(Bar + "/Button(QuickCommand1)");
		Obj(Chat + "/Input(Message)").GetComponent<UIInput>().text = "no shit here";
		Click(Chat + "/Button(Send)");
		// The last three chat lines must be the quick phrase, the quick command and the typed
		// message, with the filtered word shown as four asterisks. The input must be cleared after
		// sending.
		Assert.EndsWith(nick + " : Free Me Plz!\n" + nick + " : Dance!\n" + nick + " : no **** here", Text(ChatText));
		Assert.Equal("", Obj(Chat + "/Input(Message)").GetComponent<UIInput>().text);
		Click(Top + "/Button(PushChatText)");
		Assert.False(Active(ChatText));
		Assert.Equal("PushChatText", Obj(Top + "/Button(PushChatText)/Sprite").GetComponent<UISprite>().spriteName);
		Click(Top + "/Button(PushChatText)");
		Assert.True(Active(ChatText));
	}

	[Fact]
	public void CommandBarPopsAndPushesAndItsCommandsPlayEmotes()
	{
		Enter();
		Click("UIRoot/Button(PopCommand)");
		Assert.False(Active("UIRoot/Button(PopCommand)"));
		Engine.RunSeconds(0.3f);
		// The bar slides in to x 0 within 0.3 seconds, and after Push it slides back to 0.3.
		Assert.Equal(0f, Obj(Bar).transform.localPosition.x, 3);
		Click(Bar + "/Button(ExecuteCommand1)");
		Assert.True(Obj("ExampleCharacter/LookObject/Main Camera").animation.IsPlaying("PlayerDance"));
		Assert.Equal(CRActionStatus.Dance, M.myPlayerInfo.mActionStatus);
		Engine.RunSeconds(1.7f);
		// The dance emote must be over and the player idle again 1.7 seconds after it starts.
		Assert.Equal(playerActionState.idle, CRJoyStickController.mInstance.actionState);
		Click(Bar + "/Button(PushCommand)");
		Engine.RunSeconds(0.3f);
		Assert.Equal(0.3f, Obj(Bar).transform.localPosition.x, 3);
		Assert.True(Active("UIRoot/Button(PopCommand)"));
	}

	[Fact]
	public void FireButtonSwingsTheHeldWeaponAtMostOncePerFireRate()
	{
		Enter();
		Animation hand = Obj(Hand).animation;
		Click(Bottom + "/Button(Fire)");
		Assert.True(hand.IsPlaying("Attack"));
		Engine.RunSeconds(0.2f);
		Click(Bottom + "/Button(Fire)");
		Engine.RunSeconds(0.3f);
		// The click at 0.2 seconds fell inside the fire interval and started no swing, so by 0.5
		// seconds the first swing has ended. The third click swings again.
		Assert.False(hand.IsPlaying("Attack"));
		Click(Bottom + "/Button(Fire)");
		Assert.True(hand.IsPlaying("Attack"));
		// Still answered after the UI's input script is disabled and enabled again.
		CRUIEventInteract input = Obj("UIRoot").GetComponent<CRUIEventInteract>();
		input.enabled = false;
		input.enabled = true;
		Engine.RunSeconds(0.5f);
		// Firing while walking diagonally keeps the walking speed.
		Stick.AxisX = 0.6f;
		Stick.AxisY = 0.8f;
		Engine.Step();
		Vector3 start = Me.position;
		Engine.Step();
		float walked = Vector3.Distance(Me.position, start);
		start = Me.position;
		Click(Bottom + "/Button(Fire)");
		Assert.True(hand.IsPlaying("Attack"));
		Assert.Equal(walked, Vector3.Distance(Me.position, start), 3);
	}

	[Fact]
	public void BowLabelCountsTheArrowsShotInTheRound()
	{
		Enter();
		Begin("Cop");
		Assert.True(Holds("bow"));
		Engine.Step();
		// The label reads shots left, then total. One shot takes it from 100 to 99.
		Assert.Equal("100 | 100", Text("UIRoot/arrowAmount"));
		Click(Bottom + "/Button(Fire)");
		Engine.Step();
		Assert.Equal("99 | 100", Text("UIRoot/arrowAmount"));
	}

	[Fact]
	public void PropButtonShowingAWeaponSwitchesToIt()
	{
		Enter();
		Begin("Cop");
		Assert.True(Holds("bow"));
		string slot = null;
		// SlotShowing is assigned inside the condition, so the slot it found is kept for the
		// click.
		Assert.True(RunUntil(() => (slot = SlotShowing("sword_0")) != null, 2f), "no prop button shows the sword");
		Click(slot);
		Assert.True(Holds("sword"));
	}

	static string SlotShowing(string icon)
	{
		// This checks buttons Prop1 to Prop5 and returns the first whose sprite is the icon and
		// whose label is not empty.
		for (int i = 1; i <= 5; i++)
		{
			string slot = Bottom + "/Button(Prop" + i + ")";
			if (Obj(slot + "/Sprite").GetComponent<UISprite>().spriteName == icon && Text(slot + "/Label") != "") return slot;
		}
		return null;
	}

	[Fact]
	public void PauseStopsWeaponsAndMovesResumeAndRestartPlayOn()
	{
		Enter();
		Animation hand = Obj(Hand).animation;
		Click(Top + "/Button(Pause)");
		Assert.True(Active("UIRoot/Panel(Pause)"));
		Click(Bottom + "/Button(Fire)");
		float z = Me.position.z;
		Stick.AxisY = 1f;
		Engine.Frames(10);
		// While paused, both the fire click and ten frames of held stick must do nothing.
		Assert.False(hand.IsPlaying("Attack"));
		Assert.Equal(z, Me.position.z);
		Click("UIRoot/Panel(Pause)/Button(Resume)");
		Assert.False(Active("UIRoot/Panel(Pause)"));
		// The stick is still held, so right after Resume the attack is playing and the player has
		// moved forward.
		Assert.True(hand.IsPlaying("Attack"));
		Assert.True(Me.position.z > z);
		Click(Top + "/Button(Pause)");
		Assert.Equal(CRGameState.GamePause, CRGame.mInstance.m_Gamestate);
		Click("UIRoot/Panel(Pause)/Button(Restart)");
		Assert.Equal(CRGameState.InGame, CRGame.mInstance.m_Gamestate);
		// Restart must leave the game running and the time scale back at 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void QuitLeavesTheRoomForTheMainMenu()
	{
		Enter();
		Click(Top + "/Button(Pause)");
		Click("UIRoot/Panel(Pause)/Button(Quit)");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(PhotonNetwork.connected);
		Assert.Null(CRMultiplayerManager.mInstance);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EveryPausePanelButtonUnpauses()
	{
		Enter();
		Transform panel = Obj("UIRoot/Panel(Pause)").transform;
		var buttons = new List<string>();
		// All the button names are collected before clicking, because a button such as Quit leaves
		// the level. The loop then enters again whenever CRGame is gone.
		for (int i = 0; i < panel.childCount; i++) buttons.Add(panel.GetChild(i).name);
		foreach (string button in buttons)
		{
			if (CRGame.mInstance == null) Enter();
			Click(Top + "/Button(Pause)");
			Click("UIRoot/Panel(Pause)/" + button);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void AmbientSoundsPlayOnTheirCyclesAndTheChristmasHallEvery26Seconds()
	{
		Enter("CRScene2");
		int frame = Time.frameCount;
		AudioSource yushi = Obj("Audio/yushi").audio, hall = Obj("Audio/HallChritsmas").audio;
		// Stepping until 148 frames have run since the start leaves yushi silent, and the next
		// frame starts it.
		Engine.Frames(148 - frame);
		Assert.False(yushi.isPlaying);
		Engine.Step();
		Assert.True(yushi.isPlaying);
		Engine.Frames(300);
		Assert.True(Obj("Audio/feng").audio.isPlaying && Obj("Audio/migong").audio.isPlaying);
		Assert.False(hall.isPlaying);
		// Time.time is subtracted so the check lands just after 26 seconds of game time, whatever
		// time has already run.
		Engine.RunSeconds(26.2f - Time.time);
		Assert.True(hall.isPlaying);
	}

	[Fact]
	public void HostSpawnsTheRoundPropsAndTimersOpenChestsAndAddBombsAndValves()
	{
		Enter();
		Func<CRPropType, int> count = t => Props.FindAll(p => p.m_Proptype == t).Count;
		// The host spawns 17 props at the start: 6 ladders, 4 swords, 4 clubs and 3 valves, plus
		// others not counted here.
		Assert.Equal(17, Props.Count);
		Assert.Equal(6, count(CRPropType.PropLadder));
		Assert.Equal(4, count(CRPropType.PropSword));
		Assert.Equal(4, count(CRPropType.PropClub));
		Assert.Equal(3, count(CRPropType.PropValve));
		Assert.False(Obj("PropBoxs/PropChestBox1").collider.enabled);
		// The chest opens just after 5 seconds, a bomb appears after 120 seconds, and a fourth
		// valve appears after 180 seconds, all counted from game start.
		Engine.RunSeconds(5.1f - Time.time);
		Assert.True(Obj("PropBoxs/PropChestBox1").collider.enabled);
		Assert.True(Obj("PropBoxs/PropChestBox1/BeginLooking").renderer.enabled);
		Engine.RunSeconds(120.1f - Time.time);
		Assert.Equal(1, count(CRPropType.PropBomb));
		Engine.RunSeconds(180.1f - Time.time);
		Assert.Equal(4, count(CRPropType.PropValve));
	}

	[Fact]
	public void OnlyTheHostSpawnsProps()
	{
		JoinAsClient("CRScene2");
		Engine.RunSeconds(180.1f - Time.time);
		Assert.Equal(CRServerOrClient.Client, M.myPlayerInfo.mServerOrClient);
		// Even after 180 seconds a client spawns nothing, and its chest collider is already
		// enabled, unlike the host's before 5 seconds.
		Assert.Empty(Props);
		Assert.True(Obj("PropBoxs/PropChestBox1").collider.enabled);
	}

	[Fact]
	public void PlayerWhoJoinedPicksUpAPropTheHostMade()
	{
		RoomClient bob = JoinAsClient("CRScene2");
		// Bob, the host here, sends a prop-create event. The game must spawn exactly that one
		// prop, which, once walked over, gives a held sword.
		bob.RaiseEvent(CRSynEvent.EV_PROP_CREATE, new[] { "0", "2", "(0.0, 0.0, 3.0)", "(0.0, 0.0, 0.0, 1.0)", "0" });
		Assert.True(RunUntil(() => Props.Count == 1));
		WalkOnto(Props[0]);
		Assert.Equal(1, Player.m_STProps[(int)CRPropType.PropSword].PropNum);
		Assert.True(Holds("sword"));
	}

	[Fact]
	public void WalkedOverSwordIsHeldThrownAsTheClassicPropAndPickedUpAgain()
	{
		Enter();
		Begin("Robber");
		WalkOnto(Lone(CRPropType.PropSword));
		Assert.Equal(1, Player.m_STProps[(int)CRPropType.PropSword].PropNum);
		Assert.True(Holds("sword"));
		// The thrown sword becomes a PropSword(Clone) added last to the prop list. After a second
		// the player holds his hand again, and walking onto the thrown sword gives the sword back.
		Put(5f, 0f, 25f);
		Click(Bottom + "/Button(Use)");
		Assert.Equal(0, Player.m_STProps[(int)CRPropType.PropSword].PropNum);
		CRProp thrown = Props[Props.Count - 1];
		Assert.Equal("PropSword(Clone)", thrown.name);
		Engine.RunSeconds(1f);
		Assert.True(Holds("hand"));
		WalkOnto(thrown);
		Assert.Equal(1, Player.m_STProps[(int)CRPropType.PropSword].PropNum);
		Assert.True(Holds("sword"));
	}

	[Fact]
	public void HandHitOpensAPropBoxThatDropsARandomProp()
	{
		Enter();
		int before = Props.Count;
		Put(2f, 0f, -9.5f);
		int seed = 0;
		// This finds the first seed from 1 upwards whose first Random.Range(1, 5) is 2, then sets
		// that seed again so the draw repeats during the hit.
		do UnityEngine.Random.seed = ++seed; while (UnityEngine.Random.Range(1, 5) != 2);
		UnityEngine.Random.seed = seed;
		Click(Bottom + "/Button(Fire)");
		CRPropBox box = Obj("PropBoxs/PropBox2").GetComponent<CRPropBox>();
		// The hit kills PropBox2, disables its collider and adds exactly one prop.
		Assert.Equal(CRLifeState.Died, box.PropBoxLifeState);
		Assert.False(box.collider.enabled);
		Assert.Equal(before + 1, Props.Count);
	}

	[Fact]
	public void HitsHurtOnlyInTheRoundAndFlashTheScreen()
	{
		Enter();
		GUITexture flash = Obj("MainScene/BloodScreenEffect").GetComponent<GUITexture>();
		Hit(30);
		// A hit before the round starts changes nothing. In the round, 30 damage takes 100 to 70
		// and turns on the blood flash, which is off again after 0.2 seconds.
		Assert.Equal(100, Player.getBlood());
		Begin("Robber");
		Hit(30);
		Assert.Equal(70, Player.getBlood());
		Assert.True(flash.enabled);
		Engine.RunSeconds(0.2f);
		Assert.False(flash.enabled);
	}

	[Fact]
	public void KilledRobberGetsTheDiePanelAndRespawns()
	{
		Enter();
		Begin("Robber");
		Hit(100);
		Engine.Step();
		Assert.True(Active("UIRoot/Panel(Die)"));
		// A killed robber is moved to (0, 0, -40), and the chat ends with his name and "was
		// killed!". Respawn restores full blood and puts him back inside the robber spawn range.
		Assert.True(Vector3.Distance(new Vector3(0f, 0f, -40f), Me.position) < 0.01f);
		Assert.EndsWith(M.GetMyNickName() + " was killed!", Text(ChatText));
		Click("UIRoot/Panel(Die)/Button(Respawn)");
		Assert.False(Active("UIRoot/Panel(Die)"));
		Assert.Equal(100, Player.getBlood());
		Assert.Equal(CRLifeState.Live, Player.getLifeState());
		Assert.InRange(Me.position.x, -24f, -16f);
	}

	[Fact]
	public void KilledCopLosesTheRoundToTheRobbers()
	{
		Enter();
		Begin("Cop");
		Hit(200);
		Engine.Step();
		// A killed cop is moved to (4, 0, -40) instead, and his side loses: the Lose panel appears
		// and the Win panel does not.
		Assert.True(Vector3.Distance(new Vector3(4f, 0f, -40f), Me.position) < 0.01f);
		Assert.True(RunUntil(() => Active("UIRoot/Panel(Lose)"), 30f));
		Assert.False(Active("UIRoot/Panel(Win)"));
	}

	[Fact]
	public void TimeoutWinsForCopsNextRoundFollowsAndRobbersLoseThenTheHall()
	{
		Enter();
		Begin("Cop");
		// The round's last second (the shortest round lasts 15 minutes).
		M.mGameRoundTimeRest = 1f;
		Assert.True(RunUntil(() => Active("UIRoot/Panel(Win)"), 30f));
		// A cop's timeout win stores VictoryNumber 1 in PlayerPrefs, and a later robber loss must
		// leave it at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("VictoryNumber", 0));
		Assert.True(Obj("GameManager").audio.isPlaying);
		CRMultiplayerManager first = M;
		Click("UIRoot/Panel(Win)/Button(NextRound)");
		Assert.True(RunUntil(() => Obj("UIRoot/Panel(Win)") != null && !Active("UIRoot/Panel(Win)"), 30f));
		// Next round keeps the same manager and closes the door again (-1).
		Assert.Same(first, M);
		Assert.Equal(-1, M.mEDoorOpenOrClose);
		Begin("Robber");
		M.mGameRoundTimeRest = 1f;
		Assert.True(RunUntil(() => Active("UIRoot/Panel(Lose)"), 30f));
		Assert.Equal(1, PlayerPrefs.GetInt("VictoryNumber", 0));
		Click("UIRoot/Panel(Lose)/Button(Hall)");
		Assert.Equal("MultiplayerSelect", Application.loadedLevelName);
	}

	[Fact]
	public void ExplodedJailShowsItsEndAnimationBeforeTheRobbersWin()
	{
		Enter();
		Begin("Robber");
		RoomClient bob = Joined("CRScene1");
		// Bob reports the bomb. After he leaves, 15.1 seconds later the bomb camera replaces the
		// main camera with the fire effect. The Win panel is still hidden 7 seconds after that and
		// shows within 10 more.
		bob.RaiseEvent(CRSynEvent.EV_BOMB, "True");
		Assert.True(RunUntil(() => CRGameInfo.mInstance.BombOne));
		bob.LeaveRoom();
		Engine.RunSeconds(15.1f);
		Assert.True(Obj("AnimationCamera/BombCamera").camera.enabled);
		Assert.False(Obj("ExampleCharacter/LookObject/Main Camera").camera.enabled);
		Assert.True(Active("AnimationCamera/FireEffect"));
		Engine.RunSeconds(7f);
		Assert.False(Active("UIRoot/Panel(Win)"));
		Assert.True(RunUntil(() => Active("UIRoot/Panel(Win)"), 10f));
	}

	[Fact]
	public void RemotePlayerShowsHisBloodBarNameAndClassicHands()
	{
		Enter("CRScene3");
		RoomClient bob = Joined("CRScene3");
		bob.RaiseEvent(CRMultiplayerManager.EV_PLAYER_INFO, BobsInfo(bob.Id, CRTeamType.Robber));
		string avatar = "RemotePlayer" + bob.Id;
		Assert.True(RunUntil(() => Obj(avatar + "/BloodBar/Name") != null && Obj(avatar + "/BloodBar/Name").GetComponent<TextMesh>().text == "Bob"));
		Transform blood = Obj(avatar + "/BloodBar/Blood").transform;
		// 60 of 100 blood gives scale 0.6. If the full bar spans -0.5 to 0.5, centring it at -0.2
		// keeps its left end at -0.5.
		Assert.Equal(0.6f, blood.localScale.x, 3);
		Assert.Equal(-0.2f, blood.localPosition.x, 3);
		// BobsInfo gives the classic theme, so only the plain hand is active on the avatar.
		Assert.True(Active(avatar + "/Capsule/handother/handright/hand"));
		Assert.False(Active(avatar + "/Capsule/handother/handrightThemeChristmas"));
		Assert.False(Active(avatar + "/Capsule/handother/handrightThemePirate"));
	}
}
