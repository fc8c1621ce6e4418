/// <summary>
/// A door's state; CRGameInfo sends it as an int.
/// </summary>
public enum CRDoorState
{
	DoorClose,
	DoorOpen,
}
