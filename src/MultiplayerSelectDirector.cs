/*
 * Drives the multiplayer selection screen by switching between four UI roots (choice, local,
 * worldwide, loading), and inside worldwide between a room list and a room-creation panel. The map
 * pickers and the player-count and round-time steppers feed WWCreateRoomNStart, which creates a
 * Photon room whose custom properties carry the map, version and round time. WWJoinRoomNStart
 * reads those same properties back from a listed room. Each network request shows the loading root
 * and starts one timeout coroutine. Photon callbacks stop that coroutine and then either load the
 * chosen map scene or show an error before returning to the room list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum MultiplayerSelectSceneType
{
	Local = 0,	
	Worldwide,
	Private,
}
public enum MSD_SubScene
{
	Choice = 0,
	Local,
	WorldWide,
	Loading,
}

public enum MSD_SubSceneInWorldWide
{
	RoomChoice = 0,
	RoomCreate,
}

public class MultiplayerSelectDirector : Photon.MonoBehaviour 
{
	
	/// <summary>
	/// Points at this director from Awake until it is disabled. OnDestroy clears it only if it
	/// still refers to this object, so another director's assignment is left intact.
	/// </summary>
	public static MultiplayerSelectDirector mInstance = null;
	
	public GameObject mUIRootChoice;
	public GameObject mUIRootLocal;
	public GameObject mUIRootWorldWide;	
	public GameObject mUIRootLoading;
	public UILabel mLoadingLabel;
	public UILabel mTipsLabel;
	public CNRConnectMenu connectMenu;
	/// <summary>
	/// Scene name of the worldwide map: ToWWNextMap and ToWWPreMap cycle it, and it is the level
	/// loaded once a room is joined.
	/// </summary>
	public string mCurWWMapSelect = "CRScene1_1";
	/// <summary>
	/// Changed only by WWMaxPlayersAdd and WWMaxPlayersSub within 3..8, and sent as the room's
	/// player limit.
	/// </summary>
	private int mWWMaxPlayersNum = 6; //−=3 ~ +=7
	/// <summary>
	/// Loaded from the saved setting in Awake; the steppers keep it within 15..60 and save each
	/// call.
	/// </summary>
	private int mWWMaxRoundTime = 15; //−=15 ~ +=59
	public GameObject mRoomChoicePanel;
	public GameObject mRoomCreatePanel;
	public GameObject mRoomScrollViewRoot;
	public TweenAlpha[] TweenAlphaObj;
	/// <summary>
	/// Both map pickers read index 0 for scene 1 and index 2 for scene 3; index 1 is never read in
	/// this class.
	/// </summary>
	public Texture2D[] mWWMapTexture;
	public UITexture mWWMapUITexture;
	public UILabel mMaxNumLabel;
	public UILabel mMaxTimeLabel;
	
	public const int MAX_PLAYER_NUM = 8;
	public const int MAX_ROUND_TIME = 60 ;
	public string newRoomName;
	
	void Awake()
	{
		mInstance = this;
		
		// Restores the last saved round time so the stepper starts from it.
		mWWMaxRoundTime = UserDataController.GetRoundTimeSetting();
	}
	void OnDisable()
	{	
		mInstance = null;
	}
	void OnDestroy()
	{
		if(mInstance == this)
		{
			mInstance = null;
		}
	}
	
	/// <summary>
	/// Only ToSubSceneInWorldWide updates this, and only when the panel switch actually happens.
	/// </summary>
	public MSD_SubSceneInWorldWide mCurWWSubScene = MSD_SubSceneInWorldWide.RoomChoice;
	
	/// <summary>
	/// Read in Start: Worldwide opens the room list, and any other value opens the local root.
	/// </summary>
	public MultiplayerSelectSceneType curSceneType = MultiplayerSelectSceneType.Local;
	
	void Start()
	{
		
		if(curSceneType == MultiplayerSelectSceneType.Worldwide)
		{
			// Sets the inner panel first; ToSubScene(WorldWide) then enables the worldwide root
			// and the room scroll view.
			ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
			ToSubScene(MSD_SubScene.WorldWide);
			
			// Gives a first-time player a default room name. Random.Range with ints excludes its
			// maximum, so the suffix runs from 111 to 998.
			if(UserDataController.GetMyRoomName() == string.Empty)
			{
				UserDataController.SetMyRoomName("Room Name " + Random.Range(111, 999));
			}
			
			mLoadingLabel.text = "LOADING...";
		}			
		else		
		{
			ToSubScene(MSD_SubScene.Local);
		}
	}
	/// <summary>
	/// Both screen switchers call this first, so each alpha tween starts again from its beginning.
	/// </summary>
	public void ResetAllTween()
	{
		for(int i = 0; i < TweenAlphaObj.Length ; i++)
		{
			TweenAlphaObj[i].Reset();
		}
	}
	
	/// <summary>
	/// Shows exactly one of the four UI roots, and a value outside the enum changes nothing. Only
	/// the worldwide case enables the room scroll view.
	/// </summary>
	public void ToSubScene(MSD_SubScene subScene)
	{
		ResetAllTween();
		switch(subScene)
		{
			case MSD_SubScene.Choice:
				// Returning to the choice screen drops any Photon connection, clears listed room
				// objects and resets the view camera.
				if(PhotonNetwork.connected) PhotonNetwork.Disconnect();
				if (connectMenu != null)
				{
					connectMenu.RemoveAllRoomObjs();
					connectMenu.ResetViewCameraPos();
				}
				mUIRootChoice.SetActive(true);
				mUIRootLocal.SetActive(false);
				mUIRootWorldWide.SetActive(false);
				mUIRootLoading.SetActive(false);
				mRoomScrollViewRoot.SetActive(false);
				
				break;
				
			case MSD_SubScene.Local:
				mUIRootChoice.SetActive(false);
				mUIRootLocal.SetActive(true);
				mUIRootWorldWide.SetActive(false);
				mUIRootLoading.SetActive(false);
				mRoomScrollViewRoot.SetActive(false);
				
				break;
				
			case MSD_SubScene.WorldWide:
				mUIRootChoice.SetActive(false);
				mUIRootLocal.SetActive(false);
				mUIRootWorldWide.SetActive(true);	
				mUIRootLoading.SetActive(false);
				
				mRoomScrollViewRoot.SetActive(true);
				
				break;
				
			case MSD_SubScene.Loading:
								
				// A fresh tip is drawn each time the loading root opens.
				mTipsLabel.text = UserDataController.GetRandomTips();			
				mUIRootChoice.SetActive(false);
				mUIRootLocal.SetActive(false);				
				mUIRootWorldWide.SetActive(false);
				mUIRootLoading.SetActive(true);
				mRoomScrollViewRoot.SetActive(false);
				
				break;
				
			default:
				break;
		}
	}
	
	public void ToSubSceneInWorldWide(MSD_SubSceneInWorldWide subScene)
	{
		ResetAllTween();
		switch(subScene)
		{
			case MSD_SubSceneInWorldWide.RoomChoice:
				
				mRoomChoicePanel.SetActive(true);
				mRoomScrollViewRoot.SetActive(true);
				mRoomCreatePanel.SetActive(false);
				
				mCurWWSubScene = MSD_SubSceneInWorldWide.RoomChoice;
			
				break;
			
			case MSD_SubSceneInWorldWide.RoomCreate:
				if (connectMenu != null)
				{
					connectMenu.RemoveAllRoomObjs();
					connectMenu.ResetViewCameraPos();
				}
				// Without a Photon connection, room objects are still cleared, but the panels and
				// mCurWWSubScene stay as they were.
				if(!PhotonNetwork.connected) return;
				mRoomChoicePanel.SetActive(false);
				if (connectMenu != null)
				{
					connectMenu.RemoveAllRoomObjs();
				}
				mRoomScrollViewRoot.SetActive(false);
				mRoomCreatePanel.SetActive(true);
					
				mCurWWSubScene = MSD_SubSceneInWorldWide.RoomCreate;
			
				break;
			
			default:
				break;
		}
	}
	
	/// <summary>
	/// Map cycle: 1_1 and 2_1 go to 3_1, and 3_1 goes back to 1_1, so once past 2_1 the picker
	/// alternates between two maps. Any other name is left unchanged. MarkAsChanged follows each
	/// texture swap.
	/// </summary>
	public void ToWWNextMap()
	{
		switch(mCurWWMapSelect)
		{
		case "CRScene1_1":
			mCurWWMapSelect = "CRScene3_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[2];
			mWWMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene2_1":
			mCurWWMapSelect = "CRScene3_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[2];
			mWWMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene3_1":
			mCurWWMapSelect = "CRScene1_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[0];
			mWWMapUITexture.MarkAsChanged();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Previous-map step: 1_1 goes to 3_1, while 2_1 and 3_1 go to 1_1, which mirrors ToWWNextMap
	/// on the same two-map loop.
	/// </summary>
	public void ToWWPreMap()
	{
		switch(mCurWWMapSelect)
		{
		case "CRScene1_1":
			mCurWWMapSelect = "CRScene3_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[2];
			mWWMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene2_1":
			mCurWWMapSelect = "CRScene1_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[0];
			mWWMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene3_1":
			mCurWWMapSelect = "CRScene1_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[0];
			mWWMapUITexture.MarkAsChanged();
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// The local map uses names without the _1 suffix but shares mWWMapTexture for its preview.
	/// </summary>
	public string mCurLWFMapSelect = "CRScene1";
	public UITexture mLWFMapUITexture;
	
	/// <summary>
	/// Same cycle as ToWWNextMap: CRScene1 and CRScene2 lead to CRScene3, and CRScene3 leads back
	/// to CRScene1.
	/// </summary>
	public void ToLWFNextMap()
	{
		switch(mCurLWFMapSelect)
		{
		case "CRScene1":
			mCurLWFMapSelect = "CRScene3";
			mLWFMapUITexture.mainTexture = mWWMapTexture[2];
			mLWFMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene2":
			mCurLWFMapSelect = "CRScene3";
			mLWFMapUITexture.mainTexture = mWWMapTexture[2];
			mLWFMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene3":
			mCurLWFMapSelect = "CRScene1";
			mLWFMapUITexture.mainTexture = mWWMapTexture[0];
			mLWFMapUITexture.MarkAsChanged();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Mirror of ToLWFNextMap: CRScene1 goes to CRScene3, and the other two go to CRScene1.
	/// </summary>
	public void ToLWFPreMap()
	{
		switch(mCurLWFMapSelect)
		{
		case "CRScene1":
			mCurLWFMapSelect = "CRScene3";
			mLWFMapUITexture.mainTexture = mWWMapTexture[2];
			mLWFMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene2":
			mCurLWFMapSelect = "CRScene1";
			mLWFMapUITexture.mainTexture = mWWMapTexture[0];
			mLWFMapUITexture.MarkAsChanged();
			break;
		
		case "CRScene3":
			mCurLWFMapSelect = "CRScene1";
			mLWFMapUITexture.mainTexture = mWWMapTexture[0];
			mLWFMapUITexture.MarkAsChanged();
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Increments only from 7 or below, so the ceiling is 8: 7 becomes 8, and later calls do
	/// nothing.
	/// </summary>
	public void WWMaxPlayersAdd()
	{
		if(mWWMaxPlayersNum <= 7)
		{
			mWWMaxPlayersNum ++;
		}
	}
	
	/// <summary>
	/// The floor is 3: a value of 4 drops to 3, and 3 stays.
	/// </summary>
	public void WWMaxPlayersSub()
	{
		if(mWWMaxPlayersNum > 3)
		{
			mWWMaxPlayersNum --;
		}
	}
	
	/// <summary>
	/// The ceiling is 60, since 59 steps up to 60. The value is saved even when it did not change.
	/// </summary>
	public void WWMaxTimeAdd()
	{
		if(mWWMaxRoundTime <= 59)
		{
			mWWMaxRoundTime ++;
		}
		
		UserDataController.SetRoundTimeSetting(mWWMaxRoundTime);
	}
	
	/// <summary>
	/// The floor is 15, and the value is saved after every call.
	/// </summary>
	public void WWMaxTimeSub()
	{
		if(mWWMaxRoundTime > 15)
		{
			mWWMaxRoundTime --;
		}
		
		UserDataController.SetRoundTimeSetting(mWWMaxRoundTime);
	}
	
	/// <summary>
	/// Joins a listed room and adopts its map and round time, so the loaded level and the saved
	/// setting match the room's creator.
	/// </summary>
	public void WWJoinRoomNStart(RoomInfo room)
	{		
		ToSubScene(MSD_SubScene.Loading);
		PhotonNetwork.JoinRoom(room.name);
		PhotonNetwork.playerName = PlayerPrefs.GetString("LocalMultiplayerNickName","New Player");
		mCurWWMapSelect = (string) room.customProperties["map"];
		// WWCreateRoomNStart stores the round time as a string property, so it is parsed back
		// here.
		UserDataController.SetRoundTimeSetting(int.Parse((string)(room.customProperties["roundtime"])));
		// Clearing earlier coroutines leaves a single timeout running for this request.
		StopAllCoroutines();
		StartCoroutine( WWRoomJoinTimeOutChk() );
	}
	
	public void WWCreateRoomNStart()
	{
		ToSubScene(MSD_SubScene.Loading);
		// These keys name the properties exposed to the lobby, so room lists can read map, version
		// and roundtime before joining.
		string[] lobbyKeys = new string[3];
		lobbyKeys[0]= "map";
		lobbyKeys[1] = "version";
		lobbyKeys[2] = "roundtime";
		Hashtable roomProperties = new Hashtable() {{"map", mCurWWMapSelect}};
		roomProperties.Add("version", UserDataController.GetStrVersion());
		roomProperties.Add("roundtime",mWWMaxRoundTime.ToString());
		// Uses the saved room name, marks the room visible and open, and caps it at
		// mWWMaxPlayersNum players.
		PhotonNetwork.CreateRoom(UserDataController.GetMyRoomName(), true, true, mWWMaxPlayersNum, roomProperties, lobbyKeys);
		PhotonNetwork.playerName = PlayerPrefs.GetString("LocalMultiplayerNickName","New Player");
		StopAllCoroutines();
		StartCoroutine( WWRoomCreateTimeOutChk() );
	}
	
	/// <summary>
	/// Runs unless OnJoinedRoom or a failure callback stops it first. After 15 s it disconnects and
	/// shows the timeout message for 3 s, then returns to the room list.
	/// </summary>
	public IEnumerator WWRoomCreateTimeOutChk()
	{
		yield return new WaitForSeconds(15);
		mLoadingLabel.text = "CONNECTION TIMEOUT...";
		PhotonNetwork.Disconnect();
		
		yield return new WaitForSeconds(3);
		mLoadingLabel.text = "LOADING...";
		ToSubScene(MSD_SubScene.WorldWide);		
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
		
	}
	
	/// <summary>
	/// Same timeline as the create timeout, used for join requests.
	/// </summary>
	public IEnumerator WWRoomJoinTimeOutChk()
	{
		yield return new WaitForSeconds(15);
		mLoadingLabel.text = "CONNECTION TIMEOUT...";
		PhotonNetwork.Disconnect();
		
		yield return new WaitForSeconds(3);
		mLoadingLabel.text = "LOADING...";
		ToSubScene(MSD_SubScene.WorldWide);		
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
		
	}
	
	/// <summary>
	/// Started from OnPhotonCreateRoomFailed. It disconnects at once and shows the message for 4 s,
	/// then returns to the room list.
	/// </summary>
	public IEnumerator WWTipRoomNameExist()
	{
		
		mLoadingLabel.text = "ROOM NAME ALREADY EXIST!";
		PhotonNetwork.Disconnect();
		
		yield return new WaitForSeconds(4);
		mLoadingLabel.text = "LOADING...";
		ToSubScene(MSD_SubScene.WorldWide);		
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
		
	}
	
	/// <summary>
	/// Started from OnPhotonJoinRoomFailed. Unlike the name-exists path, it keeps the connection
	/// and shows the message for 3 s.
	/// </summary>
	public IEnumerator WWTipRoomFull()
	{
		mLoadingLabel.text = "SELECTED ROOM IS FULL!";
		
		yield return new WaitForSeconds(3);
		mLoadingLabel.text = "LOADING...";
		ToSubScene(MSD_SubScene.WorldWide);		
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
		
	}
	
	
	
	/// <summary>
	/// Stops the pending timeout before loading the map chosen at create or join time.
	/// </summary>
	void OnJoinedRoom()
	{
		StopAllCoroutines();
		Application.LoadLevel(mCurWWMapSelect);
	}
	void OnPhotonCreateRoomFailed()
	{
		StopAllCoroutines();
		StartCoroutine( WWTipRoomNameExist() );
	}
	void OnPhotonJoinRoomFailed()
	{
		StopAllCoroutines();
		StartCoroutine( WWTipRoomFull() );
	}	
	
	
	/// <summary>
	/// Shows the loading root and waits half a second, then loads the selected local map.
	/// </summary>
	public IEnumerator StartLWFScene()
	{
		ToSubScene(MSD_SubScene.Loading);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(mCurLWFMapSelect);
	}
	
	public void LWFStart()
	{
		StopAllCoroutines();
		StartCoroutine( StartLWFScene() );
	}
	
	/// <summary>
	/// Both back routines show the loading root, wait 0.2 s and load MainMenu.
	/// </summary>
	public IEnumerator StartChoiceBack()
	{
		ToSubScene(MSD_SubScene.Loading);
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("MainMenu");
	}
	
	public IEnumerator LocalBackLoading()
	{
		ToSubScene(MSD_SubScene.Loading);
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("MainMenu");
		
	}
	
	/// <summary>
	/// Disconnects first if connected, then leaves for MainMenu.
	/// </summary>
	public void WorldwideBack()
	{
		if(PhotonNetwork.connected) PhotonNetwork.Disconnect();
		StopAllCoroutines();
		StartCoroutine( StartChoiceBack() );
	}
	
	public void LocalBack()
	{		
		StopAllCoroutines();
		StartCoroutine( LocalBackLoading() );
	}
	
	public void ChoiceBack()
	{
		if(PhotonNetwork.connected) PhotonNetwork.Disconnect();
		StopAllCoroutines();
		StartCoroutine( StartChoiceBack() );
	}
	
	/// <summary>
	/// Rewrites the labels from the fields every frame while they are enabled; this is how the
	/// stepper changes reach the screen.
	/// </summary>
	void Update () 
	{
		if(mMaxNumLabel.enabled)
		{
			mMaxNumLabel.text = "Max Players : " + mWWMaxPlayersNum;
		}
		
		if(mMaxTimeLabel.enabled)
		{
			mMaxTimeLabel.text= "Round Time : " + mWWMaxRoundTime;
		}
	}
}
