/*
 * Handles the recommend pop-up buttons: both close it and reveal the main menu.
 */
using UnityEngine;

public class RecommendPopButtonEvent : MonoBehaviour 
{
	public enum ButtonName
	{
		Nil,
		Download,
		Close,
	}
	
	public ButtonName buttonName;
	
	void OnClick()
	{
		if(!enabled) return;
		
		switch(buttonName)
		{
			case ButtonName.Download:
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			
				MainMenuDirector.mInstance.RecommendPopPanel.SetActive(false);
			
				// Saving the download stops MainMenuDirector.Start showing this pop-up.
				UserDataController.VerifyDownloadRecommend();
			
				Application.OpenURL("https://itunes.apple.com/app/block-force-pixel-style-gun/id868654537?mt=8");
				
				break;
			
			// Close saves nothing, so the pop-up shows again on a later start.
			case ButtonName.Close:
				MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			
				MainMenuDirector.mInstance.RecommendPopPanel.SetActive(false);
	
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
