/// <summary>
/// Client until the multiplayer manager makes this player the room's host, so no client spawns
/// the round's props on its own.
/// </summary>
public enum CRServerOrClient
{
	Client,
	Server,
}
