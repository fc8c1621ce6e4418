/// <summary>
/// One skin of the store's catalogue, as GrowthManagerKit hands it out.
/// </summary>
public class GSkinItemInfo
{
	public string mNameDisplay;
	public int mPrice;
	public bool mIsEnabled;
	public string mBodyMaterialName;
	public string mHeadMaterialName;
}
