using UnityEngine;
using System.Collections;

/// <summary>
/// Weapon for the local first-person player. WeaponType picks a single attack path in Start and
/// LateUpdate. Each path uses its own cooldown, ray length and damage table.
/// </summary>
public class CRWeaponScript : MonoBehaviour
{
	//Declare weaponTypes
	public enum weaponType
	{
		SWORD,
		BOW,
		CLUB,
		HAND,
		LADDER,
		VALVE,
		BOMB
		
	}
	
	//Variable to serialize on Inspector
	
	//Name weapon for create and destroy effect
	public string weaponName = string.Empty;
		
	//Booleans for controll weapon : aimed, waiting for shot, weapon selected
	//Var For shooting
	float lastShot = -10.0f;
	
	//Weapon Kind and its parameters, active this due to the type of the weapon enable to use or not
	public bool aimed = false;
	public bool fire = false;
	public bool canAim = false;
	public bool isReload = false;
	public bool noBullets = false;
	public bool Recoil = false;
	public bool canFire = false;
	public bool singleFire = false;
	
	//Object creation
	Sword sword = new Sword();
	Bow bow = new Bow();
	Club club = new Club();
	Hand hand = new Hand();
	Ladder ladder = new Ladder();
	Valve valve = new Valve();
	Bomb bomb = new Bomb();
	
	//Hurt Var
	private float copToRobberDamageRate = 1.0f;
	/// <summary>
	/// Damage is base damage times the rate for this attacker and target pair. Cops never damage
	/// cops, because no branch handles a Cop target hit by a Cop.
	/// </summary>
	private float robberToRobberDamageRate = 0.5f;
	private float robberToCopDamageRate = 0.2f;
	
	//Precharge Vars
	CRSmoothMov SmoothMovement = new CRSmoothMov();
	public CRAimVariable Aim;
	public CRRotationReal RotRealism;
	CRcameraRecoil CameraRecoil = new CRcameraRecoil();
	
	//Play
	private GameObject player;
	private CharacterController controller;
	private Camera cam;
	
	//Var aiming
	private float defaultFov;
	private float currentFov;
	private Vector3 defaultPosition;
	private Vector3 currentPosition;
	
	//Weapon spec objects, Bowmode: Set for know the mode function
	public weaponType WeaponType = weaponType.SWORD;
	//Fire point definition
	public Transform firePoint;
	private float nextFireTime = 0.0f;
	
	//Relative to the angle position of the weapon
	private float currentAnglex;
	private float currentAngley;
	private float m = 0.0f;
	
	//Relative to the movement of the weapon
	private Vector3 DefaultPos;
	private float defaultBobbingAmount;
	
	//Camera rotation
	private Quaternion camDefaultRotation;
	private Quaternion camPos;
	
	//Sound of Fire attack
	public AudioClip Attack;
	public GameObject arrow;
	public AudioClip bowAttack;
	
	//UI element of Bow
	private UILabel arrowLabel;
	
	//Manager object
	private GameObject managerObject;
	
	//Animation character
	private Animation attackAnimation;
	/// <summary>
	/// Set by PlayerDie and cleared by PlayerRebirth. While it is set, LateUpdate ignores fire
	/// input.
	/// </summary>
	private bool playerDieFlag = false;

	/// <summary>
	/// Cameras and the direction object are looked up here so that Start and every attack can use
	/// them. If any lookup fails, later frames throw.
	/// </summary>
	void Awake()
	{
		//Player Object
		player = GameObject.FindWithTag("Player");
		controller = player.GetComponent<CharacterController>();
		
		//Main Camera Object
		mainCamera = GameObject.Find("Main Camera");
		
		// The direction object's forward axis is the aim direction for every raycast.
		goDirection = GameObject.Find("ExampleCharacter/LookObject/Main Camera/Weapon Camera/Direction");
	}
	
	void Start() 
	{
		// The attack animation must exist under this path. Start plays the idle clip at once so a
		// clip is running before the first attack.
		attackAnimation = transform.Find("handother1/handright1").GetComponent<Animation>();
		attackAnimation.Play("Idle_1");
		
		camDefaultRotation = mainCamera.transform.localRotation;
		defaultFov = mainCamera.camera.fieldOfView; 
		//For aiming and perspective, use when normal look,its default perspective
		defaultPosition = transform.localPosition;
		
		// UI element of Bow
		arrowLabel = GameObject.Find("arrowAmount").GetComponent<UILabel>();
		arrowLabel.enabled = false;
		
		//Check the kind of weapon for active the selected
		//For sword
		if(WeaponType == weaponType.SWORD) {
			swordAwake();
		}//End sword
		
		//For bow
		if(WeaponType == weaponType.BOW) {
			bowAwake();
		}
			
		//For club
		if(WeaponType == weaponType.CLUB) {
			clubAwake();
		}
		
		//For hand
		if(WeaponType == weaponType.HAND) {
			handAwake();
		}
		
		//For ladder
		if(WeaponType == weaponType.LADDER) {
			ladderAwake();
		}
		
		//For valve
		if(WeaponType == weaponType.VALVE) {
			valveAwake();
		}
		
		//For bomb
		if(WeaponType == weaponType.BOMB) {
			bombAwake();
		}
	}
	
	void Update()
	{
		// Skips work while the game is paused (timeScale near zero), so nothing fires and the
		// label does not change.
		if(Time.timeScale < 0.01)
			return;
		
		Aiming();
		
		RotationRealism();
		
		SmoothMove();
		
		if(this.WeaponType == CRWeaponScript.weaponType.BOW)
		{
			bowFixedUpdate();
			arrowLabel.enabled = true;
			// Shows remaining arrows against a fixed 100, for example "99 | 100".
			arrowLabel.text = bow.ammoCount + " | " + "100";
		}
		else
		{
			arrowLabel.enabled = false;
		}
	}

	void LateUpdate()
	{
		if(Time.timeScale < 0.01)
			return;
		
		// The fire flag is a single request. It is cleared below even when no branch fired because
		// of a cooldown, so a press made during a cooldown is dropped and not queued.
		if(CRInput.mInstance.m_bFire && !playerDieFlag)//fire
		{
			//For sword
			if(WeaponType == weaponType.SWORD && canFire && !isReload)
			{	
				swordOneShot();
			}//End sword
		
			//For bow
			if(WeaponType == weaponType.BOW && canFire && !isReload)
			{	
				bowFire();
			}
			
			//For club
			if(WeaponType == weaponType.CLUB && canFire && !isReload)
			{	
				clubOneShot();
			}
		
			//For hand
			if(WeaponType == weaponType.HAND && canFire && !isReload)
			{	
				handOneShot();
			}
		
			//For ladder
			if(WeaponType == weaponType.LADDER && canFire && !isReload)
			{	
				ladderOneShot();
			}
		
			//For valve
			if(WeaponType == weaponType.VALVE && canFire && !isReload)
			{	
				valveOneShot();
			}	
		
			//For bomb
			if(WeaponType == weaponType.BOMB && canFire && !isReload)
			{	
				bombOneShot();
			}	
			
			CRInput.mInstance.m_bFire = false;
		}//End fire
	}
	
	//global var used for ray
	private RaycastHit hit;
	private GameObject mainCamera;
	
	GameObject goDirection;
	
	
	//For method firePointSetup
	void firePointSetup()
	{
		// Puts the fire point at the screen centre on the near clip plane. The arrow spawned by
		// initArrow starts from here.
		firePoint.position = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
		
	}
	
	//Method for control and call the Sword kind weapon
	void swordAwake()
	{
		//for set the paramente activate for this weapon
		canAim = false;
		canFire = true;
	}
	
	//Method for call the custom shoot
	void swordOneShot()
	{
		// Cooldown: with fireRate 0.5, a swing at t=3.0 blocks further swings until after t=3.5.
		// lastShot is shared by every weapon type.
		if(Time.time > sword.fireRate + lastShot)
		{
			//Method for firePointSetup
			firePointSetup();
			
			//For Sound
			audio.clip = Attack;
			audio.Play();
			
			attackAnimation.Play("Attack_1");
			Vector3 fwd = firePoint.rotation.eulerAngles;
			Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
			Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
			
			// Sword reach is 3.5 units from the camera's near plane. Only the first collider along
			// the ray counts.
			if (Physics.Raycast(Origin, Direction, out hit, 3.5f))
			{
				// A Cop target is damaged only when the attacker is a Robber. Example: 60*0.2 =
				// 12, or 13 with the pirate theme's +1.
				if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
					
					if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
						float auxDamage = (sword.damage * robberToCopDamageRate) + 1.0f;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					else {
						float auxDamage = sword.damage * robberToCopDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					
				}
				// A Robber target is hit for 60*0.5 = 30 by a Robber and 60*1.0 = 60 by a Cop. The
				// pirate theme adds 1 in both cases.
				if(hit.collider.gameObject.tag.Equals("Robber")) {
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
						
						if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
							
							float auxDamage = (sword.damage * robberToRobberDamageRate) + 1.0f;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						else {
							
							float auxDamage = sword.damage * robberToRobberDamageRate;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						
					}
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
						if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
							
							float auxDamage = (sword.damage * copToRobberDamageRate) + 1.0f;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						else {
							float auxDamage = sword.damage * copToRobberDamageRate;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						
					}
					
				}
				//for hurt the box 
				if(hit.collider.gameObject.layer.Equals(18))
				{
					CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
				}
			}
			
			//Reset last shot
			lastShot = Time.time;
		}
	}
	
	/// <summary>
	/// Sends damage only to the player whose id is given, as "senderId@damage". The float is
	/// truncated toward zero, so 12.9 is sent as 12.
	/// </summary>
	void damageOnline(string id, float floatdamage)
	{
		string[] receiverIds = new string[1];
		receiverIds[0] = id;
		int damage = (int)floatdamage;
		CRMultiplayerManager.mInstance.sendMessageToPeersAdapt(receiverIds, "ExampleCharacter", 
															"DamageToPlayerStrOnline", 
															CRMultiplayerManager.mInstance.myPlayerInfo.mId + '@' + damage.ToString(),
															false);
	}
	
	void bowAwake()
	{
		//for set the paramente activate for this weapon
		canAim = true;
		canFire = true;
	}
	
	//Bow FixedUpdate
	void bowFixedUpdate()
	{	
		if(fire && !isReload)//Fire
		{
			bowFire();
		}//End Fire
	}//End Bow ChechInput
	
	//For bow: fire method
	void bowFire()//Begin Bow Fire method
	{
		//For check ammo, for no shot
		if(bow.ammoCount == 0 || !canFire)
		{
			return;
		}
		
		// After an idle gap longer than reloadTime, the schedule is reset to the previous frame so
		// one arrow fires now. Otherwise the schedule would lag, and the loop below would fire a
		// burst for the missed time.
		if(Time.time - bow.reloadTime > this.nextFireTime)
		{
			this.nextFireTime = Time.time - Time.deltaTime;
		}

		// Catch-up loop: one arrow per elapsed reloadTime. With reloadTime 0.5, a 1.1 s stall
		// after the reset fires several arrows in one frame, limited by ammo.
		while(this.nextFireTime < Time.time && bow.ammoCount > 0)
		{
			bowOneShot();
			
			//Reset
			this.nextFireTime += bow.reloadTime;
		}
		
	}//End Bow Shoot method ChechInput
	
	
	//Bow One Shot
	void bowOneShot()
	{
		// With the default shotDelay of 0, this is skipped and the reload sound plays after the
		// shot instead.
		if(bow.shotDelay > 0){//if exist shot delay, begin wait for shot
			bowReload();
		}//End if exist shot delay
		
		attackAnimation.Play("BowAttack");
		
		// The visible arrow spawns 0.3 s later and is only cosmetic. Damage comes from the raycast
		// below, which hits at once.
		StartCoroutine(initArrow(0.3f));
		
		Vector3 fwd = firePoint.rotation.eulerAngles;
		Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
		Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
		
		
		// Bow reach is 30 units. Damage follows the same role and theme table as the sword, using
		// bow damage 60.
		if (Physics.Raycast(Origin, Direction, out hit, 30.0f))
		{
			if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
				
				if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
					float auxDamage = (bow.damage * robberToCopDamageRate) + 1.0f;
					string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
					damageOnline(str, auxDamage);	
				}
				else {
					float auxDamage = bow.damage * robberToCopDamageRate;
					string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
					damageOnline(str, auxDamage);	
				}
				
			}
			if(hit.collider.gameObject.tag.Equals("Robber")) {
				
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
					if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
						
						float auxDamage = (bow.damage * robberToRobberDamageRate) + 1.0f;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					else {
						float auxDamage = bow.damage * robberToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					
				}
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
					if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
						
						float auxDamage = (bow.damage * copToRobberDamageRate) + 1.0f;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					else {
						float auxDamage = bow.damage * copToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					
				}
				
			}
			//for hurt the box 
			if(hit.collider.gameObject.layer.Equals(18))
			{
				CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
			}
		}
		
		//Reset last shot
		lastShot = Time.time;
		
		// Ammo is used up only while mEDoorOpenOrClose is Open. In any other state, shots cost
		// nothing.
		if(CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open) 
		{
			bow.ammoCount--;
		}
		
		//For check animation
		if(bow.shotDelay == 0){//if exist shot delay, end wait for shot
			// The reload sound is skipped after the last arrow, when ammoCount reaches 0.
			if(bow.ammoCount > 0){
				bowReload();
			}
		}//End if exist shot delay
	}//End Bow One Shoot
	
	//Bow Reload
	void bowReload()//Begin Bow Reload Method
	{
		//Turn off the flag
		isReload = true;
		//There isn't aiming when reload
		aimed = false;
		
		// isReload is set and cleared within this single call, so it never blocks firing across
		// frames. Only the sound and clearing aimed have an effect.
		audio.clip = bow.reloadSound;
		audio.Play();
	
		//Enabled to use again
		isReload = false;
	
		}//End Bow Reload Method
	
	//Method for control and call the Club kind weapon
	void clubAwake()
	{
		//for set the paramente activate for this weapon
		canAim = false;
		canFire = true;
	}
	
	//Method for call the custom shoot
	void clubOneShot()
	{
		// Club: 0.5 s cooldown and 2.5 unit reach. Damage 40 gives 8, 20 or 40 by role, plus 1
		// with the pirate theme.
		if(Time.time > club.fireRate + lastShot)
		{
			//Method for firePointSetup
			firePointSetup();
			
			//For Sound
			audio.clip = Attack;
			audio.Play();
			
			attackAnimation.Play("Attack_1");
			Vector3 fwd = firePoint.rotation.eulerAngles;
			Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
			Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
			
			if (Physics.Raycast(Origin, Direction, out hit, 2.5f))
			{
				if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
	
					if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
						float auxDamage = (club.damage * robberToCopDamageRate) + 1.0f;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					else {
						float auxDamage = club.damage * robberToCopDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);	
					}
					
				}
				if(hit.collider.gameObject.tag.Equals("Robber")) {
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
						if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
							
							float auxDamage = (club.damage * robberToRobberDamageRate) + 1.0f;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						else {
							float auxDamage = club.damage * robberToRobberDamageRate;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						
					}
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
						if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate) {
							
							float auxDamage = (club.damage * copToRobberDamageRate) + 1.0f;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						else {
							float auxDamage = club.damage * copToRobberDamageRate;
							string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
							damageOnline(str, auxDamage);	
						}
						
					}
					
				}
				//for hurt the box 
				if(hit.collider.gameObject.layer.Equals(18))
				{
					CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
				}
			}
			
			//Reset last shot
			lastShot = Time.time;
		}
	}
	
	
	//Method for control and call the Hand kind weapon
	void handAwake()
	{
		//for set the paramente activate for this weapon
		canAim = false;
		canFire = true;
	}
	
	//Method for call the custom shoot
	void handOneShot()
	{
		// Hand: 0.4 s cooldown and 1.5 unit reach. It plays "Attack" where the other weapons play
		// "Attack_1".
		if(Time.time > hand.fireRate + lastShot)
		{
			//Method for firePointSetup
			firePointSetup();
			
			//For Sound
			audio.clip = Attack;
			audio.Play();
			
			attackAnimation.Play("Attack");
			Vector3 fwd = firePoint.rotation.eulerAngles;
			Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
			Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
			
			if (Physics.Raycast(Origin, Direction, out hit, 1.5f))
			{
				// The pirate bonus does not apply to hand, ladder, valve or bomb. Hand damage
				// 20*0.2 = 4.
				if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
					float auxDamage = hand.damage * robberToCopDamageRate;
					string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
					damageOnline(str, auxDamage);
				}
				if(hit.collider.gameObject.tag.Equals("Robber")) {
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
						float auxDamage = hand.damage * robberToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
						float auxDamage = hand.damage * copToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					
				}
				//for hurt the box 
				if(hit.collider.gameObject.layer.Equals(18))
				{
					CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
				}
			}
			
			//Reset last shot
			lastShot = Time.time;
		}
	}
	
	//Method for control and call the Ladder kind weapon
	void ladderAwake()
	{
		//for set the paramente activate for this weapon
		canAim = false;
		canFire = true;
	}
	
	//Method for call the custom shoot
	void ladderOneShot()
	{
		// Ladder: 0.6 s cooldown and 2.5 unit reach. Damage 30 gives 6, 15 or 30 by role.
		if(Time.time > ladder.fireRate + lastShot)
		{
			//Method for firePointSetup
			firePointSetup();
			
			//For Sound
			audio.clip = Attack;
			audio.Play();
			
			attackAnimation.Play("Attack_1");
			Vector3 fwd = firePoint.rotation.eulerAngles;
			Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
			Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
			
			if (Physics.Raycast(Origin, Direction, out hit, 2.5f))
			{
				if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
					float auxDamage = ladder.damage * robberToCopDamageRate;
					string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
					damageOnline(str, auxDamage);
				}
				if(hit.collider.gameObject.tag.Equals("Robber")) {
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
						float auxDamage = ladder.damage * robberToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
						float auxDamage = ladder.damage * copToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					
				}
				//for hurt the box 
				if(hit.collider.gameObject.layer.Equals(18))
				{
					CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
				}
			}
			
			//Reset last shot
			lastShot = Time.time;
		}
	}
	
	
	//Method for control and call the Valve kind weapon
	void valveAwake()
	{
		//for set the paramente activate for this weapon
		canAim = false;
		canFire = true;
		
	}
	
	//Method for call the custom shoot
	void valveOneShot()
	{
		// Valve: 0.5 s cooldown and 2.0 unit reach. Damage 30 gives 6, 15 or 30 by role.
		if(Time.time > valve.fireRate + lastShot)
		{
			//Method for firePointSetup
			firePointSetup();
			
			//For Sound
			audio.clip = Attack;
			audio.Play();
			
			attackAnimation.Play("Attack_1");
			Vector3 fwd = firePoint.rotation.eulerAngles;
			Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
			Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
			
			if (Physics.Raycast(Origin, Direction, out hit, 2.0f))
			{
				if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
					float auxDamage = valve.damage * robberToCopDamageRate;
					string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
					damageOnline(str, auxDamage);
				}
				if(hit.collider.gameObject.tag.Equals("Robber")) {
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
						float auxDamage = valve.damage * robberToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
						float auxDamage = valve.damage * copToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					
				}
				//for hurt the box 
				if(hit.collider.gameObject.layer.Equals(18))
				{
					CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
				}
			}
			
			//Reset last shot
			lastShot = Time.time;
		}
	}
	
	//Method for control and call the Bomb kind weapon
	void bombAwake()
	{
		//for set the paramente activate for this weapon
		canAim = false;
		canFire = true;
		
	}
	
	//Method for call the custom shoot
	void bombOneShot()
	{
		// Bomb: 0.4 s cooldown and 2.0 unit reach. Damage 25 gives 5, 12 (12.5 truncated) or 25 by
		// role.
		if(Time.time > bomb.fireRate + lastShot)
		{
			//Method for firePointSetup
			firePointSetup();
			
			//For Sound
			audio.clip = Attack;
			audio.Play();
			
			attackAnimation.Play("Attack_1");
			Vector3 fwd = firePoint.rotation.eulerAngles;
			Vector3 Origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
			Vector3 Direction = goDirection.transform.TransformDirection(Vector3.forward);
			
			if (Physics.Raycast(Origin, Direction, out hit, 2.0f))
			{
				if(hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
					float auxDamage = bomb.damage * robberToCopDamageRate;
					string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
					damageOnline(str, auxDamage);
				}
				if(hit.collider.gameObject.tag.Equals("Robber")) {
					
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber) {
						float auxDamage = bomb.damage * robberToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop) {
						float auxDamage = bomb.damage * copToRobberDamageRate;
						string str = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
						damageOnline(str, auxDamage);
					}
					
				}
				//for hurt the box 
				if(hit.collider.gameObject.layer.Equals(18))
				{
					CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
				}
			}
			
			//Reset last shot
			lastShot = Time.time;
		}
	}
	//Weapon Aiming and setup the smooth on transition
	void Aiming()
	{
	}
	
	//Weapon realism: Some movement with mouse movements
	void RotationRealism()
	{
	}
	
	//Weapon movement with camera movements
	void SmoothMove()
	{
	}
	
	//Method for check the input to check the actual weapon
	void selectWeapon()//wich Weapon is selected
	{
		//enabled for fire
		canFire = true;
		//Aim is false
		aimed = false;
	}//End Method SelectWeapon
	
	//Method used to when change of weapon
	void deselectWeapon()
	{
		//Aim is false
		aimed = false;
		//No can reload
		isReload = false;
		//Can't fire
		canFire = false;
		// With canFire false, LateUpdate and bowFire both refuse to attack until selectWeapon sets
		// it again.
		canAim = false;
		isReload = false;
		
	}
	
	void PlayerDie()
	{
		playerDieFlag = true;
	}
	
	void PlayerRebirth()
	{
		playerDieFlag = false;
	}
	
	IEnumerator initArrow(float time)
	{
		yield return new WaitForSeconds(time);

		// The arrow's velocity is along this weapon's forward axis. It is destroyed after 0.5 s,
		// so at speed 20 it travels about 10 units.
		GameObject instantiatedArrow = Instantiate(arrow, firePoint.position, firePoint.rotation) as GameObject;  
        instantiatedArrow.rigidbody.velocity = transform.TransformDirection(new Vector3(0,0,bow.initialSpeed));  
        audio.clip = bowAttack;
		audio.Play();
		Destroy(instantiatedArrow, 0.5f);
	}
		
	/***************** Object Define *****************************/
	//Aiming
	public class CRAimVariable {
		public Vector3 aimPosition = Vector3.zero;
		public float aimBobbingAmount = 0.0f;
		public float smoothTime = 5.0f;
		public bool playAnimation;
		public float toFov = 45;
	}
	
	//Each Weapon class
	public class Sword {
		public float damage = 60;
		public float fireRate = 0.5f;
		public Transform bullet;
		public AudioClip fireSound;
		public float delayTime;
	}
	
	//Bow class
	public class Bow {
		/// <summary>
		/// Starts at 100, matching the fixed total shown on the label. Nothing shown here refills
		/// it.
		/// </summary>
		public int ammoCount = 100;
		public float damage = 60;
		public float initialSpeed = 20.0f;
		public AudioClip reloadSound;
		public AudioClip fireSound;
		/// <summary>
		/// A value above 0 moves the reload sound to before the shot instead of after it.
		/// </summary>
		public float shotDelay = 0;
		public float waitBeforeReload = 0.5f;
		//To disallow immediate shot reload - ala half-life
		public float reloadTime = 0.5f;
	}
	
	//Club class
	public class Club {
		public float damage = 40;
		public float fireRate = 0.5f;
		public Transform bullet;
		public AudioClip fireSound;
		public float delayTime;
	}
	
	//Hand class
	public class Hand {
		public float damage = 20;
		public float fireRate = 0.4f;
		public Transform bullet;
		public AudioClip fireSound;
		public float delayTime;
	}
	
	//Ladder class
	public class Ladder {
		public float damage = 30;
		public float fireRate = 0.6f;
		public Transform bullet;
		public AudioClip fireSound;
		public float delayTime;
	}
	
	//Valve class
	public class Valve {
		public float damage = 30;
		public float fireRate = 0.5f;
		public Transform bullet;
		public AudioClip fireSound;
		public float delayTime;
	}
	
	//Bomb class
	public class Bomb {
		public float damage = 25;
		public float fireRate = 0.4f;
		public Transform bullet;
		public AudioClip fireSound;
		public float delayTime;
	}
	
	//For relaistic operation
	//Realistic Rotation
	public class CRRotationReal
	{
		public float RotationAmplitude = 2.0f;
		public float smooth = 7.0f;
	}
	
	//Smooth Movement
	public class CRSmoothMov
	{
		public float maxAmount = 0.5f;
		public float Smooth = 3.0f;
	}
	
	//Camera Recoil
	public class CRcameraRecoil
	{
		public float recoilPower = 0.5f;
		public float shakeAmount = 6.0f;
		public float smooth = 3.0f;
		
	}
	/***************** End Define Object *************************/
}
