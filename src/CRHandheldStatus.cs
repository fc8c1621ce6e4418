/// <summary>
/// The item in the player's hand as sent to the other players.
/// </summary>
public enum CRHandheldStatus
{
	Hand,
	Sword,
	Bow,
	Club,
	Ladder,
	Valve,
	Bomb,
}
