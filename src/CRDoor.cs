/*
 * A door that swings between two cached rotations. Init records the starting rotation as closed
 * and a 90 degree turn about the local Z axis as open. DoorOpen and DoorClose change state and
 * rotation only when coming from the opposite state. Update re-applies the rotation for the
 * current state every tenth frame.
 */
using UnityEngine;
using System.Collections;

public class CRDoor : MonoBehaviour {
	public CRDoorState m_Doorstate;
	public CRDoorID m_DoorID;
	Quaternion m_OpenRotation;
	Quaternion m_CloseRotation;
	int m_RefreshFrameCount;

	void Init()
	{
		this.m_Doorstate = CRDoorState.DoorClose;

		this.m_CloseRotation = this.transform.rotation;
		this.transform.Rotate (0f, 0f, 90f, Space.Self);
		this.m_OpenRotation = this.transform.rotation;
		this.transform.rotation = this.m_CloseRotation;
		
		// Spreads door refreshes over frames. For example, ID 7 divided by 3 gives 2, so the door
		// refreshes when frameCount % 10 is 2. Only results 0 to 9 can match, which IDs 0 to 29
		// produce.
		m_RefreshFrameCount = (int)m_DoorID / 3;
	}

	void Awake()
	{
		this.Init ();
	}

	public void DoorOpen()
	{
		if (m_Doorstate == CRDoorState.DoorClose) {
			this.m_Doorstate = CRDoorState.DoorOpen;
			this.transform.rotation = this.m_OpenRotation;
		}
	}
	
	public void DoorClose()
	{
		if (m_Doorstate == CRDoorState.DoorOpen) {
			this.m_Doorstate = CRDoorState.DoorClose;
			this.transform.rotation = this.m_CloseRotation;
		}
	}
	
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Time.frameCount % 10 == m_RefreshFrameCount) {
			if (this.m_Doorstate == CRDoorState.DoorClose) {
				this.transform.rotation = this.m_CloseRotation;
			} else if (this.m_Doorstate == CRDoorState.DoorOpen) {
				this.transform.rotation = this.m_OpenRotation;
			}
		}
	}
	
	/// <summary>
	/// When run as a coroutine, closes the door after the given number of whole seconds.
	/// </summary>
	IEnumerator WaitForExecute(int seconds)  
	{  
		yield return new WaitForSeconds(seconds);
		this.DoorClose ();
	}
}
