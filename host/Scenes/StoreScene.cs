/*
 * Builds the store scene. The UIRoot object carries the menu directors, ExportSkin and a
 * UIStoreDirector, and that director's fields are filled in as each page is built. One body and
 * one hat material are made per skin from GrowthManagerKit's list, and a six-part RoleModel root
 * is built for the turnable model. Page controls use two mechanisms: Message adds a
 * UIButtonMessage that sends a named function to UIRoot, while Button adds UIStoreBtnEvent or
 * UIButtonEventKit with an enum value. The weapon loop fills one UIStoreWeaponPrefab card per
 * weapon and sets UIStoreFrontSprite's slot fields by name through reflection.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The store ("Store", which UIMenuDirectorExt loads): the skin page with the turnable model, the coin
/// page (coin, potion and theme packs), the theme page, the weapon upgrade cards and their confirm window.
/// </summary>
public static class StoreScene
{
	public static void Build()
	{
		// The tip path passes through Panel(TipsWindowTop), which Make creates on first use.
		const string root = "UIRoot/Panel(Root)";
		const string skin = root + "/Panel(Skin)";
		const string tip = root + "/Panel(TipsWindowTop)/Panel(SkinTip)";
		const string coins = root + "/Panel(Coins)";
		const string equip = root + "/Panel(Equip)";
		const string upgrade = root + "/Panel(UpgradeTips)";
		// UIStoreDirector is added separately so its fields can be set through a typed reference.
		GameObject ui = Make("UIRoot", typeof(UIMenuDirector), typeof(UIMenuDirectorExt), typeof(ExportSkin));
		UIStoreDirector store = ui.AddComponent<UIStoreDirector>();

		// Both material arrays have one slot per skin name, and index i in each belongs to
		// skins[i]; an empty list gives zero-length arrays.
		string[] skins = GrowthManagerKit.GetAllSkinNameList();
		store.bodySkin = new Material[skins.Length];
		store.hatSkin = new Material[skins.Length];
		for (int i = 0; i < skins.Length; i++)
		{
			GSkinItemInfo info = GrowthManagerKit.GetSkinItemInfoByName(skins[i]);
			// Mat makes a Diffuse material named after the info's material name, with a 4x4
			// texture of the same name.
			store.bodySkin[i] = Mat(info.mBodyMaterialName);
			store.hatSkin[i] = Mat(info.mHeadMaterialName);
		}
		store.roleModel = Make("RoleModel", typeof(UIStoreFingerEvent));
		string[] parts = { "head", "trunk", "handleft", "handright", "legleft", "legright" };
		var bodies = new GameObject[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			bodies[i] = Make("RoleModel/" + parts[i]);
			Mesh(bodies[i], true);
		}
		// body1 to body6 follow the parts order: head, trunk, handleft, handright, legleft,
		// legright.
		store.body1 = bodies[0];
		store.body2 = bodies[1];
		store.body3 = bodies[2];
		store.body4 = bodies[3];
		store.body5 = bodies[4];
		store.body6 = bodies[5];
		store.rootPanel = Make(root);

		// Page buttons and the skin page.
		ImageButton(root + "/Image Button(SkinPage)", "ProfileInfo");
		// Message works on the same object that ImageButton just made, so that object has a
		// collider, a UIImageButton with its child sprite, and a UIButtonMessage that sends
		// SkinPageBtnPressed to UIRoot.
		Message(ui, root + "/Image Button(SkinPage)", "SkinPageBtnPressed");
		store.skinPagePanel = Make(skin);
		store.skinDisNameLabel = Label(skin + "/Label(SkinName)", "");
		store.skinPriceLabel = Label(skin + "/Label(SkinPrice)", "");
		store.skinLockSprite = Sprite(skin + "/Sprite(Lock)", "Lock").gameObject;
		// These arrow buttons get only a UIButtonMessage; this code gives them no collider.
		Message(ui, skin + "/Button(LeftSkin)", "LeftSkinBtnPressed");
		Message(ui, skin + "/Button(RightSkin)", "RightSkinBtnPressed");
		store.setUnlockBtn = ImageButton(skin + "/Button(SetUnlock)", "SetUnlockBtn");
		Message(ui, skin + "/Button(SetUnlock)", "SkinSetUnlockBtnPressed");
		store.skinSetUnlockLabel = Label(skin + "/Button(SetUnlock)/Label", "");
		store.exportSkinBtn = ImageButton(skin + "/Button(Export)", "ExportBtn");
		Message(ui, skin + "/Button(Export)", "ExportSkinBtnPressed");
		Message(ui, skin + "/Button(Upload)", "SkinUploadBtnPressed");
		// The web view close button sits directly under UIRoot, outside Panel(Root), and is hidden
		// only after its Message is attached.
		store.closeWebViewBtn = ImageButton("UIRoot/Button(CloseWebView)", "CloseBtn");
		Message(ui, "UIRoot/Button(CloseWebView)", "CloseWebViewBtnPressed");
		Hide(store.closeWebViewBtn.gameObject);
		Make(root + "/Panel(TipsWindowBottom)");
		store.skinTipPanel = Hide(Make(tip));
		store.skinTipLabel = Label(tip + "/Label(SkinTip)", "");
		Message(ui, tip + "/Button(CloseSkinTip)", "CloseSkinTipBtnPressed");
		Message(ui, tip + "/Image Button(GetCoins)", "GetCoinsBtnPressed");

		// The coin page: coin packs in the scroll view, the potion and theme packs beside them.
		ImageButton(root + "/Image Button(CoinPage)", "CoinPageBtn");
		Message(ui, root + "/Image Button(CoinPage)", "CoinPageBtnPressed");
		Make(root + "/Sprite (ToolBlackStrip)", typeof(UISprite));
		// Casting i gives Coins1 to Coins8 the UIStoreBtnEvent.ButtonName members whose values are
		// 1 to 8; which names those are depends on the enum's declaration.
		for (int i = 1; i <= 8; i++)
		{
			Button(root + "/View UI(Coins)/Button(Coins" + i + ")", (UIStoreBtnEvent.ButtonName)i);
		}
		// Each pack button gets both ImageButton, for its sprite and collider, and Button, for
		// UIStoreBtnEvent with the pack's value, on the same object.
		store.themeSantaBuyBtn = ImageButton(coins + "/Button(ChristmasPack)", "ChristmasPack");
		Button(coins + "/Button(ChristmasPack)", UIStoreBtnEvent.ButtonName.Store_ChristmasPack);
		store.themePirateBuyBtn = ImageButton(coins + "/Button(PiratePack)", "PiratePack");
		Button(coins + "/Button(PiratePack)", UIStoreBtnEvent.ButtonName.Store_PiratePack);
		Button(coins + "/Button(PotionPackBig)", UIStoreBtnEvent.ButtonName.Store_PotionpackBig);
		Button(coins + "/Button(PotionPackSmall)", UIStoreBtnEvent.ButtonName.Store_PotionpackSmall);
		store.PotionPackLabel = Label(coins + "/Label(PotionPack)", "SPRINT POTIONS");
		Label(root + "/Label(PurchaseStatus)", "").gameObject.AddComponent<PuchaseStausLabel>();

		// The theme page.
		store.equipPageBtn = ImageButton(root + "/Image Button(EquipPage)", "ThemePageBtn").gameObject;
		Message(ui, root + "/Image Button(EquipPage)", "EquipPageBtnPressed");
		store.equipPagePanel = Hide(Make(equip));
		// themeTextrueArray (theme_1 to theme_3) and themeAll both have three entries, listed
		// normal, Christmas, pirate, and the theme widget starts on the first texture.
		store.themeTextrueArray = Texs("theme_", 3);
		store.themeAll = new CRThemeType[] { CRThemeType.ThemeNormal, CRThemeType.ThemeChristmas, CRThemeType.ThemePirate };
		store.themeTextrue = TextureWidget(equip + "/Texture(Theme)", store.themeTextrueArray[0]).gameObject;
		store.equippedSprite = Sprite(equip + "/Sprite(Equipped)", "Equipped");
		store.themeNumLabel = Label(equip + "/Label(PotionNum)", "");
		// Message returns the button's GameObject, which is stored as unlockThemeBtn.
		store.unlockThemeBtn = Message(ui, equip + "/Button(UnlockTheme)", "UnlockThemeBtnPressed");
		Message(ui, equip + "/Button(LeftPack)", "LeftPackBtnPressed");
		Message(ui, equip + "/Button(RightPack)", "RightPackBtnPressed");
		Message(ui, equip + "/Button(EquipTheme)", "EquipThemeBtnPressed");
		Message(ui, equip + "/Button(Restore)", "RestoreBtnPressed");

		// The weapon cards and their upgrade slots; the confirm window charges (UIStoreFrontSprite).
		store.scrollViewCamera = Make("View Camera", typeof(Camera), typeof(UIDraggableCamera));
		store.coinScrollViewCamera = Make("View Camera(Coins)", typeof(Camera), typeof(UIDraggableCamera));
		UIStoreFrontSprite front = Add<UIStoreFrontSprite>(root + "/View UI");
		string[] weapons = { "AK", "M4", "Deagle", "Rifle" };
		// prices and upgrades run parallel to weapons: AK costs 2000, M4 1500, Deagle 500 and
		// Rifle 1000.
		int[] prices = { 2000, 1500, 500, 1000 };
		UIButtonEventKit.ButtonName[] upgrades = { UIButtonEventKit.ButtonName.Upgrade_AK, UIButtonEventKit.ButtonName.Upgrade_M4,
			UIButtonEventKit.ButtonName.Upgrade_Deagle, UIButtonEventKit.ButtonName.Upgrade_Rifle };
		for (int i = 0; i < weapons.Length; i++)
		{
			string w = weapons[i], card = root + "/View UI/Weapon(" + w + ")";
			UIStoreWeaponPrefab prefab = Make(card, typeof(UIDragCamera)).AddComponent<UIStoreWeaponPrefab>();
			prefab.wpType = UIStoreWeaponPrefab.WPType.WPType_WeaponPrefab;
			prefab.weaponName = w;
			// Sprite names are built from the weapon name; for AK they are AK_Logo, AK_Level,
			// AK_Power, AK_Clip and AK_Rate.
			prefab.gItemInfo = new GItemInfo { mCanUpgrade = true, mNameDisplay = w, mPrice = prices[i], mLogoSpriteName = w + "_Logo",
				mWeaponLevelSpriteName = w + "_Level", mPowerSpriteName = w + "_Power", mClipSpriteName = w + "_Clip", mFireRateSpriteName = w + "_Rate" };
			prefab.nameLabel = Label(card + "/Label(Name)", "").gameObject;
			prefab.priceLabel = Label(card + "/Label(Price)", "").gameObject;
			prefab.logoSprite = Sprite(card + "/Sprite(Logo)", "").gameObject;
			prefab.levelSprite = Sprite(card + "/Sprite(Level)", "").gameObject;
			prefab.powerSprite = Sprite(card + "/Sprite(Power)", "").gameObject;
			prefab.clipsSprite = Sprite(card + "/Sprite(Clips)", "").gameObject;
			prefab.rateSprite = Sprite(card + "/Sprite(Rate)", "").gameObject;
			prefab.coinSprite = Sprite(card + "/Sprite(Coin)", "Coin").gameObject;
			prefab.upgradeBtn = Button(card + "/Button(Upgrade)", upgrades[i]);
			for (int n = 1; n <= 3; n++)
			{
				// This sets UIStoreFrontSprite fields such as Sprite_AK_1, 12 fields in all. If no
				// public field has that name, GetField returns null and SetValue throws.
				typeof(UIStoreFrontSprite).GetField("Sprite_" + w + "_" + n).SetValue(front, Sprite(card + "/Sprite(Slot" + n + ")", "PanelBack"));
			}
		}
		Label(upgrade + "/Label(Tips)", "UPGRADE THIS WEAPON?");
		Label(upgrade + "/Label(TipsPrice)", "");
		Button(upgrade + "/Image Button(Continue)", UIButtonEventKit.ButtonName.VerifyOK);
		Button(upgrade + "/Image Button(Cancel)", UIButtonEventKit.ButtonName.Cancel);
		Button(root + "/Panel(Tips)/Button(TipsOK)", UIButtonEventKit.ButtonName.TipsOK);
		Button(root + "/Button(Back)", UIButtonEventKit.ButtonName.Mainmenu);
		UIMenuDirectorExt ext = ui.GetComponent<UIMenuDirectorExt>();
		// Make finds the upgrade panel that the labels and buttons above already created.
		ext.upgradePanel = Make(upgrade);
		ext.tipsPanel = Hide(Make(root + "/Panel(Tips)"));
	}
}
