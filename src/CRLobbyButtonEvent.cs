/*
 * Turns lobby button clicks into changes of the local player's team and connection status on
 * CRMultiplayerManager.mInstance.myPlayerInfo. Each instance's role comes from mButtonName.
 */
using UnityEngine;

public class CRLobbyButtonEvent : MonoBehaviour {

	public enum ButtonName
	{
		Nil,
		CopSelectButton,
		RobberSelectButton,
		StartButton,
		RefreshButton,
		WWStartButton,
		WWCopSelectButton,
		WWRobberSelectButton,
	};
	public ButtonName mButtonName = ButtonName.Nil;

	void OnClick()
	{
		// Clicks are ignored while this component is disabled.
		if (this.enabled)
		{
			switch (mButtonName) 
			{
			// Team choice is locked while waiting for other players. Otherwise picking a team also
			// marks the player Ready.
			case ButtonName.CopSelectButton:
				if(CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
					break;
				CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Cop;
				CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
				break;
			case ButtonName.RobberSelectButton:
				if(CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
					return;
				CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
				CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
				break;
			// Start cycles the status. If only connected, it picks a team at random
			// (Random.Range(1,3) on ints returns 1 or 2) and moves to waiting. Ready goes to
			// waiting, and waiting goes back to Ready. GenCRStartEvent fires on every press,
			// whatever the status.
			case ButtonName.StartButton:
				if(CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.ConnectedToServer)
				{
					if(Random.Range(1,3) == 1)
						CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Cop;
					else
						CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.WaitForOtherPlayers;
				}
				else if(CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.Ready)
				{
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.WaitForOtherPlayers;
				}
				else if(CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
				{
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
				}
				UIMenuDirector.mInstance.GenCRStartEvent ();
				break;		
			case ButtonName.RefreshButton:
				CRMultiplayerManager.mInstance.Refresh();
				break;


			// These variants set status and team independently. Start always moves to waiting, and
			// the team buttons change the team without touching status.
			case ButtonName.WWStartButton:
				CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.WaitForOtherPlayers;
				UIMenuDirector.mInstance.GenCRStartEvent ();
				break;
			case ButtonName.WWCopSelectButton:
				CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Cop;
				break;
			case ButtonName.WWRobberSelectButton:
				CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
				break;
			default:
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
