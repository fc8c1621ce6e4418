/// <summary>
/// Prop kinds. PropHand to PropBomb are the slot indexes of CRPlayer.m_STProps; values below 100
/// are counted there when picked up. CRGameInfo sends the value as an int.
/// </summary>
public enum CRPropType
{
	PropHand = 0,
	PropClub = 1,
	PropSword = 2,
	PropBow = 3,
	PropLadder = 4,
	PropValve = 5,
	PropBomb = 6,
	PropGift1NotUse = 7,
}
