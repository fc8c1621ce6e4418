/*
 * Keeps the round state for the local client and reacts to menu events and to the multiplayer
 * manager. Awake stores the singleton and looks up scene objects, while OnEnable and OnDisable
 * pair the subscriptions to UIMenuDirector's static events. Update watches the manager's
 * entrance-door value to place the entrance once and to move the local player to its start once.
 * When the manager reports that all players have ended, Update starts displayWinOrLose, which
 * waits for the end animation and then either reloads the level or shows the result screen.
 */
using UnityEngine;
using System.Collections;

public class CRGame : MonoBehaviour {
	public static CRGame mInstance;
	public CRGameState m_Gamestate;
	public GameObject[] goDoors;
	public GameObject goEntranceDoor;
	Vector3 entranceDoorPosition;
	bool bDisplayEdoor;
	/// <summary>
	/// Latches that make the entrance placement and the player move in Update happen only once per
	/// scene load.
	/// </summary>
	bool bColliderDoor;
	Vector3 m_InitCopPosition;
	public AudioClip m_WinAudio,m_LoseAudio,m_BoatSailAudio,m_JailOnfireAudio;
	/// <summary>
	/// True until the start-button event arrives; at round end it decides between an automatic
	/// reload and the result panel.
	/// </summary>
	bool bStartButton;
	/// <summary>
	/// Delay before the result. displayWinOrLose sets it for each ending, and reStart waits half a
	/// second longer than it.
	/// </summary>
	public float m_WaitTime;

	void Init()
	{
		mInstance = this;
		this.m_Gamestate = CRGameState.InGame;
		this.goDoors = GameObject.FindGameObjectsWithTag ("Door");
		this.goEntranceDoor = GameObject.Find ("Portal/Entrance");
		this.entranceDoorPosition = GameObject.Find("SpawnPosition/EntrancePosition").transform.position;
		this.m_InitCopPosition = GameObject.Find ("SpawnPosition/PositionCop").transform.position;
		bDisplayEdoor = false;
		bColliderDoor = false;
		bStartButton = true;

		this.m_WaitTime = 4.5f;
	}

	void OnEnable()
	{
		this.InitUIEvent ();
	}

	void Awake()
	{
		this.Init ();
	}

	void Start () 
	{

	}

	/// <summary>
	/// Called from OnEnable; OnDisable removes the same handlers, so a disable and re-enable leaves
	/// one subscription each.
	/// </summary>
	void InitUIEvent()
	{
		UIMenuDirector.OnGameOver += this.OnGameOver;
		UIMenuDirector.OnGamePaused += this.OnGamePaused;
		UIMenuDirector.OnGamePlay += this.OnGamePlay;
		UIMenuDirector.OnGameRestart += this.OnGameRestart;
		UIMenuDirector.OnGameResume += this.OnGameResume;
		UIMenuDirector.OnCRRestart += this.OnCRRestart;
		UIMenuDirector.OnRespawn += this.OnRespawn;				
		UIMenuDirector.OnSendMsg += this.OnSendMsg;

		UIMenuDirector.OnCRStart += this.OnCRStart;
	}

	void OnDisable()
	{
		UIMenuDirector.OnGameOver -= this.OnGameOver;
		UIMenuDirector.OnGamePaused -= this.OnGamePaused;
		UIMenuDirector.OnGamePlay -= this.OnGamePlay;
		UIMenuDirector.OnGameRestart -= this.OnGameRestart;
		UIMenuDirector.OnGameResume -= this.OnGameResume;
		UIMenuDirector.OnCRRestart -= this.OnCRRestart;
		UIMenuDirector.OnRespawn -= this.OnRespawn;				
		UIMenuDirector.OnSendMsg -= this.OnSendMsg;

		UIMenuDirector.OnCRStart -= this.OnCRStart;
	}

	void OnCRStart()
	{
		this.bStartButton = false;
	}

	void OnGameOver()
	{
		this.m_Gamestate = CRGameState.GameOver;
	}

	void OnGamePaused()
	{
		this.m_Gamestate = CRGameState.GamePause;
	}

	void OnGamePlay()
	{
		this.m_Gamestate = CRGameState.InGame;
	}

	void OnGameRestart()
	{
		this.m_Gamestate = CRGameState.InGame;
	}

	void OnGameResume()
	{
		this.m_Gamestate = CRGameState.InGame;
	}

	void OnCRRestart()
	{
		StartCoroutine (reStart());
	}

	void stopSynData()
	{
		CRMultiplayerManager.mInstance.StopSynAction();
	}

	IEnumerator reStart()
	{
		// With the default 4.5 seconds this waits 5; after a boat ending it waits 13.
		yield return new WaitForSeconds (this.m_WaitTime + 0.5f);
		CRMultiplayerManager.mInstance.isRestartNewRound = true;
		Application.LoadLevel (Application.loadedLevel);
	}

	void RestartWithoutWaiting()
	{
		CRMultiplayerManager.mInstance.isRestartNewRound = true;
		Application.LoadLevel (Application.loadedLevel);
	}

	void OnRespawn()
	{
		// Always uses the robber spawn point, whatever the local role.
		CRPlayer.mInstance.transform.position = CRSpwan.mInstance.GetSpawnRobberPosition();
		CRPlayer.mInstance.setBlood (100);
		CRPlayer.mInstance.setLifeState (CRLifeState.Live);
		CRPlayer.mInstance.lastFallTime = -1.0f;

		CRExampleSkin.mInstance.characterChoose = false;
	}

	void OnSendMsg(string sendmsg)
	{
		// The chat text goes through the word filter before the sender's nickname is prefixed and
		// the line is broadcast.
		CRMultiplayerManager.mInstance.BroadcastMessageOnline (CRMultiplayerManager.mInstance.GetMyNickName() + " : " + WordFilter.mInstance.FilterString(sendmsg));
	}

	void playWinAudio()
	{
		// Plays through this object's own AudioSource via the legacy audio property, so the object
		// needs one.
		this.audio.PlayOneShot (this.m_WinAudio);
	}

	void playLoseAudio()
	{
		this.audio.PlayOneShot (this.m_LoseAudio);
	}

	void playBoatSailAudio()
	{
		this.audio.PlayOneShot (this.m_BoatSailAudio);
	}

	void playJailOnfire()
	{
		this.audio.PlayOneShot (this.m_JailOnfireAudio);
	}

	IEnumerator displayWinOrLose()
	{
		// Reset to 4.5 seconds on each call, then raised to 7.5 for the bomb ending or 12.5 for
		// the boat ending, so the result waits for the longer animations.
		this.m_WaitTime = 4.5f;
		if(CRMultiplayerManager.mInstance.myPlayerInfo.mGameOverAnimationtType == CRGameOverAnimationType.GameOverBombExplosion)
		{
			this.m_WaitTime = 7.5f;
			this.playJailOnfire();                       // add audio
		}
		else if(CRMultiplayerManager.mInstance.myPlayerInfo.mGameOverAnimationtType == CRGameOverAnimationType.GameOverDriveBoat)
		{
			this.m_WaitTime = 12.5f;
			this.playBoatSailAudio();					// add audio
		}

		yield return new WaitForSeconds (this.m_WaitTime);
		// If the start button was never pressed, the scene reloads straight away with no result
		// panel and no stats.
		if(this.bStartButton)
		{
			this.RestartWithoutWaiting();
		}
		else
		{
			UIMenuDirectorExt.mInstance.CRDiePanelPushEvent();
			// 0 counts as a win, adding a victory and playing the win sound, and 1 is a loss. Any
			// other value only pushes the die panel event.
			int winOrLose = CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose;
			if (winOrLose == 0) {
				UserDataController.AddOneVictoryRoundNum();
				this.stopSynData ();
				UIMenuDirectorExt.mInstance.CRGameOverEvent (0);
				this.m_Gamestate = CRGameState.GameOver;
				this.playWinAudio ();
			} else if (winOrLose == 1) {
				this.stopSynData ();
				UIMenuDirectorExt.mInstance.CRGameOverEvent (1);
				this.m_Gamestate = CRGameState.GameOver;
				this.playLoseAudio ();
			}
		}
	}

	void Update ()
	{
		if(!this.bDisplayEdoor)
		{
			// Places the entrance object once the manager reports the door closed.
			if(CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Close)
			{
				this.goEntranceDoor.transform.position = this.entranceDoorPosition;
				this.bDisplayEdoor = true;
			}

		}

		if(!this.bColliderDoor)
		{
			if(CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open)
			{
				// Each role is reset and moved once to its own start point. With neither role the
				// latch stays unset, and the check repeats next frame.
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
				{
					CRPlayer.mInstance.InitProp();
					CRMultiplayerManager.mInstance.myPlayerObj.transform.position = this.m_InitCopPosition;
					this.bColliderDoor = true;
				}
				else if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					CRPlayer.mInstance.InitProp();
					CRMultiplayerManager.mInstance.myPlayerObj.transform.position = CRSpwan.mInstance.GetSpawnRobberPosition();
					this.bColliderDoor = true;
				}
				
			}
		}


		// Switching to GameOver here keeps the coroutine from starting again on later frames. A
		// menu event that sets InGame again would allow another start while mAllIsGameEnd is still
		// true.
		if(this.m_Gamestate == CRGameState.InGame)
		{
			if(CRMultiplayerManager.mInstance.mAllIsGameEnd)
			{
				StartCoroutine(displayWinOrLose());
				this.m_Gamestate = CRGameState.GameOver;
			}
		}
	}
}
