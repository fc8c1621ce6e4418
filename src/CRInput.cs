/*
 * Holds the on-screen input flags and prop icon name in a static instance that other scripts read
 * and write.
 */
using UnityEngine;

public class CRInput : MonoBehaviour {
	public static CRInput mInstance;
	public bool m_bFire;
	public bool m_bJump;
	public bool m_bUse;
	public bool m_bSwitch;
	public string m_PropIconName;
	public bool m_bRun;

	void Awake()
	{
		mInstance = this;
		this.m_bFire = false;
		this.m_bJump = false;
		this.m_bUse = false;
		this.m_bSwitch = false;
		this.m_PropIconName = string.Empty;
		this.m_bRun = false;
	}
	
	void Start () 
	{
	
	}

	void OnDestroy()
	{
		// Clears the static only if it still points here, so destroying an older copy after a
		// newer one's Awake leaves the newer copy reachable.
		if(mInstance == this)
		{
			mInstance = null;
		}
	}
	
	void Update () 
	{

	}
}
