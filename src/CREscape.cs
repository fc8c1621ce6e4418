/*
 * Ends the round with a robber win when a robber enters this trigger while the game state is
 * InGame.
 */
using UnityEngine;

public class CREscape : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {

	}

	void OnTriggerEnter(Collider other)
	{
		// Unlike the other triggers, this reads CRPlayer from the entering object itself, so an
		// entering object without that component throws here.
		if (other.gameObject.GetComponent<CRPlayer>().m_Playertype == CRPlayerType.PlayerRobber)
		{			
			if(CRGame.mInstance.m_Gamestate == CRGameState.InGame)
			{
				CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(true);
				CRMultiplayerManager.mInstance.SetCopWinOrLoseState(false);
				// The result code is 0 for a local robber and 1 for a local cop; CRGame's
				// displayWinOrLose treats 0 as a win and 1 as a loss.
				CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
				{
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 1;			
				}
				else if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 0;
				}
			}
		}	
	}

}
