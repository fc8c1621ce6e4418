/*
 * Swaps the first-person hand texture on a shared material. At start it applies the robber skin
 * whose texture name matches the equipped skin's head material. Once the door opens for a cop, it
 * switches one time to the scene's cop hand texture.
 */
using UnityEngine;

public class CRExampleSkin : MonoBehaviour {
    public static CRExampleSkin mInstance;
    public bool characterChoose;
    public Material handmaterial;
    public Texture[] copHands;
    public Texture copHand;
    public Texture[] robberHandSkin;
    public CRPlayerInfo pInfo;

	void Awake () {
	    mInstance = this;
	}

    void Start()
    {
        characterChoose = false;
        // Scenes not listed here keep the copHand set in the Inspector.
        if (Application.loadedLevelName == "CRScene1" || Application.loadedLevelName == "CRScene1_1" || Application.loadedLevelName == "CRScene2" || Application.loadedLevelName == "CRScene2_1")
            copHand = copHands[0];
        if (Application.loadedLevelName == "CRScene3" || Application.loadedLevelName == "CRScene3_1")
            copHand = copHands[1];

        GSkinItemInfo skinInfo = GrowthManagerKit.GetCurSettedSkinInfo();
        // The loop reads 28 entries, so robberHandSkin needs at least 28; with no name match the
        // material keeps its texture.
        for (int i = 0; i < 28; ++i)
        {
            if (skinInfo.mHeadMaterialName == robberHandSkin[i].name)
            {
                handmaterial.mainTexture = robberHandSkin[i];
                break;
            }
        }
	}

    void OnDestroy()
    {
        if (this == mInstance)
            mInstance = null;
    }

    void Update()
    {
        // Cleared in Start and set after the cop texture is applied, so the swap happens at most
        // once per scene.
        if (!characterChoose)
        {
            if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
            {
                handmaterial.mainTexture = copHand;
                characterChoose = true;
            }
        }
    }
}
