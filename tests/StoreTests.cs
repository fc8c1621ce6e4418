/*
 * Exercises the store scene and the rules behind it: browsing, unlocking and equipping skins,
 * theme packs, coin, potion and theme purchases through Unibiller, weapon upgrades, page
 * switching, turning the model by drag, and the word filter. Most tests set a coin balance, load
 * the scene, click paths under the root panel and then check both the UI (labels, sprites, enabled
 * or active buttons) and the stored state read back through UserDataKit and GrowthManagerKit.
 * Loading "Store" again within a test checks that a choice survives a scene load. Clicked
 * purchases are expected to fail as unpaid, while CompletePurchaseForTest completes one and
 * credits it at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	const string Root = "UIRoot/Panel(Root)";
	const string Skin = Root + "/Panel(Skin)";
	const string Tip = Root + "/Panel(TipsWindowTop)/Panel(SkinTip)";
	const string Equip = Root + "/Panel(Equip)";
	const string Coins = Root + "/Panel(Coins)";
	const string Status = Root + "/Label(PurchaseStatus)";
	const string Upgrade = Root + "/Panel(UpgradeTips)";

	static void LoadStore(int coins)
	{
		// The balance is set before loading so the scene opens with it; the Step runs one frame
		// before tests read any label.
		UserDataKit.SetCoins(coins);
		Load("Store");
		Engine.Step();
	}

	static bool Enabled(string path)
	{
		// Separates greyed-out buttons, checked through isEnabled, from hidden ones, which tests
		// check with Active.
		return Obj(path).GetComponent<UIImageButton>().isEnabled;
	}

	static string SpriteName(string path)
	{
		return Obj(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void SkinsBrowseWrapsOverTwentyEightAndShowLockAndPrice()
	{
		// With no coins the first skin, Jailbird, is the equipped one, so its button reads
		// "Equipped" and is disabled.
		LoadStore(0);
		Assert.Equal("Jailbird", Text(Skin + "/Label(SkinName)"));
		Assert.Equal("Equipped", Text(Skin + "/Button(SetUnlock)/Label"));
		Assert.False(Enabled(Skin + "/Button(SetUnlock)"));

		// Left from the first skin wraps to the last, skin 28 (Robot), which is locked, costs
		// 3500, cannot be exported, and is applied to the model's trunk material for preview.
		Click(Skin + "/Button(LeftSkin)");
		Assert.Equal("Robot", Text(Skin + "/Label(SkinName)"));
		Assert.Equal("3500", Text(Skin + "/Label(SkinPrice)"));
		Assert.Equal("Unlock", Text(Skin + "/Button(SetUnlock)/Label"));
		Assert.Equal(1f, Obj(Skin + "/Sprite(Lock)").GetComponent<UISprite>().alpha);
		Assert.False(Enabled(Skin + "/Button(Export)"));
		Assert.Equal("SkinBody28", Obj("RoleModel/trunk").renderer.sharedMaterial.name);

		// Two presses right go Robot → Jailbird → Striped Convict, skin 02 at 500, so browsing
		// wraps in both directions.
		Click(Skin + "/Button(RightSkin)");
		Click(Skin + "/Button(RightSkin)");
		Assert.Equal("Striped Convict", Text(Skin + "/Label(SkinName)"));
		Assert.Equal("500", Text(Skin + "/Label(SkinPrice)"));
		Assert.Equal("SkinBody02", Obj("RoleModel/head").renderer.sharedMaterial.name);
	}

	[Fact]
	public void SkinUnlockSpendsCoinsThenSetEquipsIt()
	{
		LoadStore(600);
		Click(Skin + "/Button(RightSkin)");
		Click(Skin + "/Button(SetUnlock)");
		// Unlocking Striped Convict with 600 coins leaves 600 − 500 = 100 and allows export, but
		// the equipped skin stays Skin01 until Set is pressed.
		Assert.Equal(100, UserDataKit.GetCoins());
		Assert.Equal("Set", Text(Skin + "/Button(SetUnlock)/Label"));
		Assert.Equal("Striped Convict", Text(Skin + "/Label(SkinName)"));
		Assert.True(Enabled(Skin + "/Button(Export)"));
		Assert.Equal("Skin01", GrowthManagerKit.GetCurSettedSkinName());

		Click(Skin + "/Button(SetUnlock)");
		Assert.Equal("Equipped", Text(Skin + "/Button(SetUnlock)/Label"));
		Assert.False(Enabled(Skin + "/Button(SetUnlock)"));
		Assert.Equal("Skin02", GrowthManagerKit.GetCurSettedSkinName());
		// Setting an unlocked skin costs nothing.
		Assert.Equal(100, UserDataKit.GetCoins());

		// After a reload the equipped skin is the one shown first.
		Load("Store");
		Assert.Equal("Striped Convict", Text(Skin + "/Label(SkinName)"));
		Assert.Equal("Equipped", Text(Skin + "/Button(SetUnlock)/Label"));
	}

	[Fact]
	public void SkinUnlockShortOfCoinsShowsTipAndGetCoinsOpensCoinPage()
	{
		// 499 is exactly one coin short of Striped Convict's 500.
		LoadStore(499);
		Click(Skin + "/Button(RightSkin)");
		Click(Skin + "/Button(SetUnlock)");
		Assert.True(Active(Tip));
		Assert.Equal("You need get 500 coins\r\n\r\n to unlock!", Text(Tip + "/Label(SkinTip)"));
		// The model is hidden while the tip is open, and the failed unlock charges and enables
		// nothing.
		Assert.False(Active("RoleModel"));
		Assert.Equal(499, UserDataKit.GetCoins());
		Assert.Equal("Unlock", Text(Skin + "/Button(SetUnlock)/Label"));
		Assert.False(GrowthManagerKit.GetSkinItemInfoByName("Skin02").mIsEnabled);

		// GetCoins closes the tip and the skin page and opens the coin page with its list.
		Click(Tip + "/Image Button(GetCoins)");
		Assert.True(Active(Coins));
		Assert.True(Active(Root + "/View UI(Coins)"));
		Assert.False(Active(Tip));
		Assert.False(Active(Skin));
	}

	[Fact]
	public void SkinTipCloseBringsTheModelBack()
	{
		LoadStore(0);
		Click(Skin + "/Button(LeftSkin)");
		Click(Skin + "/Button(SetUnlock)");
		Click(Tip + "/Button(CloseSkinTip)");
		Assert.False(Active(Tip));
		Assert.True(Active("RoleModel"));
	}

	[Fact]
	public void SkinRulesRefuseLockedUnknownAndShortCoins()
	{
		UserDataKit.SetCoins(400);
		// Skin05 is locked, unknown names are refused, and 400 coins cannot pay for Skin02; none
		// of these calls changes the balance or the equipped skin.
		Assert.False(GrowthManagerKit.SetCurSettedSkin("Skin05"));
		Assert.False(GrowthManagerKit.SetCurSettedSkin("Nobody"));
		Assert.False(GrowthManagerKit.EnableSkinByName("Skin02"));
		Assert.False(GrowthManagerKit.EnableSkinByName("Nobody"));
		Assert.Equal(400, UserDataKit.GetCoins());
		Assert.Equal("Skin01", GrowthManagerKit.GetCurSettedSkinName());

		UserDataKit.SetCoins(3500);
		// With exactly Robot's 3500, the first call spends it all; the second still returns true
		// but charges nothing, as the balance of 0 shows.
		Assert.True(GrowthManagerKit.EnableSkinByName("Skin28"));
		Assert.True(GrowthManagerKit.EnableSkinByName("Skin28"));
		Assert.Equal(0, UserDataKit.GetCoins());
		Assert.True(GrowthManagerKit.SetCurSettedSkin("Skin28"));
		Assert.Equal("Robot", GrowthManagerKit.GetCurSettedSkinInfo().mNameDisplay);
	}

	[Fact]
	public void ExportWritesTheBrowsedSkinAsPngInTheAlbum()
	{
		LoadStore(500);
		Click(Skin + "/Button(RightSkin)");
		Click(Skin + "/Button(SetUnlock)");
		Click(Skin + "/Button(Export)");
		// The export lands in the directory named by CR_ALBUM_DIR under the skin's id, here
		// Skin02.png.
		string file = Path.Combine(Environment.GetEnvironmentVariable("CR_ALBUM_DIR"), "Skin02.png");
		Assert.True(File.Exists(file));
		byte[] png = File.ReadAllBytes(file);
		// png[..4] copies the first four bytes, which must match the PNG signature start.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
	}

	[Fact]
	public void UploadOpensWebViewAndCloseHidesIt()
	{
		LoadStore(0);
		Click(Skin + "/Button(Upload)");
		Assert.True(WebMediator.isVisible);
		// While the web view is open its URL must be a real page, not blank, and the store root is
		// hidden behind it.
		Assert.False(string.IsNullOrEmpty(WebMediator.url));
		Assert.NotEqual("about:blank", WebMediator.url);
		Assert.False(Active(Root));
		Assert.True(Active("UIRoot/Button(CloseWebView)"));

		Click("UIRoot/Button(CloseWebView)");
		Assert.False(WebMediator.isVisible);
		// Closing resets the URL to about:blank and brings the store back.
		Assert.Equal("about:blank", WebMediator.url);
		Assert.True(Active(Root));
		Assert.False(Active("UIRoot/Button(CloseWebView)"));
	}

	[Fact]
	public void ThemesBrowseWrapAndLockedThemeUnlockLeadsToCoinPage()
	{
		LoadStore(0);
		Click(Root + "/Image Button(EquipPage)");
		Assert.True(Active(Equip));
		// The first theme is owned, so no unlock button shows for it.
		Assert.False(Active(Equip + "/Button(UnlockTheme)"));

		// Left from theme_1 wraps to theme_3, which is locked; right goes back.
		Click(Equip + "/Button(LeftPack)");
		Assert.Equal("theme_3", Obj(Equip + "/Texture(Theme)").GetComponent<UITexture>().mainTexture.name);
		Assert.True(Active(Equip + "/Button(UnlockTheme)"));
		Click(Equip + "/Button(RightPack)");
		Assert.Equal("theme_1", Obj(Equip + "/Texture(Theme)").GetComponent<UITexture>().mainTexture.name);
		Assert.False(Active(Equip + "/Button(UnlockTheme)"));

		Click(Equip + "/Button(RightPack)");
		// Trying to equip the locked theme_2 leaves the classic theme in place.
		Click(Equip + "/Button(EquipTheme)");
		Assert.Equal(CRThemeType.ThemeClassic, GrowthManagerKit.GetCurTheme());
		Click(Equip + "/Button(UnlockTheme)");
		Assert.True(Active(Coins));
		Assert.False(Active(Equip));
		// The unlock button leads to the coin page, where the Christmas pack can still be bought.
		Assert.True(Enabled(Coins + "/Button(ChristmasPack)"));
	}

	[Fact]
	public void BoughtThemePacksDisableBuyButtonsAndCanBeEquipped()
	{
		LoadStore(0);
		// Completes items 8 and 11; afterwards both theme pack buttons are disabled and both
		// themes can be equipped.
		Unibiller.CompletePurchaseForTest(Unibiller.AllPurchasableItems[8]);
		Unibiller.CompletePurchaseForTest(Unibiller.AllPurchasableItems[11]);
		Load("Store");
		Engine.Step();
		Click(Root + "/Image Button(CoinPage)");
		Assert.False(Enabled(Coins + "/Button(ChristmasPack)"));
		Assert.False(Enabled(Coins + "/Button(PiratePack)"));

		Click(Root + "/Image Button(EquipPage)");
		Click(Equip + "/Button(RightPack)");
		Assert.False(Active(Equip + "/Button(UnlockTheme)"));
		// The Equipped mark is hidden by alpha 0 until EquipTheme is pressed.
		Assert.Equal(0f, Obj(Equip + "/Sprite(Equipped)").GetComponent<UISprite>().alpha);
		Click(Equip + "/Button(EquipTheme)");
		Assert.Equal(1f, Obj(Equip + "/Sprite(Equipped)").GetComponent<UISprite>().alpha);
		Assert.Equal(CRThemeType.ThemeChristmas, GrowthManagerKit.GetCurTheme());

		Load("Store");
		// After a reload the equipped theme is the one shown first: theme_2 for Christmas here,
		// theme_3 after Pirate is equipped.
		Assert.Equal("theme_2", Obj(Equip + "/Texture(Theme)").GetComponent<UITexture>().mainTexture.name);
		Click(Root + "/Image Button(EquipPage)");
		Click(Equip + "/Button(RightPack)");
		Click(Equip + "/Button(EquipTheme)");
		Assert.Equal(CRThemeType.ThemePirate, GrowthManagerKit.GetCurTheme());
		Load("Store");
		Assert.Equal("theme_3", Obj(Equip + "/Texture(Theme)").GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void PurchaseShowsProcessingThenUnpaidFailureForSixSeconds()
	{
		var log = new List<string>();
		// Engine messages are captured so the test can check which product id the click asked to
		// buy.
		Engine.Log = log.Add;
		LoadStore(0);
		Click(Root + "/Image Button(CoinPage)");
		Click(Root + "/View UI(Coins)/Button(Coins1)");
		Assert.Equal("Purchase processing...", Text(Status));
		Assert.Contains(log, l => l.Contains("coins.pack1"));

		Engine.RunSeconds(1.2f);
		// By 1.2 seconds the request has failed as unpaid, shown in red, with no coins added.
		Assert.Equal("Purchase failed : " + Unibiller.UnpaidReason, Text(Status));
		Assert.Equal(Color.red, Obj(Status).GetComponent<UILabel>().color);
		Assert.Equal(0, UserDataKit.GetCoins());
		// The message is still there 6.7 seconds after the click and gone by 7.7, when the label
		// is also back to white.
		Engine.RunSeconds(5.5f);
		Assert.NotEqual("", Text(Status));
		Engine.RunSeconds(1f);
		Assert.Equal("", Text(Status));
		Assert.Equal(Color.white, Obj(Status).GetComponent<UILabel>().color);
	}

	[Fact]
	public void PotionAndThemePackButtonsBuyTheirItemsAndFailUnpaid()
	{
		var log = new List<string>();
		Engine.Log = log.Add;
		LoadStore(0);
		Click(Root + "/Image Button(CoinPage)");
		Click(Coins + "/Button(PotionPackBig)");
		Click(Coins + "/Button(PotionPackSmall)");
		Click(Coins + "/Button(ChristmasPack)");
		Click(Coins + "/Button(PiratePack)");
		Assert.Equal("Purchase processing...", Text(Status));
		Assert.Contains(log, l => l.Contains("potions.big"));
		Assert.Contains(log, l => l.Contains("potions.small"));
		Assert.Contains(log, l => l.Contains("theme.christmas"));
		Assert.Contains(log, l => l.Contains("theme.pirate"));

		Engine.RunSeconds(1.2f);
		Assert.StartsWith("Purchase failed : ", Text(Status));
		// None of the four unpaid requests may change the potion count of 3 or unlock either
		// theme.
		Assert.Equal(3, GrowthManagerKit.GetCurSprintPotionNum());
		Assert.False(GrowthManagerKit.IsThemeUnlocked(CRThemeType.ThemeChristmas));
		Assert.False(GrowthManagerKit.IsThemeUnlocked(CRThemeType.ThemePirate));
	}

	[Fact]
	public void TestPaidPacksCreditCoinsAndPotionsAndShowSuccess()
	{
		LoadStore(50);
		// Item 0 adds 1000 coins, so 50 becomes 1050; the success text shows after one frame.
		Unibiller.CompletePurchaseForTest(Unibiller.AllPurchasableItems[0]);
		Assert.Equal(1050, UserDataKit.GetCoins());
		Engine.Step();
		Assert.Equal("Purchase successful!", Text(Status));
		Unibiller.CompletePurchaseForTest(Unibiller.AllPurchasableItems[9]);
		// Item 9 adds ten potions to the starting 3.
		Assert.Equal(13, GrowthManagerKit.GetCurSprintPotionNum());
		// After 6.5 seconds the success message has cleared.
		Engine.RunSeconds(6.5f);
		Assert.Equal("", Text(Status));
	}

	[Fact]
	public void WeaponUpgradeConfirmChargesCoinsAndFillsSlots()
	{
		LoadStore(20000);
		const string ak = Root + "/View UI/Weapon(AK)";
		// The AK's first upgrade costs 2000, so 20000 drops to 18000 and the weapon reaches level
		// 2.
		Assert.Equal("2000", Text(ak + "/Label(Price)"));
		Assert.False(Active(Upgrade));
		Click(ak + "/Button(Upgrade)");
		Assert.True(Active(Upgrade));
		Click(Upgrade + "/Image Button(Continue)");
		Assert.False(Active(Upgrade));
		Assert.Equal(18000, UserDataKit.GetCoins());
		Assert.Equal(2, UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK));
		// A filled level slot uses the "Null" sprite and an empty one "PanelBack".
		Assert.Equal("Null", SpriteName(ak + "/Sprite(Slot2)"));
		Assert.Equal("PanelBack", SpriteName(ak + "/Sprite(Slot3)"));

		Click(ak + "/Button(Upgrade)");
		Click(Upgrade + "/Image Button(Continue)");
		// The second upgrade costs 15000, leaving 3000 and filling slot 3.
		Assert.Equal(3000, UserDataKit.GetCoins());
		Assert.Equal("Null", SpriteName(ak + "/Sprite(Slot3)"));
		Click(ak + "/Button(Upgrade)");
		Click(Upgrade + "/Image Button(Continue)");
		// A third confirm changes nothing: still 3000 coins and level 3.
		Assert.Equal(3000, UserDataKit.GetCoins());
		Assert.Equal(3, UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK));
	}

	[Fact]
	public void WeaponUpgradeCancelChargesNothing()
	{
		LoadStore(5000);
		Click(Root + "/View UI/Weapon(M4)/Button(Upgrade)");
		// Cancel closes the dialog without charging or raising the level.
		Click(Upgrade + "/Image Button(Cancel)");
		Assert.False(Active(Upgrade));
		Assert.Equal(5000, UserDataKit.GetCoins());
		Assert.Equal(1, UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4));
		Assert.Equal("PanelBack", SpriteName(Root + "/View UI/Weapon(M4)/Sprite(Slot2)"));
	}

	[Fact]
	public void WeaponUpgradeShortOfCoinsIsRefused()
	{
		LoadStore(400);
		Click(Root + "/View UI/Weapon(Deagle)/Button(Upgrade)");
		Click(Upgrade + "/Image Button(Continue)");
		// 400 coins are not enough for the Deagle's upgrade, so Continue leaves balance and level
		// as they were.
		Assert.Equal(400, UserDataKit.GetCoins());
		Assert.Equal(1, UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle));
	}

	[Fact]
	public void PageButtonsShowOnePageAndBackLeavesTheStore()
	{
		LoadStore(0);
		Assert.False(Active(Coins));
		Click(Root + "/Image Button(CoinPage)");
		Assert.True(Active(Coins));
		Assert.False(Active(Skin));
		Assert.False(Active("RoleModel"));
		// Only one page shows at a time; the chosen page's button uses its "_S" sprite, and the
		// model shows only with the skin page.
		Assert.Equal("CoinPageBtn_S", SpriteName(Root + "/Image Button(CoinPage)/Sprite"));

		Click(Root + "/Image Button(EquipPage)");
		Assert.True(Active(Equip));
		Assert.False(Active(Coins));
		Assert.Equal("ThemePageBtn_S", SpriteName(Root + "/Image Button(EquipPage)/Sprite"));

		Click(Root + "/Image Button(SkinPage)");
		Assert.True(Active(Skin));
		Assert.True(Active("RoleModel"));
		Assert.False(Active(Equip));
		Assert.Equal("ProfileInfo_S", SpriteName(Root + "/Image Button(SkinPage)/Sprite"));

		Click(Root + "/Button(Back)");
		// Back loads LoadingToMenu rather than MainMenu directly.
		Assert.Equal("LoadingToMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FingerDragTurnsTheModelOnlyWhileItShows()
	{
		LoadStore(0);
		FingerGestures.RaiseDrag(new Vector2(100, 100), new Vector2(140, 130));
		// A drag from (100,100) to (140,130) leaves the model at a yaw of 340 degrees, checked to
		// two decimal places.
		Assert.Equal(340f, Obj("RoleModel").transform.eulerAngles.y, 2);

		Click(Root + "/Image Button(CoinPage)");
		// On the coin page the model is hidden, so even a 100-pixel drag leaves its rotation
		// unchanged.
		FingerGestures.RaiseDrag(new Vector2(100, 100), new Vector2(200, 100));
		Assert.Equal(340f, Obj("RoleModel").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void WordFilterStarsListedWholeWordsInAnyCase()
	{
		WordFilter filter = new GameObject("Filter").AddComponent<WordFilter>();
		// Matching ignores case, each listed word becomes stars of the same length, and
		// punctuation and spacing stay.
		Assert.Equal("you ****, ****!", filter.FilterString("you SHIT, Damn!"));
		// Ordinary words pass through unchanged, and an empty string comes back empty.
		Assert.Equal("assassin classic", filter.FilterString("assassin classic"));
		Assert.Equal("", filter.FilterString(""));
	}
}
