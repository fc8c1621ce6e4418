/*
 * Drives the local and worldwide multiplayer selection scenes through their UI and checks what
 * each click or tap leads to: which map image shows, which scene loads, which room the player ends
 * up in, and what the loading label says when joining or creating fails. Rooms other than the
 * player's are made by separate raw clients through Host, and list entries are found by their room
 * label through Entry. Time moves only through Engine.Step, Engine.RunSeconds and RunUntil, so
 * timed messages are checked at exact simulated moments. Worldwide tests need the room server
 * running before the scene loads, which LoadWorldwide ensures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SelectTests : GameTest
{
	/// <summary>
	/// Hierarchy paths used for every lookup, so renaming a panel in the scene breaks each test
	/// that uses its constant.
	/// </summary>
	const string Select = "UIRoot/UIRoot(Local)/Panel(Select)";
	const string Guide = "UIRoot/UIRoot(Local)/Panel(Guide)";
	const string RoomChoice = "UIRoot/UIRoot(WorldWide)/Panel(RoomChoice)";
	const string Create = "UIRoot/UIRoot(WorldWide)/Panel(RoomCreate)";
	const string Loading = "UIRoot/UIRoot(Loading)";
	const string LoadingLabel = Loading + "/Label(Loading)";

	static string Unique()
	{
		// "N" formats the GUID as 32 hex digits with no dashes, so this yields names like
		// "sel-3f2a9c1b"; random names keep rooms made by one test from matching another test's
		// entries or name checks.
		return "sel-" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	/// <summary>A room made by a second player as the game makes them (map, version, roundtime listed).</summary>
	RoomClient Host(string room, string map, string roundTime, int max, string version = null)
	{
		RoomClient c = Raw();
		// The version defaults to the game's own version string so the room passes the list's
		// version filter; passing another version, as the room list test does with "0.9", makes a
		// room the list must hide.
		var props = new Dictionary<string, string> { { "map", map }, { "version", version ?? UserDataController.GetStrVersion() }, { "roundtime", roundTime } };
		c.CreateRoom(room, max, props, new[] { "map", "version", "roundtime" });
		// Waiting for "joined" makes sure the room exists before the caller loads the selection
		// scene; a null result fails the test here instead of later.
		Assert.NotNull(c.WaitFor("joined"));
		return c;
	}

	static CNRRoomInfo Entry(string room)
	{
		// Scans every CNRRoomInfo under the rooms grid and matches on the Label(Room) text,
		// returning null while the room is not listed, which callers poll with RunUntil.
		foreach (CNRRoomInfo e in Obj("UIRoot/View UI(Rooms)/Grid").GetComponentsInChildren<CNRRoomInfo>())
		{
			if (e.transform.Find("Label(Room)").GetComponent<UILabel>().text == room) return e;
		}
		return null;
	}

	static string EntryText(CNRRoomInfo e, string label)
	{
		return e.transform.Find(label).GetComponent<UILabel>().text;
	}

	static void Tap(CNRRoomInfo e)
	{
		// DontRequireReceiver keeps SendMessage from raising an error when nothing handles
		// OnClick; the Step then runs one frame so the tap's effects are visible to the next
		// assertion.
		e.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	static string Tex(string path)
	{
		// The texture name is what tells the tests which map or guide page is shown.
		return Obj(path).GetComponent<UITexture>().mainTexture.name;
	}

	static void LoadWorldwide()
	{
		// Order matters: the server must be up before the scene connects, and tests only start
		// clicking once PhotonNetwork reports a connection.
		StartRoomServer();
		Load("MultiplayerSelect");
		Assert.True(RunUntil(() => PhotonNetwork.connected));
	}

	[Fact]
	public void LocalMapPrevNextThenStartLoadsThatMap()
	{
		StartRoomServer();
		Load("LocalMultiplayerSelect");
		Assert.True(Active(Select));
		Assert.False(Active("UIRoot/UIRoot(WorldWide)"));
		Click(Select + "/Button(MapNext)");
		// The map carousel wraps: Next from map_3 gives map_1, and Pre from map_1 goes back to
		// map_3.
		Assert.Equal("map_3", Tex(Select + "/Texture(Map)"));
		Click(Select + "/Button(MapNext)");
		Assert.Equal("map_1", Tex(Select + "/Texture(Map)"));
		Click(Select + "/Button(MapPre)");
		Assert.Equal("map_3", Tex(Select + "/Texture(Map)"));
		Click(Select + "/Button(Start)");
		Assert.True(Active(Loading));
		// Start shows the loading root first; the scene for map_3, CRScene3, is expected 0.6
		// simulated seconds later.
		Engine.RunSeconds(0.6f);
		Assert.Equal("CRScene3", Application.loadedLevelName);
	}

	[Fact]
	public void RoomListShowsRoomsOfThisVersionWithMapLogoPlayersAndPing()
	{
		string name = Unique(), old = Unique();
		RoomClient bob = Host(name, "CRScene3_1", "20", 5);
		// Same settings but an older version string, so this room must never appear in the list.
		Host(old, "CRScene1_1", "20", 5, "0.9");
		LoadWorldwide();
		Assert.True(RunUntil(() => Entry(name) != null));
		CNRRoomInfo e = Entry(name);
		// A room on CRScene3_1 is listed as "Pirate Ship" with the map_3 sprite, and only the host
		// counts toward "1/5".
		Assert.Equal("Pirate Ship", EntryText(e, "Label(Map)"));
		Assert.Equal("map_3", e.transform.Find("Sprite(Map)").GetComponent<UISprite>().spriteName);
		Assert.Equal("1/5", EntryText(e, "Label(Players)"));
		Assert.Null(Entry(old));
		Assert.True(RunUntil(() => Obj(RoomChoice + "/Sprite(Ping)").GetComponent<UISprite>().spriteName == "ping_5"));
		bob.LeaveRoom();
		// Once the only player leaves, the room must drop out of the list.
		Assert.True(RunUntil(() => Entry(name) == null));
	}

	[Fact]
	public void CreateRoomWithMapPlayersAndSavedRoundTimeStartsIt()
	{
		string name = Unique();
		UserDataController.SetMyRoomName(name);
		UserDataController.SetRoundTimeSetting(58);
		LoadWorldwide();
		Click(RoomChoice + "/Button(Create)");
		Assert.True(Active(Create));
		Assert.False(Active(RoomChoice));
		Click(Create + "/Button(MapNext)");
		Assert.Equal("map_3", Tex(Create + "/Texture(Map)"));
		Click(Create + "/Button(MapPre)");
		Click(Create + "/Button(MapPre)");
		Assert.Equal("map_3", Tex(Create + "/Texture(Map)"));
		// The count stops at 3 going down and at 8 going up; six presses up from 3 would otherwise
		// give 9.
		for (int i = 0; i < 6; i++) Click(Create + "/Button(MaxPlayersSub)");
		Assert.Equal("Max Players : 3", Text(Create + "/Label(MaxPlayers)"));
		for (int i = 0; i < 6; i++) Click(Create + "/Button(MaxPlayersAdd)");
		Assert.Equal("Max Players : 8", Text(Create + "/Label(MaxPlayers)"));
		Assert.Equal("Round Time : 58", Text(Create + "/Label(RoundTime)"));
		// 58 plus three presses would be 61, but the label and the saved setting stop at 60.
		for (int i = 0; i < 3; i++) Click(Create + "/Button(RoundTimeAdd)");
		Assert.Equal("Round Time : 60", Text(Create + "/Label(RoundTime)"));
		Assert.Equal(60, UserDataController.GetRoundTimeSetting());
		// 46 presses down from 60 would reach 14, so the 15 shown proves the lower bound; each
		// change is saved at once, as 16 after one more press shows.
		for (int i = 0; i < 46; i++) Click(Create + "/Button(RoundTimeSub)");
		Assert.Equal("Round Time : 15", Text(Create + "/Label(RoundTime)"));
		Click(Create + "/Button(RoundTimeAdd)");
		Assert.Equal(16, UserDataController.GetRoundTimeSetting());
		Click(Create + "/Button(Start)");
		Assert.True(Active(Loading));
		Assert.True(RunUntil(() => Application.loadedLevelName == "CRScene3_1"));
		Assert.Equal(name, PhotonNetwork.room.name);
		Assert.Equal(8, PhotonNetwork.room.maxPlayers);
		Assert.Equal("CRScene3_1", PhotonNetwork.room.customProperties["map"]);
		// The round time goes into the room as the string "16", not as a number.
		Assert.Equal("16", PhotonNetwork.room.customProperties["roundtime"]);
	}

	[Fact]
	public void TakenRoomNameShowsAlreadyExistThenTheListAgain()
	{
		string name = Unique();
		Host(name, "CRScene1_1", "15", 6);
		UserDataController.SetMyRoomName(name);
		LoadWorldwide();
		Click(RoomChoice + "/Button(Create)");
		Click(Create + "/Button(Start)");
		Assert.True(RunUntil(() => Text(LoadingLabel) == "ROOM NAME ALREADY EXIST!"));
		// A name clash drops the connection; after about four seconds the label resets, the list
		// returns and the client reconnects, seeing the host's room.
		Assert.False(PhotonNetwork.connected);
		Engine.RunSeconds(4.1f);
		Assert.Equal("LOADING...", Text(LoadingLabel));
		Assert.True(Active(RoomChoice));
		Assert.True(RunUntil(() => PhotonNetwork.connected && Entry(name) != null));
	}

	[Fact]
	public void CreateWithNoAnswerIn15sShowsTimeoutThenTheList()
	{
		// A server that welcomes the player and then never answers.
		var mute = new TcpListener(IPAddress.Loopback, 0);
		mute.Start();
		Task.Run(() =>
		{
			try
			{
				TcpClient tcp = mute.AcceptTcpClient();
				var reader = new StreamReader(tcp.GetStream());
				var writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
				reader.ReadLine();
				writer.WriteLine(RoomMessage.Encode(new RoomMessage { Op = "welcome", Actor = 1 }));
				while (reader.ReadLine() != null) { }
			}
			catch (Exception) { }
		});
		try
		{
			// Points the game at the mute listener's random loopback port instead of the usual
			// room server.
			Environment.SetEnvironmentVariable("CR_ROOM_SERVER", "localhost:" + ((IPEndPoint)mute.LocalEndpoint).Port);
			UserDataController.SetMyRoomName(Unique());
			Load("MultiplayerSelect");
			Assert.True(RunUntil(() => PhotonNetwork.connected));
			Click(RoomChoice + "/Button(Create)");
			Click(Create + "/Button(Start)");
			// At 14.8 s the label still reads "LOADING..." and by 15.1 s it has switched to the
			// timeout text, pinning the timeout near 15 seconds.
			Engine.RunSeconds(14.8f);
			Assert.Equal("LOADING...", Text(LoadingLabel));
			Engine.RunSeconds(0.3f);
			Assert.Equal("CONNECTION TIMEOUT...", Text(LoadingLabel));
			Assert.False(PhotonNetwork.connected);
			Engine.RunSeconds(3.1f);
			Assert.Equal("LOADING...", Text(LoadingLabel));
			Assert.True(Active(RoomChoice));
		}
		finally
		{
			PhotonNetwork.Disconnect();
			mute.Stop();
			// Restarts the normal room server so tests run after this one find it again.
			StartRoomServer();
		}
	}

	[Fact]
	public void TappingAListedRoomLoadsItsMapWithItsRoundTime()
	{
		string name = Unique();
		RoomClient bob = Host(name, "CRScene2_1", "42", 4);
		LoadWorldwide();
		Assert.True(RunUntil(() => Entry(name) != null));
		Tap(Entry(name));
		Assert.True(Active(Loading));
		Assert.True(RunUntil(() => Application.loadedLevelName == "CRScene2_1"));
		Assert.Equal(name, PhotonNetwork.room.name);
		// The room's roundtime "42" becomes the saved setting and 42 × 60 = 2520 seconds of
		// remaining round time in the manager.
		Assert.Equal(42, UserDataController.GetRoundTimeSetting());
		Assert.Equal(42 * 60f, CRMultiplayerManager.mInstance.mGameRoundTimeRest);
		Assert.NotNull(bob.WaitFor("playerJoined"));
	}

	[Fact]
	public void TappingARoomThatFilledUpShowsRoomFullAndKeepsTheLink()
	{
		string name = Unique();
		Host(name, "CRScene1_1", "15", 2);
		LoadWorldwide();
		Assert.True(RunUntil(() => Entry(name) != null));
		Raw().JoinRoom(name);
		// A second raw client fills the two-seat room, and the test waits until the list shows
		// "2/2" before tapping.
		Assert.True(RunUntil(() => EntryText(Entry(name), "Label(Players)") == "2/2"));
		Tap(Entry(name));
		Assert.True(RunUntil(() => Text(LoadingLabel) == "SELECTED ROOM IS FULL!"));
		Assert.True(PhotonNetwork.connected);
		// A full room leaves the player connected but in no room, and the scene does not change.
		Assert.Null(PhotonNetwork.room);
		Engine.RunSeconds(3.1f);
		Assert.Equal("LOADING...", Text(LoadingLabel));
		Assert.True(Active(RoomChoice));
		Assert.Equal("MultiplayerSelect", Application.loadedLevelName);
	}

	[Fact]
	public void GuidePagesWrapBothWaysAndBackReturnsToMaps()
	{
		Load("LocalMultiplayerSelect");
		Click(Select + "/Button(Guide)");
		// The guide and map panels swap through UIPanel.enabled rather than by deactivating their
		// objects.
		Assert.True(Obj(Guide).GetComponent<UIPanel>().enabled);
		Assert.False(Obj(Select).GetComponent<UIPanel>().enabled);
		// Starting on guide_1, the two pages wrap both ways: Next twice gives guide_2 then
		// guide_1, and Pre twice does the same.
		string[] expected = { "guide_2", "guide_1", "guide_2", "guide_1" };
		string[] buttons = { "GuideNext", "GuideNext", "GuidePre", "GuidePre" };
		for (int i = 0; i < 4; i++)
		{
			Click(Guide + "/Button(" + buttons[i] + ")");
			Assert.Equal(expected[i], Tex(Guide + "/GuideTexture"));
		}
		Click(Guide + "/Button(GuideBack)");
		Assert.False(Obj(Guide).GetComponent<UIPanel>().enabled);
		Assert.True(Obj(Select).GetComponent<UIPanel>().enabled);
	}

	[Fact]
	public void LocalBackGoesToMainMenuAndFreeRunMapsLoad()
	{
		Load("LocalMultiplayerSelect");
		Click(Select + "/Button(FreeRun4)");
		// FreeRun buttons load their scene at once, with no loading delay, while Back goes through
		// the loading root first.
		Assert.Equal("FreeRun4", Application.loadedLevelName);
		Load("LocalMultiplayerSelect");
		Click(Select + "/Button(FreeRun3)");
		Assert.Equal("FreeRun3", Application.loadedLevelName);
		Load("LocalMultiplayerSelect");
		Click(Select + "/Button(Back)");
		Assert.True(Active(Loading));
		Engine.RunSeconds(0.3f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void WorldwideBackButtonsReturnToTheListThenLeaveOffline()
	{
		LoadWorldwide();
		Click(RoomChoice + "/Button(Create)");
		Click(Create + "/Button(Back)");
		Assert.True(Active(RoomChoice));
		Assert.False(Active(Create));
		Assert.True(Active("UIRoot/View UI(Rooms)"));
		Click(RoomChoice + "/Button(Back)");
		// Back on the list disconnects before MainMenu loads 0.3 seconds later.
		Assert.False(PhotonNetwork.connected);
		Engine.RunSeconds(0.3f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
