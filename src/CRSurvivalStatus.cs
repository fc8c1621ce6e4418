/// <summary>
/// Alive or dead as sent to the other players in CRPlayerInfo.
/// </summary>
public enum CRSurvivalStatus
{
	Alive,
	Dead,
}
