/*
 * Keeps the local player's health, life state, prop inventory and round-end flags, and copies them
 * each frame into the CRPlayerInfo component that the multiplayer code reads. Awake publishes the
 * instance through a static field and runs Init, which looks up scene objects by path and sizes
 * the prop arrays before PreInitProp fills them and InitBlood sets health. While the game is
 * Playing, Update applies fall damage, rebuilds the visible prop list, regenerates health by team,
 * handles death once, checks the round timer and counts down the bomb. Damage arrives through
 * DamageToPlayer and DamageToPlayerStrOnline, and bomb use goes through HandleBomb, which routes
 * by team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CRPlayer : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only while it still points at this object, so a newer
	/// player's reference is not wiped; CRPortal moves the player through it.
	/// </summary>
	public static CRPlayer mInstance = null;
	
	public CRPlayerType m_Playertype;
	/// <summary>
	/// Moves Live to Died when health reaches zero in Update, then to Null once Update has handled
	/// the death, so the death branch runs a single time.
	/// </summary>
	private CRLifeState m_Lifestate = CRLifeState.Live;
	/// <summary>
	/// Health, starting at 100; regeneration caps it at 100, but damage has no lower bound, so it
	/// can go negative.
	/// </summary>
	private int m_Blood;
	/// <summary>
	/// Seconds since the last regeneration tick; it grows every frame, even outside Playing, and
	/// resets only when a tick is applied.
	/// </summary>
	private float m_TimeCount;
	/// <summary>
	/// Slots are indexed by prop number: PickUpOneProp uses the parsed number and InstallBomb uses
	/// (int)proptype. The slots are filled field by field without being constructed, so each entry
	/// is a value, and m_Propslist holds copies of them.
	/// </summary>
	public CRSTProp[] m_STProps;
	/// <summary>
	/// Second table of ten slots, reached only by PickUpOneProp with numbers 100 to 199 minus 100.
	/// </summary>
	public CRSTProp[] m_STPropsOther;
	/// <summary>
	/// Holds the props whose count is above zero, never the hand; Update keeps it in step with
	/// m_STProps every frame.
	/// </summary>
	public List<CRSTProp> m_Propslist;             //用于动态显示物品，

	private CRPlayerInfo mPlayerInfo;
	/// <summary>
	/// Looked up again on every getWeaponType call, so it always follows the current hierarchy.
	/// </summary>
	private GameObject goweaponmanager = null;
	//erher声音
	public AudioClip RobberCopDieVoice;
	public AudioClip BeAttackedAudio;
	
	//用于网络同步
	//更新本地玩家数值
	//正常运动过程中受到伤害计数会消除
	public CharacterController controller;
	/// <summary>
	/// Time of the last frame on which the player was not falling fast; UpdateFallDamage measures
	/// fall length from it.
	/// </summary>
	public float lastFallTime;
	/// <summary>
	/// Height on the previous frame, used to tell a real fall from a controller that is standing
	/// still.
	/// </summary>
	private float lastHeightPosition;
	
	private CRThemeType m_ThemeType;
	/// <summary>
	/// Sprint charges; UpdateSprintNum raises them only up to 100, while SetSprintNum stores any
	/// value.
	/// </summary>
	private int m_SprintNum = 0;

	/// <summary>
	/// Once this reaches 3 seconds, UpdateSprintNum adds one charge and resets it.
	/// </summary>
	private float m_RestoreSprintNumTime = 0.0f;
	
	/// <summary>
	/// Length of m_STProps; PreInitProp and InitProp write slots 0 to 6 directly, so it must be at
	/// least 7.
	/// </summary>
	private int WEAPONMAXNUM = 7; //玩家身上武器的最大个数
	public bool m_CaptainReady = false;
	public bool m_PilotReady = false;
	public bool m_BombRegion = false;
	/// <summary>
	/// Seconds the bomb has been active; BombCountDown ends the round at 15.
	/// </summary>
	public float m_BombTimeCount = 0;
	/// <summary>
	/// Cached once in Init; GotoPortalHouse moves the player there.
	/// </summary>
	private Vector3 m_CopPortalPosition;

	/// <summary>
	/// Overlay that DamageToPlayerStrOnline shows for 0.1 seconds after a hit.
	/// </summary>
	private GUITexture m_BloodScreenEffect;
	/// <summary>
	/// Parses the number: 0 to 99 add one to m_STProps, and 100 to 199 add one to m_STPropsOther at
	/// number minus 100, so "103" counts slot 3. Text that is not a number, negative numbers,
	/// numbers past either table and numbers of 200 or more are ignored.
	/// </summary>
	public void PickUpOneProp(string propType)
	{
		int propNumber;
		if (!int.TryParse(propType, out propNumber) || propNumber < 0)
		{
			return;
		}
		if (propNumber < 100)
		{
			if (propNumber < m_STProps.Length)
			{
				m_STProps [propNumber].PropNum++;
				Debug.Log ("PickUpOneProp: add one m_STProps ");
			}
		} 
		else if (propNumber < 200) 
		{
			int otherIndex = propNumber - 100;
			if (otherIndex < m_STPropsOther.Length)
			{
				m_STPropsOther [otherIndex].PropNum++;
			}
		}
	}
	
	void Awake ()
	{
		// Each Awake overwrites the static reference, so the last player to wake becomes the
		// instance.
		mInstance = this;

		Init ();
	}
	
	void OnDestroy ()
	{
		if(mInstance == this)
		{
			mInstance = null;
		}
	}
	
	/// <summary>
	/// The arrays and list must exist before PreInitProp, which writes into them and clears the
	/// list. The scene lookups below throw if a path is missing, because GameObject.Find returns
	/// null.
	/// </summary>
	void Init ()
	{

		//绑定playerinfo脚本
		mPlayerInfo = gameObject.GetComponent<CRPlayerInfo>();
		//初始化政策性数据
		m_Lifestate = CRLifeState.Live;
		// The team starts as robber until WriteToPlayerInfo reads mTeam from CRPlayerInfo.
		m_Playertype = CRPlayerType.PlayerRobber;
		m_STProps = new CRSTProp[WEAPONMAXNUM];
		//组织数据结构，在持续计算中更新，渲染模块直接引用
		m_STPropsOther = new CRSTProp[10];
		m_Propslist = new List<CRSTProp>();
		PreInitProp();
		InitBlood ();
		m_TimeCount = 0.0f;
		m_BombTimeCount = 0.0f;
		controller = gameObject.GetComponent<CharacterController> ();
		// Starting the fall timer now keeps the first landing from counting time since the scene
		// loaded.
		lastFallTime = Time.time;
		lastHeightPosition = transform.position.y;

		m_ThemeType = GrowthManagerKit.GetCurTheme();

		m_SprintNum = 0;
		m_RestoreSprintNumTime = 0.0f;
		m_CaptainReady = false;
		m_PilotReady = false;
		m_CopPortalPosition = GameObject.Find("SpawnPosition/CopPortalPosition/CopPortalHousePosition").transform.position;
		m_BloodScreenEffect = GameObject.Find("MainScene/BloodScreenEffect").GetComponent<GUITexture>();
		m_DisplayCopPortalButton = false;
		m_ChangeCamera = false;
	}
	
	//清理数组
	void UnInit()
	{
		m_STProps = null;
		m_STPropsOther = null;
		m_Propslist = null;
	}
	
	// Use this for initialization
	void Start ()
	{}
	
	//获得运动状态
	CRActionStatus getActionStatus ()
	{
		// Maps the joystick state one to one onto the network action enum; a state with no case
		// falls back to Idle.
		playerActionState plyStatus = gameObject.GetComponent<CRJoyStickController> ().actionState;
		CRActionStatus actionStatus = CRActionStatus.Idle;
		switch (plyStatus) {
		case playerActionState.idle:
			actionStatus = CRActionStatus.Idle;
			break;
		case playerActionState.walk:
			actionStatus = CRActionStatus.Walk;
			break;
		case playerActionState.idleattack:
			actionStatus = CRActionStatus.IdleAttack;
			break;
		case playerActionState.walkattack:
			actionStatus = CRActionStatus.WalkAttack;
			break;
		case playerActionState.jump:
			actionStatus = CRActionStatus.Jump;
			break;
		case playerActionState.onladder:
			actionStatus = CRActionStatus.Onladder;
			break;
		case playerActionState.sitDown:
			actionStatus = CRActionStatus.SitDown;
			break;
		case playerActionState.crouch:
			actionStatus = CRActionStatus.Crouch;
			break;
		case playerActionState.pushup:
			actionStatus = CRActionStatus.PushUp;
			break;
		case playerActionState.dance:
			actionStatus = CRActionStatus.Dance;
			break;
		case playerActionState.happy:
			actionStatus = CRActionStatus.Happy;
			break;
		case playerActionState.hug:
			actionStatus = CRActionStatus.Hug;
			break;
		case playerActionState.sitDownComplete:
			actionStatus = CRActionStatus.SitDownComplete;
			break;
		case playerActionState.crouchComplete:
			actionStatus = CRActionStatus.CrouchComplete;
			break;
		case playerActionState.hugComplete:
			actionStatus = CRActionStatus.HugComplete;
			break;
		case playerActionState.pushupComplete:
			actionStatus = CRActionStatus.PushupComplete;
			break;
		case playerActionState.idleattackComplete:
			actionStatus = CRActionStatus.IdleAttackComplete;
			break;
		case playerActionState.walkattackComplete:
			actionStatus = CRActionStatus.WalkAttackComplete;
			break;
		default:
			break;
		}
		return actionStatus;
	}
	
	//得到武器名称
	CRHandheldStatus getWeaponType ()
	{
		// Reads the selected weapon's name; "hand", "sword", "bow", "club", "ladder", "valve" and
		// "bomb" map directly, and any other name falls back to Hand.
		goweaponmanager = transform.Find ("LookObject/Main Camera/Weapon Camera/WeaponManager").gameObject;
		string weaponName = goweaponmanager.GetComponent<CRWeaponManager>().SelectedWeapon.weaponName;
		CRHandheldStatus type = CRHandheldStatus.Hand;
		switch (weaponName) {
		case "hand":
			type = CRHandheldStatus.Hand;
			break;
		case "sword":
			type = CRHandheldStatus.Sword;
			break;
		case "bow":
			type = CRHandheldStatus.Bow;
			break;
		case "club":
			type = CRHandheldStatus.Club;
			break;
		case "ladder":
			type = CRHandheldStatus.Ladder;
			break;
		case "valve":
			type = CRHandheldStatus.Valve;
			break;
		case "bomb":
			type = CRHandheldStatus.Bomb;
			break;
		default:
			type = CRHandheldStatus.Hand;
			break;
		}
		return type;
	}

	/// <summary>
	/// Copies health, weapon, life status, pose, action, theme and ready flags into CRPlayerInfo.
	/// Only Live and Died change mStatus, so in the Null state the last written status stays.
	/// </summary>
	void WriteToPlayerInfo()
	{

		mPlayerInfo.mHp = m_Blood;
		mPlayerInfo.mWeaponType = getWeaponType ();
		
		if (m_Lifestate == CRLifeState.Live)
		{
			mPlayerInfo.mStatus = CRSurvivalStatus.Alive;
						
		} 
		else if (m_Lifestate == CRLifeState.Died) 
		{
			mPlayerInfo.mStatus = CRSurvivalStatus.Dead;
		}
		//在动画过程中统一采样，每一帧采样，效果有待观察
		//在GameScene::Update中更新本地拥有的数据
		mPlayerInfo.mPosition = transform.position;
		mPlayerInfo.mBodyRotation = transform.rotation;
		//存放阵营信息
		if(mPlayerInfo.mTeam == CRTeamType.Cop)
		{
			m_Playertype = CRPlayerType.PlayerCop;
		} 
		else if(mPlayerInfo.mTeam == CRTeamType.Robber)
		{
			m_Playertype = CRPlayerType.PlayerRobber;
		}
		mPlayerInfo.mActionStatus = getActionStatus ();
		mPlayerInfo.mThemeType = m_ThemeType;
		mPlayerInfo.mCaptainReady = m_CaptainReady;
		mPlayerInfo.mPilotReady = m_PilotReady;
	}

	public void AddOneKill(string killTargetId)
	{
	}

	/// <summary>
	/// Adds one charge for every 3 seconds counted in m_RestoreSprintNumTime, up to 100.
	/// </summary>
	void UpdateSprintNum()
	{
		if (m_RestoreSprintNumTime >= 3.0f)
		{
			if( m_SprintNum < 100)
			{
				m_SprintNum++;
			}
			m_RestoreSprintNumTime = 0.0f;
		}
	}

	/// <summary>
	/// While the player falls faster than 9 units per second and the height keeps changing, nothing
	/// happens, so lastFallTime keeps the time before the fall. On the first frame that is not a
	/// fall, the time since then is the fall length. Above 0.5 seconds the player loses 110 health
	/// per second of it, truncated; for example 0.8 seconds costs 88.
	/// </summary>
	void UpdateFallDamage()
	{
		if (controller.velocity.y < -9f
		    && lastHeightPosition != transform.position.y)
		{
			//正在下落，落地后再计算伤害
		}
		else if (lastFallTime < 0.0f)
		{
			// A negative lastFallTime restarts the timer without damage.
			lastFallTime = Time.time;
		}
		else
		{
			float delta = Time.time - lastFallTime;
			if (delta > 0.5f)
			{
				m_Blood -= (int)(110.0f * (delta));
				audio.PlayOneShot(BeAttackedAudio);
			}
			// Reset on every frame that is not a fall, so a normal frame's delta is one frame long
			// and stays under the 0.5 second threshold.
			lastFallTime = Time.time;
		}
		// Without this the next frame could not tell whether the controller is still moving down.
		lastHeightPosition = transform.position.y;
	}

	/// <summary>
	/// The counter grows only while BombOne is set and drops to zero as soon as it clears, so
	/// defusing restarts the full 15 seconds.
	/// </summary>
	void BombCountDown()
	{
		//炸弹爆炸玩家自爆
		if(CRMultiplayerManager.mInstance.myGameInfo.BombOne == true)
		{
			m_BombTimeCount += Time.deltaTime;
		}
		else 
		{
			m_BombTimeCount = 0.0f;
		}
		
		//炸弹爆炸，游戏结束
		if (m_BombTimeCount >= 15.0f)
		{
			CRMultiplayerManager.mInstance.myPlayerInfo.mGameOverAnimationtType = CRGameOverAnimationType.GameOverBombExplosion;
			CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
			// The cop gets 1 and the robber 0 here; the timeout branch pairs
			// SetCopWinOrLoseState(true) with 0 for the cop, so these values are used the same way
			// throughout.
			if(m_Playertype == CRPlayerType.PlayerCop)
			{
				CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 1;
			}
			else if(m_Playertype == CRPlayerType.PlayerRobber)
			{
				CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 0;
			}



			if(mInstance.m_Playertype == CRPlayerType.PlayerCop)
			{
				string msg = "Jail is on fire! Jail break successfully!";
				CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Red));
			}
		}
	}

	/// <summary>
	/// One-shot latch: once a game-over camera is switched on, UpdateCamera stops looking up
	/// objects.
	/// </summary>
	private bool m_ChangeCamera = false;

	/// <summary>
	/// Runs before the Playing check in Update, so a game-over animation set in the same frame can
	/// still start.
	/// </summary>
	void UpdateCamera()
	{
		if (m_ChangeCamera == false)
		{
			if(CRMultiplayerManager.mInstance.myPlayerInfo.mGameOverAnimationtType == CRGameOverAnimationType.GameOverDriveBoat)
			{
				DisplayDriveBoatAnimation();
			}
			
			else if (CRMultiplayerManager.mInstance.myPlayerInfo.mGameOverAnimationtType == CRGameOverAnimationType.GameOverBombExplosion)
			{
				DisplayJailDestroyAnimation();
			}
		}
	}

	/// <summary>
	/// Turns off the first-person and weapon cameras and turns on the boat camera; all three paths
	/// must exist.
	/// </summary>
	void DisplayDriveBoatAnimation()
	{
		GameObject.Find ("ExampleCharacter/LookObject/Main Camera/Weapon Camera").GetComponent<Camera>().enabled = false;
		GameObject.Find ("ExampleCharacter/LookObject/Main Camera").GetComponent<Camera>().enabled = false;
		GameObject.Find ("AnimationCamera/BoatCamera").GetComponent<Camera>().enabled = true;
		m_ChangeCamera = true;
	}
	
	/// <summary>
	/// Same switch as the boat animation, but to the bomb camera.
	/// </summary>
	void DisplayJailDestroyAnimation()
	{
		GameObject.Find ("ExampleCharacter/LookObject/Main Camera/Weapon Camera").GetComponent<Camera>().enabled = false;
		GameObject.Find ("ExampleCharacter/LookObject/Main Camera").GetComponent<Camera>().enabled = false;
		GameObject.Find ("AnimationCamera/BombCamera").GetComponent<Camera>().enabled = true;
		m_ChangeCamera = true;
	}

	/// <summary>
	/// Latch for DisplayCopPortalButton.
	/// </summary>
	private bool m_DisplayCopPortalButton = false;

	/// <summary>
	/// Fall damage is applied first, so this frame's death check sees it.
	/// </summary>
	void Update ()
	{
		UpdateFallDamage();
		//防止动画结束中有相互影响
		UpdateCamera();
		m_TimeCount += Time.deltaTime;
		
		if (CRGame.mInstance.m_Gamestate == CRGameState.Playing)
		{
			//注意新版的武器系统
			if (m_Lifestate == CRLifeState.Live)
			{
				// For each prop with a count, the matching list entry is replaced so its count
				// updates, or the prop is added if missing (never the hand). For each empty prop,
				// the first entry with its icon is removed. New entries are added in pickup order,
				// so picking up a bow and then a club gives [bow, club].
				for (int i = 0; i < m_STProps.Length; i++)
				{
					if (m_STProps[i].PropNum > 0)
					{
						bool isInside = false;
						for (int j = 0; j < m_Propslist.Count; j++)
						{
							if (m_Propslist[j].PropIconName == m_STProps[i].PropIconName)
							{
								m_Propslist[j] = m_STProps[i];
								isInside = true;
								break;
							}
						}
						
						if (!isInside && m_STProps[i].PropIconName != "hand")
						{
							m_Propslist.Add(m_STProps[i]);
						}
					}
					else 
					{
						// The cached count does not go stale, because the loop breaks right after
						// RemoveAt.
						for (int count = m_Propslist.Count, k = 0; k < count; k++)
						{
							if (m_STProps[i].PropIconName == m_Propslist[k].PropIconName)
							{
								m_Propslist.RemoveAt(k);
								break;
							}
						}
					}
				}
			}
			
			//玩家阵容为Cop
			if (m_Playertype == CRPlayerType.PlayerCop)
			{
				//存活状态处理
				if (m_Lifestate == CRLifeState.Live)
				{
					// Death is checked before regeneration, so a tick in the same frame cannot
					// save a player who has reached zero.
					if (this.m_Blood <= 0)
					{
						this.m_Lifestate = CRLifeState.Died;
					}
					// Cops regain 12 health per second, capped at 100: 95 becomes 107 and is
					// clamped to 100.
					if (m_TimeCount >= 1.0f)
					{
						this.m_Blood += 12;
						m_TimeCount = 0.0f;
						if (this.m_Blood >= 100)
						{
							this.m_Blood = 100;
						}
					}
				}
			}
			//玩家阵容为Robber
			else if (m_Playertype == CRPlayerType.PlayerRobber)
			{
				//存活状态处理
				if (m_Lifestate == CRLifeState.Live)
				{
					if (this.m_Blood <= 0)
					{
						this.m_Lifestate = CRLifeState.Died;
					}
					if (m_TimeCount >= 1.0f)
					{
						// Robbers regain only 2 health per second, with the same cap.
						this.m_Blood += 2;
						m_TimeCount = 0.0f;
						
						if (this.m_Blood >= 100)
						{
							this.m_Blood = 100;
						}
					}
				}
			}
			
			// Death is handled once: the state moves to Null so these branches and
			// WriteToPlayerInfo stop running.
			if (m_Lifestate == CRLifeState.Died)
			{
				if(m_Playertype == CRPlayerType.PlayerRobber)
				{

					// A dead robber triggers the game-over UI, is moved to the dead position,
					// plays the death voice and has the kill broadcast by nickname.
					UIMenuDirectorExt.mInstance.CRGameOverEvent(2);
					//网络游戏恢复初始化位置
					transform.position = 
						GameObject.Find("SpawnPosition/PositionDead").transform.position;
					m_Lifestate = CRLifeState.Null;
					audio.clip = RobberCopDieVoice;
					audio.Play();
					CRMultiplayerManager.mInstance.BroadcastMessageOnline(CRMultiplayerManager.mInstance.GetMyNickName() + " was killed!");

				}
				else if(m_Playertype == CRPlayerType.PlayerCop)
				{
					// A dead cop ends the round: the robber side wins and this player's connection
					// is set to EndGame.
					CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(true);
					CRMultiplayerManager.mInstance.SetCopWinOrLoseState(false);
					CRMultiplayerManager.mInstance.mWinOrLose = 1;
					
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 1;
					m_Lifestate = CRLifeState.Null;
					
					transform.position = 
						GameObject.Find("SpawnPosition/PositionDeadCop").transform.position;
					audio.clip = RobberCopDieVoice;
					audio.Play();
				}
			}
			else 
			{
				// Runs for both Live and Null, so CRPlayerInfo keeps updating after a death has
				// been handled.
				WriteToPlayerInfo ();
			}
			
			//游戏结束，给出最终结果
			if (CRMultiplayerManager.mInstance.mGameRoundTimeRest < 0.01f)
			{
				//警察方阵营处理
				if (m_Playertype == CRPlayerType.PlayerCop)
				{
					CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(false);
					CRMultiplayerManager.mInstance.SetCopWinOrLoseState(true);
					
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 0;
				}
					//匪徒方阵营处理
				else if (m_Playertype == CRPlayerType.PlayerRobber)
				{
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = 1;
				}
			}
			DisplayCopPortalButton();
			BombCountDown();
		}
	}

	/// <summary>
	/// Shows the cop transmit button once, when mEDoorOpenOrClose first becomes Open. The flag is set
	/// even for robbers, so it is never checked again.
	/// </summary>
	public void DisplayCopPortalButton()
	{
		if (m_DisplayCopPortalButton == false && CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open)
		{		
			//SendMessageOptions.DontRequireReceiver不要求目标必须实现相应方法。
			if(m_Playertype == CRPlayerType.PlayerCop)
			{
				UICRSceneDirector.mInstance.gameObject.SendMessage("ShowTransmitBtnEvent", true, SendMessageOptions.DontRequireReceiver);  
			}
			m_DisplayCopPortalButton = true;
		}
	}

	/// <summary>
	/// Subtracts with no floor and no game-state check; Update notices a death on its next Playing
	/// frame.
	/// </summary>
	public void DamageToPlayer(int blood)
	{
		m_Blood -= blood;
	}

	//方法：被打玩家Call
	//参数：根据攻击玩家同名字符串
	//效果：执行被攻击屏蔽效果
	public void DamageToPlayerStrOnline(string damageInfo)
	{
		// Expects "attacker@damage"; for example "abc@25" removes 25 health. Input without an '@'
		// or with a damage that is not an integer is ignored, and parts after the second are
		// unused. Damage applies only while mEDoorOpenOrClose is Open.
		if (CRGame.mInstance.m_Gamestate == CRGameState.Playing)
		{
			//解析命名格式
			string[] parts = damageInfo.Split('@');
			int damageValue;
			if (parts.Length < 2 || !int.TryParse(parts[1], out damageValue))
			{
				return;
			}
			string attackerId = parts[0];
			
			if(CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open){
				m_Blood -= damageValue;
				audio.PlayOneShot(BeAttackedAudio);
				// Each hit starts its own 0.1 second coroutine, so with overlapping hits the first
				// one to finish hides the overlay.
				m_BloodScreenEffect.enabled = true;
				StartCoroutine(RemoveBloodScreenEffect());
			}
		}



	}
	
	IEnumerator RemoveBloodScreenEffect()
	{
		yield return new WaitForSeconds(0.1f);	
		m_BloodScreenEffect.enabled = false;
	}
	
	//用于加血
	public int getBlood ()
	{
		return m_Blood;
	}
	
	public void setBlood (int blood)
	{
		// No clamp is applied; values over 100 stay until a regeneration tick caps them.
		m_Blood = blood;
	}
	
	//获得生存状态
	public CRLifeState getLifeState ()
	{
		return m_Lifestate;
	}

	//设置生存状态
	public void setLifeState (CRLifeState lifestate)
	{
		// Setting Died makes the next Playing frame of Update handle the death; setting Live after
		// Null turns regeneration back on.
		m_Lifestate = lifestate;
	}


	//获得玩家信息
	public CRPlayerInfo getPlayerInfo ()
	{
		return mPlayerInfo;
	}
	
	
	/// <summary>
	/// Fills all seven slots: only the hand has a count of 1, and club, sword and bow icons get the
	/// theme number appended, so theme 2 gives "club_2". The list is then rebuilt; because the hand
	/// is skipped and every other count is zero, it ends up empty.
	/// </summary>
	public void PreInitProp ()
	{
		//两个派别公有，并不是jail独有武器
		m_STProps [0].proptype = CRPropType.PropHand;
		m_STProps [0].PropNum = 1;
		m_STProps [0].PropIconName = "hand";
		m_STProps [0].PropSelected = false;
		
		//根据地图名称读取当前icon
		m_STProps [1].proptype = CRPropType.PropClub;
		m_STProps [1].PropNum = 0;
		m_STProps [1].PropIconName = "club_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
		m_STProps [1].PropSelected = false;
		
		m_STProps [2].proptype = CRPropType.PropSword;
		m_STProps [2].PropNum = 0;
		m_STProps [2].PropIconName = "sword_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
		m_STProps [2].PropSelected = false;
		
		m_STProps [3].proptype = CRPropType.PropBow;
		m_STProps [3].PropNum = 0;
		m_STProps [3].PropIconName = "bow_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
		m_STProps [3].PropSelected = false;

		m_STProps [4].proptype = CRPropType.PropLadder;
		m_STProps [4].PropNum = 0;
		m_STProps [4].PropIconName = "ladder";
		m_STProps [4].PropSelected = false;

		m_STProps [5].proptype = CRPropType.PropValve;
		m_STProps [5].PropNum = 0;
		m_STProps [5].PropIconName = "valve";
		m_STProps [5].PropSelected = false;

		m_STProps [6].proptype = CRPropType.PropBomb;
		m_STProps [6].PropNum = 0;
		m_STProps [6].PropIconName = "bomb";
		m_STProps [6].PropSelected = false;
		
		m_Propslist.Clear ();
		for (int i = 0; i < m_STProps.Length; i++)
		{
			if (m_STProps[i].PropNum > 0 && m_STProps[i].PropIconName != "hand")
			{
				m_Propslist.Add(m_STProps[i]);
			}
		}
	}

	/// <summary>
	/// Team loadout: a cop gets one sword and one bow, and a robber only the hand. m_Playertype
	/// must already be set, and any other type leaves the slots as they are. The list is rebuilt in
	/// slot order, so a cop gets [sword, bow].
	/// </summary>
	public void InitProp ()
	{
		//根据角色CurrentCamp初始化						
		if (m_Playertype == CRPlayerType.PlayerCop)
		{
			m_STProps[0].proptype = CRPropType.PropHand;
			m_STProps[0].PropNum = 1;
			m_STProps[0].PropIconName = "hand";
			m_STProps[0].PropSelected = false;

			//根据地图名称读取当前icon
			m_STProps[1].proptype = CRPropType.PropClub;
			m_STProps[1].PropNum = 0;
			m_STProps[1].PropIconName = "club_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
			m_STProps[1].PropSelected = false;
			
			m_STProps[2].proptype = CRPropType.PropSword;
			m_STProps[2].PropNum = 1;
			m_STProps[2].PropIconName = "sword_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
			m_STProps[2].PropSelected = false;
			
			m_STProps[3].proptype = CRPropType.PropBow;
			m_STProps[3].PropNum = 1;
			m_STProps[3].PropIconName = "bow_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
			m_STProps[3].PropSelected = false;
			
			m_STProps[4].proptype = CRPropType.PropLadder;
			m_STProps[4].PropNum = 0;
			m_STProps[4].PropIconName = "ladder";
			m_STProps[4].PropSelected = false;
			
			m_STProps[5].proptype = CRPropType.PropValve;
			m_STProps[5].PropNum = 0;
			m_STProps[5].PropIconName = "valve";
			m_STProps[5].PropSelected = false;
			
			m_STProps[6].proptype = CRPropType.PropBomb;
			m_STProps[6].PropNum = 0;
			m_STProps[6].PropIconName = "bomb";
			m_STProps[6].PropSelected = false;
		}
		else if (m_Playertype == CRPlayerType.PlayerRobber)
		{
			m_STProps[0].proptype = CRPropType.PropHand;
			m_STProps[0].PropNum = 1;
			m_STProps[0].PropIconName = "hand";
			m_STProps[0].PropSelected = false;

			//根据地图名称读取当前icon
			m_STProps[1].proptype = CRPropType.PropClub;
			m_STProps[1].PropNum = 0;
			m_STProps[1].PropIconName = "club_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
			m_STProps[1].PropSelected = false;
			
			m_STProps[2].proptype = CRPropType.PropSword;
			m_STProps[2].PropNum = 0;
			m_STProps[2].PropIconName = "sword_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
			m_STProps[2].PropSelected = false;
			
			m_STProps[3].proptype = CRPropType.PropBow;
			m_STProps[3].PropNum = 0;
			m_STProps[3].PropIconName = "bow_" + ((int)GrowthManagerKit.GetCurTheme()).ToString();
			m_STProps[3].PropSelected = false;
			
			m_STProps[4].proptype = CRPropType.PropLadder;
			m_STProps[4].PropNum = 0;
			m_STProps[4].PropIconName = "ladder";
			m_STProps[4].PropSelected = false;
			
			m_STProps[5].proptype = CRPropType.PropValve;
			m_STProps[5].PropNum = 0;
			m_STProps[5].PropIconName = "valve";
			m_STProps[5].PropSelected = false;
			
			m_STProps[6].proptype = CRPropType.PropBomb;
			m_STProps[6].PropNum = 0;
			m_STProps[6].PropIconName = "bomb";
			m_STProps[6].PropSelected = false;
		}

		//动态icon处理
		m_Propslist.Clear();
		for (int i = 0; i < m_STProps.Length; i++)
		{
			if (m_STProps[i].PropNum > 0 && m_STProps[i].PropIconName != "hand")
			{
				m_Propslist.Add(m_STProps[i]);
			}
		}
	}
	
	private void InitBlood ()
    {
		m_Blood = 100;
	}
	
	/// <summary>
	/// Robbers plant the bomb and cops defuse it; any other type does nothing.
	/// </summary>
	public void HandleBomb (CRPropType proptype)
	{
		if (m_Playertype == CRPlayerType.PlayerRobber)
		{
			InstallBomb(proptype);
		}
		else if (m_Playertype == CRPlayerType.PlayerCop)
		{
			UninstallBomb(proptype);
		}
	}
	
	/// <summary>
	/// The slot is chosen by (int)proptype, so enum values must match the slots PreInitProp assigns
	/// and stay below the array length. Only PropBomb with a count above zero uses a bomb, signals
	/// the install and broadcasts the 15 second warning.
	/// </summary>
	private void InstallBomb (CRPropType proptype)
    {
		int propIndex = (int)proptype;
		if (m_STProps [propIndex].PropNum > 0)
		{
			switch (proptype)
			{
			case CRPropType.PropBomb:
				m_STProps[propIndex].PropNum--;
				CRSynEvent.mInstance.GenBombInstall(true);
				
				string msg = "Bomb is ready, it will explode in 15 seconds!";
				CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Red));
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// No count is needed to defuse. The message is broadcast only if a bomb is active, but the
	/// uninstall signal is sent either way.
	/// </summary>
	private void UninstallBomb (CRPropType proptype)
    {
		switch (proptype)
		{
		case CRPropType.PropBomb:
			if(CRMultiplayerManager.mInstance.myGameInfo.BombOne == true)
			{
				string msg = "Cop uninstall the bomb!";
				CRMultiplayerManager.mInstance.BroadcastMessageOnline(UtilityClass.StringWithColor(msg, UtilityClass.ColorType.Red));
			}
			
			CRSynEvent.mInstance.GenBombInstall(false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Sets the position directly to the point cached in Init.
	/// </summary>
	public void GotoPortalHouse()
	{
		transform.position = m_CopPortalPosition;
	}

	public CRThemeType GetThemeType()
	{
		return m_ThemeType;
	}

	public int GetSprintNum()
	{
		return m_SprintNum;
	}

	public void SetSprintNum(int sprintnum)
	{
		m_SprintNum = sprintnum;
	}
}
