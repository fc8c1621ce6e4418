/*
 * Prop chest that, when GenProp is called, sometimes spawns one random weapon prop and then marks
 * itself dead. Once dead, Update keeps its collider off every frame and, for box IDs 16 to 23,
 * swaps the closed model for the open one. The static mInstance holds whichever box woke last.
 */
using UnityEngine;

public class CRPropBox : MonoBehaviour
{
	public static CRPropBox mInstance;
	public GameObject goPropClub;
	public GameObject goPropSword;
	public GameObject goPropBow;
	public GameObject goPropLadder;
	public GameObject goPropValve;
	public GameObject goPropGift1NotUse;
	public CRPropBoxID PropBoxID;
	public CRLifeState PropBoxLifeState;
	
	void Awake ()
	{
		mInstance = this;
	}

	void Start ()
	{
		PropBoxLifeState = CRLifeState.Live;
	}

	void OnDestroy ()
	{
		if (CRPropBox.mInstance == this)
		{
			CRPropBox.mInstance = null;
		}
	}

	void Update ()
	{
		//解决boatlevel中宝箱的显示混轻问题
		if (this.PropBoxLifeState == CRLifeState.Died)
		{
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			
			int boxId = (int)this.PropBoxID;
			// Only IDs 16 to 23 have the BeginLooking and EndLooking children; other boxes keep
			// their model.
			if (boxId >= 16 && boxId <= 23) {
				transform.Find("BeginLooking").GetComponent
						<MeshRenderer>().enabled = false;
				transform.Find("EndLooking").GetComponent
						<MeshRenderer>().enabled = true;
			}
		}
	}

	//需要刷新模型
	public void GenProp ()
	{
		// Random.Range(1, 5) returns 1 to 4, so a prop spawns one time in four; the second roll
		// picks club, sword, ladder or valve with equal chance.
		if (Random.Range (1, 5) == 2)
		{		
			int nRandValue = Random.Range (1, 5);
			GameObject go = null;	
			switch (nRandValue)
			{
			case 1:
				go = Instantiate (this.goPropClub, this.transform.position, Quaternion.identity) as GameObject;
				break;
			case 2:
				go = Instantiate (this.goPropSword, this.transform.position, Quaternion.identity) as GameObject;
				break;
			case 3:
				go = Instantiate (this.goPropLadder, this.transform.position, Quaternion.identity) as GameObject;
				break;
			case 4:
				go = Instantiate (this.goPropValve, this.transform.position, Quaternion.identity) as GameObject;
				break;
			default:
				break;
			}
			// The spawned prefab must carry a CRProp component for the create event.
			CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
		}
		// The box dies whether or not a prop spawned, so each box gives at most one roll.
		this.PropBoxLifeState = CRLifeState.Died;
		this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		
	}

	void OnTriggerEnter (Collider other)
	{
	}
}
