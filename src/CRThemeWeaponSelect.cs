/*
 * At Start, reads the current theme from GrowthManagerKit and hides the bow, club and sword models
 * of the other two themes under the first-person weapon manager. Models are hidden by disabling
 * their renderers, so their objects stay active. The one exception is dao_L, which is deactivated
 * instead. If the theme matches none of the three, nothing is hidden. Update has an empty body.
 */
using UnityEngine;

public class CRThemeWeaponSelect : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The theme comes from GrowthManagerKit here, not from a per-player info object. It is
        // fetched again for each else-if test.
        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeClassic)
        {
            // Classic theme: hides the Christmas variants first and then the pirate ones, leaving
            // the plain bow, mugun and jian visible.
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bowChristmas").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugunChristmas").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianChristmas").gameObject.renderer.enabled = false;
            
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bowPirate").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/gouziPirate").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianPirate").gameObject.renderer.enabled = false;
            // Disabling the jianPirate renderer does not hide the renderers of its children, so
            // the child dao_L is deactivated separately.
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianPirate/dao_L").gameObject.SetActive(false);
        }
        else if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
        {
            // Christmas theme: hides the plain models and the pirate ones.
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bow").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugun").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jian").gameObject.renderer.enabled = false;
            
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bowPirate").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/gouziPirate").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianPirate").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianPirate/dao_L").gameObject.SetActive(false);

        }

        else if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
        {
            // Pirate theme: hides the plain and Christmas models. dao_L is left alone here, so it
            // stays shown with the pirate sword.
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bow").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugun").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jian").gameObject.renderer.enabled = false;

            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bowChristmas").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugunChristmas").gameObject.renderer.enabled = false;
            transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianChristmas").gameObject.renderer.enabled = false;
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	}
}
