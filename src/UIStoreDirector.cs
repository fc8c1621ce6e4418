/*
 * Runs the store screen, which has three tabbed pages: skins, coins and themes. Button handlers
 * switch panels on and off and swap the tab sprites. GetSkinData loads every skin from
 * GrowthManagerKit into skinNameList and gSkinItemInfo, and SetSkinData then draws the entry at
 * curSkinId on the labels, lock sprite and model materials. Because both share curSkinId and
 * skinUsingId, GetSkinData must run before SetSkinData. Themes are browsed by cycling
 * curThemeIndex over three slots of themeAll and themeTextrueArray, and coin packs are bought
 * through Unibiller by fixed catalogue position. Start looks up most panels and buttons by
 * GameObject name, and many handlers null-check those lookups.
 */
using UnityEngine;

public class UIStoreDirector : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still refers to this component.
	/// </summary>
	public static UIStoreDirector mInstance;

	/// <summary>
	/// Progress of a purchase, exposed through purchaseStaus; within this class only Processing is
	/// assigned, by BuyBtnPressed.
	/// </summary>
	public enum PurchaseStaus
	{
		Nil,
		Processing,
		Successful,
		Failed,
	}
	
	/// <summary>
	/// Size of the preallocated skin arrays; the left and right skin buttons wrap curSkinId over
	/// 0..27, which matches this count.
	/// </summary>
	private const int skinNum = 28;
	/// <summary>
	/// GetSkinData replaces this whole array with what GrowthManagerKit returns, so afterwards its
	/// length follows that list rather than skinNum.
	/// </summary>
	private string[] skinNameList = new string[skinNum];
	/// <summary>
	/// Indexed by skin id in setMaterial, in step with bodySkin.
	/// </summary>
	public Material[] hatSkin = new Material[skinNum];
	public Material[] bodySkin = new Material[skinNum];
	
	private const int themeNum = 3;
	private PurchasableItem[] items;
    public GameObject scrollViewCamera;
    public GameObject coinScrollViewCamera;
	
	private GameObject coinPanel;
	private GameObject scrollView;
	private GameObject upgradeTipsPanel;
	private GameObject coinScrollView;
	
	private GameObject coinPageBtn;
	
	private GameObject tipsLabel;
	private GameObject tipsPriceLabel;
	
	private GameObject getCoinsBtn;
	private GameObject cancelBtn;
	private GameObject continueBtn;
	
	/// <summary>
	/// Offset the tip windows slide in to, equal to 3/64 of screen height (for example 60 on a
	/// 1280-pixel-high screen). It is computed once when the component is created.
	/// </summary>
	private float 	deltaScreenHeight = Screen.height * 3.0f / 64;
	private GameObject tipsWindowTop;
	
	private GameObject tipsWindowBottom;
	
	private GameObject toolPanelBg;
	
	private string[] weaponNameList;
	
	public PurchaseStaus purchaseStaus;
	public string		purchaseError ;
	
	public UILabel PotionPackLabel ;
	
	public GameObject	rootPanel ;	
	
	/// <summary>
	/// Rebuilt by GetSkinData with one entry per name in skinNameList, at the same index.
	/// </summary>
	public GSkinItemInfo[] gSkinItemInfo;
	private GSkinItemInfo curSkinInfo;
	/// <summary>
	/// curSkinId is the skin being previewed and skinUsingId is the one currently set in
	/// GrowthManagerKit; SetSkinData compares the two to show Equipped.
	/// </summary>
	private int curSkinId;
	private int skinUsingId;
	/// <summary>
	/// Holds curSkinId across a GetSkinData call, which would otherwise move it to the equipped
	/// skin.
	/// </summary>
	private int oldCurSkinId;

	public GameObject	body1;
	public GameObject body2;
	public GameObject body3;
	public GameObject body4;
	public GameObject body5;
	public GameObject body6;
	public GameObject	roleModel;
	
	public UILabel		skinDisNameLabel;
	public UILabel		skinPriceLabel;
	public UILabel		skinSetUnlockLabel;
	public GameObject	skinLockSprite;
	public UIImageButton	setUnlockBtn;
	
	public GameObject	skinTipPanel;
	public UILabel		skinTipLabel;
	
	public GameObject 				skinPagePanel;
	private GameObject				skinPageBtn;
	
	public UIImageButton			exportSkinBtn;
	public UIImageButton			closeWebViewBtn;
	
	public GameObject 				equipPagePanel;
	public GameObject				equipPageBtn;
	
	public GameObject				themeTextrue;
	public Texture2D[] themeTextrueArray = new Texture2D[themeNum];
	public CRThemeType[] 			themeAll;
	public GameObject				unlockThemeBtn;
	/// <summary>
	/// Slot 0..2 into themeAll and themeTextrueArray; the left and right pack handlers wrap it at
	/// both ends.
	/// </summary>
	public int						curThemeIndex = 0;			
	public UISprite					equippedSprite;
	/// <summary>
	/// Theme last read from or written to GrowthManagerKit; the carousel shows equippedSprite only
	/// when the browsed slot holds this theme.
	/// </summary>
	private CRThemeType				curEquippedThemeType;
	
	public UILabel					themeNumLabel;
	public UIImageButton			themeSantaBuyBtn;
	public UIImageButton			themePirateBuyBtn;



    private void Awake()
    {
        mInstance = this;
    }

    public void ExportSkinBtnPressed()
    {
		// Exports the skin being previewed, which may differ from the equipped one.
		ExportSkin.mInstance.ExportCurSkin(curSkinId);
    }

    public void SkinUploadBtnPressed()
    {
        // Shows the web view and hides the store UI, leaving only the close button visible so that
        // CloseWebViewBtnPressed can reverse the change.
        ActivateWebView();
        rootPanel.SetActive(false);
        closeWebViewBtn.gameObject.SetActive(true);
    }

	public void CloseWebViewBtnPressed()
	{
		// Hides the web view and loads a blank page before the store UI is shown again.
		DeactivateWebView();
		rootPanel.SetActive(true);
        closeWebViewBtn.gameObject.SetActive(false);
	}
	
	public void CloseSkinTipBtnPressed()
	{
        Debug.Log("CloseSkinTipBtnPressed");
		if(skinTipPanel != null)
        {
            skinTipPanel.SetActive(false);
        }
        if(roleModel != null)
        {
            roleModel.SetActive(true);
        }
        if (tipsWindowTop != null)
        {
            // Slides the tip windows back to local ±340, undoing the ±deltaScreenHeight slide-in
            // from SkinSetUnlockBtnPressed.
            TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0, 340, 0)).method = UITweener.Method.EaseOut;
        }
        if(tipsWindowBottom != null)
        {
            TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0, -340, 0)).method = UITweener.Method.EaseOut;
        }
	}
	
	public void LeftSkinBtnPressed()
	{
		// Steps back through the skins and wraps at the start, so from 0 the index becomes 27.
		curSkinId--;
		if(curSkinId < 0)
		{
			curSkinId = 27;
		}
		SetSkinData();
	}
	
	public void RightSkinBtnPressed()
	{
		// Steps forward through the skins and wraps at the end, so from 27 the index becomes 0.
		curSkinId++;
		if(curSkinId > 27)
		{
			curSkinId = 0;
		}
		SetSkinData();
	}
	
	/// <summary>
	/// One button with two meanings: it tries to buy a locked skin with coins and equips an
	/// unlocked one.
	/// </summary>
	public void SkinSetUnlockBtnPressed()
	{
		bool ret = false;
		if(!gSkinItemInfo[curSkinId].mIsEnabled)
		{
			// Only strictly fewer coins than the price blocks the unlock, so equal coins are
			// enough. The model is hidden and the tip windows slide in with a red message until
			// CloseSkinTipBtnPressed or GetCoinsBtnPressed slides them out.
			if(GrowthManagerKit.GetCoins() < gSkinItemInfo[curSkinId].mPrice)
			{
				if(roleModel != null)
				{
					roleModel.SetActive(false);
				}
	        	if(skinTipPanel != null)
				{
					skinTipPanel.SetActive(true);
				}
		        if (tipsWindowTop != null)
		        {
		            TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0, deltaScreenHeight, 0)).method = UITweener.Method.EaseOut;
		        }
		        if(tipsWindowBottom != null)
		        {
		            TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0, -deltaScreenHeight, 0)).method = UITweener.Method.EaseOut;
		        }
		        if(skinTipLabel != null)
				{
					skinTipLabel.text = "You need get " + gSkinItemInfo[curSkinId].mPrice + " coins\r\n\r\n to unlock!";
					skinTipLabel.color = Color.red;
				}
			}
			else
			{
				// The UI updates only if EnableSkinByName returns true; otherwise nothing on
				// screen changes.
				ret = GrowthManagerKit.EnableSkinByName(skinNameList[curSkinId]);
				if(ret)
				{
					// GetSkinData moves curSkinId to the equipped skin, so the previewed index is
					// saved and restored around it. The label reads Set because SetSkinData is not
					// called here.
					oldCurSkinId = curSkinId;
					skinSetUnlockLabel.text = "Set";
	
					skinLockSprite.transform.GetComponent<UISprite>().alpha = 0;
					GetSkinData();
					curSkinId = 	oldCurSkinId;
					exportSkinBtn.GetComponent<UIImageButton>().isEnabled = true;
				}
			}
		}	
		else
		{
			// When equipping succeeds, the skin becomes skinUsingId, and the reload plus redraw
			// shows it as Equipped with the button disabled.
			ret = GrowthManagerKit.SetCurSettedSkin(skinNameList[curSkinId]);
			if(ret)
			{
				skinUsingId = curSkinId;
				GetSkinData();
				SetSkinData();
			}
		}
	}
	
	/// <summary>
	/// Shows the skin page and model, hides the coin and equip pages, and gives only the skin tab
	/// its highlighted _S sprite.
	/// </summary>
	public void SkinPageBtnPressed()
	{
		if(skinPagePanel != null)
		{
			skinPagePanel.SetActive(true);
		}
		if(roleModel != null)
		{
			roleModel.SetActive(true);
		}
		if(coinScrollView != null)
		{
			coinScrollView.SetActive(false);
		}
		if(coinPanel != null)
		{
			coinPanel.SetActive(false);
		}
		if(equipPagePanel != null)
		{
			equipPagePanel.SetActive(false);
		}
		
		// The button's normal sprite and its child sprite are both set, so the highlight persists
		// when the button next returns to its normal state.
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
		skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
		
		equipPageBtn.GetComponent<UIImageButton>().normalSprite = "ThemePageBtn";
		equipPageBtn.GetComponentInChildren<UISprite>().spriteName = "ThemePageBtn";
	}

	/// <summary>
	/// Shows the coin store and hides the skin tip, skin page, model and equip page.
	/// GetCoinsBtnPressed and UnlockThemeBtnPressed call it as well.
	/// </summary>
	public void CoinPageBtnPressed()
	{
		if(coinScrollView != null)
		{
			coinScrollView.SetActive(true);
		}
		if(coinPanel != null)
		{
			coinPanel.SetActive(true);
		}
		if(skinTipPanel != null)
		{
			skinTipPanel.SetActive(false);
		}
		if(toolPanelBg != null)
		{
			toolPanelBg.SetActive(true);
		}
		if(skinPagePanel != null)
		{
			skinPagePanel.SetActive(false);
		}
		if(roleModel != null)
		{
			roleModel.SetActive(false);
		}
		if(equipPagePanel != null)
		{
			equipPagePanel.SetActive(false);
		}
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn_S";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn_S";

		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
		skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
		
		equipPageBtn.GetComponent<UIImageButton>().normalSprite = "ThemePageBtn";
		equipPageBtn.GetComponentInChildren<UISprite>().spriteName = "ThemePageBtn";
	}

	/// <summary>
	/// Same panel switch as CoinPageBtnPressed, but showing the equip page and highlighting its tab
	/// instead.
	/// </summary>
	public void EquipPageBtnPressed()
	{
		if(coinScrollView != null)
		{
			coinScrollView.SetActive(false);
		}
		if(coinPanel != null)
		{
			coinPanel.SetActive(false);
		}
		if(skinTipPanel != null)
		{
			skinTipPanel.SetActive(false);
		}
		if(toolPanelBg != null)
		{
			toolPanelBg.SetActive(true);
		}
		if(skinPagePanel != null)
		{
			skinPagePanel.SetActive(false);
		}
		if(roleModel != null)
		{
			roleModel.SetActive(false);
		}
		if(equipPagePanel != null)
		{
			equipPagePanel.SetActive(true);
		}
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";

		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
		skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
		
		equipPageBtn.GetComponent<UIImageButton>().normalSprite = "ThemePageBtn_S";
		equipPageBtn.GetComponentInChildren<UISprite>().spriteName = "ThemePageBtn_S";
	}

	public void GetCoinsBtnPressed()
	{
		// Switches to the coin page first, then slides out the not-enough-coins tip windows that
		// SkinSetUnlockBtnPressed opened.
		CoinPageBtnPressed();
		
		if (tipsWindowTop != null)
		{
			TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0, 340, 0)).method = UITweener.Method.EaseOut;
		}
		if(tipsWindowBottom != null)
		{
			TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0, -340, 0)).method = UITweener.Method.EaseOut;
		}
	}

	public void UnlockThemeBtnPressed()
    {
		CoinPageBtnPressed();
	}
	
	public void RestoreBtnPressed()
	{
	}
	
	public void EquipThemeBtnPressed()
	{
		// Marks the browsed slot as equipped and stores its theme. Later carousel moves compare
		// against curEquippedThemeType to show or hide this sprite.
		equippedSprite.alpha = 1;
		curEquippedThemeType = themeAll[curThemeIndex];
		GrowthManagerKit.SetCurTheme(curEquippedThemeType);
	}
	
	/// <summary>
	/// Each button maps to a fixed position in the purchasable catalogue, for example
	/// Store_PiratePack to index 11, so the catalogue order must match these cases.
	/// </summary>
	public void BuyBtnPressed(UIStoreBtnEvent.ButtonName Item)
	{
		purchaseStaus = PurchaseStaus.Processing;
		// The catalogue is fetched on the first purchase and kept in items for later calls.
		if(items == null)
		{
			items = Unibiller.AllPurchasableItems;
		}
		
		switch(Item)
		{
		case UIStoreBtnEvent.ButtonName.Item1:
				Unibiller.initiatePurchase(items[0], string.Empty);
				Debug.Log("items[0]: " + items[0]);
				break;
			case UIStoreBtnEvent.ButtonName.Item2:
				Unibiller.initiatePurchase(items[1], string.Empty);
				Debug.Log("items[1]: " + items[1]);
				break;
			case UIStoreBtnEvent.ButtonName.Item3:
				Unibiller.initiatePurchase(items[2], string.Empty);
				Debug.Log("items[2]: " + items[2]);
				break;
			case UIStoreBtnEvent.ButtonName.Item4:
				Unibiller.initiatePurchase(items[3], string.Empty);
				Debug.Log("items[3]: " + items[3]);
				break;
			case UIStoreBtnEvent.ButtonName.Item5:
				Unibiller.initiatePurchase(items[4], string.Empty);
				Debug.Log("items[4]: " + items[4]);
				break;
			case UIStoreBtnEvent.ButtonName.Item6:
				Unibiller.initiatePurchase(items[5], string.Empty);
				Debug.Log("items[5]: " + items[5]);
				break;
			case UIStoreBtnEvent.ButtonName.Item7:
				Unibiller.initiatePurchase(items[6], string.Empty);
				Debug.Log("items[6]: " + items[6]);
				break;
			case UIStoreBtnEvent.ButtonName.Item8:
				Unibiller.initiatePurchase(items[7], string.Empty);
				Debug.Log("items[7]: " + items[7]);
				break;

			//christmas
			case UIStoreBtnEvent.ButtonName.Store_ChristmasPack:
				Unibiller.initiatePurchase(items[8], string.Empty);
				Debug.Log("items[8]: " + items[8]);
				break;
			case UIStoreBtnEvent.ButtonName.Store_PotionpackBig:
				Unibiller.initiatePurchase(items[9], string.Empty);
				Debug.Log("items[9]: " + items[9]);
				break;
			case UIStoreBtnEvent.ButtonName.Store_PotionpackSmall:
				Unibiller.initiatePurchase(items[10], string.Empty);
				Debug.Log("items[10]: " + items[10]);
				break;
		
			//pirate
			case UIStoreBtnEvent.ButtonName.Store_PiratePack:
				Unibiller.initiatePurchase(items[11], string.Empty);
				Debug.Log("items[11]: " + items[11]);
				break;
				
				default:
				{
				break;
				}
		}
	}
	
	/// <summary>
	/// Browses one theme left, with 0 wrapping to 2. It then sets the preview texture, shows the
	/// unlock button only for a locked theme, and shows equippedSprite only for the equipped theme.
	/// </summary>
	public void LeftPackBtnPressed()
	{
		bool ret = true;
		curThemeIndex--;
		if(curThemeIndex < 0)
		{
			curThemeIndex = 2;
		}
		themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
		ret = GrowthManagerKit.IsThemeUnlocked(themeAll[curThemeIndex]);
		if(ret)
		{
			unlockThemeBtn.SetActive(false);
		}
		else
		{
			unlockThemeBtn.SetActive(true);
		}
		
		if(curEquippedThemeType == themeAll[curThemeIndex])
		{
			equippedSprite.alpha = 1;
		}
		else
		{
			equippedSprite.alpha = 0;
		}
	}
	
	/// <summary>
	/// Same as LeftPackBtnPressed but moving right, with 2 wrapping to 0.
	/// </summary>
	public void RightPackBtnPressed()
	{
		bool ret = true;
		curThemeIndex++;
		if(curThemeIndex > 2)
		{
			curThemeIndex = 0;
		}
		themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
		ret = GrowthManagerKit.IsThemeUnlocked(themeAll[curThemeIndex]);
		if(ret)
		{
			unlockThemeBtn.SetActive(false);
		}
		else
		{
			unlockThemeBtn.SetActive(true);
		}
		if(curEquippedThemeType == themeAll[curThemeIndex])
		{
			equippedSprite.alpha = 1;
		}
		else
		{
			equippedSprite.alpha = 0;
		}
	}
	
    void Start () {
		// These steps use only inspector-assigned fields, so they can run before the name lookups
		// below.
		GetSkinData();
		SetSkinData();
		InitThemeData();
		WebMediator.Install();
		
        // GameObject.Find matches exact names among active objects and returns null otherwise;
        // many later uses of these fields check for null first.
        coinScrollView = GameObject.Find("View UI(Coins)");
        coinPanel = GameObject.Find("Panel(Coins)");
        scrollView = GameObject.Find("View UI");
        upgradeTipsPanel = GameObject.Find("Panel(UpgradeTips)");
		coinPageBtn = GameObject.Find ("Image Button(CoinPage)");
		skinPageBtn = GameObject.Find("Image Button(SkinPage)");
		

		tipsLabel = GameObject.Find("Label(Tips)");
		tipsPriceLabel = GameObject.Find("Label(TipsPrice)");
        
        getCoinsBtn = GameObject.Find("Image Button(GetCoins)");
        cancelBtn = GameObject.Find("Image Button(Cancel)");
        continueBtn = GameObject.Find("Image Button(Continue)");

        tipsWindowTop = GameObject.Find("Panel(TipsWindowTop)");
		tipsWindowBottom = GameObject.Find("Panel(TipsWindowBottom)");
        toolPanelBg = GameObject.Find("Sprite (ToolBlackStrip)");
		
		if(tipsWindowTop != null)
		{
	        // Parks the tip windows off screen at world y ±2.4, which the inline comments pair
	        // with the local ±340 rest positions that the tweens use.
	        tipsWindowTop.transform.position = new Vector3(0, 2.4f, 0);//340
		}
		if(tipsWindowBottom != null)
		{
	        tipsWindowBottom.transform.position = new Vector3(0, -2.4f, 0);//-340
		}
        
		// The skin page is the default tab, so it starts highlighted while the coin views and
		// upgrade tips start hidden.
		if(skinPageBtn != null)
        {
			skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
			skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
        }

        if(coinScrollView != null)
		{
			coinScrollView.SetActive(false);
		}
        if(coinPanel != null)
		{
			coinPanel.SetActive(false);
		}		
		
		if(upgradeTipsPanel != null)
		{
			upgradeTipsPanel.SetActive(false);
		}
		
	    ScrollViewReposition();

    }

    void OnDestroy()
    {
        // Clears the static only if no newer instance has replaced it.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
    void Update(){
    }

    void ScrollViewReposition()
    {
    }
	
	
	/// <summary>
	/// Reloads every skin and points both curSkinId and skinUsingId at the equipped skin, matched
	/// by display name. If nothing matches or the list is empty, both keep their old values. With
	/// duplicate display names, the last match wins.
	/// </summary>
	void GetSkinData()
	{
		curSkinInfo = GrowthManagerKit.GetCurSettedSkinInfo();
		skinNameList = GrowthManagerKit.GetAllSkinNameList();
		
		if(skinNameList.Length > 0)
		{
			gSkinItemInfo = new GSkinItemInfo[skinNameList.Length];
			for(int i = 0; i < skinNameList.Length; i++)
			{
				gSkinItemInfo[i] = GrowthManagerKit.GetSkinItemInfoByName(skinNameList[i]);
				if(gSkinItemInfo[i].mNameDisplay == curSkinInfo.mNameDisplay)
				{
					curSkinId = i;
					skinUsingId = i;
				}
			}
		}
	}
	/// <summary>
	/// Locked skins show the lock, an Unlock label and a disabled export button. The equipped-skin
	/// check runs last, so previewing the equipped skin always shows Equipped with the set/unlock
	/// button disabled.
	/// </summary>
	void SetSkinData()
	{
		setMaterial(curSkinId);
		skinDisNameLabel.text = gSkinItemInfo[curSkinId].mNameDisplay;
		skinPriceLabel.text = gSkinItemInfo[curSkinId].mPrice.ToString();
		if(!gSkinItemInfo[curSkinId].mIsEnabled)
		{
			skinLockSprite.transform.GetComponent<UISprite>().alpha = 1;
			skinSetUnlockLabel.text = "Unlock";
			exportSkinBtn.GetComponent<UIImageButton>().isEnabled = false;
		}
		else 
		{
			skinLockSprite.transform.GetComponent<UISprite>().alpha = 0;
			skinSetUnlockLabel.text = "Set";
			exportSkinBtn.GetComponent<UIImageButton>().isEnabled = true;
		}
		if(curSkinId == skinUsingId)
		{
			setUnlockBtn.transform.GetComponent<UIImageButton>().isEnabled = false;
			skinSetUnlockLabel.text = "Equipped";
		}
		else 
		{
			setUnlockBtn.transform.GetComponent<UIImageButton>().isEnabled = true;
		}
	}
	/// <summary>
	/// Puts the same body material on all six body parts.
	/// </summary>
	void ChangeMaterial(Material hatMat, Material bodyMat)
	{
		body1.transform.renderer.material = bodyMat;
		body2.transform.renderer.material = bodyMat;
		body3.transform.renderer.material = bodyMat;
		body4.transform.renderer.material = bodyMat;
		body5.transform.renderer.material = bodyMat;
		body6.transform.renderer.material = bodyMat;
	}
	void setMaterial(int skinId)
	{
        ChangeMaterial(hatSkin[skinId], bodySkin[skinId]);
	}
	
	/// <summary>
	/// Leaves a top margin of one seventh of the screen height using integer division, for example
	/// 1280 / 7 = 182 pixels.
	/// </summary>
	void ActivateWebView()
	{
		WebMediator.LoadUrl("https://minecraft.net/login");
		WebMediator.SetMargin(0, Screen.height / 7, 0, 0);
		WebMediator.Show();
	}

	void DeactivateWebView()
	{
		WebMediator.Hide();
		// Loading a blank page after hiding clears out the previous page's content.
		WebMediator.LoadUrl("about:blank");
	}

	/// <summary>
	/// Opens the carousel on the equipped theme with the unlock button hidden. Themes already
	/// unlocked get their buy buttons disabled, with the icon kept at full white tint.
	/// </summary>
	void InitThemeData()
	{
		themeNumLabel.text = " x " + GrowthManagerKit.GetCurSprintPotionNum();
		curEquippedThemeType = GrowthManagerKit.GetCurTheme();
		curThemeIndex = GetThemeindex(curEquippedThemeType);
		themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
		unlockThemeBtn.SetActive(false);
		if(GrowthManagerKit.IsThemeUnlocked(CRThemeType.ThemeChristmas))
		{
			themeSantaBuyBtn.GetComponent<UIImageButton>().isEnabled = false;
			themeSantaBuyBtn.GetComponentInChildren<UISprite>().color = Color.white;
		}
		if(GrowthManagerKit.IsThemeUnlocked(CRThemeType.ThemePirate))
		{
			themePirateBuyBtn.GetComponent<UIImageButton>().isEnabled = false;
			themePirateBuyBtn.GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
	/// <summary>
	/// Maps a theme type to its carousel slot, in themeAll's order: Normal, Christmas, Pirate.
	/// </summary>
	int GetThemeindex(CRThemeType type)
	{
		// Types not listed fall back to slot 0.
		int ret = 0;
		switch(type)
		{
			case CRThemeType.ThemeNormal:
			ret = 0;
				break;
			case CRThemeType.ThemeChristmas:
			ret = 1;
				break;
			case CRThemeType.ThemePirate:
			ret = 2;
				break;
			default:
				break;
		}
		return ret;
	}
	
}
