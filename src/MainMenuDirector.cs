using UnityEngine;

public class MainMenuDirector : MonoBehaviour 
{
	public static MainMenuDirector mInstance;
	
	public GameObject MainMenuPanel;
	public GameObject RatingPopPanel;
	public GameObject RecommendPopPanel;
	
	public GameObject TermsPopPanel;
	public GameObject AcceptBtnLabel;
	
	void Awake()
	{
		mInstance = this;
	}
		
	// Use this for initialization
	void Start() 
	{
		// First launch shows the terms instead of the menu; AcceptTerms in RatingPopButtonEvent
		// clears this state.
		if(UserDataController.IsFirstUseApp())
		{
			mInstance.MainMenuPanel.SetActive(false);
			
			mInstance.TermsPopPanel.SetActive(true);
		}
		// Else the rating pop-up until rated or "never remind", then the recommend one until downloaded.
		else if(!UserDataController.HasRatedInAppstore() || !UserDataController.HasDownloadedRecommend())
		{
			mInstance.MainMenuPanel.SetActive(false);
			if(UserDataController.HasRatedInAppstore())
			{
				mInstance.RecommendPopPanel.SetActive(true);
			}
			else
			{
				mInstance.RatingPopPanel.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Clearing in OnDisable means button handlers that use mInstance fail while this object is
	/// inactive.
	/// </summary>
	void OnDisable() 
	{
		mInstance = null;
	}
	
	// Update is called once per frame
	void Update() 
	{
		
	}
}
