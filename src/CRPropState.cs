/// <summary>
/// Where a prop is. PropOnGround and PropInGround are one state (a thrown prop is set PropInGround
/// and picked up as PropOnGround); it is the default, so spawned props can be picked up.
/// </summary>
public enum CRPropState
{
	PropOnGround,
	PropInGround = PropOnGround,
	PropInPlayer,
	PropInWall,
}
