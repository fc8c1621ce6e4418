/*
 * Mirrors a networked player's body from its CRPlayerInfo component every frame. HP, held item,
 * life state, position, rotation and action are copied onto this object and onto the animation and
 * weapon-select components on the same GameObject. Awake caches those components and the death
 * sound. Update decides whether to read, and readFromPlayerInfo does the copying and then calls
 * the two mapping switches.
 */
using UnityEngine;
public class CRRobber : MonoBehaviour
{
    /// <summary>
    /// Taken from the child at "Audio/EnemyDieAudio", so Init needs that child to exist with an
    /// AudioSource on it.
    /// </summary>
    AudioSource audioEnemyDie;
	int m_Blood;
	CRLifeState m_Lifestate;
	/// <summary>
	/// Null until the first readFromPlayerInfo. Update touches it only after the Live test fails,
	/// and m_Lifestate starts as Live, so the first frame always reads before this field is
	/// dereferenced.
	/// </summary>
	CRPlayerInfo PlayerInfo;
	CRMillorPlayerAnimationControl m_MillorPlayerAnimationCtrl;
	CRMillorPlayerWeaponSelect m_MillorPlayerWeaponSelect;
    void Awake()
    {
		Init();
    }
	void Init()
	{
		// These start values hold until the first read, so getRobberBlood returns 100 before any
		// network data arrives.
		m_Blood = 100;
		m_Lifestate = CRLifeState.Live;
		m_MillorPlayerAnimationCtrl = GetComponent <CRMillorPlayerAnimationControl>();
		m_MillorPlayerWeaponSelect = GetComponent <CRMillorPlayerWeaponSelect>();
		audioEnemyDie = transform.Find ("Audio/EnemyDieAudio").GetComponent<AudioSource>();
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While the state is Died this guard stops all further reads, so the death sound plays
		// a single time and the body stops following the network data until the player is alive
		// again.
		if(m_Lifestate == CRLifeState.Live || PlayerInfo.mStatus == CRSurvivalStatus.Alive)
		{
			readFromPlayerInfo();
		}
	}
	void readFromPlayerInfo()
	{
		// Looked up again on every read instead of being cached in Init.
		PlayerInfo = GetComponent<CRPlayerInfo>();
		m_Blood = PlayerInfo.mHp;
		setWeaponType();
		// A status that is neither Alive nor Dead leaves m_Lifestate as it was.
		if(PlayerInfo.mStatus == CRSurvivalStatus.Alive)
		{	
			m_Lifestate = CRLifeState.Live;
		}
		else if(PlayerInfo.mStatus == CRSurvivalStatus.Dead)
		{
			m_Lifestate = CRLifeState.Died;
			audioEnemyDie.Play();
		}
		// Only y is adjusted: the reported height is lowered by 0.158 before smoothing, and x and
		// z pass through unchanged.
		Vector3 newPosition = new Vector3(PlayerInfo.mPosition.x, PlayerInfo.mPosition.y-0.158f, PlayerInfo.mPosition.z);
		// Each frame covers a fraction deltaTime*8 of the remaining gap. At 60 fps (deltaTime ≈
		// 0.0167) that is about 13% per frame, so the body eases toward the target. Above 0.125 s
		// per frame the factor passes 1, Lerp clamps it, and the body snaps to the target.
		transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime*8.0f);
		// Rotation is applied directly, with no smoothing.
		transform.rotation = PlayerInfo.mBodyRotation;
		setActionStatus();
	}
	/// <summary>
	/// Returns the HP last copied from PlayerInfo, or 100 before the first read.
	/// </summary>
	public int getRobberBlood()
	{
		return m_Blood;
	}
	/// <summary>
	/// Maps each network action code one-to-one onto the animation controller's state. A code that
	/// is not listed leaves the previous state in place.
	/// </summary>
	void setActionStatus()
	{
		switch(PlayerInfo.mActionStatus)
		{
			case CRActionStatus.Idle:m_MillorPlayerAnimationCtrl.actionState = playerActionState.idle;
				break;
			case CRActionStatus.Walk:m_MillorPlayerAnimationCtrl.actionState = playerActionState.walk;
				break;
			case CRActionStatus.IdleAttack:m_MillorPlayerAnimationCtrl.actionState = playerActionState.idleattack;
				break;
			case CRActionStatus.WalkAttack:m_MillorPlayerAnimationCtrl.actionState = playerActionState.walkattack;
				break;
			case CRActionStatus.Jump:m_MillorPlayerAnimationCtrl.actionState = playerActionState.jump;
				break;
			case CRActionStatus.Onladder:m_MillorPlayerAnimationCtrl.actionState = playerActionState.onladder;
				break;
			case CRActionStatus.SitDown:m_MillorPlayerAnimationCtrl.actionState = playerActionState.sitDown;
				break;
			case CRActionStatus.Crouch:m_MillorPlayerAnimationCtrl.actionState = playerActionState.crouch;
				break;
			case CRActionStatus.PushUp:m_MillorPlayerAnimationCtrl.actionState = playerActionState.pushup;
				break;
			case CRActionStatus.Dance:m_MillorPlayerAnimationCtrl.actionState = playerActionState.dance;
				break;
			case CRActionStatus.Happy:m_MillorPlayerAnimationCtrl.actionState = playerActionState.happy;
				break;
			case CRActionStatus.Hug:m_MillorPlayerAnimationCtrl.actionState = playerActionState.hug;
				break;
			case CRActionStatus.SitDownComplete:m_MillorPlayerAnimationCtrl.actionState = playerActionState.sitDownComplete;
				break;
			case CRActionStatus.CrouchComplete:m_MillorPlayerAnimationCtrl.actionState = playerActionState.crouchComplete;
				break;
			case CRActionStatus.HugComplete:m_MillorPlayerAnimationCtrl.actionState = playerActionState.hugComplete;
				break;
			case CRActionStatus.PushupComplete:m_MillorPlayerAnimationCtrl.actionState = playerActionState.pushupComplete;
				break;
			case CRActionStatus.IdleAttackComplete:m_MillorPlayerAnimationCtrl.actionState = playerActionState.idleattackComplete;
				break;
			case CRActionStatus.WalkAttackComplete:m_MillorPlayerAnimationCtrl.actionState = playerActionState.walkattackComplete;
				break;
			default:break;
		}
	}
	/// <summary>
	/// Sets the weapon-select component's lowercase name for the held item. An unlisted value keeps
	/// the last name.
	/// </summary>
	void setWeaponType()
	{
		switch(PlayerInfo.mWeaponType)
		{
			case CRHandheldStatus.Hand: m_MillorPlayerWeaponSelect.weaponSelectName="hand";
				break;
			case CRHandheldStatus.Sword: m_MillorPlayerWeaponSelect.weaponSelectName="sword";
				break;
			case CRHandheldStatus.Bow: m_MillorPlayerWeaponSelect.weaponSelectName="bow";
				break;
			case CRHandheldStatus.Club: m_MillorPlayerWeaponSelect.weaponSelectName="club";
				break;
			case CRHandheldStatus.Ladder: m_MillorPlayerWeaponSelect.weaponSelectName="ladder";
				break;
			case CRHandheldStatus.Valve: m_MillorPlayerWeaponSelect.weaponSelectName="valve";
				break;
			case CRHandheldStatus.Bomb: m_MillorPlayerWeaponSelect.weaponSelectName="bomb";
				break;
			default:break;
		}
	}
}
