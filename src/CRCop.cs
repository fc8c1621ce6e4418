/*
 * Mirrors a remote cop's networked state onto this model each frame. Awake caches the animation
 * and weapon components and the death audio. Update then reads the sibling CRPlayerInfo and copies
 * health, weapon name, life state, position, rotation and action into them. Position is eased
 * toward the network value rather than snapped. The action and weapon enums are mapped one to one
 * onto the animation controller's state and the weapon selector's name string.
 */
using UnityEngine;

public class CRCop : MonoBehaviour {
	/// <summary>
	/// Found by child path in Init; if that child is missing, the GetComponent call there throws.
	/// </summary>
	AudioSource audioEnemyDie;
	int m_Blood;
	CRLifeState m_Lifestate;
	/// <summary>
	/// Assigned only inside readFromPlayerInfo. Because Init starts the cop as Live, Update's
	/// condition short-circuits and reads this field only after the life state has left Live, by
	/// which time readFromPlayerInfo has already run.
	/// </summary>
	private CRPlayerInfo PlayerInfo;
	CRMillorPlayerAnimationControl m_MillorPlayerAnimationCtrl;
	CRMillorPlayerWeaponSelect m_MillorPlayerWeaponSelect;

	void Awake()
	{
		this.Init ();
	}

	void Init()
	{
		// Starts at full health and alive. The Live state lets the first Update call
		// readFromPlayerInfo without touching PlayerInfo, which is still unassigned.
		this.m_Blood = 100;
		m_Lifestate  = CRLifeState.Live;
		m_MillorPlayerAnimationCtrl = this.GetComponent<CRMillorPlayerAnimationControl>();
		m_MillorPlayerWeaponSelect = this.GetComponent<CRMillorPlayerWeaponSelect>();
		this.audioEnemyDie = this.transform.Find ("Audio/EnemyDieAudio").GetComponent<AudioSource> ();
	}
	
	void Start () 
	{

	}
	
	void Update () 
	{
		// While dead, the object stops following network state, so the death sound plays once and
		// the body freezes until the player is alive again.
		if(m_Lifestate == CRLifeState.Live || this.PlayerInfo.mStatus == CRSurvivalStatus.Alive)
		{
			this.readFromPlayerInfo();
		}
	}

	void readFromPlayerInfo()
	{
		// Looked up again on every call rather than cached once.
		PlayerInfo = this.GetComponent<CRPlayerInfo>();
		m_Blood = PlayerInfo.mHp;


		this.setWeaponType();

		// Statuses other than Alive and Dead leave the life state unchanged.
		if(this.PlayerInfo.mStatus == CRSurvivalStatus.Alive)
		{
			m_Lifestate = CRLifeState.Live;
		}
		else if(this.PlayerInfo.mStatus == CRSurvivalStatus.Dead)
		{
			m_Lifestate = CRLifeState.Died;
			this.audioEnemyDie.Play();
		}

		// The model is drawn 0.07 units below the reported position, and each frame Lerp closes a
		// share t = deltaTime * 8 of the gap. At 60 fps t is about 0.133, so roughly 13% of the
		// remaining distance is covered per frame. Below 8 fps t exceeds 1 and Vector3.Lerp clamps
		// it, so the model snaps. Rotation is copied directly with no smoothing.
		Vector3 newPosition = new Vector3 (this.PlayerInfo.mPosition.x, this.PlayerInfo.mPosition.y-0.07f, this.PlayerInfo.mPosition.z);
		this.transform.position = Vector3.Lerp (this.transform.position, newPosition, Time.deltaTime * 8);
		this.transform.rotation = this.PlayerInfo.mBodyRotation;
		this.setActionStatus ();
	}

	/// <summary>
	/// Returns the health last copied from PlayerInfo, not a live value.
	/// </summary>
	int getCopBlood()
	{
		return this.m_Blood;
	}

	/// <summary>
	/// Maps each network action status to the animation state of the same name. A status with no
	/// case leaves the previous animation state in place.
	/// </summary>
	void setActionStatus()
	{
		switch(PlayerInfo.mActionStatus)
		{
		case CRActionStatus.Idle:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.idle;
			break;
		}
		case CRActionStatus.Walk:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.walk;
			break;
		}
		case CRActionStatus.IdleAttack:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.idleattack;
			break;
		}
		case CRActionStatus.WalkAttack:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.walkattack;
			break;
		}
		case CRActionStatus.Jump:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.jump;
			break;
		}
		case CRActionStatus.Onladder:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.onladder;
			break;
		}
			
			
		case CRActionStatus.SitDown:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.sitDown;
			break;
		}
		case CRActionStatus.Crouch:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.crouch;
			break;
		}
		case CRActionStatus.PushUp:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.pushup;
			break;
		}
		case CRActionStatus.Dance:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.dance;
			break;
		}
		case CRActionStatus.Happy:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.happy;
			break;
		}
		case CRActionStatus.Hug:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.hug;
			break;
		}
		case CRActionStatus.SitDownComplete:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.sitDownComplete;
			break;
		}
		case CRActionStatus.CrouchComplete:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.crouchComplete;
			break;
		}
		case CRActionStatus.HugComplete:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.hugComplete;
			break;
		}
		case CRActionStatus.PushupComplete:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.pushupComplete;
			break;
		}
		case CRActionStatus.IdleAttackComplete:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.idleattackComplete;
			break;
		}
		case CRActionStatus.WalkAttackComplete:{
			m_MillorPlayerAnimationCtrl.actionState = playerActionState.walkattackComplete;
			break;
		}
		}
	}
	
	/// <summary>
	/// Maps the held-item enum to the lowercase name string the weapon selector reads. Unmatched
	/// values keep the last name.
	/// </summary>
	void setWeaponType()
	{
		switch(PlayerInfo.mWeaponType)
		{
		case CRHandheldStatus.Hand:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "hand";
			break;
		}
		case CRHandheldStatus.Sword:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "sword";
			break;
		}
		case CRHandheldStatus.Bow:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "bow";
			break;
		}
		case CRHandheldStatus.Club:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "club";
			break;
		}
		case CRHandheldStatus.Ladder:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "ladder";
			break;
		}
		case CRHandheldStatus.Valve:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "valve";
			break;
		}
		case CRHandheldStatus.Bomb:{
			m_MillorPlayerWeaponSelect.weaponSelectName = "bomb";
			break;
		}
		
		}
	}
}
