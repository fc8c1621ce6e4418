/*
 * Keeps the chat panel's current instance and turns chat button presses into outgoing text or
 * command events. Quick phrases and quick commands become fixed strings handed to
 * UIMenuDirector.GenSendMsgEvent. Execute commands raise the static OnGetCommand event with the
 * chosen action. It also slides the command bar between two positions and shows or hides the
 * button that brings it back.
 */
using UnityEngine;
using System.Collections;

public class UIChatDirector : MonoBehaviour {
	//a static instance for singleton mode
	public static UIChatDirector mInstance;
	//the gameobject to be popped/pushed
	public GameObject commandBar;
	public UIImageButton popCommandBtn;

	public delegate void GetCommandEventHandler(CRActionStatus status);
	/// <summary>
	/// The event is static, so handlers stay subscribed across instances. With no subscribers,
	/// GenGetCommandEvent skips the raise.
	/// </summary>
	public static event GetCommandEventHandler OnGetCommand;
	
	public void GenGetCommandEvent(CRActionStatus status){
		if(OnGetCommand!=null){
			OnGetCommand(status);
		}
	}

	void Awake()
	{
		// The newest instance replaces any earlier one. OnDestroy clears the field only if it
		// still points here, so destroying an old instance does not wipe a newer one.
		mInstance = this;
	}
	
	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void QuickPhraseBtnPressed(int phraseIndex){
		// An index outside 1 to 6 leaves this null, and null is still passed on to
		// GenSendMsgEvent.
		string PhraseToSend = null;
		switch(phraseIndex)
		{
		case 1:
			PhraseToSend = "Free Me Plz!";
			break;
		case 2:
			PhraseToSend = "Well Done.";
			break;
		case 3:
			PhraseToSend = "Follow me.";
			break;
		case 4:
			PhraseToSend = "I do anything you say.";
			break;
		case 5:
			PhraseToSend = "Don't Kill Me Plz!";
			break;
		case 6:
			PhraseToSend = "Have a Shower.";
			break;
		}
		UIMenuDirector.mInstance.GenSendMsgEvent(PhraseToSend);
	}
	public void QuickCommandBtnPressed(CRActionStatus status){	
		// A status other than the six listed leaves null, which is still sent on.
		string CommandToSend = null;
		switch(status)
		{
		case CRActionStatus.Dance:	
			CommandToSend = "Dance!";
			break;
		case CRActionStatus.SitDown:
			CommandToSend = "Sit down!";
			break;
		case CRActionStatus.Crouch:
			CommandToSend = "Crouch!";
			break;
		case CRActionStatus.PushUp:
			CommandToSend = "Push up!";
			break;
		case CRActionStatus.Happy:
			CommandToSend = "Happy!";
			break;
		case CRActionStatus.Hug:
			CommandToSend = "Hug!";
			break;
		}		
		UIMenuDirector.mInstance.GenSendMsgEvent(CommandToSend);
	}
	public void ExecuteCommandBtnPressed(CRActionStatus status){	
		GenGetCommandEvent(status);
	}	

	public void PopCommandBtnPressed(){
		// Slides the bar to x 0 over 0.2 seconds and hides the opening button immediately.
		TweenPosition.Begin(commandBar, 0.2f, new Vector3(0.0f, 0f, 0f)).method = UITweener.Method.EaseOut;
		popCommandBtn.gameObject.SetActive(false);
	}
	public void PushCommandBtnPressed(){
		// Slides the bar back to x 0.3. The opening button reappears only after the same 0.2
		// seconds, once the slide has ended.
		TweenPosition.Begin(commandBar, 0.2f, new Vector3(0.3f, 0f, 0f)).method = UITweener.Method.EaseOut;
		StartCoroutine(HidePopCommandBtn(0.2f));
	}
	IEnumerator HidePopCommandBtn(float seconds) {
		yield return new WaitForSeconds(seconds);
		popCommandBtn.gameObject.SetActive(true);
	}
}
