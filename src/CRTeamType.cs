/// <summary>
/// Team picked in the lobby; None until the player picks one.
/// </summary>
public enum CRTeamType
{
	None,
	Cop,
	Robber,
}
