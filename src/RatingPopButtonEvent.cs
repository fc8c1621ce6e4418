/*
 * Handles the rating and terms pop-up buttons by toggling panels on MainMenuDirector's static
 * instance and saving choices in UserDataController. MainMenuDirector.Start reads those saved
 * choices to decide which pop-up to show on later loads.
 */
using UnityEngine;

public class RatingPopButtonEvent : MonoBehaviour 
{
	public enum ButtonName
	{
		Nil,
		RatingNow,
		RemindLater,
		NeverRemind,
		AcceptTerms,
		ShowAgreement,
	}
	
	public ButtonName buttonName;
	
	void OnClick()
	{
		if(!enabled) return;
		
		switch(buttonName)
		{
			case ButtonName.RatingNow:
				// Marks rating done only once, then opens the store page.
				if(!UserDataController.HasRatedInAppstore())
				{
					UserDataController.VerifyAppstoreRating();
				}
				
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			
				MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
			
				Application.OpenURL("https://itunes.apple.com/us/app/cops-n-robbers-jail-break/id714086913?mt=8");
				
				break;
			
			// Nothing is saved, so MainMenuDirector.Start shows this pop-up again next time.
			case ButtonName.RemindLater:
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			
				MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
	
				break;
				
			case ButtonName.NeverRemind:
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			
				MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
			
				// Uses the same flag as RatingNow, so the pop-up stops without the store page
				// being opened.
				UserDataController.VerifyAppstoreRating();
				
				break;
			
			case ButtonName.AcceptTerms:
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			
				MainMenuDirector.mInstance.TermsPopPanel.SetActive(false);
				
				// Saves first use, so the terms panel no longer opens at start.
				UserDataController.SetIsFirstUseApp();
				
				break;
				
			case ButtonName.ShowAgreement:
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(false);
			
				MainMenuDirector.mInstance.TermsPopPanel.SetActive(true);
			
				// Reuses the terms panel as a viewer, relabelling its accept button "OK".
				MainMenuDirector.mInstance.AcceptBtnLabel.GetComponent<UILabel>().text = "OK";
				
				break;
			default:
				break;
		}
	}
	
	// Use this for initialization
	void Start() 
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}
}
