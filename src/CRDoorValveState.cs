/// <summary>
/// A valve's handle; down opens its doors. CRGameInfo sends it as an int.
/// </summary>
public enum CRDoorValveState
{
	DoorValveUp,
	DoorValveDown,
}
