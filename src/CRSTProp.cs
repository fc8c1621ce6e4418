/// <summary>
/// One prop slot of the player: its kind, how many are carried, its icon and whether it is the
/// held one. A struct, so a fresh array of slots needs no construction.
/// </summary>
public struct CRSTProp
{
	public CRPropType proptype;
	public int PropNum;
	public string PropIconName;
	public bool PropSelected;
}
