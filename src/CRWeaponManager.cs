using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches the local player's weapons. The choice comes from CRInput, and the matching prop is
/// marked as selected.
/// </summary>
public class CRWeaponManager : MonoBehaviour
{
    public CRWeaponScript SelectedWeapon;
    public List<CRWeaponScript> allWeapons = new List<CRWeaponScript>();
    public int index = 0;
    GameObject defaultPrimaryWeap;
    GameObject defaultSecondaryWeap;

    public AudioClip takeInAudio;
    float SwitchTime = 0.5f;
    bool canSwitch = false;

	Camera cam;										// 摄像机
	RaycastHit hit;									// 射线

    private GameObject UIRoot;
    private bool playerDieFlag = false;

	private string iconName = string.Empty;
    private CRSTProp m_Props = new CRSTProp();

    void Awake()
    {
        //set all childobjects to inactive
        for (int i = 0; i < transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }

        //set all weapon in the list to inactive
        for (int i = 0; i < allWeapons.Count; i++)
        {
            allWeapons[i].gameObject.SetActive(false);
        }

        // Needs at least one entry in allWeapons; an empty list throws here.
        TakeFirstWeapon(allWeapons[index].gameObject);

        UIRoot = GameObject.Find("UIRoot");
    }

    void Update()
    {
		// Skips the frame while the game is paused by a near-zero timeScale.
		if(Time.timeScale < 0.01f)
        {
			return;
		}

        //update the selected weapon and mark the matching prop as selected
        SelectedWeapon = allWeapons[index];

        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
        {
            CRPlayer.mInstance.m_STProps[i].PropSelected = false;
            // The bare hand is never marked as a selected prop, even when a prop icon name
            // contains "hand".
            if (CRPlayer.mInstance.m_STProps[i].PropIconName.Contains(SelectedWeapon.weaponName) && (SelectedWeapon.weaponName != "hand"))
            {
                CRPlayer.mInstance.m_STProps[i].PropSelected = true;
            }
        }

        //only switch if there are more than 1 weapons
        if (allWeapons.Count < 2)
        {
            return;
        }

		if (canSwitch && !playerDieFlag && CRInput.mInstance.m_bSwitch) {
            CRInput.mInstance.m_bSwitch = false;

            iconName = CRInput.mInstance.m_PropIconName;
            // Cuts the icon name at its last underscore, so "bow_2" gives "bow". A name without an
            // underscore is used as is.
            if (iconName.Contains("_"))
            {
                iconName = iconName.Substring(0, iconName.LastIndexOf("_"));
            }

            for (int i = 0; i < allWeapons.Count; i++)
            {
                if (allWeapons[i].weaponName.Equals(iconName))
                {
                    if (i != index)
                    {
                        SwitchWeapons(allWeapons[index].gameObject, allWeapons[i].gameObject);
                    }
                    // index is set even when the weapon is already held, so choosing it again does
                    // nothing.
                    index = i;
                }
            }
        }
    }

    void TakeFirstWeapon(GameObject nextWeapon)//if it is the first weapobn
    {
        audio.clip = takeInAudio;
		audio.Play();

        nextWeapon.SetActive(true);
        nextWeapon.SendMessage("selectWeapon");

        canSwitch = true;
    }

    public void SwitchWeapons(GameObject currentWeapon, GameObject nextWeapon)
    {
        // canSwitch is off during the switch and back on at the end, so input cannot start another
        // switch while one is running.
        canSwitch = false;

        //in case some other script deselects anyways
        //make sure the previous weapon is actually active
        if (currentWeapon.active)
        {
            //close previous weapon
            currentWeapon.SendMessage("deselectWeapon");
        }
        // Play a put weapon sound
        audio.clip = takeInAudio;
        audio.Play();

        //deactivate previous weapon
        currentWeapon.SetActive(false);

        //open new weapon
        nextWeapon.SetActive(true);
        nextWeapon.SendMessage("selectWeapon");

        canSwitch = true;
    }

    /// <summary>
    /// Called by message. While the flag is set, Update ignores switch input.
    /// </summary>
    void PlayerDie()
    {
        this.playerDieFlag = true;
    }

    void PlayerRebirth()
    {
        this.playerDieFlag = false;
    }
}
