/*
 * Checks cops-and-robbers multiplayer from this client's side: how the level reacts to raw events
 * Bob raises, and which events it sends back, which Heard pulls from Bob's receive queue. Join
 * prepares every test by creating Bob, loading the map, waiting for a two-player room with the
 * expected master role and clearing Bob's queue. Tell rebuilds Bob's whole player-info array from
 * defaults, so each call states only the fields under test, addressed by the index constants.
 * Events cross the server asynchronously, so most checks wait through RunUntil, which is given a
 * condition and, in places, a time limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The level in a room of the loopback server with a second player, Bob: a raw RoomClient speaking
/// the manager's own events (player info, game state, door, results, chat, peer messages, shared changes).
/// </summary>
public class NetworkTests : GameTest
{
	/// <summary>
	/// Positions in Bob's 17-field player-info array that tests override through Tell. Tell fills
	/// index 0 with Bob's id, 1 with his nickname and 8 with his team itself.
	/// </summary>
	const int Life = 3, Pos = 4, Rot = 5, Act = 6, Weapon = 7, Theme = 9, Skin = 10, Pilot = 12, Status = 13;
	/// <summary>
	/// Both prefixes end in a slash so a button name can be appended directly.
	/// </summary>
	const string Lobby = "UIRoot/Panel(Lobby)/", Bottom = "UIRoot/Panel(BottomBar)/";
	/// <summary>
	/// Assigned by Join in every test; xUnit builds a new class instance per test, so no Bob
	/// carries over.
	/// </summary>
	RoomClient bob;

	/// <summary>
	/// These look objects up on every call instead of caching them, so they stay valid across the
	/// scene reloads done by Join and NextRound.
	/// </summary>
	static CRMultiplayerManager M { get { return CRMultiplayerManager.mInstance; } }
	static CRPlayerInfo Me { get { return M.myPlayerInfo; } }
	static Transform Player { get { return GameObject.Find("ExampleCharacter").transform; } }
	static VCAnalogJoystickBase Stick { get { return VCAnalogJoystickBase.GetInstance("stick"); } }
	/// <summary>
	/// Bob's avatar is found by his id; it is null until his player info has been applied and again
	/// after he leaves.
	/// </summary>
	GameObject Avatar() { return GameObject.Find("RemotePlayer" + bob.Id); }
	static CRDoorState Door(int i) { return Obj("Skookum-house1/doors/Door" + i).GetComponent<CRDoor>().m_Doorstate; }
	static string Selected() { return GameObject.FindWithTag("WeaponManager").GetComponent<CRWeaponManager>().SelectedWeapon.weaponName; }
	static string Chat() { return Text("UIRoot/Label(ChatText)"); }

	/// <summary>The map's level joins (or makes) the room of its name; Bob joins after it, or makes the room first.</summary>
	void Join(string map = "CRScene1", bool bobFirst = false)
	{
		bob = Raw();
		// The last test's room may linger a moment on the server.
		Assert.True(!bobFirst || RunUntil(() => bob.CreateRoom(map, 0, new Dictionary<string, string>(), null, true, false)
			&& bob.WaitFor("joined", 200) != null));
		Load(map);
		// If Bob made the room he is master, so this client must not be; otherwise this client
		// created it and must be master.
		Assert.True(RunUntil(() => PhotonNetwork.room != null && PhotonNetwork.isMasterClient != bobFirst));
		if (!bobFirst)
		{
			bob.JoinRoom(map);
			Assert.NotNull(bob.WaitFor("joined"));
		}
		// Both players must be listed before Bob can see this client's events.
		Assert.True(RunUntil(() => PhotonNetwork.playerList.Length == 2));
		Engine.Frames(3);
		// Emptied so Heard only sees traffic that follows the setup.
		bob.Received.Clear();
	}

	/// <summary>Bob's player info (string[17]) with the given fields changed.</summary>
	void Tell(CRTeamType team, params (int, object)[] set)
	{
		// Defaults: Bob is at (5, 0, -5) with identity rotation, and the skin is the second entry
		// in the skin list. The death test relies on that x of 5.
		string[] info = { bob.Id.ToString(), "Bob", "100", "0", "(5.0, 0.0, -5.0)", "(0.0, 0.0, 0.0, 1.0)", "0", "0",
			((int)team).ToString(), "0", GrowthManagerKit.GetAllSkinNameList()[1], "False", "False", "0", "-1", "0", "0" };
		foreach ((int i, object v) in set)
		{
			// Enums are sent as their integer text; anything else uses ToString, so true becomes
			// "True".
			info[i] = v is Enum ? Convert.ToInt32(v).ToString() : v.ToString();
		}
		// Every call sends the full array, so any field not passed reverts to its default; the
		// death test's last Tell brings Bob back to life this way.
		bob.RaiseEvent(CRMultiplayerManager.EV_PLAYER_INFO, info);
	}

	/// <summary>Runs frames until Bob gets an event of that code whose "|a|b|" content holds part.</summary>
	RoomMessage Heard(byte code, string part)
	{
		RoomMessage found = null;
		RunUntil(() =>
		{
			RoomMessage m;
			// Non-matching messages are dequeued and dropped, so a later Heard cannot find them.
			// Dequeuing stops at the first match, which leaves later messages queued.
			while (found == null && bob.Received.TryDequeue(out m))
			{
				string[] c = m.List ?? new[] { m.Text };
				// Wrapping the fields in bars lets "|1|" match a whole field only. For example,
				// ["2","1","2"] becomes "|2|1|2|". A message without a list counts as one field
				// holding its Text.
				if (m.Op == "event" && m.Code == code && ("|" + string.Join("|", c) + "|").Contains(part)) found = m;
			}
			return found != null;
		}, 5f);
		// Null if nothing matched within five seconds, since the RunUntil result is ignored;
		// callers assert NotNull.
		return found;
	}

	void RoundStartedByBob()
	{
		bob.RaiseEvent(CRMultiplayerManager.EV_DOOR, "1");
		// The tests treat 1 as a running round; 0 means the entrance is shown and -1 means
		// neither.
		Assert.True(RunUntil(() => M.mEDoorOpenOrClose == 1));
	}

	static void MoveTo(float x, float z)
	{
		Player.position = new Vector3(x, 0f, z);
		// One step lets the scene react to the new position before the caller's next assertion.
		Engine.Step();
	}

	/// <summary>Bob drops a prop where this player stands; the Server's player takes it and holds it.</summary>
	void Pick(CRPropType type, string weapon)
	{
		// The prop gets dynamic index 40 and is placed half a unit above the player. The wait ends
		// only once it has been taken and selected.
		bob.RaiseEvent(CRSynEvent.EV_PROP_CREATE, new[] { "40", ((int)type).ToString(),
			(Player.position + Vector3.up * 0.5f).ToString(), "(0.0, 0.0, 0.0, 1.0)", "0" });
		Assert.True(RunUntil(() => Selected() == weapon));
	}

	static void Use()
	{
		Click(Bottom + "Button(Use)");
	}

	[Fact]
	public void HitFromTheOtherPlayerLowersHealthOnlyOnceTheRoundRuns()
	{
		Join();
		string[] hit = { "ExampleCharacter", "DamageToPlayerStrOnline", bob.Id + "@30" };
		// Sent only to this player. The last field is the attacker's id and the damage, so the
		// second send should take 100 down to about 70.
		bob.RaiseEvent(CRMultiplayerManager.EV_PEER_MESSAGE, hit, targets: new[] { PhotonNetwork.player.ID });
		// The first hit lands before the round starts and must have no effect.
		RoundStartedByBob();
		bob.RaiseEvent(CRMultiplayerManager.EV_PEER_MESSAGE, hit, targets: new[] { PhotonNetwork.player.ID });
		Assert.True(RunUntil(() => CRPlayer.mInstance.getBlood() < 100));
		Assert.InRange(CRPlayer.mInstance.getBlood(), 70, 72);
	}

	[Fact]
	public void HandHitOnACopAvatarSendsTheDamageToThatPlayer()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		Tell(CRTeamType.Cop, (Pos, "(0.0, 0.0, 1.2)"));
		Assert.True(RunUntil(() => Avatar() != null));
		Engine.RunSeconds(0.5f);
		Click(Bottom + "Button(Fire)");
		RoomMessage hit = Heard(CRMultiplayerManager.EV_PEER_MESSAGE, "DamageToPlayerStrOnline");
		// The cop avatar stands 1.2 units ahead; a bare-hand hit reports this player's id with
		// damage 4.
		Assert.Equal(new[] { "ExampleCharacter", "DamageToPlayerStrOnline", Me.mId + "@4" }, hit.List);
	}

	[Fact]
	public void PirateSwordHitOnARobberAvatarSendsTheRobbersRatePlusOne()
	{
		PlayerPrefs.SetInt("CurTheme", (int)CRThemeType.ThemePirate);
		Join();
		Click(Lobby + "Button(Robber)");
		Tell(CRTeamType.Robber, (Pos, "(0.0, 0.0, 1.2)"));
		Assert.True(RunUntil(() => Avatar() != null));
		Pick(CRPropType.PropSword, "sword");
		Engine.RunSeconds(0.5f);
		Click(Bottom + "Button(Fire)");
		RoomMessage hit = Heard(CRMultiplayerManager.EV_PEER_MESSAGE, "DamageToPlayerStrOnline");
		// The same hit with a sword on a robber under the pirate theme reports 31 instead of 4.
		Assert.Equal(Me.mId + "@31", hit.List[2]);
	}

	[Fact]
	public void AvatarAppearsTaggedByTeamAndFollowsPositionAndRotation()
	{
		Join();
		Tell(CRTeamType.Cop);
		Assert.True(RunUntil(() => Avatar() != null));
		Assert.Equal("Cop", Avatar().tag);
		Assert.Equal("Bob", Avatar().GetComponent<CRPlayerInfo>().mNickName);
		Tell(CRTeamType.Cop, (Pos, "(3.0, 0.0, 4.0)"), (Rot, "(0.0, 0.7071068, 0.0, 0.7071068)"));
		// The avatar settles 0.07 below the height sent.
		Assert.True(RunUntil(() => Vector3.Distance(Avatar().transform.position, new Vector3(3f, -0.07f, 4f)) < 0.05f));
		// The quaternion (0, 0.7071, 0, 0.7071) is a 90-degree turn about y, so the Euler y angle
		// must land near 90.
		Assert.InRange(Avatar().transform.eulerAngles.y, 89f, 91f);
		Tell(CRTeamType.Robber);
		Assert.True(RunUntil(() => Avatar() != null && Avatar().tag == "Robber"));
		Player.position = new Vector3(1.23f, 0f, 4.56f);
		// Moving this player must send out its own player info; "|(1.23, " matches the start of
		// the position field.
		Assert.NotNull(Heard(CRMultiplayerManager.EV_PLAYER_INFO, "|(1.23, "));
	}

	[Fact]
	public void WhenTheMasterLeavesHisAvatarGoesAndThisPlayerBecomesServer()
	{
		Join(bobFirst: true);
		// Bob made the room first, so this client starts as client.
		Assert.Equal(CRServerOrClient.Client, Me.mServerOrClient);
		Tell(CRTeamType.Robber);
		Assert.True(RunUntil(() => Avatar() != null));
		bob.LeaveRoom();
		// Leaving removes Bob's avatar and promotes this client to server.
		Assert.True(RunUntil(() => Avatar() == null && Me.mServerOrClient == CRServerOrClient.Server));
	}

	[Fact]
	public void AvatarMirrorsTheWalkAnimationAndTheHeldWeapon()
	{
		Join();
		Tell(CRTeamType.Cop, (Act, CRActionStatus.Walk), (Weapon, CRHandheldStatus.Bow));
		Assert.True(RunUntil(() => Avatar() != null));
		Engine.Frames(2);
		Transform hand = Avatar().transform.Find("Capsule/handother/handright");
		Assert.True(hand.parent.GetComponent<Animation>().IsPlaying("Walk"));
		// The bow is shown in the right hand and the sword hidden.
		Assert.True(hand.Find("bow").gameObject.activeSelf);
		Assert.False(hand.Find("sword").gameObject.activeSelf);
	}

	[Theory]
	[InlineData(CRTeamType.Cop)]
	[InlineData(CRTeamType.Robber)]
	public void AvatarOfADeadPlayerPlaysTheDeathSoundAndStopsFollowingUntilHeLives(CRTeamType team)
	{
		Join();
		Tell(team);
		Assert.True(RunUntil(() => Avatar() != null));
		Tell(team, (Life, CRSurvivalStatus.Dead));
		Assert.True(RunUntil(() => Avatar().transform.Find("Audio/EnemyDieAudio").GetComponent<AudioSource>().isPlaying));
		Tell(team, (Life, CRSurvivalStatus.Dead), (Pos, "(9.0, 0.0, 9.0)"));
		// The dead avatar's stored position still updates to x 9, yet after 30 frames its
		// transform stays at the default x of 5.
		Assert.True(RunUntil(() => Avatar().GetComponent<CRPlayerInfo>().mPosition.x > 8f));
		Engine.Frames(30);
		Assert.InRange(Avatar().transform.position.x, 4.9f, 5.1f);
		// Life is omitted, so it reverts to its default and the avatar moves on to x 9.
		Tell(team, (Pos, "(9.0, 0.0, 9.0)"));
		Assert.True(RunUntil(() => Avatar().transform.position.x > 8.9f));
	}

	[Fact]
	public void RobberAvatarWearsHisSkinInHisTheme()
	{
		Join();
		string skin = GrowthManagerKit.GetAllSkinNameList()[3];
		Tell(CRTeamType.Robber, (Skin, skin), (Theme, CRThemeType.ThemeChristmas));
		Assert.True(RunUntil(() => Avatar() != null));
		Engine.Step();
		Transform body = Avatar().transform.Find("Capsule/handother");
		string material = GrowthManagerKit.GetSkinItemInfoByName(skin).mBodyMaterialName;
		// With the Christmas theme the plain hand is hidden, and the themed hand and trunk wear
		// the skin's body material.
		Assert.False(body.Find("handright").gameObject.activeSelf);
		Assert.Equal(material, body.Find("handrightThemeChristmas/handrightThemeChristmas_new").renderer.sharedMaterial.name);
		Assert.Equal(material, body.Find("trunk/trunk_new").renderer.sharedMaterial.name);
	}

	[Fact]
	public void CopAvatarTakesTheMapsUniformOnceTheRoundRuns()
	{
		Join("CRScene3");
		Tell(CRTeamType.Cop);
		Assert.True(RunUntil(() => Avatar() != null));
		Engine.Frames(2);
		Renderer trunk = Avatar().transform.Find("Capsule/handother/trunk/trunk_new").renderer;
		// On CRScene3 the cop only switches to CopBody2 after the round starts.
		Assert.NotEqual("CopBody2", trunk.sharedMaterial.name);
		RoundStartedByBob();
		Engine.Step();
		Assert.Equal("CopBody2", trunk.sharedMaterial.name);
	}

	[Fact]
	public void ValveKnockedThereOpensTheDoorHereAndKnockingHereReachesThere()
	{
		Join();
		bob.RaiseEvent(CRSynEvent.EV_VALVE_KNOCK, "0");
		// Bob's knock on valve 0 opens door 0 here.
		Assert.True(RunUntil(() => Door(0) == CRDoorState.DoorOpen));
		MoveTo(-21.5f, 2.5f);
		Use();
		// Using valve 1 here opens door 1 and sends 1; using it again closes the door.
		Assert.Equal(CRDoorState.DoorOpen, Door(1));
		Assert.NotNull(Heard(CRSynEvent.EV_VALVE_KNOCK, "|1|"));
		Use();
		Assert.Equal(CRDoorState.DoorClose, Door(1));
	}

	[Fact]
	public void FittingAValveOrALadderShowsItForEveryoneAndSpendsOne()
	{
		Join();
		MoveTo(10f, 2.5f);
		Pick(CRPropType.PropValve, "valve");
		Use();
		Assert.True(Obj("ValveStaticBox/ValveSlot0/Valve").GetComponent<CRValve>().isVisible);
		// Fitting consumes the only valve held. The event carries 4 while ValveSlot0 shows, and
		// Bob's 5 shows ValveSlot1 in the next test.
		Assert.Equal(0, CRPlayer.mInstance.m_STProps[(int)CRPropType.PropValve].PropNum);
		Assert.NotNull(Heard(CRSynEvent.EV_VALVE_ENABLE, "|4|"));
		MoveTo(-10f, -7f);
		Pick(CRPropType.PropLadder, "ladder");
		Use();
		Assert.True(Obj("LadderStaticBox/Ladder0").GetComponent<CRLadder>().isVisible);
		Assert.NotNull(Heard(CRSynEvent.EV_LADDER_ENABLE, "|0|"));
		Engine.Step();
		// With the ladder spent, the selection falls back to the hand.
		Assert.Equal("hand", Selected());
	}

	[Fact]
	public void ValveAndLadderFittedThereShowHere()
	{
		Join();
		bob.RaiseEvent(CRSynEvent.EV_VALVE_ENABLE, "5");
		bob.RaiseEvent(CRSynEvent.EV_LADDER_ENABLE, "2");
		Assert.True(RunUntil(() => Obj("LadderStaticBox/Ladder2").GetComponent<CRLadder>().isVisible));
		Engine.Step();
		Assert.True(Obj("ValveStaticBox/ValveSlot1/Valve").renderer.enabled);
	}

	[Fact]
	public void RobberPlantsTheBombForEveryoneAndTheJailBlowsUp15sLater()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		MoveTo(30f, -13.2f);
		Pick(CRPropType.PropBomb, "bomb");
		Use();
		Assert.True(M.myGameInfo.BombOne);
		Assert.True(Obj("Bomb/TNT").renderer.enabled);
		Assert.NotNull(Heard(CRSynEvent.EV_BOMB, "|True|"));
		// No explosion at 14 s; by 15.5 s the robber's planted bomb has gone off. A mWinOrLose of
		// 0 matches the Win panel in EndRoundAsWinningRobber.
		Engine.RunSeconds(14f);
		Assert.Equal(CRGameOverAnimationType.GameOverNone, Me.mGameOverAnimationtType);
		Engine.RunSeconds(1.5f);
		Assert.Equal(CRGameOverAnimationType.GameOverBombExplosion, Me.mGameOverAnimationtType);
		Assert.Equal(0, Me.mWinOrLose);
	}

	[Fact]
	public void BombDefusedThereStopsTheCountdownHere()
	{
		Join();
		bob.RaiseEvent(CRSynEvent.EV_BOMB, "True");
		Assert.True(RunUntil(() => M.myGameInfo.BombOne));
		Assert.True(Obj("Bomb/TNT").renderer.enabled);
		Engine.RunSeconds(10f);
		bob.RaiseEvent(CRSynEvent.EV_BOMB, "False");
		Assert.True(RunUntil(() => !M.myGameInfo.BombOne));
		// 20 s in total passes without an explosion, so Bob's defusal at 10 s stopped the
		// countdown.
		Engine.RunSeconds(10f);
		Assert.False(Obj("Bomb/TNT").renderer.enabled);
		Assert.Equal(CRGameOverAnimationType.GameOverNone, Me.mGameOverAnimationtType);
	}

	[Fact]
	public void CopUsingTheArmedBombDefusesItForEveryone()
	{
		Join();
		Click(Lobby + "Button(Cop)");
		bob.RaiseEvent(CRSynEvent.EV_BOMB, "True");
		Assert.True(RunUntil(() => M.myGameInfo.BombOne));
		MoveTo(30f, -13.2f);
		Use();
		// A cop using the bomb spot defuses it locally and tells Bob.
		Assert.False(M.myGameInfo.BombOne);
		Assert.NotNull(Heard(CRSynEvent.EV_BOMB, "|False|"));
	}

	[Fact]
	public void BombButtonShowsWhileHoldingBombsAndPlantsInTheBombRegion()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		// The bomb button shows only while holding a bomb in the region, and hides again after
		// planting.
		Assert.False(Active(Bottom + "Button(Bomb)"));
		MoveTo(30f, -14f);
		Pick(CRPropType.PropBomb, "bomb");
		Assert.True(RunUntil(() => Active(Bottom + "Button(Bomb)")));
		Click(Bottom + "Button(Bomb)");
		Assert.True(M.myGameInfo.BombOne);
		Assert.NotNull(Heard(CRSynEvent.EV_BOMB, "|True|"));
		Engine.Step();
		Assert.False(Active(Bottom + "Button(Bomb)"));
	}

	[Fact]
	public void ThrowingTheHeldBowDropsItForEveryone()
	{
		Join();
		Click(Lobby + "Button(Cop)");
		RoundStartedByBob();
		// A cop starts the round holding the bow.
		Assert.True(RunUntil(() => Selected() == "bow"));
		int props = M.myGameInfo.props.Count;
		Use();
		Assert.Equal(0, CRPlayer.mInstance.m_STProps[(int)CRPropType.PropBow].PropNum);
		Assert.Equal(props + 1, M.myGameInfo.props.Count);
		// Matches a field 3 followed directly by a position field in the new prop's data.
		Assert.NotNull(Heard(CRSynEvent.EV_PROP_CREATE, "|3|("));
	}

	[Fact]
	public void PropCreatedThereAppearsHereAndPickingItUpRemovesItThere()
	{
		Join();
		bob.RaiseEvent(CRSynEvent.EV_PROP_CREATE, new[] { "40", "2", "(0.0, 0.5, 3.0)", "(0.0, 0.0, 0.0, 1.0)", "0" });
		Assert.True(RunUntil(() => M.myGameInfo.props.Exists(p => p.m_DynamicIndex == 40)));
		Assert.Equal(CRPropType.PropSword, M.myGameInfo.props.Find(p => p.m_DynamicIndex == 40).m_Proptype);
		// The next dynamic index becomes one past the highest index received: 40 gives 41.
		Assert.Equal(41, M.myGameInfo.PropDynamicIndexCount);
		// Walking forward carries the player onto the sword, which picks it up.
		Stick.AxisY = 1f;
		Assert.True(RunUntil(() => CRPlayer.mInstance.m_STProps[(int)CRPropType.PropSword].PropNum == 1));
		Stick.AxisY = 0f;
		Assert.NotNull(Heard(CRSynEvent.EV_PROP_DESTROY, "|40|"));
		bob.RaiseEvent(CRSynEvent.EV_PROP_CREATE, new[] { "41", "1", "(9.0, 0.5, 9.0)", "(0.0, 0.0, 0.0, 1.0)", "0" });
		Assert.True(RunUntil(() => M.myGameInfo.props.Exists(p => p.m_DynamicIndex == 41)));
		bob.RaiseEvent(CRSynEvent.EV_PROP_DESTROY, "41");
		Assert.True(RunUntil(() => !M.myGameInfo.props.Exists(p => p.m_DynamicIndex == 41)));
	}

	[Fact]
	public void BoxHitThereIsOpenedByTheServerAndOpenedBoxesCloseHere()
	{
		Join();
		// Sent to the master only; as master, this client opens the box and broadcasts the result.
		bob.RaiseEvent(CRSynEvent.EV_BOX_OPEN, "0", RoomMessage.ToMaster);
		Assert.NotNull(Heard(CRSynEvent.EV_BOX_OPENED, "|0|"));
		CRPropBox box = Obj("PropBoxs/PropBox1").GetComponent<CRPropBox>();
		// Box indices are one below the object names: 0 is PropBox1 and 1 is PropBox2.
		Assert.Equal(CRLifeState.Died, box.PropBoxLifeState);
		Assert.False(box.collider.enabled);
		bob.RaiseEvent(CRSynEvent.EV_BOX_OPENED, "1");
		Assert.True(RunUntil(() => Obj("PropBoxs/PropBox2").GetComponent<CRPropBox>().PropBoxLifeState == CRLifeState.Died));
	}

	[Fact]
	public void ServerSendsItsDoorsAndValvesEverySecond()
	{
		Join();
		bob.RaiseEvent(CRSynEvent.EV_VALVE_KNOCK, "2");
		Assert.True(RunUntil(() => Door(2) == CRDoorState.DoorOpen));
		// Earlier state broadcasts are dropped so the parsed one follows the knock.
		bob.Received.Clear();
		// The "|-1|" matches the trailing door field. The first field holds the state, with
		// sections split by '@'.
		string[] state = Heard(CRMultiplayerManager.EV_GAME_STATE, "|-1|").List[0].Split('@');
		// Only the third of the four entries in these sections differs, matching the index-2
		// knock; section 5 has one '_' entry per prop.
		Assert.Equal("0&1_0&1_1&1_0&1", state[0]);
		Assert.Equal("0_0_1_0", state[4]);
		Assert.Equal(M.myGameInfo.props.Count, state[5].Split('_').Length);
	}

	[Fact]
	public void ClientTakesTheServersStateAndRoundTime()
	{
		// A device whose numbers use a decimal comma.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		// Bob is master here, so this client takes the state he sends.
		Join(bobFirst: true);
		string[] s = M.myGameInfo.ParseGameInfoToString().Split('@');
		s[2] = "1_0_0_0";
		s[4] = "1_0_0_0";
		s[5] = "40&(2.25, 0.3, 2.0)&2&(0.0, 0.0, 0.0, 1.0)";
		s[6] = "41";
		s[7] = "True";
		// Besides the state, the event carries the remaining round time (100) and the door state
		// (-1).
		bob.RaiseEvent(CRMultiplayerManager.EV_GAME_STATE, new[] { string.Join("@", s), "100", "-1" });
		Assert.True(RunUntil(() => M.myGameInfo.BombOne));
		Assert.Equal(CRDoorState.DoorOpen, Door(0));
		Assert.True(Obj("LadderStaticBox/Ladder0").GetComponent<CRLadder>().isVisible);
		Assert.Equal(40, Assert.Single(M.myGameInfo.props).m_DynamicIndex);
		Assert.Equal(2.25f, M.myGameInfo.props[0].transform.position.x);
		Assert.Equal(100f, M.mGameRoundTimeRest);
		Assert.True(RunUntil(() => Obj("Bomb/TNT").renderer.enabled));
		// An empty prop section clears every prop, and the next index follows section 6.
		s[5] = "";
		s[6] = "42";
		s[7] = "False";
		bob.RaiseEvent(CRMultiplayerManager.EV_GAME_STATE, new[] { string.Join("@", s), "90", "-1" });
		Assert.True(RunUntil(() => !M.myGameInfo.BombOne));
		Assert.Empty(M.myGameInfo.props);
		Assert.Equal(42, M.myGameInfo.PropDynamicIndexCount);
	}

	[Fact]
	public void EntranceShowsOnlyWhenEveryPlayerWaits()
	{
		Join();
		Assert.Equal(-1, M.mEDoorOpenOrClose);
		Click(Lobby + "Button(Robber)");
		Click(Lobby + "Button(Start)");
		Tell(CRTeamType.Cop, (Status, CRConnectStatus.Ready));
		Assert.True(RunUntil(() => Avatar() != null));
		Engine.Frames(5);
		// A player who is only Ready keeps the entrance closed.
		Assert.Equal(-1, M.mEDoorOpenOrClose);
		Tell(CRTeamType.Cop, (Status, CRConnectStatus.WaitForOtherPlayers));
		// Once both players wait, the entrance opens and the portal moves to its spawn point.
		Assert.True(RunUntil(() => M.mEDoorOpenOrClose == 0));
		Engine.Step();
		Assert.Equal(Obj("SpawnPosition/EntrancePosition").transform.position, Obj("Portal/Entrance").transform.position);
		Assert.NotNull(Heard(CRMultiplayerManager.EV_GAME_STATE, "|0|"));
	}

	[Fact]
	public void WalkingIntoTheEntranceStartsTheRoundForAllAndTheClockRuns()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		Click(Lobby + "Button(Start)");
		Tell(CRTeamType.Cop, (Status, CRConnectStatus.WaitForOtherPlayers));
		Assert.True(RunUntil(() => M.mEDoorOpenOrClose == 0));
		Stick.AxisY = 1f;
		Assert.True(RunUntil(() => M.mEDoorOpenOrClose == 1));
		Stick.AxisY = 0f;
		// The round time setting is in minutes, so for example 5 gives 300 s; the clock must start
		// within half a second of that and lose about 2 s in 2 s.
		float full = UserDataController.GetRoundTimeSetting() * 60f, start = M.mGameRoundTimeRest;
		Assert.InRange(start, full - 0.5f, full);
		Engine.RunSeconds(2f);
		Assert.InRange(M.mGameRoundTimeRest, start - 2.1f, start - 1.9f);
		// Entering moved the player to somewhere between x -24.5 and -15.5.
		Assert.InRange(Player.position.x, -24.5f, -15.5f);
		Assert.NotNull(Heard(CRMultiplayerManager.EV_DOOR, "|1|"));
	}

	[Fact]
	public void CaptainHereAndPilotThereSailTheBoatAndRobbersWin()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		RoundStartedByBob();
		// With Bob as pilot, this player standing on the captain spot at (40, 0) ends the round.
		Tell(CRTeamType.Robber, (Pilot, true));
		Assert.True(RunUntil(() => M.IsPilotReady()));
		Transform boat = Obj("AnimationCamera/BoatCamera").transform;
		float x = boat.position.x;
		MoveTo(40f, 0f);
		Assert.True(RunUntil(() => Me.mConnnectStatus == CRConnectStatus.EndGame));
		Assert.Equal(CRGameOverAnimationType.GameOverDriveBoat, Me.mGameOverAnimationtType);
		Assert.True(RunUntil(() => boat.camera.enabled && boat.position.x > x));
		// The boat camera replaces the player's camera while the boat moves along x.
		Assert.False(Obj("ExampleCharacter/LookObject/Main Camera").camera.enabled);
		Assert.Equal(0, Me.mWinOrLose);
		Assert.Contains("Captain is ready! All is ready!", Chat());
		// The result event carries 2, 1, 2.
		Assert.NotNull(Heard(CRMultiplayerManager.EV_RESULT, "|2|1|2|"));
	}

	[Fact]
	public void CaptainAndPilotBoxesAnnounceReadinessAndTurnTheIndicators()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		Transform k = Obj("Boat/k").transform, duo = Obj("Boat/duo").transform;
		Quaternion up = k.rotation;
		MoveTo(40f, 0f);
		Assert.NotNull(Heard(CRMultiplayerManager.EV_CHAT, "Captain is ready, wait for pilot!"));
		Engine.Frames(15);
		// The captain indicator k turns while the spot is occupied and returns once the player
		// leaves.
		Assert.NotEqual(up, k.rotation);
		MoveTo(0f, 0f);
		Engine.Frames(15);
		Assert.Equal(up, k.rotation);
		MoveTo(40f, 6f);
		Assert.NotNull(Heard(CRMultiplayerManager.EV_CHAT, "Pilot is ready, wait for captain!"));
		Quaternion turned = duo.rotation;
		Engine.Step();
		// The pilot indicator duo keeps turning from one step to the next.
		Assert.NotEqual(turned, duo.rotation);
	}

	[Fact]
	public void BombZoneTellsEachTeamWhatItCanDoThere()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		MoveTo(30f, -14f);
		// A robber in the zone is told to bring a bomb, while a cop with a bomb armed is told to
		// defuse it.
		Assert.Contains("you need a bomb!", Chat());
		Assert.True(CRPlayer.mInstance.m_BombRegion);
		MoveTo(0f, 0f);
		Assert.False(CRPlayer.mInstance.m_BombRegion);
		Click(Lobby + "Button(Cop)");
		bob.RaiseEvent(CRSynEvent.EV_BOMB, "True");
		Assert.True(RunUntil(() => M.myGameInfo.BombOne));
		MoveTo(30f, -14f);
		Assert.Contains("you can uninstall the bomb now!", Chat());
	}

	[Fact]
	public void OnlyARobberReachingTheEscapeEndsTheRoundWithRobbersWinning()
	{
		Join();
		Click(Lobby + "Button(Cop)");
		Engine.Step();
		MoveTo(50f, 20f);
		// A cop at (50, 20) does not end the round; a robber there does, and the result event
		// carries 1, 0, 0.
		Assert.NotEqual(CRConnectStatus.EndGame, Me.mConnnectStatus);
		MoveTo(0f, 0f);
		Click(Lobby + "Button(Robber)");
		Engine.Step();
		MoveTo(50f, 20f);
		Assert.Equal(CRConnectStatus.EndGame, Me.mConnnectStatus);
		Assert.Equal(0, Me.mWinOrLose);
		Assert.NotNull(Heard(CRMultiplayerManager.EV_RESULT, "|1|0|0|"));
	}

	[Fact]
	public void PortalsCarryThePlayerToTheirDestinations()
	{
		Join();
		MoveTo(44f, -6f);
		// Each portal sets the player's z to 8, 10 or 12; the second also lands x between 39.5 and
		// 46.5.
		Assert.Equal(8f, Player.position.z);
		MoveTo(-30f, 34f);
		Assert.InRange(Player.position.x, 39.5f, 46.5f);
		Assert.Equal(10f, Player.position.z);
		MoveTo(57f, -40f);
		Assert.Equal(12f, Player.position.z);
	}

	[Fact]
	public void CopsGetTheTransmitButtonOnceTheRoundRunsAndItLeadsToTheCopPortals()
	{
		Join();
		Click(Lobby + "Button(Cop)");
		Engine.Step();
		Assert.False(Active(Bottom + "Button(Transmit)"));
		RoundStartedByBob();
		Assert.True(RunUntil(() => Active(Bottom + "Button(Transmit)")));
		Click(Bottom + "Button(Transmit)");
		// The transmit button places a cop exactly at (60, 0, -36).
		Assert.Equal(new Vector3(60f, 0f, -36f), Player.position);
		Stick.AxisY = -1f;
		Assert.True(RunUntil(() => Player.position.z > 0f));
		Stick.AxisY = 0f;
		// Walking on from there crosses to z above 0, with x between -34.5 and -27.5.
		Assert.InRange(Player.position.x, -34.5f, -27.5f);
	}

	/// <summary>Robber here, cop there: Bob's cop loses, this player waits for the others to end.</summary>
	void EndRoundAsWinningRobber()
	{
		Join();
		Click(Lobby + "Button(Robber)");
		Click(Lobby + "Button(Start)");
		Tell(CRTeamType.Cop, (Status, CRConnectStatus.Ready));
		// Bob reports a result as cop. This client ends with mWinOrLose 0, but all-end waits until
		// Bob's status turns EndGame.
		bob.RaiseEvent(CRMultiplayerManager.EV_RESULT, new[] { "2", "1", "0" });
		Assert.True(RunUntil(() => Me.mConnnectStatus == CRConnectStatus.EndGame && Avatar() != null));
		Assert.Equal(0, Me.mWinOrLose);
		Engine.Frames(5);
		Assert.False(M.mAllIsGameEnd);
		Tell(CRTeamType.Cop, (Status, CRConnectStatus.EndGame));
		Assert.True(RunUntil(() => M.mAllIsGameEnd));
		// Win shows and Lose stays hidden.
		Assert.True(RunUntil(() => Active("UIRoot/Panel(Win)")));
		Assert.False(Active("UIRoot/Panel(Lose)"));
	}

	[Fact]
	public void ResultShowsOnceEveryPlayerReportsEndGameAndNextRoundKeepsRoomAndTeam()
	{
		EndRoundAsWinningRobber();
		CRGame old = CRGame.mInstance;
		Click("UIRoot/Panel(Win)/Button(NextRound)");
		// Next round reloads the level, which gives a new game instance within 20 s.
		Assert.True(RunUntil(() => CRGame.mInstance != null && CRGame.mInstance != old, 20f));
		Engine.Step();
		// Door, status and result are reset, while the team and both players are kept.
		Assert.Equal(-1, M.mEDoorOpenOrClose);
		Assert.Equal(CRConnectStatus.ConnectedToServer, Me.mConnnectStatus);
		Assert.Equal(-1, Me.mWinOrLose);
		Assert.Equal(CRTeamType.Robber, Me.mTeam);
		Assert.Equal(2, PhotonNetwork.playerList.Length);
	}
}
