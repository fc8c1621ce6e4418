/*
 * Shows weapon upgrade progress in the store and carries out the purchase. While the object is
 * enabled it listens to UIMenuDirector events. OnUpgrade records which weapon was picked, and
 * OnVerifyOK then charges coins for that weapon's next level and saves the level once payment
 * succeeds. OnUpgrade must fire before OnVerifyOK, otherwise the earlier or default weapon type is
 * used. UpdateShow reads each weapon's saved level and sets three sprites per weapon to "Null" for
 * levels reached and "PanelBack" for levels not yet reached.
 */
using UnityEngine;

public class UIStoreFrontSprite : MonoBehaviour {
	public UISprite Sprite_AK_1;
	public UISprite Sprite_AK_2;
	public UISprite Sprite_AK_3;
	
	public UISprite Sprite_M4_1;
	public UISprite Sprite_M4_2;
	public UISprite Sprite_M4_3;
	
	public UISprite Sprite_Deagle_1;
	public UISprite Sprite_Deagle_2;
	public UISprite Sprite_Deagle_3;
	
	public UISprite Sprite_Rifle_1;
	public UISprite Sprite_Rifle_2;
	public UISprite Sprite_Rifle_3;
	
	/// <summary>
	/// Weapon chosen by the last OnUpgrade. It stays Nil until then, and with Nil OnVerifyOK
	/// charges nothing and saves nothing.
	/// </summary>
	private UserDataKit.Weapon_Type wType;
	
	void OnEnable() {
		// Subscribed here and removed in OnDisable, so a disabled store gets no events. Removing
		// with a new delegate works because delegates with the same target and method compare
		// equal.
		UIMenuDirector.OnUpgrade += new UIMenuDirector.UpgradeEventHandler(OnUpgrade);	
		UIMenuDirector.OnCancel += new UIMenuDirector.CancelBtnEventHandler(OnCancel);
		UIMenuDirector.OnVerifyOK += new UIMenuDirector.VerifyOKEventHandler(OnVerifyOK);
		UIMenuDirector.OnTipsOK += new UIMenuDirector.TipsOKEventHandler(OnTipsOK);
	}
	
	void OnDisable() {
		UIMenuDirector.OnUpgrade -= new UIMenuDirector.UpgradeEventHandler(OnUpgrade);
		UIMenuDirector.OnCancel -= new UIMenuDirector.CancelBtnEventHandler(OnCancel);
		UIMenuDirector.OnVerifyOK -= new UIMenuDirector.VerifyOKEventHandler(OnVerifyOK);
		UIMenuDirector.OnTipsOK -= new UIMenuDirector.TipsOKEventHandler(OnTipsOK);
	}
	
	// Use this for initialization
	void Start () {
		UpdateShow();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnUpgrade(UserDataKit.Weapon_Type type)
	{
		Debug.Log("OnUpgrade");
		wType = type;		
	}
	
	void OnVerifyOK()
	{	
		
		// The price depends on the current level. From 1 to 2: AK 2000, M4 1500, Rifle 1000,
		// Deagle 500. From 2 to 3: AK 15000, M4 8000, Rifle 5000, Deagle 3000. At level 3 or above
		// nothing is charged or saved; a level is saved only when its price was paid.
		int coins = UserDataKit.GetCoins();
		if(UserDataKit.GetWeaponLevel(wType) == 1)
		{
			switch(wType)
			{
			case UserDataKit.Weapon_Type.AK:
				UserDataKit.SubCoins(2000);
				break;
			case UserDataKit.Weapon_Type.Deagle:
				UserDataKit.SubCoins(500);
				break;
			case UserDataKit.Weapon_Type.M4:
				UserDataKit.SubCoins(1500);
				break;
			case UserDataKit.Weapon_Type.Rifle:
				UserDataKit.SubCoins(1000);
				break;
			default:
				break;
			}
			// With 1800 coins and an AK at level 1, SubCoins(2000) fails and the balance stays
			// 1800. The comparison is false, so the level stays 1.
			if(UserDataKit.GetCoins() < coins) UserDataKit.SetWeaponLevel(wType, 2);
		}
		else if(UserDataKit.GetWeaponLevel(wType) == 2)
		{
			switch(wType)
			{
			case UserDataKit.Weapon_Type.AK:
				UserDataKit.SubCoins(15000);
				break;
			case UserDataKit.Weapon_Type.Deagle:
				UserDataKit.SubCoins(3000);
				break;
			case UserDataKit.Weapon_Type.M4:
				UserDataKit.SubCoins(8000);
				break;
			case UserDataKit.Weapon_Type.Rifle:
				UserDataKit.SubCoins(5000);
				break;
			default:
				break;
			}
			if(UserDataKit.GetCoins() < coins) UserDataKit.SetWeaponLevel(wType, 3);
		}
		
		// Refreshes the sprites whether or not the purchase went through.
		UpdateShow();
	}
	
	void OnTipsOK()
	{
	}
	
	void OnCancel()
	{		
	}
	
	/// <summary>
	/// Every weapon gets the same three-sprite pattern. A saved level outside 1 to 3 matches no
	/// branch and leaves that weapon's sprites as they were.
	/// </summary>
	void UpdateShow()
	{
		Debug.Log("UpdateShow");
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK) == 1)
		{
			// The first sprite is "Null" at every level, since GetWeaponLevel reports level 1 for
			// a weapon never upgraded.
			Sprite_AK_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_AK_2.transform.GetComponent<UISprite>().spriteName = "PanelBack";
			Sprite_AK_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK) == 2)
		{
			Sprite_AK_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_AK_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_AK_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK) == 3)
		{
			Sprite_AK_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_AK_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_AK_3.transform.GetComponent<UISprite>().spriteName = "Null";
		}
		
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4) == 1)
		{
			Sprite_M4_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_M4_2.transform.GetComponent<UISprite>().spriteName = "PanelBack";
			Sprite_M4_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4) == 2)
		{
			Sprite_M4_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_M4_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_M4_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4) == 3)
		{
			Sprite_M4_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_M4_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_M4_3.transform.GetComponent<UISprite>().spriteName = "Null";
		}
		
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle) == 1)
		{
			Sprite_Deagle_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Deagle_2.transform.GetComponent<UISprite>().spriteName = "PanelBack";
			Sprite_Deagle_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle) == 2)
		{
			Sprite_Deagle_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Deagle_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Deagle_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle) == 3)
		{
			Sprite_Deagle_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Deagle_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Deagle_3.transform.GetComponent<UISprite>().spriteName = "Null";
		}
		
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Rifle) == 1)
		{
			Sprite_Rifle_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Rifle_2.transform.GetComponent<UISprite>().spriteName = "PanelBack";
			Sprite_Rifle_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Rifle) == 2)
		{
			Sprite_Rifle_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Rifle_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Rifle_3.transform.GetComponent<UISprite>().spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Rifle) == 3)
		{
			Sprite_Rifle_1.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Rifle_2.transform.GetComponent<UISprite>().spriteName = "Null";
			Sprite_Rifle_3.transform.GetComponent<UISprite>().spriteName = "Null";
		}
	}
}
