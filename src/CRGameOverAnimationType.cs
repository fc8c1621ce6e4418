/// <summary>
/// The round's end animation. The first value plays none, so the cameras stay put until a round
/// ends with the bomb or the boat.
/// </summary>
public enum CRGameOverAnimationType
{
	GameOverNone,
	GameOverBombExplosion,
	GameOverDriveBoat,
}
