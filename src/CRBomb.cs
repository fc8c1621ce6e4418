using UnityEngine;


public class CRBomb : MonoBehaviour {
	
	private MeshRenderer m_BombMeshRender;
	
	// Use this for initialization
	void Start () {
		m_BombMeshRender = transform.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Checks every 10th frame, on clients only. The server's own renderer is never changed
		// here.
		if(Time.frameCount % 10 == 0
			&& CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
		{
			// The bomb mesh shows or hides according to the shared BombOne flag.
			m_BombMeshRender.enabled = CRMultiplayerManager.mInstance.myGameInfo.BombOne;
		}
	}
}
