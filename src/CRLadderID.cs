/// <summary>
/// Set in the scene on each ladder mount; the sync events name a ladder by it.
/// </summary>
public enum CRLadderID
{
	Ladder0,
	Ladder1,
	Ladder2,
	Ladder3,
	Ladder4,
	Ladder5,
	Ladder6,
	Ladder7,
	Ladder8,
	Ladder9,
	Ladder10,
	Ladder11,
	Ladder12,
	Ladder13,
	Ladder14,
	Ladder15,
}
