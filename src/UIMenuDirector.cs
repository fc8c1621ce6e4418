using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the menus' static events, shows and hides the loading panels and keeps the chat text.
/// Events are raised through the Gen...Event methods; UIMenuDirectorExt raises them for its
/// buttons, so both sit on one object of each scene that has menu buttons.
/// Set in the scene: uiRootLoading and lUIRootLoading (the main menu's root panel and the loading
/// panel shown before the local multiplayer select loads: PanelTag UIRootLoading and
/// LUIRootLoading), chatTextLabel (the level's label where the game's messages appear).
/// </summary>
public class UIMenuDirector : MonoBehaviour {
	public static UIMenuDirector mInstance;

	public enum PanelTag
	{
		UIRootLoading,
		LUIRootLoading
	}

	public enum SceneTag
	{
		SinglePlayer,
		CNR,
		MultiplayerLocal
	}

	public enum SceneModTag
	{
		SceneModTag_1,
		SceneModTag_2,
		SceneModTag_3
	}

	public delegate void FireEventHandler();
	public delegate void JumpEventHandler();
	public delegate void RightTapEventHandler();
	public delegate void PropEventHandler(string propIconName);
	public delegate void GameOverEventHandler();
	public delegate void GamePausedEventHandler();
	public delegate void GamePlayEventHandler();
	public delegate void GameRestartEventHandler();
	public delegate void GameResumeEventHandler();
	public delegate void CRRestartEventHandler();
	public delegate void RespawnEventHandler();
	public delegate void SendMsgEventHandler(string msg);
	public delegate void CRStartEventHandler();
	public delegate void UpgradeEventHandler(UserDataKit.Weapon_Type type);
	public delegate void CancelBtnEventHandler();
	public delegate void VerifyOKEventHandler();
	public delegate void TipsOKEventHandler();

	/// <summary>
	/// Static, so subscribers must unsubscribe themselves or they keep stale handlers across level
	/// loads.
	/// </summary>
	public static event FireEventHandler OnFire;
	public static event JumpEventHandler OnJump;
	public static event RightTapEventHandler OnRightTap;
	public static event PropEventHandler OnProp;
	public static event GameOverEventHandler OnGameOver;
	public static event GamePausedEventHandler OnGamePaused;
	public static event GamePlayEventHandler OnGamePlay;
	public static event GameRestartEventHandler OnGameRestart;
	public static event GameResumeEventHandler OnGameResume;
	public static event CRRestartEventHandler OnCRRestart;
	public static event RespawnEventHandler OnRespawn;
	public static event SendMsgEventHandler OnSendMsg;
	public static event CRStartEventHandler OnCRStart;
	public static event UpgradeEventHandler OnUpgrade;
	public static event CancelBtnEventHandler OnCancel;
	public static event VerifyOKEventHandler OnVerifyOK;
	public static event TipsOKEventHandler OnTipsOK;

	public GameObject uiRootLoading;
	public GameObject lUIRootLoading;

	public UILabel chatTextLabel;
	/// <summary>
	/// The chat text is shown at start; the PushChatText button flips this flag together with
	/// PushChatTextEvent.
	/// </summary>
	public bool isShowChatText = true;
	// Only the newest lines are kept, oldest first.
	private const int chatLineMax = 5;
	private List<string> chatLines = new List<string>();

	public void GenFireEvent()
	{
		if(OnFire != null)
		{
			OnFire();
		}
	}

	public void GenJumpEvent()
	{
		if(OnJump != null)
		{
			OnJump();
		}
	}

	public void GenRightTapEvent()
	{
		if(OnRightTap != null)
		{
			OnRightTap();
		}
	}

	public void GenPropEvent(string propIconName)
	{
		if(OnProp != null)
		{
			OnProp(propIconName);
		}
	}

	public void GenGameOverEvent()
	{
		if(OnGameOver != null)
		{
			OnGameOver();
		}
	}

	public void GenGamePausedEvent()
	{
		if(OnGamePaused != null)
		{
			OnGamePaused();
		}
	}

	public void GenGamePlayEvent()
	{
		if(OnGamePlay != null)
		{
			OnGamePlay();
		}
	}

	public void GenGameRestartEvent()
	{
		if(OnGameRestart != null)
		{
			OnGameRestart();
		}
	}

	public void GenGameResumeEvent()
	{
		if(OnGameResume != null)
		{
			OnGameResume();
		}
	}

	public void GenCRRestartEvent()
	{
		if(OnCRRestart != null)
		{
			OnCRRestart();
		}
	}

	public void GenRespawnEvent()
	{
		if(OnRespawn != null)
		{
			OnRespawn();
		}
	}

	public void GenSendMsgEvent(string msg)
	{
		if(OnSendMsg != null)
		{
			OnSendMsg(msg);
		}
	}

	public void GenCRStartEvent()
	{
		if(OnCRStart != null)
		{
			OnCRStart();
		}
	}

	public void GenUpgradeEvent(UserDataKit.Weapon_Type type)
	{
		if(OnUpgrade != null)
		{
			OnUpgrade(type);
		}
	}

	public void GenCancelEvent()
	{
		if(OnCancel != null)
		{
			OnCancel();
		}
	}

	public void GenVerifyOKEvent()
	{
		if(OnVerifyOK != null)
		{
			OnVerifyOK();
		}
	}

	public void GenTipsOKEvent()
	{
		if(OnTipsOK != null)
		{
			OnTipsOK();
		}
	}

	/// <summary>
	/// Shows the panel of the tag; a tag whose panel the scene does not set does nothing.
	/// </summary>
	public void PushPanel(PanelTag tag)
	{
		GameObject panel = GetPanel(tag);
		if(panel != null)
		{
			panel.SetActive(true);
		}
	}

	public void PopPanel(PanelTag tag)
	{
		GameObject panel = GetPanel(tag);
		if(panel != null)
		{
			panel.SetActive(false);
		}
	}

	GameObject GetPanel(PanelTag tag)
	{
		if(tag == PanelTag.LUIRootLoading)
		{
			return lUIRootLoading;
		}
		return uiRootLoading;
	}

	/// <summary>
	/// push true hides the chat text, false shows it again. The lines are kept while hidden.
	/// </summary>
	public void PushChatTextEvent(bool push)
	{
		if(chatTextLabel != null)
		{
			chatTextLabel.gameObject.SetActive(!push);
		}
	}

	/// <summary>
	/// Adds one line to the chat text, newest last; CRMultiplayerManager shows its messages here.
	/// </summary>
	public void AddChatText(string text)
	{
		chatLines.Add(text);
		if(chatLines.Count > chatLineMax)
		{
			chatLines.RemoveAt(0);
		}
		ShowChatLines();
	}

	void ShowChatLines()
	{
		if(chatTextLabel != null)
		{
			chatTextLabel.text = string.Join("\n", chatLines.ToArray());
		}
	}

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

	void Start()
	{
		// The label starts with the lines received so far (none, or those sent before Start).
		ShowChatLines();
		PushChatTextEvent(!isShowChatText);
	}
}
