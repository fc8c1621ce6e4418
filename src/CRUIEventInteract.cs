/*
 * Routes on-screen button events from UIMenuDirector and UICRSceneDirector to gameplay, with each
 * handler raising a flag on CRInput.mInstance or calling CRPlayer.mInstance. Handlers run only
 * between OnEnable and OnDisable, while the subscriptions exist.
 */
using UnityEngine;
using System.Collections;

public class CRUIEventInteract : MonoBehaviour {

	private bool fireButtonCanPress = true;

	void OnEnable()
	{
		// Subscribed on each enable, as OnDisable removes them.
		UIMenuDirector.OnFire += OnFire;
		UIMenuDirector.OnJump += OnJump;
		UIMenuDirector.OnRightTap += OnRightTap;
		UIMenuDirector.OnProp += OnProp;
		UICRSceneDirector.OnRun += OnRun;
		UICRSceneDirector.OnTransmit += OnTransmit;
		UICRSceneDirector.OnBomb += OnBomb;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDisable()
	{
		// Each += in OnEnable needs its -= here, or the static events keep calling this object
		// after it is disabled.
		UIMenuDirector.OnFire -= OnFire;
		UIMenuDirector.OnJump -= OnJump;
		UIMenuDirector.OnRightTap -= OnRightTap;
		UIMenuDirector.OnProp -= OnProp;
		UICRSceneDirector.OnRun -= OnRun;
		UICRSceneDirector.OnTransmit -= OnTransmit;
		UICRSceneDirector.OnBomb -= OnBomb;
	}

	void OnRun()
	{
		CRInput.mInstance.m_bRun = true;
	}

	void OnTransmit()
	{
		CRPlayer.mInstance.GotoPortalHouse ();
	}

	void OnBomb()
	{
		// The bomb button plants (robber) or defuses (cop) while in the bomb region.
		if (CRPlayer.mInstance.m_BombRegion) CRPlayer.mInstance.HandleBomb(CRPropType.PropBomb);
	}

	void OnFire()
	{
		// After one press, further fire presses are dropped until FireButtonPressOver resets the
		// flag 0.38 seconds later.
		if (fireButtonCanPress)
		{
			CRInput.mInstance.m_bFire = true;
			CRJoyStickController.mInstance.fireFlag = true;
			fireButtonCanPress = false;
			StartCoroutine (FireButtonPressOver (0.38f));
		}
	}
	IEnumerator waitForSetFire(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		CRInput.mInstance.m_bFire = false;
	}
	
	void OnJump()
	{
		CRInput.mInstance.m_bJump = true;
	}
	IEnumerator waitForSetJump(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		CRInput.mInstance.m_bJump = false;
	}
	void OnRightTap()
	{
		CRInput.mInstance.m_bUse = true;
	}
	
	IEnumerator waitForSetRightTap(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		CRInput.mInstance.m_bUse = false;
	}
	
	/// <summary>
	/// The icon name is stored together with the switch flag, so both reach CRInput at once.
	/// </summary>
	void OnProp(string PropIconName)
	{
		CRInput.mInstance.m_bSwitch = true;
		CRInput.mInstance.m_PropIconName = PropIconName;
	}
	IEnumerator FireButtonPressOver(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		fireButtonCanPress = true;
	}
}
