/// <summary>
/// The entrance door's values in CRMultiplayerManager.mEDoorOpenOrClose.
/// </summary>
public enum DoorOpenOrClose
{
	Close = 0,
	Open = 1,
}
