/*
 * Draws a world-space health bar and name tag above a player. Each frame Update copies the
 * nickname and HP from the parent's CRPlayerInfo. It scales the bar by HP over m_totalNum and
 * turns toward the object tagged LookObject.
 */
using UnityEngine;

public class CRBloodBar : MonoBehaviour {
	
	public static CRBloodBar mInstance;
	
	public int m_totalNum;
	public int m_blood;
	
	public Transform looktTarget;
	
	public CRPlayerInfo mCRPlayerInfo;
	
	public Transform mBloodTransform;
	
	public Transform mNameTransform;
	
	private TextMesh mNameTextMesh;
	
	void Awake()
	{
		mInstance = this;
		m_totalNum = 100;
		m_blood = 100;
	}
	void Start () 
	{
		mCRPlayerInfo = transform.parent.GetComponent<CRPlayerInfo>();
		mNameTextMesh = mNameTransform.GetComponent<TextMesh>();
	}
	
	void OnDestroy()
	{
		if(mInstance == this){
			mInstance = null;
		}
	}

	void Update () 
	{
		//update nickname
		mNameTextMesh.text = mCRPlayerInfo.mNickName;
		
		m_blood = mCRPlayerInfo.mHp;
		
		//update bloodnum
		float percent = (float)m_blood/(float)m_totalNum;
		
		// Shifts the bar left by half the lost fraction so it shrinks toward its left end. At 60
		// of 100 HP, percent 0.6 gives offset -0.2 and scale 0.6, which keeps the left edge at
		// -0.5.
		float offsetX = -(1 - percent)/2.0f;
		
		mBloodTransform.localPosition = new Vector3(offsetX, mBloodTransform.localPosition.y, mBloodTransform.localPosition.z);
		
		mBloodTransform.localScale = new Vector3(percent, mBloodTransform.localScale.y, mBloodTransform.localScale.z);
		
		//look at main camera
		
		if(looktTarget == null)
		{
			looktTarget = GameObject.FindWithTag("LookObject").transform;
		}
		
		transform.LookAt(looktTarget);
	}
	
	public void SetTotalBloodNum(int totalbloodnum)
	{
		m_totalNum = totalbloodnum;
	}
	
	
	/// <summary>
	/// The next Update overwrites this with the HP held in CRPlayerInfo.
	/// </summary>
	public void SetBloodNum(int bloodnum)
	{
		m_blood = bloodnum;
	}
	
}
