/*
 * Fills one weapon entry in the store list from a GItemInfo. For the plain weapon type, Start
 * links the entry's drag to the camera named View Camera and calls readData with gItemInfo. The
 * upgrade type does nothing at start, so readData must be called from elsewhere. readData writes
 * the name, price and stat sprite names into whichever child objects are assigned and skips
 * unassigned ones.
 */
using UnityEngine;

public class UIStoreWeaponPrefab : MonoBehaviour {

	public GItemInfo gItemInfo;
	public GItemInfo upgradeGItemInfo;
	
	public string weaponName;
	
	public GameObject nameLabel;
	public GameObject priceLabel;
	
	public GameObject logoSprite;
	public GameObject levelSprite;
	public GameObject powerSprite;
	public GameObject clipsSprite;
	public GameObject rateSprite;	
	
	public GameObject upgradeBtn;
	public GameObject coinSprite;
	
	public WPType wpType;
	
	// Use this for initialization
	void Start () {
		if(wpType == WPType.WPType_WeaponPrefab)
		{
			gameObject.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("View Camera").GetComponent<UIDraggableCamera>();
			
			readData(gItemInfo);
		}
		else if(wpType == WPType.WPType_WeaponPrefabUpgrade)
		{
		}
		
	}	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void readData (GItemInfo info) {
		// A non-upgradable item hides the upgrade button, price and coin icon, while the price
		// text is still written below. Nothing in this method turns these objects back on, so
		// reusing the entry for an upgradable item leaves them hidden.
		if(info.mCanUpgrade == false)
		{
			if(upgradeBtn != null)
			{
				upgradeBtn.SetActive(false);
			}
			
			if(priceLabel != null)
			{
				priceLabel.SetActive(false);
			}
			
			if(coinSprite != null)
			{
				coinSprite.SetActive(false);
			}
		}
		
		if(nameLabel != null)
		{
			nameLabel.GetComponent<UILabel>().text = info.mNameDisplay;
		}
		
		if(priceLabel != null)
		{	
			priceLabel.GetComponent<UILabel>().text = info.mPrice.ToString();
		}
		
		if(logoSprite != null)
		{
			logoSprite.GetComponent<UISprite>().spriteName = info.mLogoSpriteName;
			// MarkAsChanged asks NGUI to rebuild the widget so the new sprite name takes effect.
			logoSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(levelSprite != null)
		{
			levelSprite.GetComponent<UISprite>().spriteName = info.mWeaponLevelSpriteName;
			levelSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(powerSprite != null)
		{
			powerSprite.GetComponent<UISprite>().spriteName = info.mPowerSpriteName;
			powerSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(clipsSprite != null)
		{
			clipsSprite.GetComponent<UISprite>().spriteName = info.mClipSpriteName;
			clipsSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(rateSprite != null)
		{
			rateSprite.GetComponent<UISprite>().spriteName = info.mFireRateSpriteName;
			rateSprite.GetComponent<UISprite>().MarkAsChanged();
		}
	}
	
	public enum WPType
	{
		Nil,
		
		WPType_WeaponPrefab,
		WPType_WeaponPrefabUpgrade
	}
}
