/*
 * Static wrappers over PlayerPrefs for the local player's nickname, room name, coin balance and
 * per-weapon upgrade level. When a key is absent, the getters return defaults: "New Player",
 * string.Empty, 0 coins and level 1.
 */
using UnityEngine;

public class UserDataKit : MonoBehaviour {
	
	public enum Weapon_Type
	{
		Nil,
		Deagle,
		AK,
		M4,
		Rifle
	}
	
	public static void SetMyNickName(string name)
	{
		PlayerPrefs.SetString("LocalMultiplayerNickName", name);
	}
	
	public static string GetMyNickName()
	{
		return PlayerPrefs.GetString("LocalMultiplayerNickName", "New Player");
	}
	
	public static void SetMyRoomName(string name)
	{
		PlayerPrefs.SetString("MultiplayerRoomName", name);
	}
	
	public static string GetMyRoomName()
	{
		return PlayerPrefs.GetString("MultiplayerRoomName", string.Empty);
	}
	
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt("GameCoins", 0);
	}
	
	public static void SetCoins(int coins)
	{
		PlayerPrefs.SetInt("GameCoins", coins);
	}
	
	public static void AddCoins(int coins)
	{
		PlayerPrefs.SetInt("GameCoins", coins + GetCoins());
	}
	
	/// <summary>
	/// Returns false and changes nothing when the balance is short. For example, 1800 coins minus
	/// 2000 leaves 1800 and returns false, while 2500 minus 2000 stores 500 and returns true.
	/// </summary>
	public static bool SubCoins(int coins)
	{	
		int Temp = GetCoins();
		
		if(Temp >= coins)
		{		
			PlayerPrefs.SetInt("GameCoins", Temp - coins);
			return true;
		}	
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Each weapon has its own key. Nil or any other type falls to default, so nothing is saved for
	/// it.
	/// </summary>
	public static void SetWeaponLevel(Weapon_Type type, int level)
	{
		switch(type)
		{
			case Weapon_Type.AK:
			{
				PlayerPrefs.SetInt("AK", level);
			}
			break;	
			case Weapon_Type.Deagle:
			{
				PlayerPrefs.SetInt("Deagle", level);
			}
			break;	
			case Weapon_Type.M4:
			{
				PlayerPrefs.SetInt("M4", level);
			}
			break;	
			case Weapon_Type.Rifle:
			{
				PlayerPrefs.SetInt("Rifle", level);
			}
			break;
			default:
			{
				
			}
			break;
		}
	}
	
	/// <summary>
	/// Unset keys and unknown types both read as level 1, so every weapon starts at level 1 until
	/// SetWeaponLevel stores a value.
	/// </summary>
	public static int GetWeaponLevel(Weapon_Type type)
	{
		switch(type)
		{
			case Weapon_Type.AK:
			{
				return PlayerPrefs.GetInt("AK", 1);
			}
			case Weapon_Type.Deagle:
			{
				return PlayerPrefs.GetInt("Deagle", 1);
			}
			case Weapon_Type.M4:
			{
				return PlayerPrefs.GetInt("M4", 1);
			}
			case Weapon_Type.Rifle:
			{
				return PlayerPrefs.GetInt("Rifle", 1);
			}
			default:
			{
				return 1;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
