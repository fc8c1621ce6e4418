/*
 * Maps a chat panel button, chosen by its buttonName, to a call on the UIChatDirector singleton.
 * Quick phrase buttons pass their number from 1 to 6. Quick command and execute command buttons
 * pass the same six CRActionStatus values in the same order. The last two values slide the command
 * bar in or out. UIChatDirector.mInstance, set in that class's Awake, must exist before any click.
 */
using UnityEngine;

public class UIChatBtnEvent : MonoBehaviour {
	//button Name
	public enum ButtonName {
		Nil,
		
		QuickPhrase1,
		QuickPhrase2,
		QuickPhrase3,
		QuickPhrase4,
		QuickPhrase5,
		QuickPhrase6,

		QuickCommand1,
		QuickCommand2,
		QuickCommand3,
		QuickCommand4,
		QuickCommand5,
		QuickCommand6,

		ExecuteCommand1,
		ExecuteCommand2,
		ExecuteCommand3,
		ExecuteCommand4,
		ExecuteCommand5,
		ExecuteCommand6,
		
		PopCommand,
		PushCommand
	}
	public ButtonName buttonName;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// There is no enabled check here, so a disabled component still handles clicks. Nil does
	/// nothing.
	/// </summary>
	void OnClick() {	
		
		//assign button name, so have choice to excute;
		switch(buttonName)
		{
		case ButtonName.QuickPhrase1:
			// The number must stay within 1 to 6 to match the phrase table in
			// UIChatDirector.QuickPhraseBtnPressed.
			UIChatDirector.mInstance.QuickPhraseBtnPressed(1);
			break;
		case ButtonName.QuickPhrase2:
			UIChatDirector.mInstance.QuickPhraseBtnPressed(2);
			break;
		case ButtonName.QuickPhrase3:
			UIChatDirector.mInstance.QuickPhraseBtnPressed(3);
			break;
		case ButtonName.QuickPhrase4:
			UIChatDirector.mInstance.QuickPhraseBtnPressed(4);
			break;
		case ButtonName.QuickPhrase5:
			UIChatDirector.mInstance.QuickPhraseBtnPressed(5);
			break;
		case ButtonName.QuickPhrase6:
			UIChatDirector.mInstance.QuickPhraseBtnPressed(6);
			break;


		case ButtonName.QuickCommand1:
			UIChatDirector.mInstance.QuickCommandBtnPressed(CRActionStatus.Dance);
			break;
		case ButtonName.QuickCommand2:
			UIChatDirector.mInstance.QuickCommandBtnPressed(CRActionStatus.SitDown);
			break;
		case ButtonName.QuickCommand3:
			UIChatDirector.mInstance.QuickCommandBtnPressed(CRActionStatus.Crouch);
			break;
		case ButtonName.QuickCommand4:
			UIChatDirector.mInstance.QuickCommandBtnPressed(CRActionStatus.PushUp);
			break;
		case ButtonName.QuickCommand5:
			UIChatDirector.mInstance.QuickCommandBtnPressed(CRActionStatus.Happy);
			break;
		case ButtonName.QuickCommand6:
			UIChatDirector.mInstance.QuickCommandBtnPressed(CRActionStatus.Hug);
			break;

		case ButtonName.ExecuteCommand1:
			UIChatDirector.mInstance.ExecuteCommandBtnPressed(CRActionStatus.Dance);
			break;
		case ButtonName.ExecuteCommand2:
			UIChatDirector.mInstance.ExecuteCommandBtnPressed(CRActionStatus.SitDown);
			break;
		case ButtonName.ExecuteCommand3:
			UIChatDirector.mInstance.ExecuteCommandBtnPressed(CRActionStatus.Crouch);
			break;
		case ButtonName.ExecuteCommand4:
			UIChatDirector.mInstance.ExecuteCommandBtnPressed(CRActionStatus.PushUp);
			break;
		case ButtonName.ExecuteCommand5:
			UIChatDirector.mInstance.ExecuteCommandBtnPressed(CRActionStatus.Happy);
			break;
		case ButtonName.ExecuteCommand6:
			UIChatDirector.mInstance.ExecuteCommandBtnPressed(CRActionStatus.Hug);
			break;


		case ButtonName.PopCommand:
			UIChatDirector.mInstance.PopCommandBtnPressed();
			break;
		case ButtonName.PushCommand:
			UIChatDirector.mInstance.PushCommandBtnPressed();
			break;		
		}
	}
}
