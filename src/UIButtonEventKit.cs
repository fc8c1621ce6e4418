/*
 * Routes a click on a button to a game action chosen by the buttonName set on this component. Most
 * values forward to a method on the UIMenuDirectorExt or UIMenuDirector singleton. Some load a
 * scene directly, and a few also swap the button's own sprites or label text. The two leaderboard
 * values share the private InnerLeaderboard field: Start looks it up by name and hides it after a
 * short fade, and later clicks fade it in or out again. A disabled component ignores clicks.
 */
using UnityEngine;
using System.Collections;

public class UIButtonEventKit : MonoBehaviour {
	
	/// <summary>
	/// Chosen per button in the inspector. Unity saves an enum field by its integer value, so
	/// inserting or reordering members changes what already-configured buttons do. Item1 to Item8
	/// are passed on unchanged, so one buy handler can tell the slots apart.
	/// </summary>
	public enum ButtonName {
		Nil,
		Pause,
		Mainmenu,
		Resume,
		Restart,
		Play,
		Mod1,
		Mod2,
		Mod3,
		Leaderboard,
		InnerLeaderboard,
		InnerLeaderboardBack,
		MultiplayerLocalBtn,
		Prop,
		Facebook,
		Twitter,
		Fire,
		Jump,
		RightTap,
		SiglePlayer,
		CNR,
		Upgrade_AK,
		Upgrade_M4,
		Upgrade_Deagle,
		Upgrade_Rifle,
		Cancel,
		VerifyOK,
		TipsOK,
		Store,
		Coins,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		AddBullet,
		Quit,
		Respawn,
		CRRestart,
		Chat,
		SendMsg,
		Aim,
		TopUp,
		TopDown,
		BottomUp,
		BottomDown,
		GotoHall,
		PushChatText,
		CRLocalMultiplayer,
		CRWorldwideMultiplayer,
		MoreGame,
		OpenOnePotion,
		UsinPotion,
		ShowVideoBtn,
		RecordBtnInGame
	}
	public ButtonName buttonName;
	/// <summary>
	/// Filled in Start only for InnerLeaderboard and InnerLeaderboardBack buttons. It stays null
	/// for other buttons, and when no object named Panel(LocalLeaderboard) exists; then both
	/// leaderboard cases do nothing.
	/// </summary>
	private GameObject InnerLeaderboard;
	
	/// <summary>
	/// Picks exactly one action by buttonName, and every case ends in break. Values with an empty
	/// case do nothing on click: Nil, OpenOnePotion and UsinPotion.
	/// </summary>
	void OnClick()
	{
		//when script is disable the function do nothing
		if(enabled == false){
			return;
		}

		switch(buttonName)
		{
		case ButtonName.CRLocalMultiplayer:
			// The UIMenuDirector panel stack is changed before the scene load is requested. It
			// pushes LUIRootLoading and pops UIRootLoading.
			UIMenuDirector.mInstance.PushPanel(UIMenuDirector.PanelTag.LUIRootLoading);
			UIMenuDirector.mInstance.PopPanel(UIMenuDirector.PanelTag.UIRootLoading);
			Application.LoadLevel("LocalMultiplayerSelect");
			break;
		case ButtonName.CRWorldwideMultiplayer:
			// This loads the same scene as GotoHall below.
			Application.LoadLevel("MultiplayerSelect");
			break;			
		case ButtonName.Pause:
			UIMenuDirectorExt.mInstance.PauseBtnPressed();
			break;
		case ButtonName.Mainmenu:
			Application.LoadLevel("LoadingToMenu");
			break;
		case ButtonName.Resume:
			UIMenuDirectorExt.mInstance.ResumeBtnPressed();
			break;
		case ButtonName.Restart:
			UIMenuDirectorExt.mInstance.RestartBtnPressed();
			break;
		case ButtonName.Play:
			UIMenuDirectorExt.mInstance.PlayBtnPressed();
			break;
		case ButtonName.Mod1:
			UIMenuDirectorExt.mInstance.ModBtnPressed(UIMenuDirector.SceneModTag.SceneModTag_1);
			break;
		case ButtonName.Mod2:
			UIMenuDirectorExt.mInstance.ModBtnPressed(UIMenuDirector.SceneModTag.SceneModTag_2);
			break;
		case ButtonName.Mod3:
			UIMenuDirectorExt.mInstance.ModBtnPressed(UIMenuDirector.SceneModTag.SceneModTag_3);
			break;
		case ButtonName.Leaderboard:
			UIMenuDirectorExt.mInstance.LeaderboardBtnPressed();
			break;
		case ButtonName.InnerLeaderboard:
			if(InnerLeaderboard != null){
				InnerLeaderboard.SetActive(true);
				// Start left the panel inactive at alpha 0, so it is reactivated first and then
				// faded to full alpha over 0.4 seconds.
				TweenAlpha.Begin(InnerLeaderboard, 0.4f, 1.0f);
			}
			break;
		case ButtonName.InnerLeaderboardBack:
			if(InnerLeaderboard != null){
				// The fade-out and the delayed deactivation both use 0.05 seconds, so the panel is
				// switched off only once the fade has had time to end. Changing one duration
				// without the other cuts the fade short, or leaves an invisible panel active for a
				// while.
				TweenAlpha.Begin(InnerLeaderboard, 0.05f, 0.0f);
				StartCoroutine(PushInnerLeaderboard(0.05f));
			}
			break;
		case ButtonName.MultiplayerLocalBtn:
			// This passes the same scene tag argument style as the SiglePlayer and CNR cases,
			// unlike plain Play, which passes none.
			UIMenuDirectorExt.mInstance.PlayBtnPressed(UIMenuDirector.SceneTag.MultiplayerLocal);
			break;
		case ButtonName.Prop:
			// Requires child objects named Label (with a UILabel) and Sprite (with a UISprite). An
			// empty label blocks the press, and the sprite's name is what identifies the prop to
			// the handler.
			if(transform.Find("Label").GetComponent<UILabel>().text.Length > 0){
				UIMenuDirectorExt.mInstance.PropBtnPressed(transform.Find("Sprite").GetComponent<UISprite>().spriteName);
			}
			break;

		case ButtonName.Fire:
			UIMenuDirectorExt.mInstance.FireBtnPressed();
			break;
		case ButtonName.Jump:
			UIMenuDirectorExt.mInstance.JumpBtnPressed();
			break;
		case ButtonName.RightTap:
			UIMenuDirectorExt.mInstance.RightTapPressed();
			break;	


		case ButtonName.SiglePlayer:
			UIMenuDirectorExt.mInstance.PlayBtnPressed(UIMenuDirector.SceneTag.SinglePlayer);
			break;	
		case ButtonName.CNR:
			UIMenuDirectorExt.mInstance.PlayBtnPressed(UIMenuDirector.SceneTag.CNR);
			break;
		case ButtonName.Upgrade_AK:
			UIMenuDirectorExt.mInstance.UpgradeBtnPressed(UserDataKit.Weapon_Type.AK);
			break;	
		case ButtonName.Upgrade_M4:
			UIMenuDirectorExt.mInstance.UpgradeBtnPressed(UserDataKit.Weapon_Type.M4);
			break;	
		case ButtonName.Upgrade_Deagle:
			UIMenuDirectorExt.mInstance.UpgradeBtnPressed(UserDataKit.Weapon_Type.Deagle);
			break;
		case ButtonName.Upgrade_Rifle:
			UIMenuDirectorExt.mInstance.UpgradeBtnPressed(UserDataKit.Weapon_Type.Rifle);
			break;	
		case ButtonName.Cancel:
			UIMenuDirectorExt.mInstance.CancelBtnPressed();
			break;
		case ButtonName.VerifyOK:
			UIMenuDirectorExt.mInstance.VerifyOKBtnPressed();
			break;	
		case ButtonName.TipsOK:
			UIMenuDirectorExt.mInstance.TipsOKBtnPressed();
			break;
		case ButtonName.Store:
			UIMenuDirectorExt.mInstance.StoreBtnPressed();
			break;	
		case ButtonName.Coins:
			UIMenuDirectorExt.mInstance.CoinsBtnPressed();
			break;	
	
		case ButtonName.Item1:
			// The enum value itself is the argument. This lets a single BuyBtnPressed tell which
			// of the eight store slots was pressed.
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item1);
			break;	
		case ButtonName.Item2:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item2);
			break;	
		case ButtonName.Item3:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item3);
			break;	
		case ButtonName.Item4:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item4);
			break;
		case ButtonName.Item5:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item5);
			break;	
		case ButtonName.Item6:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item6);
			break;	
		case ButtonName.Item7:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item7);
			break;	
		case ButtonName.Item8:
			UIMenuDirectorExt.mInstance.BuyBtnPressed(ButtonName.Item8);
			break;

		case ButtonName.AddBullet:
			UIMenuDirectorExt.mInstance.AddBulletBtnPressed();
			break;	
		case ButtonName.Quit:
			UIMenuDirectorExt.mInstance.QuitBtnPressed();
			break;	
		case ButtonName.Respawn:
			UIMenuDirectorExt.mInstance.RespawnBtnPressed();
			break;	
		case ButtonName.CRRestart:
			UIMenuDirectorExt.mInstance.CRRestartBtnPressed();
			break;	
		case ButtonName.Chat:
			UIMenuDirectorExt.mInstance.ChatBtnPressed();
			break;	
		case ButtonName.SendMsg:
			UIMenuDirectorExt.mInstance.SendMsgBtnPressed();
			break;	
		case ButtonName.Aim:
			UIMenuDirectorExt.mInstance.AimBtnPressed();
			break;	
		case ButtonName.TopUp:
			UIMenuDirectorExt.mInstance.TopUpBtnPressed();
			break;	
		case ButtonName.TopDown:
			UIMenuDirectorExt.mInstance.TopDownBtnPressed();
			break;	
		case ButtonName.BottomUp:
			UIMenuDirectorExt.mInstance.BottomUpBtnPressed();
			break;	
		case ButtonName.BottomDown:
			UIMenuDirectorExt.mInstance.BottomDownBtnPressed();
			break;	

		case ButtonName.GotoHall:
			Application.LoadLevel("MultiplayerSelect");
			break;	
		case ButtonName.PushChatText:
			// The shared isShowChatText flag flips on each click. When true, it sends
			// PushChatTextEvent(true), clears the flag and shows the PushChatText icon; the next
			// click does the reverse with PopChatText. Both the button's normalSprite and the
			// child UISprite are set, so the icon changes at once and the button returns to it
			// after hover or press.
			if(UIMenuDirector.mInstance.isShowChatText){
				UIMenuDirector.mInstance.PushChatTextEvent(true);
				UIMenuDirector.mInstance.isShowChatText = false;
				this.gameObject.GetComponent<UIImageButton>().normalSprite = "PushChatText";
				this.gameObject.GetComponentInChildren<UISprite>().spriteName = "PushChatText";
			}
			else{
				UIMenuDirector.mInstance.PushChatTextEvent(false);
				UIMenuDirector.mInstance.isShowChatText = true;
				this.gameObject.GetComponent<UIImageButton>().normalSprite = "PopChatText";
				this.gameObject.GetComponentInChildren<UISprite>().spriteName = "PopChatText";
			}
			break;
		case ButtonName.MoreGame:
			Application.LoadLevel("MoreGame");
			break;
		case ButtonName.OpenOnePotion:
			break;
		case ButtonName.UsinPotion:
			break;
		case ButtonName.ShowVideoBtn:
			VideoRecordController.ShowVideoRecordInfo();
			break;
		case ButtonName.RecordBtnInGame:			
			// The recording state is read from VideoRecordController on each click rather than
			// kept here, so the icon follows the real state. All three button sprites and the
			// child sprite are changed together, so no hover or press state shows the old icon.
			// MarkAsChanged forces the sprite to redraw, and the label reads .REC only while
			// recording.
			if(VideoRecordController.IsRecording()){
				VideoRecordController.StopRecording();				
				this.gameObject.GetComponent<UIImageButton>().normalSprite = "VideoRecord_Start";
				this.gameObject.GetComponent<UIImageButton>().hoverSprite = "VideoRecord_Start";
				this.gameObject.GetComponent<UIImageButton>().pressedSprite = "VideoRecord_Start";
				this.gameObject.GetComponentInChildren<UISprite>().spriteName = "VideoRecord_Start";
				this.gameObject.GetComponentInChildren<UISprite>().MarkAsChanged();
				this.gameObject.GetComponentInChildren<UILabel>().text = string.Empty;
			}
			else{
				VideoRecordController.StartRecording();				
				this.gameObject.GetComponent<UIImageButton>().normalSprite = "VideoRecord_Stop";
				this.gameObject.GetComponent<UIImageButton>().hoverSprite = "VideoRecord_Stop";
				this.gameObject.GetComponent<UIImageButton>().pressedSprite = "VideoRecord_Stop";
				this.gameObject.GetComponentInChildren<UISprite>().spriteName = "VideoRecord_Stop";
				this.gameObject.GetComponentInChildren<UISprite>().MarkAsChanged();
				this.gameObject.GetComponentInChildren<UILabel>().text = ".REC";
			}			
			break;
		case ButtonName.Nil:
			break;
		}
	}
	

	// Use this for initialization
	void Start () {
	    // Both leaderboard button kinds find the shared panel and hide it at startup: a 0.05
	    // second fade to alpha 0, then deactivation by the coroutine. If a scene holds both kinds,
	    // each runs this and keeps its own reference.
	    if(buttonName == ButtonName.InnerLeaderboard){
			InnerLeaderboard = GameObject.Find("Panel(LocalLeaderboard)");
			if(InnerLeaderboard != null){
				TweenAlpha.Begin(InnerLeaderboard, 0.05f, 0.0f);
				StartCoroutine(PushInnerLeaderboard(0.05f));
			}		
		}	
		if(buttonName == ButtonName.InnerLeaderboardBack){
			InnerLeaderboard = GameObject.Find("Panel(LocalLeaderboard)");
			if(InnerLeaderboard != null){
				TweenAlpha.Begin(InnerLeaderboard, 0.05f, 0.0f);
				StartCoroutine(PushInnerLeaderboard(0.05f));
			}		
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Every case is empty, so Update has no effect for any button.
		switch(buttonName)
		{
		case ButtonName.Mod1:
			break;
		case ButtonName.Mod2:
			break;
		case ButtonName.Leaderboard:
			break;
		case ButtonName.MultiplayerLocalBtn:
			break;	
		case ButtonName.SiglePlayer:
			break;	
		case ButtonName.CNR:
			break;
		}
	}
	
	/// <summary>
	/// Waits the given number of seconds, then deactivates the panel. The null check also catches a
	/// panel destroyed during the wait, since destroyed Unity objects compare equal to null.
	/// </summary>
	IEnumerator PushInnerLeaderboard(float seconds) {
		yield return new WaitForSeconds(seconds);
		if(InnerLeaderboard != null){
			InnerLeaderboard.SetActive(false);
		}
	}
}
