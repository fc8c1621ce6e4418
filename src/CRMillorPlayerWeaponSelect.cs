/*
 * Shows one right-hand model on a player avatar, picked by a weapon name. Start picks the hand
 * group that matches pInfo.mThemeType, hides the other two groups, and caches the seven models
 * from the chosen group. It then sets a starting weapon from the object's tag. After that, Update
 * watches weaponSelectName and, when it changes, shows only the model with that name. pInfo must
 * be assigned before Start, and its theme must be one of the three handled here, because otherwise
 * the model fields are never assigned.
 */
using UnityEngine;
using System;

public class CRMillorPlayerWeaponSelect : MonoBehaviour
{
	/// <summary>
	/// Public, so other components or the inspector can set it, and Update reacts on the next
	/// frame. The names that match a case are hand, sword, bow, club, ladder, valve and bomb.
	/// </summary>
	public string weaponSelectName = string.Empty;

	/// <summary>
	/// The name Update last acted on. If the tag is neither Cop nor Robber it stays null, so on the
	/// first frame "" differs from null, becomes the stored value and falls to the default case,
	/// leaving every model as the scene set it.
	/// </summary>
	private string lastWeaponName;
	private GameObject hand;
	private GameObject sword;
	private GameObject bow;
	private GameObject club;
	private GameObject ladder;
	private GameObject valve;
	private GameObject bomb;
	/// <summary>
	/// Read only in Start, to choose the theme group.
	/// </summary>
	public CRPlayerInfo pInfo;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Each branch hides the other two themed hand groups so only one group can be seen. The
        // paths must match the prefab hierarchy: a missing child makes Find return null, and the
        // .gameObject access then throws.
        if (pInfo.mThemeType == CRThemeType.ThemeClassic)
        {
            transform.Find("Capsule/handother/handrightThemeChristmas").gameObject.SetActive(false);
            transform.Find("Capsule/handother/handrightThemePirate").gameObject.SetActive(false);

            // These cached references are reused by Update, so the hierarchy is searched only in
            // Start.
            hand = transform.Find("Capsule/handother/handright/hand").gameObject;
			sword = transform.Find("Capsule/handother/handright/sword").gameObject;
			bow = transform.Find("Capsule/handother/handright/bow").gameObject;
			club = transform.Find("Capsule/handother/handright/club").gameObject;
			ladder = transform.Find("Capsule/handother/handright/ladder").gameObject;
			valve = transform.Find("Capsule/handother/handright/valve").gameObject;
			bomb = transform.Find("Capsule/handother/handright/bomb").gameObject;
        }
        else if (pInfo.mThemeType == CRThemeType.ThemeChristmas)
        {
            transform.Find("Capsule/handother/handright").gameObject.SetActive(false);
            transform.Find("Capsule/handother/handrightThemePirate").gameObject.SetActive(false);

            hand = transform.Find("Capsule/handother/handrightThemeChristmas/hand").gameObject;
            sword = transform.Find("Capsule/handother/handrightThemeChristmas/sword").gameObject;
            bow = transform.Find("Capsule/handother/handrightThemeChristmas/bow").gameObject;
            club = transform.Find("Capsule/handother/handrightThemeChristmas/club").gameObject;
            ladder = transform.Find("Capsule/handother/handrightThemeChristmas/ladder").gameObject;
            valve = transform.Find("Capsule/handother/handrightThemeChristmas/valve").gameObject;
            bomb = transform.Find("Capsule/handother/handrightThemeChristmas/bomb").gameObject;
        }
        else if (pInfo.mThemeType == CRThemeType.ThemePirate)
        {
            transform.Find("Capsule/handother/handright").gameObject.SetActive(false);
            transform.Find("Capsule/handother/handrightThemeChristmas").gameObject.SetActive(false);

            hand = transform.Find("Capsule/handother/handrightThemePirate/hand").gameObject;
            sword = transform.Find("Capsule/handother/handrightThemePirate/sword").gameObject;
            bow = transform.Find("Capsule/handother/handrightThemePirate/bow").gameObject;
            club = transform.Find("Capsule/handother/handrightThemePirate/club").gameObject;
            ladder = transform.Find("Capsule/handother/handrightThemePirate/ladder").gameObject;
            valve = transform.Find("Capsule/handother/handrightThemePirate/valve").gameObject;
            bomb = transform.Find("Capsule/handother/handrightThemePirate/bomb").gameObject;
        }

		// Sets the starting weapon from the tag: cops hold the sword, robbers the bare hand.
		// lastWeaponName records this so Update does not redo it.
		if (this.gameObject.tag.Equals ("Cop")) { // 警察
			sword.SetActive (true);
			hand.SetActive (false);
			bow.SetActive (false);
			club.SetActive (false);
			ladder.SetActive (false);
			valve.SetActive (false);
			bomb.SetActive (false);
			lastWeaponName = "sword";
		}

		// This is a separate if rather than an else-if, but an object has one tag, so at most one
		// of the two blocks runs.
		if (this.gameObject.tag.Equals ("Robber")) { // 强盗
			hand.SetActive (true);
			sword.SetActive (false);
			bow.SetActive (false);
			club.SetActive (false);
			ladder.SetActive (false);
			valve.SetActive (false);
			bomb.SetActive (false);
			lastWeaponName = "hand";
		}
	}
	
	// Update is called once per frame
	void Update()
    {
		// String inequality compares by value. For example, with "sword" stored and "bow" set, the
		// test passes, "bow" is stored and only the bow is shown. On the next frame the two are
		// equal, so the SetActive calls are not repeated every frame.
		if (weaponSelectName != lastWeaponName) {
			lastWeaponName = weaponSelectName;

			switch(lastWeaponName)
			{
			// Each case turns on exactly one of the seven models and turns off the other six.
			case "hand":
				hand.SetActive (true);
				sword.SetActive (false);
				bow.SetActive (false);
				club.SetActive (false);
				ladder.SetActive (false);
				valve.SetActive (false);
			    bomb.SetActive (false);
				break;
			case "sword":
				hand.SetActive (false);
				sword.SetActive (true);
				bow.SetActive (false);
				club.SetActive (false);
				ladder.SetActive (false);
				valve.SetActive (false);
			    bomb.SetActive (false);
				break;
			case "bow":
				hand.SetActive (false);
				sword.SetActive (false);
				bow.SetActive (true);
				club.SetActive (false);
				ladder.SetActive (false);
				valve.SetActive (false);
			    bomb.SetActive (false);
				break;
			case "club":
				hand.SetActive (false);
				sword.SetActive (false);
				bow.SetActive (false);
				club.SetActive (true);
				ladder.SetActive (false);
				valve.SetActive (false);
			    bomb.SetActive (false);
				break;
			case "ladder":
				hand.SetActive (false);
				sword.SetActive (false);
				bow.SetActive (false);
				club.SetActive (false);
				ladder.SetActive (true);
				valve.SetActive (false);
			    bomb.SetActive (false);
				break;
			case "valve":
				hand.SetActive (false);
				sword.SetActive (false);
				bow.SetActive (false);
				club.SetActive (false);
				ladder.SetActive (false);
				valve.SetActive (true);
			    bomb.SetActive (false);
				break;
			case "bomb":
				hand.SetActive (false);
				sword.SetActive (false);
				bow.SetActive (false);
				club.SetActive (false);
				ladder.SetActive (false);
				valve.SetActive (false);
			    bomb.SetActive (true);
				break;
			// An unknown name leaves the current models as they are. lastWeaponName still takes
			// the new value, so the same name is not tried again.
			default:
				break;
			}
		}
	}
}
