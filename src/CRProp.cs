using UnityEngine;

public class CRProp : MonoBehaviour
{
	public CRPropType  m_Proptype ;
	public CRPropState m_Propstate;
	public int m_DynamicIndex;

	void Init (){
	}

	void Awake ()
	{
		Init ();
	}

	// Use this for initialization
	void Start ()
	{

	}

	void Update ()
	{

	}

	/// <summary>
	/// The player who walks over the prop adds the item to his inventory, marks the prop as taken and
	/// raises the destroy event. The state check stops a second trigger from counting the same prop
	/// twice.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (this.m_Propstate == CRPropState.PropOnGround && other.gameObject.tag == "Player")
		{
			this.m_Propstate = CRPropState.PropInPlayer;
			int proptype = (int)m_Proptype;

			if (proptype < 100)
			{
				other.gameObject.GetComponent<CRPlayer>().m_STProps[proptype].PropNum++;
			}
			
			CRSynEvent.mInstance.GenPropDestroyEvent(this);
		}
	}
}
