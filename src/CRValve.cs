/*
 * Drives a door valve. It tracks an up or down state, opens or closes doors sharing its DoorID
 * when used, and shows the matching visibility and rotation. Rotation is applied on one frame in
 * ten, with each valve's frame slot set in Init.
 */
using UnityEngine;


public class CRValve : MonoBehaviour {

	public CRDoorValveState m_Doorvalvestate;
	public CRDoorID m_DoorID;
	public CRValveID m_ValveID;

	private Quaternion m_UpRotation;
	private Quaternion m_DownRotation;

	public MeshRenderer  myMeshRender;
	public bool isVisible;

	public Transform m_ParentStatic;
	public CRProp m_ParentStatic_CRProp;
	public BoxCollider m_ParentStatic_BoxCollider;

	private int m_RefreshFrameCount = 0;


	void Awake()
	{
		Init ();
	}

	void Init()
	{
		m_Doorvalvestate = CRDoorValveState.DoorValveUp;
		m_UpRotation = transform.rotation;
		// Down is found by turning 90 degrees about world X from the starting pose, which is then
		// restored so the valve starts up.
		transform.Rotate (90f, 0, 0f, Space.World);
		m_DownRotation = transform.rotation;
		transform.rotation = m_UpRotation;
		myMeshRender = gameObject.GetComponent<MeshRenderer> ();

		// For example, a DoorID with int value 7 gives 7/3 = 2, so rotation is applied on frames
		// 2, 12, 22 and so on.
		m_RefreshFrameCount = (int)m_DoorID / 3;

		if (m_ParentStatic!=null) {
			m_ParentStatic_CRProp = m_ParentStatic.GetComponent<CRProp>();
			m_ParentStatic_BoxCollider = m_ParentStatic.GetComponent<BoxCollider>();
		}
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (isVisible) {
			if (!myMeshRender.enabled)
			{
				myMeshRender.enabled = true;
				// Showing a valve on a static prop parent marks that prop PropInWall and turns its
				// collider off. Hiding does not undo this.
				if (m_ParentStatic!=null) {
					m_ParentStatic_CRProp.m_Propstate = CRPropState.PropInWall;
					m_ParentStatic_BoxCollider.enabled = false;
				}
			}

		} else {
			if (myMeshRender.enabled)
			{
				myMeshRender.enabled = false;
			}
		}
		UpdateValveState ();
	}

	public void SetDoorValveState()
	{
		// Hidden valves can't be used. Going down opens every door in CRGame.goDoors with this
		// DoorID, and going up closes them.
		if (!isVisible)
			return;

		if (m_Doorvalvestate == CRDoorValveState.DoorValveUp) {
			m_Doorvalvestate = CRDoorValveState.DoorValveDown;
			for (int i = 0; i < CRGame.mInstance.goDoors.Length; i++) {
				if (CRGame.mInstance.goDoors [i].GetComponent<CRDoor> ().m_DoorID == this.m_DoorID) {
					CRGame.mInstance.goDoors [i].GetComponent<CRDoor> ().DoorOpen ();
				}
			}
		}
		else if (m_Doorvalvestate == CRDoorValveState.DoorValveDown) {
			m_Doorvalvestate = CRDoorValveState.DoorValveUp; 
			for (int i = 0; i < CRGame.mInstance.goDoors.Length; i++) {
				if (CRGame.mInstance.goDoors [i].GetComponent<CRDoor> ().m_DoorID == this.m_DoorID) {
					CRGame.mInstance.goDoors [i].GetComponent<CRDoor> ().DoorClose ();
				}
			}			
		}
		UpdateValveState ();

	}
	private void UpdateValveState()
	{
		if (Time.frameCount % 10 == m_RefreshFrameCount)
		{
			if (m_Doorvalvestate == CRDoorValveState.DoorValveUp) {
				transform.rotation = m_UpRotation;
			}
			else if (m_Doorvalvestate == CRDoorValveState.DoorValveDown) {
				transform.rotation = m_DownRotation;
			}		
		}
	}
}
