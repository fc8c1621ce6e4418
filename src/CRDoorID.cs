/// <summary>
/// Set in the scene on doors, valves and valve positioners: a valve turns the doors of its ID.
/// CRDoor and CRValve spread their refresh over frames by ID / 3, so IDs stay below 30.
/// </summary>
public enum CRDoorID
{
	Door0,
	Door1,
	Door2,
	Door3,
	Door4,
	Door5,
	Door6,
	Door7,
	Door8,
	Door9,
	Door10,
	Door11,
	Door12,
	Door13,
	Door14,
	Door15,
	Door16,
	Door17,
	Door18,
	Door19,
	Door20,
	Door21,
	Door22,
	Door23,
	Door24,
	Door25,
	Door26,
	Door27,
	Door28,
	Door29,
}
