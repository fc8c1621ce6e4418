/*
 * Signs in the local player, then reports the stored victory count once, on the 128th frame.
 */
using UnityEngine;

public class GameCenterProcess : MonoBehaviour
{
	private int count = 0;
	
    private void OnAwake()
	{
	}
	
    void Start()
	{
		//Authenticate the Local player
		GameCenterBinding.authenticateLocalPlayer();
	}
    
	void Update()
	{
		count++;
		if(count == 128) 
		{
			GameCenterBinding.reportScore((long)PlayerPrefs.GetInt("VictoryNumber", 0), "com.nortator.copsnrobberstwo.victorynum");
		}
		
		if(count > 250) 
		{
			// Capping keeps count from ever reaching 128 again.
			count = 250;
		}
	}
}
