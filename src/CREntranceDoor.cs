/*
 * Tells the multiplayer manager the entrance was reached whenever a Player-tagged object enters
 * this trigger; repeated entries repeat the call.
 */
using UnityEngine;

public class CREntranceDoor : MonoBehaviour {

	void Start () 
	{
	
	}
	
	void Update () 
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			CRMultiplayerManager.mInstance.SetEntranceDoorState(true);
		}
	}
}
