/*
 * Schedules prop spawning by method name with InvokeRepeating. Chests start at 5 s and repeat
 * every 60 s on every peer. Bombs start at 120 s and repeat every 180 s, and valves start at 180 s
 * and repeat every 30 s, both on the host only.
 */
using UnityEngine;

public class CRTimer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating ("GenChestBoxProp",5.0f,60.0f);
		InvokeRepeating ("GenRandomBombProp",120.0f,180.0f);
		// With CRSpwanProp's caps of five, the last valve comes at 300 s and the last bomb at 840
		// s.
		InvokeRepeating ("GenRandomValveProp",180.0f,30.0f);
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
    /// 产生宝箱道具
    /// </summary>
	void GenChestBoxProp()
	{
		CRSpwanProp.mInstance.GenChestBoxProp ();
	}

	void GenRandomBombProp()
	{
		if (CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == CRServerOrClient.Server) {
			CRSpwanProp.mInstance.GenBombProp ();
				}
	}
	void GenRandomValveProp()
	{
		if (CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == CRServerOrClient.Server) {
			CRSpwanProp.mInstance.GenValveProp ();
				}
	}
}
