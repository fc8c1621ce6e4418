using UnityEngine;

/// <summary>
/// Static access to what the player owns: coins (UserDataKit's balance), skins, themes and sprint
/// potions, saved in PlayerPrefs. It also completes the store's purchases: the billing callbacks are
/// subscribed once, when the class is first used.
/// </summary>
public static class GrowthManagerKit
{
	private const int skinNum = 28;
	
	// Skin i (0..27) is named "Skin01".."Skin28" and uses the body material "SkinBody01".."SkinBody28"
	// and the head material (first-person hand texture) "SkinHead01".."SkinHead28"; the scenes'
	// materials carry these names. The first skin is free and always enabled.
	private static readonly string[] skinDisplayNames = new string[skinNum]
	{
		"Jailbird", "Striped Convict", "Orange Inmate", "Pickpocket", "Night Burglar", "Masked Bandit", "Safecracker",
		"Getaway Driver", "Con Artist", "Tunnel Digger", "Cat Burglar", "Bank Robber", "Smuggler", "Outlaw",
		"Desperado", "Highwayman", "Forger", "Jewel Thief", "Rooftop Runner", "Shadow", "Ghost",
		"Ninja", "Pirate", "Santa", "Elf", "Snowman", "Zombie", "Robot",
	};
	
	// Coins each coin pack adds, in the catalogue order of UIStoreDirector.BuyBtnPressed (items 0..7).
	private static readonly int[] coinPacks = new int[] { 1000, 3000, 6000, 12000, 25000, 50000, 100000, 200000 };
	private const int potionPackBig = 10;
	private const int potionPackSmall = 3;
	// A new player starts with a few sprint potions.
	private const int startSprintPotions = 3;
	
	static GrowthManagerKit()
	{
		Unibiller.onPurchaseCompleted += OnPurchaseCompleted;
		Unibiller.onPurchaseFailed += OnPurchaseFailed;
	}
	
	public static int GetCoins()
	{
		return UserDataKit.GetCoins();
	}
	
	public static string[] GetAllSkinNameList()
	{
		string[] names = new string[skinNum];
		for(int i = 0; i < skinNum; i++)
		{
			names[i] = SkinName(i);
		}
		return names;
	}
	
	/// <summary>
	/// An unknown name gives the first skin, so a player whose skin is not known yet still shows one.
	/// </summary>
	public static GSkinItemInfo GetSkinItemInfoByName(string name)
	{
		int i = Mathf.Max(SkinIndex(name), 0);
		GSkinItemInfo info = new GSkinItemInfo();
		info.mNameDisplay = skinDisplayNames[i];
		// 0 for the first skin, then 500 more for every four skins: 500 .. 3500.
		info.mPrice = 500 * ((i + 3) / 4);
		info.mIsEnabled = i == 0 || PlayerPrefs.GetInt("SkinUnlocked" + SkinName(i), 0) == 1;
		info.mBodyMaterialName = "SkinBody" + (i + 1).ToString("00");
		info.mHeadMaterialName = "SkinHead" + (i + 1).ToString("00");
		return info;
	}
	
	/// <summary>
	/// Name of the equipped skin, the value players carry as CRPlayerInfo.mSkinName.
	/// </summary>
	public static string GetCurSettedSkinName()
	{
		return PlayerPrefs.GetString("CurSettedSkin", SkinName(0));
	}
	
	public static GSkinItemInfo GetCurSettedSkinInfo()
	{
		return GetSkinItemInfoByName(GetCurSettedSkinName());
	}
	
	/// <summary>
	/// Equips only a known, enabled skin.
	/// </summary>
	public static bool SetCurSettedSkin(string name)
	{
		if(SkinIndex(name) < 0 || !GetSkinItemInfoByName(name).mIsEnabled)
		{
			return false;
		}
		PlayerPrefs.SetString("CurSettedSkin", name);
		return true;
	}
	
	/// <summary>
	/// Unlocks a skin for its price. False, with nothing spent, for an unknown name or short coins;
	/// an enabled skin costs nothing again.
	/// </summary>
	public static bool EnableSkinByName(string name)
	{
		if(SkinIndex(name) < 0)
		{
			return false;
		}
		GSkinItemInfo info = GetSkinItemInfoByName(name);
		if(info.mIsEnabled)
		{
			return true;
		}
		if(!UserDataKit.SubCoins(info.mPrice))
		{
			return false;
		}
		PlayerPrefs.SetInt("SkinUnlocked" + name, 1);
		return true;
	}
	
	public static CRThemeType GetCurTheme()
	{
		return (CRThemeType)PlayerPrefs.GetInt("CurTheme", (int)CRThemeType.ThemeClassic);
	}
	
	/// <summary>
	/// A locked theme is not equipped.
	/// </summary>
	public static void SetCurTheme(CRThemeType type)
	{
		if(IsThemeUnlocked(type))
		{
			PlayerPrefs.SetInt("CurTheme", (int)type);
		}
	}
	
	/// <summary>
	/// The classic theme is always unlocked; Christmas and Pirate once their pack was bought.
	/// </summary>
	public static bool IsThemeUnlocked(CRThemeType type)
	{
		if(type == CRThemeType.ThemeChristmas || type == CRThemeType.ThemePirate)
		{
			return PlayerPrefs.GetInt("ThemeUnlocked" + (int)type, 0) == 1;
		}
		return true;
	}
	
	public static int GetCurSprintPotionNum()
	{
		return PlayerPrefs.GetInt("SprintPotionNum", startSprintPotions);
	}
	
	public static bool UseOneSprintPotion()
	{
		int num = GetCurSprintPotionNum();
		if(num <= 0)
		{
			return false;
		}
		PlayerPrefs.SetInt("SprintPotionNum", num - 1);
		return true;
	}
	
	/// <summary>
	/// Credits a bought item by its place in the catalogue: 0..7 coin packs, 8 the Christmas pack,
	/// 9 and 10 the big and small potion packs, 11 the Pirate pack.
	/// </summary>
	static void OnPurchaseCompleted(PurchasableItem item)
	{
		int index = -1;
		for(int i = 0; i < Unibiller.AllPurchasableItems.Length; i++)
		{
			if(Unibiller.AllPurchasableItems[i].Id == item.Id)
			{
				index = i;
				break;
			}
		}
		if(index >= 0 && index < coinPacks.Length)
		{
			UserDataKit.AddCoins(coinPacks[index]);
		}
		else if(index == 8)
		{
			PlayerPrefs.SetInt("ThemeUnlocked" + (int)CRThemeType.ThemeChristmas, 1);
		}
		else if(index == 9 || index == 10)
		{
			PlayerPrefs.SetInt("SprintPotionNum", GetCurSprintPotionNum() + (index == 9 ? potionPackBig : potionPackSmall));
		}
		else if(index == 11)
		{
			PlayerPrefs.SetInt("ThemeUnlocked" + (int)CRThemeType.ThemePirate, 1);
		}
		if(UIStoreDirector.mInstance != null)
		{
			UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Successful;
		}
	}
	
	static void OnPurchaseFailed(PurchasableItem item, string reason)
	{
		if(UIStoreDirector.mInstance != null)
		{
			UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Failed;
			UIStoreDirector.mInstance.purchaseError = reason;
		}
	}
	
	static string SkinName(int i)
	{
		return "Skin" + (i + 1).ToString("00");
	}
	
	static int SkinIndex(string name)
	{
		return System.Array.IndexOf(GetAllSkinNameList(), name);
	}
}
