/*
 * Trigger callbacks on three named zone colliders set the local player's role flags and send chat
 * notices. The handlers switch on this object's own name, not on the entering object's, so one
 * script serves the captain, pilot and bomb zones, and any other name does nothing. Entering sets
 * flags on CRPlayer.mInstance and exiting clears them. The ready flags change only for robbers,
 * while the bomb-region flag changes for either side. Ready notices go to all players through
 * CRMultiplayerManager, and bomb-zone notices go only to the local message list.
 */
using UnityEngine;

public class CRColliderProcess : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {

	}

	/// <summary>
	/// Only objects tagged Player count, but the flags changed are always those of the local
	/// CRPlayer singleton, not of the object that entered.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			switch(this.gameObject.name){
			case "CaptainBoxCollider": //robber box
			{
				// Cops entering the captain box change nothing.
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					// The local flag is set before the manager is asked, and a broadcast happens
					// only while IsCaptainReady still returns false. The pilot's state then picks
					// the message: pilot missing gives the wait notice, pilot present gives the
					// all-ready notice.
					CRPlayer.mInstance.m_CaptainReady = true;
					if(!CRMultiplayerManager.mInstance.IsCaptainReady())
					{
						if(!CRMultiplayerManager.mInstance.IsPilotReady())
						{
							string msg = "Captain is ready, wait for pilot!";
							CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
						}
						else
						{
							string msg = "Captain is ready! All is ready!";
							CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
						}
					}
				}
				break;
			}
			case "PilotBoxCollider":
			{
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					// Mirrors the captain case with the roles swapped.
					CRPlayer.mInstance.m_PilotReady = true;
					if(!CRMultiplayerManager.mInstance.IsPilotReady())
					{
						if(!CRMultiplayerManager.mInstance.IsCaptainReady())
						{
							string msg = "Pilot is ready, wait for captain!";
							CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
						}
						else
						{
							string msg = "Pilot is ready! All is ready!";
							CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
						}
					}
				}
				break;
			}
			case "BombBoxCollider": //Bomb box
			{
				// Set before the role check, for cops and robbers alike, so later code can test
				// the region flag for either side.
				CRPlayer.mInstance.m_BombRegion = true;
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					// The bomb count lives in the m_STProps slot indexed by the PropBomb enum
					// value. One or more bombs selects the red install prompt, and zero selects
					// the green need-a-bomb prompt.
					if(CRPlayer.mInstance.m_STProps[(int)CRPropType.PropBomb].PropNum >= 1) // bomb number;
					{
						string msg = "You enter into command center, you can install bomb now!";
						CRMultiplayerManager.mInstance.AddMessageLacal(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Red));
					}
					else
					{
						string msg = "You enter into command center, you need a bomb!";
						CRMultiplayerManager.mInstance.AddMessageLacal(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
					}
				}
				else if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
				{
					// For cops the prompt depends on the shared game info's BombOne flag rather
					// than on any local prop.
					if(CRMultiplayerManager.mInstance.myGameInfo.BombOne)  // bomb installed;
					{
						string msg = "You enter into command center, you can uninstall the bomb now!";
						CRMultiplayerManager.mInstance.AddMessageLacal(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Red));
					}
					else
					{
						string msg = "You enter into command center!";
						CRMultiplayerManager.mInstance.AddMessageLacal(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
					}
				}
				
				break;
			}
			default:
			{
				break;
			}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			switch(this.gameObject.name){
			case "CaptainBoxCollider": //robber box
			{
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					// The notice is sent while IsCaptainReady returns false, and only then is the
					// local flag cleared, so the order of these two steps decides what the manager
					// sees when asked.
					if(!CRMultiplayerManager.mInstance.IsCaptainReady())
					{
						string msg = "Captain   isn't  ready!";
						CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
					}
					CRPlayer.mInstance.m_CaptainReady = false;
				}
				break;
			}
			case "PilotBoxCollider":
			{
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
				{
					if(!CRMultiplayerManager.mInstance.IsPilotReady())
					{
						string msg = "Pilot isn't ready!";
						CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Green));
					}
					CRPlayer.mInstance.m_PilotReady = false;
				}
				break;
			}
			case "BombBoxCollider": //Bomb box
			{
				// Leaving the bomb zone clears the flag for any role and sends no message.
				CRPlayer.mInstance.m_BombRegion = false;
				break;
			}
			default:
			{
				break;
			}
			}
		}
	}
}
