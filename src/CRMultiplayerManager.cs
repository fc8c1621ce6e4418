using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The level's link to the room server: shares the local player's CRPlayerInfo and the Server's
/// game state with the room, keeps an avatar per remote player, runs the entrance door, the round
/// time and the results. One per level scene on its own GameObject; it survives the reload of a
/// new round (DontDestroyOnLoad) and a second one in the reloaded scene removes itself. A worldwide
/// game plays in the room joined in MultiplayerSelect; a local game joins (or creates) the hidden
/// room named after the map. The room's master client is the Server.
/// Set in the scene: copPrefab, robberPrefab (remote avatars; each needs CRPlayerInfo or gets one,
/// a collider, CRCop or CRRobber and the mirror scripts).
///
/// Events (PhotonNetwork.RaiseEvent, string or string[] content):
/// 1 player info, string[17] in the order of InfoToStrings, to the others about 10 times a second;
/// 2 game state {CRGameInfo.ParseGameInfoToString(), time left, door}, from the Server every second;
/// 3 entrance door "1"; 4 result {team, "1" win / "0" lose, end animation}; 5 chat text;
/// 6 peer message {object name, method, argument} to the target actors; 7 "send your info again".
/// </summary>
public class CRMultiplayerManager : Photon.MonoBehaviour
{
	public static CRMultiplayerManager mInstance = null;

	public GameObject copPrefab;
	public GameObject robberPrefab;

	public CRPlayerInfo myPlayerInfo;
	public CRGameInfo myGameInfo;
	public GameObject myPlayerObj;
	/// <summary>
	/// -1 in the lobby, 0 once every player of the room waits (the entrance shows), 1 once a player
	/// entered it (the round runs).
	/// </summary>
	public int mEDoorOpenOrClose = -1;
	public bool mAllIsGameEnd = false;
	/// <summary>
	/// Seconds left in the round: the room's round time from the start, counted down while the door
	/// is 1.
	/// </summary>
	public float mGameRoundTimeRest;
	public int mWinOrLose = -1;
	public bool isRestartNewRound = false;

	public const byte EV_PLAYER_INFO = 1;
	public const byte EV_GAME_STATE = 2;
	public const byte EV_DOOR = 3;
	public const byte EV_RESULT = 4;
	public const byte EV_CHAT = 5;
	public const byte EV_PEER_MESSAGE = 6;
	public const byte EV_INFO_REQUEST = 7;

	// Indices into the player info string[].
	const int F_TEAM = 8;
	const int F_CAPTAIN = 11;
	const int F_PILOT = 12;
	const int F_STATUS = 13;

	const float PLAYER_INFO_INTERVAL = 0.1f;
	const float GAME_STATE_INTERVAL = 1.0f;

	string mLevelName;
	bool mIsLocalGame;
	bool mJoining;
	int mJoinTries;
	bool mIsSyn = true;
	bool mHasState;
	bool mBoatSent;
	float mPlayerInfoTime;
	float mGameStateTime;
	CRTeamType mMyTeam = CRTeamType.None;
	List<string> mSentResults = new List<string>();
	Dictionary<int, string[]> mRemoteInfos = new Dictionary<int, string[]>();
	Dictionary<int, GameObject> mAvatars = new Dictionary<int, GameObject>();

	void Awake()
	{
		if (mInstance != null && mInstance != this)
		{
			// The reloaded scene's copy: the surviving manager takes its prefabs and it goes.
			mInstance.copPrefab = copPrefab;
			mInstance.robberPrefab = robberPrefab;
			enabled = false;
			Destroy(gameObject);
			return;
		}
		mInstance = this;
		DontDestroyOnLoad(gameObject);
		mLevelName = Application.loadedLevelName;
		mGameRoundTimeRest = UserDataController.GetRoundTimeSetting() * 60f;
		PhotonNetwork.OnEventCall += OnEvent;
	}

	void OnDestroy()
	{
		if (mInstance != this)
		{
			return;
		}
		PhotonNetwork.OnEventCall -= OnEvent;
		mInstance = null;
	}

	void Start()
	{
		FindLevelObjects();
		mIsLocalGame = PhotonNetwork.room == null;
		if (mIsLocalGame)
		{
			if (!PhotonNetwork.connected)
			{
				PhotonNetwork.playerName = GetMyNickName();
				PhotonNetwork.ConnectUsingSettings(UserDataController.GetStrVersion());
			}
			else if (PhotonNetwork.insideLobby)
			{
				JoinLocalRoom();
			}
		}
	}

	/// <summary>
	/// A reload of this level is a new round: the round starts over, the room and team stay. Any
	/// other level ends the game: the manager disconnects and goes.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (mInstance != this)
		{
			return;
		}
		if (Application.loadedLevelName != mLevelName)
		{
			mInstance = null;
			PhotonNetwork.OnEventCall -= OnEvent;
			if (PhotonNetwork.connected)
			{
				PhotonNetwork.Disconnect();
			}
			Destroy(gameObject);
			return;
		}
		mAvatars.Clear();
		FindLevelObjects();
		if (isRestartNewRound)
		{
			isRestartNewRound = false;
			mEDoorOpenOrClose = -1;
			mAllIsGameEnd = false;
			mWinOrLose = -1;
			mBoatSent = false;
			mSentResults.Clear();
			mGameRoundTimeRest = UserDataController.GetRoundTimeSetting() * 60f;
			mIsSyn = true;
		}
		foreach (int id in new List<int>(mRemoteInfos.Keys))
		{
			UpdateAvatar(id);
		}
	}

	void FindLevelObjects()
	{
		myPlayerObj = GameObject.Find("ExampleCharacter");
		myPlayerInfo = myPlayerObj.GetComponent<CRPlayerInfo>();
		myGameInfo = CRGameInfo.mInstance;
		myPlayerInfo.mNickName = GetMyNickName();
		myPlayerInfo.mSkinName = GrowthManagerKit.GetCurSettedSkinName();
		myPlayerInfo.mTeam = mMyTeam;
		if (PhotonNetwork.player != null)
		{
			myPlayerInfo.mId = PhotonNetwork.player.ID.ToString();
		}
	}

	public string GetMyNickName()
	{
		return UserDataKit.GetMyNickName();
	}

	void JoinLocalRoom()
	{
		if (mJoining || PhotonNetwork.room != null)
		{
			return;
		}
		PhotonNetwork.playerName = GetMyNickName();
		mJoining = PhotonNetwork.JoinRoom(mLevelName);
	}

	void OnJoinedLobby()
	{
		if (mIsLocalGame)
		{
			JoinLocalRoom();
		}
	}

	void OnPhotonJoinRoomFailed()
	{
		if (mIsLocalGame && mJoining)
		{
			// Hidden, so the worldwide list never shows local rooms.
			mJoining = PhotonNetwork.CreateRoom(mLevelName, false, true, MultiplayerSelectDirector.MAX_PLAYER_NUM, new System.Collections.Hashtable(), null);
		}
	}

	void OnPhotonCreateRoomFailed()
	{
		// Someone created it meanwhile: join again, a few times at most (a full room fails both).
		if (mIsLocalGame && mJoining)
		{
			mJoining = false;
			if (++mJoinTries < 3)
			{
				JoinLocalRoom();
			}
		}
	}

	void OnJoinedRoom()
	{
		mJoining = false;
		mJoinTries = 0;
		mHasState = false;
		if (myPlayerInfo != null)
		{
			myPlayerInfo.mId = PhotonNetwork.player.ID.ToString();
		}
	}

	void OnLeftRoom()
	{
		RemoveAllRemotes();
		if (mIsLocalGame)
		{
			JoinLocalRoom();
		}
	}

	void OnDisconnectedFromPhoton()
	{
		mJoining = false;
		RemoveAllRemotes();
	}

	void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		mPlayerInfoTime = PLAYER_INFO_INTERVAL;
		mGameStateTime = GAME_STATE_INTERVAL;
	}

	void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		mRemoteInfos.Remove(player.ID);
		RemoveAvatar(player.ID);
	}

	/// <summary>
	/// The lobby's refresh button: a local game leaves its room and joins it again (OnLeftRoom), or
	/// tries to join when out of it; a worldwide game asks every player to send his info again.
	/// </summary>
	public void Refresh()
	{
		if (mIsLocalGame && PhotonNetwork.room == null)
		{
			// Out of the room (it was full, say): try again.
			mJoinTries = 0;
			JoinLocalRoom();
		}
		else if (mIsLocalGame)
		{
			PhotonNetwork.LeaveRoom();
		}
		else
		{
			RaiseToRoom(EV_INFO_REQUEST, null, ReceiverGroup.Others);
		}
	}

	public void StopSynAction()
	{
		mIsSyn = false;
	}

	void Update()
	{
		if (myPlayerInfo == null)
		{
			return;
		}
		bool inRoom = PhotonNetwork.room != null;
		myPlayerInfo.mServerOrClient = inRoom && PhotonNetwork.isMasterClient ? CRServerOrClient.Server : CRServerOrClient.Client;
		mMyTeam = myPlayerInfo.mTeam;

		if (mEDoorOpenOrClose == -1 && AllPlayersAre(CRConnectStatus.WaitForOtherPlayers))
		{
			mEDoorOpenOrClose = (int)DoorOpenOrClose.Close;
		}
		if (mEDoorOpenOrClose == (int)DoorOpenOrClose.Open)
		{
			mGameRoundTimeRest = Mathf.Max(0f, mGameRoundTimeRest - Time.deltaTime);
		}
		if (!mAllIsGameEnd)
		{
			mAllIsGameEnd = AllPlayersAre(CRConnectStatus.EndGame);
		}
		if (myPlayerInfo.mServerOrClient == CRServerOrClient.Server && mEDoorOpenOrClose == (int)DoorOpenOrClose.Open && !mBoatSent
			&& IsCaptainReady() && IsPilotReady())
		{
			mBoatSent = true;
			SendResult(CRTeamType.Robber, true, CRGameOverAnimationType.GameOverDriveBoat);
			SendResult(CRTeamType.Cop, false, CRGameOverAnimationType.GameOverDriveBoat);
		}

		if (!inRoom || !mIsSyn)
		{
			return;
		}
		mPlayerInfoTime += Time.deltaTime;
		if (mPlayerInfoTime >= PLAYER_INFO_INTERVAL)
		{
			mPlayerInfoTime = 0f;
			myPlayerInfo.mId = PhotonNetwork.player.ID.ToString();
			RaiseToRoom(EV_PLAYER_INFO, InfoToStrings(myPlayerInfo), ReceiverGroup.Others);
		}
		mGameStateTime += Time.deltaTime;
		if (mGameStateTime >= GAME_STATE_INTERVAL && myPlayerInfo.mServerOrClient == CRServerOrClient.Server && myGameInfo != null)
		{
			mGameStateTime = 0f;
			RaiseToRoom(EV_GAME_STATE, new string[] { myGameInfo.ParseGameInfoToString(),
				mGameRoundTimeRest.ToString(CultureInfo.InvariantCulture), mEDoorOpenOrClose.ToString() }, ReceiverGroup.Others);
		}
	}

	/// <summary>
	/// True when the local player and every other player of the room (as last heard) report the
	/// status; out of a room only the local player counts.
	/// </summary>
	bool AllPlayersAre(CRConnectStatus status)
	{
		if (myPlayerInfo.mConnnectStatus != status)
		{
			return false;
		}
		if (PhotonNetwork.room == null)
		{
			return true;
		}
		foreach (PhotonPlayer player in PhotonNetwork.playerList)
		{
			string[] fields;
			if (player.isLocal)
			{
				continue;
			}
			if (!mRemoteInfos.TryGetValue(player.ID, out fields) || int.Parse(fields[F_STATUS]) != (int)status)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsCaptainReady()
	{
		return AnyRobberReports(F_CAPTAIN, myPlayerInfo.mCaptainReady);
	}

	public bool IsPilotReady()
	{
		return AnyRobberReports(F_PILOT, myPlayerInfo.mPilotReady);
	}

	bool AnyRobberReports(int field, bool mine)
	{
		if (mine && myPlayerInfo.mTeam != CRTeamType.Cop)
		{
			return true;
		}
		foreach (string[] fields in mRemoteInfos.Values)
		{
			if (int.Parse(fields[F_TEAM]) == (int)CRTeamType.Robber && bool.Parse(fields[field]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A player entered the entrance: the door is 1 for all and the round runs.
	/// </summary>
	public void SetEntranceDoorState(bool open)
	{
		int door = open ? (int)DoorOpenOrClose.Open : (int)DoorOpenOrClose.Close;
		if (mEDoorOpenOrClose == door)
		{
			return;
		}
		mEDoorOpenOrClose = door;
		RaiseToRoom(EV_DOOR, door.ToString(), ReceiverGroup.Others);
	}

	public void SetRobberWinOrLoseState(bool win)
	{
		SendResult(CRTeamType.Robber, win, CRGameOverAnimationType.GameOverNone);
	}

	public void SetCopWinOrLoseState(bool win)
	{
		SendResult(CRTeamType.Cop, win, CRGameOverAnimationType.GameOverNone);
	}

	// Each result goes out once a round, though CRPlayer repeats it every frame of a timeout.
	void SendResult(CRTeamType team, bool win, CRGameOverAnimationType anim)
	{
		string[] result = new string[] { ((int)team).ToString(), win ? "1" : "0", ((int)anim).ToString() };
		string key = string.Join(",", result);
		if (mSentResults.Contains(key))
		{
			return;
		}
		mSentResults.Add(key);
		ApplyResult(result);
		RaiseToRoom(EV_RESULT, result, ReceiverGroup.Others);
	}

	/// <summary>
	/// A team's result: its players take 0 (win) or 1 (lose) and EndGame. A player without a team
	/// plays as a robber (CRPlayer's default).
	/// </summary>
	void ApplyResult(string[] result)
	{
		if (myPlayerInfo == null)
		{
			return;
		}
		CRGameOverAnimationType anim = (CRGameOverAnimationType)int.Parse(result[2]);
		if (anim != CRGameOverAnimationType.GameOverNone)
		{
			myPlayerInfo.mGameOverAnimationtType = anim;
		}
		CRTeamType myTeam = myPlayerInfo.mTeam == CRTeamType.Cop ? CRTeamType.Cop : CRTeamType.Robber;
		if ((int)myTeam == int.Parse(result[0]))
		{
			myPlayerInfo.mWinOrLose = result[1] == "1" ? 0 : 1;
			myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
		}
	}

	public void BroadcastMessageOnline(string text)
	{
		AddMessageLacal(text);
		RaiseToRoom(EV_CHAT, text, ReceiverGroup.Others);
	}

	public void AddMessageLacal(string text)
	{
		if (UIMenuDirector.mInstance != null)
		{
			UIMenuDirector.mInstance.AddChatText(text);
		}
	}

	/// <summary>
	/// Runs GameObject.Find(objectName).SendMessage(method, arg) on the players whose ids are given
	/// (this one included when named). The flag is whether to send reliably: the only caller, a
	/// weapon hit, passes false, as its hits repeat with every swing.
	/// </summary>
	public void sendMessageToPeersAdapt(string[] ids, string objectName, string method, string arg, bool reliably)
	{
		string[] message = new string[] { objectName, method, arg };
		List<int> targets = new List<int>();
		foreach (string id in ids)
		{
			int actor;
			if (!int.TryParse(id, out actor))
			{
				continue;
			}
			if (PhotonNetwork.player != null && actor == PhotonNetwork.player.ID)
			{
				DeliverMessage(message);
			}
			else
			{
				targets.Add(actor);
			}
		}
		if (targets.Count == 0 || PhotonNetwork.room == null)
		{
			return;
		}
		RaiseEventOptions options = new RaiseEventOptions();
		options.TargetActors = targets.ToArray();
		PhotonNetwork.RaiseEvent(EV_PEER_MESSAGE, message, reliably, options);
	}

	void DeliverMessage(string[] message)
	{
		GameObject target = GameObject.Find(message[0]);
		if (target != null)
		{
			target.SendMessage(message[1], message[2], SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void RaiseToRoom(byte code, object content, ReceiverGroup receivers)
	{
		if (PhotonNetwork.room == null)
		{
			return;
		}
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = receivers;
		PhotonNetwork.RaiseEvent(code, content, true, options);
	}

	void OnEvent(byte code, object content, int senderId)
	{
		switch (code)
		{
		case EV_PLAYER_INFO:
			mRemoteInfos[senderId] = (string[])content;
			UpdateAvatar(senderId);
			break;
		case EV_GAME_STATE:
			ReceiveGameState((string[])content);
			break;
		case EV_DOOR:
			mEDoorOpenOrClose = int.Parse((string)content);
			break;
		case EV_RESULT:
			ApplyResult((string[])content);
			break;
		case EV_CHAT:
			AddMessageLacal((string)content);
			break;
		case EV_PEER_MESSAGE:
			DeliverMessage((string[])content);
			break;
		case EV_INFO_REQUEST:
			mPlayerInfoTime = PLAYER_INFO_INTERVAL;
			mGameStateTime = GAME_STATE_INTERVAL;
			break;
		}
	}

	/// <summary>
	/// The Server's state is taken when both stand at the same door (so a round's state never
	/// reaches the next one during the reload), or as the first state after joining, door included.
	/// </summary>
	void ReceiveGameState(string[] state)
	{
		int door = int.Parse(state[2]);
		if (myGameInfo == null || (mHasState && door != mEDoorOpenOrClose))
		{
			return;
		}
		mHasState = true;
		mEDoorOpenOrClose = door;
		mGameRoundTimeRest = float.Parse(state[1], CultureInfo.InvariantCulture);
		myGameInfo.ParseStringToGameInfo(state[0]);
	}

	/// <summary>
	/// Creates, replaces (team changed) or updates a remote player's avatar from his last info; a
	/// player without a team has none.
	/// </summary>
	void UpdateAvatar(int id)
	{
		string[] fields = mRemoteInfos[id];
		CRTeamType team = (CRTeamType)int.Parse(fields[F_TEAM]);
		string tag = team == CRTeamType.Cop ? "Cop" : team == CRTeamType.Robber ? "Robber" : string.Empty;
		GameObject avatar;
		mAvatars.TryGetValue(id, out avatar);
		if (avatar != null && avatar.tag != tag)
		{
			RemoveAvatar(id);
			avatar = null;
		}
		if (avatar == null)
		{
			if (tag == string.Empty)
			{
				return;
			}
			avatar = Instantiate(team == CRTeamType.Cop ? copPrefab : robberPrefab,
				ParseVector3(fields[4]), ParseQuaternion(fields[5])) as GameObject;
			avatar.name = "RemotePlayer" + id;
			avatar.tag = tag;
			// The lobby's team change label (UIWWTeamChangeLabel blanks it again) tells who took which team.
			GameObject teamLabel = GameObject.Find("Label(TeamChange)");
			if (teamLabel != null)
			{
				teamLabel.GetComponent<UILabel>().text = fields[1] + " joins the " + (team == CRTeamType.Cop ? "cops" : "robbers") + "!";
			}
			mAvatars[id] = avatar;
			CRPlayerInfo newInfo = avatar.GetComponent<CRPlayerInfo>();
			if (newInfo == null)
			{
				newInfo = avatar.AddComponent<CRPlayerInfo>();
			}
			StringsToInfo(fields, newInfo);
			// Before their Start, which reads the theme, team and skin.
			foreach (CRMillorPlayerWeaponSelect s in avatar.GetComponentsInChildren<CRMillorPlayerWeaponSelect>())
			{
				s.pInfo = newInfo;
			}
			foreach (CRMillorPlayerAnimationControl s in avatar.GetComponentsInChildren<CRMillorPlayerAnimationControl>())
			{
				s.pInfo = newInfo;
			}
			foreach (CRCharacterSkin s in avatar.GetComponentsInChildren<CRCharacterSkin>())
			{
				s.pInfo = newInfo;
			}
		}
		CRPlayerInfo info = avatar.GetComponent<CRPlayerInfo>();
		StringsToInfo(fields, info);
		info.mId = id.ToString();
	}

	void RemoveAvatar(int id)
	{
		GameObject avatar;
		if (mAvatars.TryGetValue(id, out avatar))
		{
			mAvatars.Remove(id);
			if (avatar != null)
			{
				Destroy(avatar);
			}
		}
	}

	void RemoveAllRemotes()
	{
		foreach (int id in new List<int>(mAvatars.Keys))
		{
			RemoveAvatar(id);
		}
		mRemoteInfos.Clear();
	}

	static string[] InfoToStrings(CRPlayerInfo p)
	{
		return new string[] {
			p.mId, p.mNickName, p.mHp.ToString(), ((int)p.mStatus).ToString(),
			Exact(p.mPosition.x, p.mPosition.y, p.mPosition.z),
			Exact(p.mBodyRotation.x, p.mBodyRotation.y, p.mBodyRotation.z, p.mBodyRotation.w),
			((int)p.mActionStatus).ToString(), ((int)p.mWeaponType).ToString(),
			((int)p.mTeam).ToString(), ((int)p.mThemeType).ToString(), p.mSkinName,
			p.mCaptainReady.ToString(), p.mPilotReady.ToString(),
			((int)p.mConnnectStatus).ToString(), p.mWinOrLose.ToString(),
			((int)p.mServerOrClient).ToString(), ((int)p.mGameOverAnimationtType).ToString() };
	}

	static void StringsToInfo(string[] f, CRPlayerInfo p)
	{
		p.mId = f[0];
		p.mNickName = f[1];
		p.mHp = int.Parse(f[2]);
		p.mStatus = (CRSurvivalStatus)int.Parse(f[3]);
		p.mPosition = ParseVector3(f[4]);
		p.mBodyRotation = ParseQuaternion(f[5]);
		p.mActionStatus = (CRActionStatus)int.Parse(f[6]);
		p.mWeaponType = (CRHandheldStatus)int.Parse(f[7]);
		p.mTeam = (CRTeamType)int.Parse(f[F_TEAM]);
		p.mThemeType = (CRThemeType)int.Parse(f[9]);
		p.mSkinName = f[10];
		p.mCaptainReady = bool.Parse(f[F_CAPTAIN]);
		p.mPilotReady = bool.Parse(f[F_PILOT]);
		p.mConnnectStatus = (CRConnectStatus)int.Parse(f[F_STATUS]);
		p.mWinOrLose = int.Parse(f[14]);
		p.mServerOrClient = (CRServerOrClient)int.Parse(f[15]);
		p.mGameOverAnimationtType = (CRGameOverAnimationType)int.Parse(f[16]);
	}

	/// <summary>
	/// "(x, y, z)" as ToString prints it, but with every digit and a point in any culture: ToString's
	/// one decimal would make avatars and props jump in steps and turn wrong.
	/// </summary>
	public static string Exact(params float[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
		}
		return "(" + string.Join(", ", parts) + ")";
	}

	/// <summary>
	/// Reads the numbers between the parentheses of what Exact (or ToString) wrote.
	/// </summary>
	static float[] ParseFloats(string s)
	{
		string[] parts = s.Split('(')[1].Split(')')[0].Split(',');
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}

	public static Vector3 ParseVector3(string s)
	{
		float[] v = ParseFloats(s);
		return new Vector3(v[0], v[1], v[2]);
	}

	public static Quaternion ParseQuaternion(string s)
	{
		float[] v = ParseFloats(s);
		return new Quaternion(v[0], v[1], v[2], v[3]);
	}
}
