/// <summary>
/// Where a player stands in the room's round: in the room, team picked and ready, waiting for the
/// others to start, round ended.
/// </summary>
public enum CRConnectStatus
{
	ConnectedToServer,
	Ready,
	WaitForOtherPlayers,
	EndGame,
}
