/// <summary>
/// Life of a player or a prop box. Null marks a death already handled. CRGameInfo sends it as an
/// int for the prop boxes.
/// </summary>
public enum CRLifeState
{
	Live,
	Died,
	Null,
}
