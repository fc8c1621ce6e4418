/// <summary>
/// State of the round. CRGame keeps the running round in InGame, while CRPlayer reads Playing and
/// CRJoyStickController reads Play: the three names are one value.
/// </summary>
public enum CRGameState
{
	InGame,
	Playing = InGame,
	Play = InGame,
	GamePause,
	GameOver,
}
