using UnityEngine;

/// <summary>
/// The menu buttons' actions (UIButtonEventKit calls them) and the round's result panels (CRGame
/// and CRPlayer call them). Events go out through UIMenuDirector.mInstance, so a UIMenuDirector
/// sits on the same object.
/// Set in the scene: pausePanel (the level's pause menu: Resume, Restart, Play, Quit), upgradePanel
/// (the store's upgrade confirm window: VerifyOK, Cancel), tipsPanel (the store's tip window:
/// TipsOK), chatPanel (the level's chat window) and chatInput (its typed text, SendMsg),
/// winPanel and losePanel (the round's result panels: CRRestart, Quit), diePanel (the local robber
/// was killed: Respawn), topBar and bottomBar (the level's top and bottom button bars: TopUp,
/// TopDown, BottomUp, BottomDown), propButtons (the level's prop buttons, each with a "Label" and a
/// "Sprite" child, showing CRPlayer's m_Propslist). A panel the scene leaves unset is skipped.
/// </summary>
public class UIMenuDirectorExt : MonoBehaviour {
	public static UIMenuDirectorExt mInstance;

	public GameObject pausePanel;
	public GameObject upgradePanel;
	public GameObject tipsPanel;
	public GameObject chatPanel;
	public UIInput chatInput;
	public GameObject winPanel;
	public GameObject losePanel;
	public GameObject diePanel;
	public GameObject topBar;
	public GameObject bottomBar;
	public GameObject[] propButtons;

	/// <summary>
	/// The store's coin page can only be opened after UIStoreDirector.Start has found its page
	/// objects (and hidden the coin page), and UIStoreDirector can't be told to open it on start.
	/// So CoinsBtnPressed sets this flag before loading the store, and the store scene's own
	/// UIMenuDirectorExt opens the page in its first Update, which runs after every Start of the
	/// loaded scene. Static, because the flag has to outlive the scene that set it.
	/// </summary>
	private static bool isCoinPagePending = false;
	// The view's field of view before aiming; 0 while not aiming.
	private float aimFov = 0.0f;
	// The bomb count the bomb button last showed.
	private int shownBombNum = 0;

	private const string storeSceneName = "Store";

	void Awake()
	{
		// The last instance to wake becomes the singleton.
		mInstance = this;
	}

	void OnDestroy()
	{
		// Clears only if still the current instance, so a newer one is not wiped.
		if(mInstance == this)
		{
			mInstance = null;
		}
	}

	void Update()
	{
		if(isCoinPagePending && UIStoreDirector.mInstance != null)
		{
			isCoinPagePending = false;
			UIStoreDirector.mInstance.CoinPageBtnPressed();
		}
		// The prop buttons show the props the player holds (icon and count); a slot with no prop is blank.
		if(propButtons != null && CRPlayer.mInstance != null && CRPlayer.mInstance.m_Propslist != null)
		{
			for(int i = 0; i < propButtons.Length; i++)
			{
				bool held = i < CRPlayer.mInstance.m_Propslist.Count;
				propButtons[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = held ? CRPlayer.mInstance.m_Propslist[i].PropIconName : "";
				propButtons[i].transform.Find("Label").GetComponent<UILabel>().text = held ? CRPlayer.mInstance.m_Propslist[i].PropNum.ToString() : "";
			}
			// The bomb button shows while the player holds bombs (UICRSceneDirector.UpdateBombNum).
			int bombs = CRPlayer.mInstance.m_STProps[(int)CRPropType.PropBomb].PropNum;
			if(bombs != shownBombNum && UICRSceneDirector.mInstance != null)
			{
				shownBombNum = bombs;
				UICRSceneDirector.mInstance.UpdateBombNum(bombs);
			}
		}
	}

	static void ShowPanel(GameObject panel, bool show)
	{
		if(panel != null)
		{
			panel.SetActive(show);
		}
	}

	/// <summary>
	/// Paused is timeScale 0, which CRWeaponManager and CRWeaponScript read to skip their frames.
	/// </summary>
	void SetPaused(bool paused)
	{
		Time.timeScale = paused ? 0.0f : 1.0f;
		ShowPanel(pausePanel, paused);
	}

	public void PauseBtnPressed()
	{
		SetPaused(true);
		UIMenuDirector.mInstance.GenGamePausedEvent();
	}

	public void ResumeBtnPressed()
	{
		SetPaused(false);
		UIMenuDirector.mInstance.GenGameResumeEvent();
	}

	/// <summary>
	/// Restart and Play put the round back in play, so a paused game is resumed first.
	/// </summary>
	public void RestartBtnPressed()
	{
		SetPaused(false);
		UIMenuDirector.mInstance.GenGameRestartEvent();
	}

	public void PlayBtnPressed()
	{
		SetPaused(false);
		UIMenuDirector.mInstance.GenGamePlayEvent();
	}

	/// <summary>
	/// SinglePlayer has no scene of its own: it loads the free-run map, the one map played alone.
	/// </summary>
	public void PlayBtnPressed(UIMenuDirector.SceneTag tag)
	{
		switch(tag)
		{
		case UIMenuDirector.SceneTag.MultiplayerLocal:
			Application.LoadLevel("LocalMultiplayerSelect");
			break;
		case UIMenuDirector.SceneTag.CNR:
			Application.LoadLevel("MultiplayerSelect");
			break;
		case UIMenuDirector.SceneTag.SinglePlayer:
			Application.LoadLevel("FreeRun3");
			break;
		}
	}

	/// <summary>
	/// Mod 1 to 3 start the local game of map 1 to 3 (CRScene1 to CRScene3), as the local map
	/// select does.
	/// </summary>
	public void ModBtnPressed(UIMenuDirector.SceneModTag tag)
	{
		Application.LoadLevel("CRScene" + ((int)tag + 1));
	}

	/// <summary>
	/// The leaderboard is Game Center's: this opens its view.
	/// </summary>
	public void LeaderboardBtnPressed()
	{
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}

	public void PropBtnPressed(string spriteName)
	{
		UIMenuDirector.mInstance.GenPropEvent(spriteName);
	}

	public void FireBtnPressed()
	{
		UIMenuDirector.mInstance.GenFireEvent();
	}

	/// <summary>
	/// CRJoyStickController jumps on the "OnJump" request that UICRSceneDirector.JumpBtnPressed
	/// sets, so that is called besides the OnJump event.
	/// </summary>
	public void JumpBtnPressed()
	{
		UICRSceneDirector.mInstance.JumpBtnPressed();
		UIMenuDirector.mInstance.GenJumpEvent();
	}

	public void RightTapPressed()
	{
		UIMenuDirector.mInstance.GenRightTapEvent();
	}

	/// <summary>
	/// UIStoreFrontSprite remembers the weapon and charges only on VerifyOK.
	/// </summary>
	public void UpgradeBtnPressed(UserDataKit.Weapon_Type type)
	{
		ShowPanel(upgradePanel, true);
		UIMenuDirector.mInstance.GenUpgradeEvent(type);
	}

	public void VerifyOKBtnPressed()
	{
		UIMenuDirector.mInstance.GenVerifyOKEvent();
		ShowPanel(upgradePanel, false);
	}

	public void CancelBtnPressed()
	{
		UIMenuDirector.mInstance.GenCancelEvent();
		ShowPanel(upgradePanel, false);
	}

	public void TipsOKBtnPressed()
	{
		UIMenuDirector.mInstance.GenTipsOKEvent();
		ShowPanel(tipsPanel, false);
	}

	public void StoreBtnPressed()
	{
		Application.LoadLevel(storeSceneName);
	}

	public void CoinsBtnPressed()
	{
		if(UIStoreDirector.mInstance != null)
		{
			UIStoreDirector.mInstance.CoinPageBtnPressed();
		}
		else
		{
			isCoinPagePending = true;
			Application.LoadLevel(storeSceneName);
		}
	}

	/// <summary>
	/// Item1 to Item8 buy the coin pack of the store's button with the same name, through the
	/// store's own purchase.
	/// </summary>
	public void BuyBtnPressed(UIButtonEventKit.ButtonName item)
	{
		if(UIStoreDirector.mInstance == null)
		{
			Debug.Log("BuyBtnPressed: no store");
			return;
		}
		UIStoreBtnEvent.ButtonName storeItem = (UIStoreBtnEvent.ButtonName)System.Enum.Parse(typeof(UIStoreBtnEvent.ButtonName), item.ToString());
		UIStoreDirector.mInstance.BuyBtnPressed(storeItem);
	}

	/// <summary>
	/// The bow's arrows are private to CRWeaponScript; the nearest count the code holds is the
	/// player's bow stock, so this adds one bow as a picked-up one would.
	/// </summary>
	public void AddBulletBtnPressed()
	{
		if(CRPlayer.mInstance != null)
		{
			CRPlayer.mInstance.PickUpOneProp(((int)CRPropType.PropBow).ToString());
		}
	}

	/// <summary>
	/// Back to the main menu; loading another level makes CRMultiplayerManager leave the room and go.
	/// </summary>
	public void QuitBtnPressed()
	{
		SetPaused(false);
		Application.LoadLevel("MainMenu");
	}

	public void RespawnBtnPressed()
	{
		UIMenuDirector.mInstance.GenRespawnEvent();
		ShowPanel(diePanel, false);
	}

	public void CRRestartBtnPressed()
	{
		UIMenuDirector.mInstance.GenCRRestartEvent();
	}

	/// <summary>
	/// Opens the chat window, or closes it when open.
	/// </summary>
	public void ChatBtnPressed()
	{
		if(chatPanel != null)
		{
			chatPanel.SetActive(!chatPanel.activeSelf);
		}
	}

	/// <summary>
	/// CRGame filters the text and broadcasts it; an empty input sends nothing.
	/// </summary>
	public void SendMsgBtnPressed()
	{
		if(chatInput == null || string.IsNullOrEmpty(chatInput.text))
		{
			return;
		}
		string msg = chatInput.text;
		chatInput.text = string.Empty;
		UIMenuDirector.mInstance.GenSendMsgEvent(msg);
	}

	/// <summary>
	/// Aiming zooms the player's view ("Main Camera", as CRWeaponScript finds it): the first press
	/// halves its field of view, the next restores it.
	/// </summary>
	public void AimBtnPressed()
	{
		GameObject view = GameObject.Find("Main Camera");
		if(view == null || view.camera == null)
		{
			return;
		}
		if(aimFov > 0.0f)
		{
			view.camera.fieldOfView = aimFov;
			aimFov = 0.0f;
		}
		else
		{
			aimFov = view.camera.fieldOfView;
			view.camera.fieldOfView = aimFov * 0.5f;
		}
	}

	/// <summary>
	/// The top bar goes up out of view and comes down into it; the bottom bar the other way.
	/// </summary>
	public void TopUpBtnPressed()
	{
		ShowPanel(topBar, false);
	}

	public void TopDownBtnPressed()
	{
		ShowPanel(topBar, true);
	}

	public void BottomUpBtnPressed()
	{
		ShowPanel(bottomBar, true);
	}

	public void BottomDownBtnPressed()
	{
		ShowPanel(bottomBar, false);
	}

	/// <summary>
	/// Hides the panel of a killed robber before the round's result shows.
	/// </summary>
	public void CRDiePanelPushEvent()
	{
		ShowPanel(diePanel, false);
	}

	/// <summary>
	/// 0 shows the win panel, 1 the lose panel (both end the round: OnGameOver), 2 the panel of the
	/// local robber killed, where the respawn button sits.
	/// </summary>
	public void CRGameOverEvent(int result)
	{
		switch(result)
		{
		case 0:
			ShowPanel(winPanel, true);
			UIMenuDirector.mInstance.GenGameOverEvent();
			break;
		case 1:
			ShowPanel(losePanel, true);
			UIMenuDirector.mInstance.GenGameOverEvent();
			break;
		case 2:
			ShowPanel(diePanel, true);
			break;
		}
	}
}
