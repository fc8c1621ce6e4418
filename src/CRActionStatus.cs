/// <summary>
/// The player's animation state as sent to the other players; CRPlayer maps playerActionState onto
/// it and CRCop and CRRobber map it back.
/// </summary>
public enum CRActionStatus
{
	Idle,
	Walk,
	IdleAttack,
	WalkAttack,
	Jump,
	Onladder,
	SitDown,
	Crouch,
	PushUp,
	Dance,
	Happy,
	Hug,
	SitDownComplete,
	CrouchComplete,
	HugComplete,
	PushupComplete,
	IdleAttackComplete,
	WalkAttackComplete,
}
