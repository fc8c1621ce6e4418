using UnityEngine;

/// <summary>
/// A ladder mount of the level (layer 17, under LadderStaticBox), like CRValve: hidden until a
/// ladder is fitted, then shown on every client (CRSynEvent, CRGameInfo). Each frame its mesh
/// follows isVisible, and so does its collider: while hidden it is the solid mount that
/// CRWeaponPickUp's ray hits to fit a ladder, while shown it is the trigger that CRLadderPlayer
/// climbs. A shown ladder's prop is in the wall, so walking into it does not pick it up.
/// </summary>
public class CRLadder : MonoBehaviour {

	public CRLadderID m_LadderID;
	public bool isVisible;

	private MeshRenderer myMeshRender;
	private Collider myCollider;
	private CRProp myProp;

	void Awake()
	{
		myMeshRender = gameObject.GetComponent<MeshRenderer>();
		myCollider = gameObject.GetComponent<Collider>();
		myProp = gameObject.GetComponent<CRProp>();
	}

	void Update()
	{
		if (isVisible && myProp != null)
		{
			myProp.m_Propstate = CRPropState.PropInWall;
		}
		if (myMeshRender != null)
		{
			myMeshRender.enabled = isVisible;
		}
		if (myCollider != null)
		{
			myCollider.isTrigger = isVisible;
		}
	}
}
