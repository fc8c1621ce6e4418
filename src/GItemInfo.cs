using System;

/// <summary>
/// Store card data of a weapon. Set in the scene on each UIStoreWeaponPrefab.
/// </summary>
[Serializable]
public class GItemInfo
{
	public bool mCanUpgrade;
	public string mNameDisplay;
	public int mPrice;
	public string mLogoSpriteName;
	public string mWeaponLevelSpriteName;
	public string mPowerSpriteName;
	public string mClipSpriteName;
	public string mFireRateSpriteName;
}
