/*
 * Applies body materials to a character's six limb renderers. Start finds the limb meshes,
 * choosing the right-hand mesh path by the player's theme. For robbers it looks up the skin item
 * by pInfo.mSkinName and assigns the robberBodySkin entry whose name matches that item's body
 * material. Update waits until the player is a cop and mEDoorOpenOrClose reports the door open,
 * then assigns a cop material chosen by scene name a single time.
 */
using UnityEngine;

public class CRCharacterSkin : MonoBehaviour 
{
	public Material[] robberBodySkin;
	
	public Material[] copBodySkin;
	
	private GameObject handleft;
	private GameObject handright;
	private GameObject head;
	private GameObject trunk;
	private GameObject legleft;
	private GameObject legright;
	private GameObject hat;
	
	public CRPlayerInfo pInfo;
	
	private int cachCount = 0;
	
	private bool characterChoose = false;
	
	// Use this for initialization
	void Start () {
		handleft = transform.Find ("handleft/handleft_new").gameObject;
		
		if(pInfo.mThemeType == CRThemeType.ThemeQiucheng)
		{
			handright = transform.Find ("handright/handright_new").gameObject;
		}
		else if(pInfo.mThemeType == CRThemeType.ThemeChristmas)
		{
			handright = transform.Find ("handrightThemeChristmas/handrightThemeChristmas_new").gameObject;
		}
		else if(pInfo.mThemeType == CRThemeType.ThemePirate)
		{
			handright = transform.Find ("handrightThemePirate/handrightThemePirate_new").gameObject;
		}
		
		head = transform.Find ("head/head_new").gameObject;
		trunk = transform.Find ("trunk/trunk_new").gameObject;
		legleft = transform.Find ("legleft/legleft_new").gameObject;
		legright = transform.Find ("legright/legright_new").gameObject;
		
		if(pInfo.mTeam == CRTeamType.Robber)
		{
			GSkinItemInfo skininfo = GrowthManagerKit.GetSkinItemInfoByName(pInfo.mSkinName);
			// Scans exactly 28 entries, so robberBodySkin needs at least 28 materials. The first
			// name match wins, and with no match the limbs keep whatever material they already
			// had.
			for(int i=0;i<28;i++)
			{
				if(skininfo.mBodyMaterialName == robberBodySkin[i].name)
				{
					handleft.gameObject.renderer.material = robberBodySkin[i];
					handright.gameObject.renderer.material = robberBodySkin[i];
					head.gameObject.renderer.material = robberBodySkin[i];
					trunk.gameObject.renderer.material = robberBodySkin[i];
					legleft.gameObject.renderer.material = robberBodySkin[i];
					legright.gameObject.renderer.material = robberBodySkin[i];
					break;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// characterChoose limits this to one pass. It is set even when the scene matches neither
		// list, and in that case the materials are left untouched.
		if(characterChoose == false &&
		   CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open &&
		   pInfo.mTeam == CRTeamType.Cop)
		{
			// Scenes 1 and 2 and their _1 variants use copBodySkin[0]; scenes 3 and 3_1 use
			// copBodySkin[1], so copBodySkin needs at least two entries.
			if(Application.loadedLevelName == "CRScene1" || Application.loadedLevelName == "CRScene1_1"
			|| Application.loadedLevelName == "CRScene2" || Application.loadedLevelName == "CRScene2_1")
			{
				handleft.gameObject.renderer.material = copBodySkin[0];
				handright.gameObject.renderer.material = copBodySkin[0];
				head.gameObject.renderer.material = copBodySkin[0];
				trunk.gameObject.renderer.material = copBodySkin[0];
				legleft.gameObject.renderer.material = copBodySkin[0];
				legright.gameObject.renderer.material = copBodySkin[0];
			}
			if(Application.loadedLevelName == "CRScene3" || Application.loadedLevelName == "CRScene3_1")
			{
				handleft.gameObject.renderer.material = copBodySkin[1];
				handright.gameObject.renderer.material = copBodySkin[1];
				head.gameObject.renderer.material = copBodySkin[1];
				trunk.gameObject.renderer.material = copBodySkin[1];
				legleft.gameObject.renderer.material = copBodySkin[1];
				legright.gameObject.renderer.material = copBodySkin[1];	
			}
			characterChoose = true;
		}
	}
}
