/// <summary>
/// Role of the local player, derived by CRPlayer from its team every frame; the host is told by
/// CRPlayerInfo.mServerOrClient.
/// </summary>
public enum CRPlayerType
{
	PlayerCop,
	PlayerRobber,
}
