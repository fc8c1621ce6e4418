using UnityEngine;

/// <summary>
/// Holds only a door ID for placing valves; it has no behaviour of its own.
/// </summary>
public class CRValvePositioner : MonoBehaviour {

	public CRDoorID m_DoorID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
