/*
 * Grants weapons to the player as prop counts appear, and spends them again through a use key.
 * Each frame Update first adds at most one newly held prop type to the weapon manager and selects
 * it. On a use press it casts a 3-unit ray from the screen centre, then knocks or fills a valve,
 * places a ladder or handles a bomb site depending on the hit layer. If the ray hits none of
 * those, or nothing, and the door is open, it throws the selected weapon as a themed physics prop
 * announced through CRSynEvent. Every fifth frame it tints the valve, valve slot or bomb site
 * under the crosshair. Per-type flags remember which props are granted, and tint fields remember
 * what to turn back to grey.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Expects a CharacterController and an AudioSource on the same object, a child path
/// LookObject/Main Camera/Weapon Camera/Direction, an object named "Main Camera" and one tagged
/// "WeaponManager". Awake reads all of these and Update uses them without null checks.
/// </summary>
public class CRWeaponPickUp : MonoBehaviour {

	// Pick up styles
	public enum PickUpStyle {
		/// <summary>
		/// With this style Update marks the prop type as granted and records its name, but adds
		/// nothing to the weapon manager.
		/// </summary>
		Replace,
		/// <summary>
		/// Appends the matching playerWeapons entry to the weapon manager's list and switches the
		/// selection to it.
		/// </summary>
		Add
	};
	
	/// <summary>
	/// Set in the editor; of the two styles, only Add changes the weapon manager in Update.
	/// </summary>
	public PickUpStyle pickUpStyle;
	
	// Multiplier for picking up rounds
	private int pickAmmoMultiply = 1;
	
	// Limit for ammo
	private int reserveAmmoLimit = 3;
	
	// Force for throwing weapon
	public float throwForce = 150.0f;
	
	// Spawn point for the rigid body of the weapon model
	public Transform spawnObject;
	
	// Used for text name of weapon being thrown 

	private string weapName;
	
	// Reference weaponmanager
	private CRWeaponManager weapManager;
	
	// Fade UI colour
	private float color;
	
	// Text to show
	private string text;
	
	// How many messages to view on the GUI
	private int actionsToDisplay = 5;
	
	// Length of time to show messages
	private float messageTimeOut = 5.0f;
	
	// List of all actions taken
	private List<string> actionsList = new List<string>();
	
	// Track time of messages for removal
	private List<float> timer = new List<float>();
	
	// Weapon object
	private GameObject weaponToThrow;
	
	// New weapon
	private CRWeaponScript newWeapon;
	
	// Store weapon that you are swapping
	private CRWeaponScript oldWeapon;
	
	/// <summary>
	/// Update sets this to null whenever the controller's height differs from prevHeight.
	/// </summary>
	private GameObject WeaponToPick;
	public List<GameObject> weapons = new List<GameObject> ();
	
	// List holding all the weapons available to the player
	// This may be empty if the player doesn't have any weapons
	// This is setup in the editor by the user
	public List<CRWeaponScript> playerWeapons = new List<CRWeaponScript>();
	
	/// <summary>
	/// Compared with each playerWeapons entry's weaponName to find the script to grant. Add clears
	/// it after the weapon is added, while Replace leaves the last name in place.
	/// </summary>
	private string pickWeaponName = string.Empty;
	/// <summary>
	/// Name of the weapon being spent by a use press. When its count reaches zero, this name picks
	/// the playerWeapons entry to remove from the weapon manager.
	/// </summary>
	private string throwWeaponName = string.Empty;
	
	/// <summary>
	/// Cached in Awake; its height is compared with prevHeight on every frame.
	/// </summary>
	private CharacterController controller;
	/// <summary>
	/// Height seen on the previous frame. It starts at 0 and Awake seeds it from the controller, so
	/// the first Update sees no change.
	/// </summary>
	private float prevHeight = 0.0f;
	/// <summary>
	/// Set true when a prop is granted. The Add path clears it again, or the early return clears it
	/// when the weapon is already listed; under Replace it stays true.
	/// </summary>
	private bool pickWeaponFlag;
	
	//used to draw something on the UIRoot
	private  GameObject UIRoot;

	private Camera cam;
	
	//for checking the interactive object
	private GameObject jidi;
	/// <summary>
	/// The use branch of Update declares a local RaycastHit with this same name, which hides this
	/// field inside that block.
	/// </summary>
	RaycastHit hit;
	
	/// <summary>
	/// Cached in Awake. The valve knock plays doorSound through the component's legacy audio
	/// property, which reaches this object's AudioSource.
	/// </summary>
	private AudioSource toosAudioSource;
	
	//for check whether has the weapon
	private bool swordFlag = false;
	/// <summary>
	/// Each of these flags is true while its prop type counts as granted. Update sets it on the
	/// grant and clears it when spending brings the count to zero, so a later nonzero count grants
	/// the weapon again.
	/// </summary>
	private bool bowFlag = false;
	private bool clubFlag = false;
	private bool ladderFlag = false;
	private bool handFlag = false;
	private bool valveFlag = false;
	private bool bombFlag = false;
	
	/// <summary>
	/// Reset at the start of every Update. Once set, the grant loop breaks on its next pass, so at
	/// most one prop type is granted per frame.
	/// </summary>
	private bool weaponAddedThisFrame = false;
	
	//all weapons need to be thorw
	public GameObject sword;
	/// <summary>
	/// Sword, bow and club each have a default, Christmas and pirate prefab picked by
	/// GrowthManagerKit.GetCurTheme(). Ladder, valve and bomb use one prefab for every theme. Every
	/// prefab needs a Rigidbody and a CRProp, since the throw code uses both without checks.
	/// </summary>
	public GameObject swordChristmas;
	public GameObject swordPirate;
	public GameObject bow;
	public GameObject bowChristmas;
	public GameObject bowPirate;
	public GameObject club;
	public GameObject clubChristmas;
	public GameObject clubPirate;
	public GameObject ladder;
	public GameObject valve;
	public GameObject bomb;
	
	/// <summary>
	/// Found by name in Awake. Its camera gives the screen-centre origin for both the use ray and
	/// the tint ray.
	/// </summary>
	private GameObject mainCamera;

    /// <summary>
    /// Assigned to the AudioSource and played when a layer-15 valve is knocked.
    /// </summary>
    public AudioClip doorSound;

    //temp for check
    private RaycastHit hitForCheck;
    /// <summary>
    /// These keep the tint ray's origin, direction and hit between checks. They are rebuilt on each
    /// fifth frame and are not read anywhere else.
    /// </summary>
    private Vector3 originForCheck;
    private Vector3 fwdForCheck;
    /// <summary>
    /// Cached once for the tint ray. The use branch looks up the same path again with
    /// transform.Find on each press.
    /// </summary>
    private Transform weaponCameraDirection;

    //判断之前的checkGameObject
    private GameObject tintedValve;
    /// <summary>
    /// Holds the "Box" child of the slot that was hit, not the collider's own object, because that
    /// child is what gets coloured.
    /// </summary>
    private GameObject tintedValveSlot;
    /// <summary>
    /// Holds the "TNT_1" child of the hit bomb site, which is tinted red rather than green.
    /// </summary>
    private GameObject tintedBombSite;
	
	/// <summary>
	/// Caches the scene and component references that Update dereferences on every frame. Lookups
	/// by tag, name or path give null when nothing matches, so the scene has to provide each of
	/// them.
	/// </summary>
	void Awake () {

		toosAudioSource = GetComponent<AudioSource>();
		// FindWithTag returns null when no object carries the tag, and GetComponent on it would
		// then throw before any later field is set.
		weapManager = GameObject.FindWithTag ("WeaponManager").GetComponent<CRWeaponManager>();
		
		//get the controller so we can check its height
		//if height changes we need to reset the weapon to pick
		controller = GetComponent<CharacterController>();
		// Seeding from the real height keeps the first Update from treating the starting height as
		// a change and clearing WeaponToPick.
		prevHeight = controller.height;

        // UIRoot and jidi are looked up by name once here. GameObject.Find only returns active
        // objects.
        this.UIRoot = GameObject.Find("UIRoot");
		jidi = GameObject.Find("jidi");
		mainCamera = GameObject.Find("Main Camera");
		
		
       // The path is relative to this object, and Find returns null if any segment is missing. The
       // tint ray dereferences this without a check.
       weaponCameraDirection = transform.Find("LookObject/Main Camera/Weapon Camera/Direction");
	}
	
	/// <summary>
	/// Runs in a fixed order: height check, grant, use press, then tint. When the Add path finds
	/// its weapon already listed it returns from the whole method, so the use press and the tint
	/// are skipped for that frame.
	/// </summary>
	void Update () {

		// Any change in controller height, such as a crouch, drops the pending WeaponToPick, and
		// the new height becomes the reference for the next frame.
		if(prevHeight != controller.height)
		{
			WeaponToPick = null;
			prevHeight = controller.height;
		}

		weaponAddedThisFrame = false;
		// Walks the player's prop slots in array order. Slots whose PropNum is 0 are skipped, so
		// only props actually held can be granted.
		for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++) {
				// A grant in the previous pass ends the loop here. Example: with sword and bow
				// props both held, the one in the earlier slot is granted this frame and the other
				// on the next frame.
				if (weaponAddedThisFrame) break;
				if (CRPlayer.mInstance.m_STProps [i].PropNum != 0) {

						//sword
						if (CRPlayer.mInstance.m_STProps [i].proptype == CRPropType.PropSword && swordFlag == false) {
								// The flag is set before the Contains check, so even the
								// early-return path marks the sword as granted, and it is not
								// retried until its count falls to zero.
								weaponAddedThisFrame = true;
								swordFlag = true;
								pickWeaponFlag = true;
								pickWeaponName = "sword";
								// pickWeaponFlag was set true just above, so this test always
								// passes.
								if (pickWeaponFlag == true) {
										// Scans every entry without breaking, so if several
										// entries carry the name, the last one wins.
										for (int j = 0; j < playerWeapons.Count; j++) {
												if (pickWeaponName.Equals (playerWeapons [j].weaponName)) {
														newWeapon = playerWeapons [j];
														}
						
												}

										if (pickUpStyle == PickUpStyle.Add) {
												// If the weapon is already in the manager's list,
												// the method returns here. This avoids a duplicate
												// entry, but it also skips the use and tint work for
												// this frame.
												if (weapManager.allWeapons.Contains (newWeapon)) {
														pickWeaponFlag = false;
														return;
													}
												// Appends, then switches from the current selection
												// to the new last element, then points index at it.
												// Example: allWeapons [hand] becomes [hand, sword],
												// the switch targets element 1 and index becomes 1.
												weapManager.allWeapons.Add (newWeapon);
												weapManager.SwitchWeapons (weapManager.SelectedWeapon.gameObject, weapManager.allWeapons [weapManager.allWeapons.Count - 1].gameObject);
												// index has to match the list position of the weapon
												// just selected; the spend paths rely on the same
												// pairing when they set it back to 0.
												weapManager.index = weapManager.allWeapons.Count - 1;
														
												pickWeaponFlag = false;
												pickWeaponName = string.Empty;
														
										}
								}
						}
				
						//bow
						if (CRPlayer.mInstance.m_STProps [i].proptype == CRPropType.PropBow && bowFlag == false) {
								// Same grant steps as the sword block, for bow props, guarded by
								// bowFlag.
								weaponAddedThisFrame = true;
								bowFlag = true;
								pickWeaponFlag = true;
								pickWeaponName = "bow";
								if (pickWeaponFlag == true) {
										for (int j = 0; j < playerWeapons.Count; j++) {
												if (pickWeaponName.Equals (playerWeapons [j].weaponName)) {
														newWeapon = playerWeapons [j];
														}
						
												}
								
										if (pickUpStyle == PickUpStyle.Add) {
												if (weapManager.allWeapons.Contains (newWeapon)) {
														pickWeaponFlag = false;
														return;
												}
												weapManager.allWeapons.Add (newWeapon);
												weapManager.SwitchWeapons (weapManager.SelectedWeapon.gameObject, weapManager.allWeapons [weapManager.allWeapons.Count - 1].gameObject);
												weapManager.index = weapManager.allWeapons.Count - 1;
										
												pickWeaponFlag = false;
												pickWeaponName = string.Empty;
						
										}
								}
						}
				
						//club
						if (CRPlayer.mInstance.m_STProps [i].proptype == CRPropType.PropClub && clubFlag == false) {
								// Same grant steps for club props, guarded by clubFlag.
								weaponAddedThisFrame = true;
								clubFlag = true;
								pickWeaponFlag = true;
								pickWeaponName = "club";
								if (pickWeaponFlag == true) {
										for (int j = 0; j < playerWeapons.Count; j++) {
												if (pickWeaponName.Equals (playerWeapons [j].weaponName)) {
														newWeapon = playerWeapons [j];
														}
						
												}
						
										if (pickUpStyle == PickUpStyle.Add) {
												if (weapManager.allWeapons.Contains (newWeapon)) {
														pickWeaponFlag = false;
														return;
												}
												weapManager.allWeapons.Add (newWeapon);
												weapManager.SwitchWeapons (weapManager.SelectedWeapon.gameObject, weapManager.allWeapons [weapManager.allWeapons.Count - 1].gameObject);
												weapManager.index = weapManager.allWeapons.Count - 1;
										
												pickWeaponFlag = false;
												pickWeaponName = string.Empty;
						
										}
								}
						}
				
						//ladder
						if (CRPlayer.mInstance.m_STProps [i].proptype == CRPropType.PropLadder && ladderFlag == false) {
								// Same grant steps for ladder props. A ladder spent through a
								// layer-17 spot or a throw clears ladderFlag again.
								weaponAddedThisFrame = true;
								ladderFlag = true;
								pickWeaponFlag = true;
								pickWeaponName = "ladder";
								if (pickWeaponFlag == true) {
										for (int j = 0; j < playerWeapons.Count; j++) {
												if (pickWeaponName.Equals (playerWeapons [j].weaponName)) {
														newWeapon = playerWeapons [j];
														}
						
												}
						
										if (pickUpStyle == PickUpStyle.Add) {
												if (weapManager.allWeapons.Contains (newWeapon)) {
														pickWeaponFlag = false;
														return;
												}
												weapManager.allWeapons.Add (newWeapon);
												weapManager.SwitchWeapons (weapManager.SelectedWeapon.gameObject, weapManager.allWeapons [weapManager.allWeapons.Count - 1].gameObject);
												weapManager.index = weapManager.allWeapons.Count - 1;
										
												pickWeaponFlag = false;
												pickWeaponName = string.Empty;
						
										}
								}
						}

						//valve
						if (CRPlayer.mInstance.m_STProps [i].proptype == CRPropType.PropValve && valveFlag == false) {
								// Same grant steps for valve props. Filling a valve slot or
								// throwing a valve can bring the count back to zero.
								weaponAddedThisFrame = true;
								valveFlag = true;
								pickWeaponFlag = true;
								pickWeaponName = "valve";
								if (pickWeaponFlag == true) {
										for (int j = 0; j < playerWeapons.Count; j++) {
												if (pickWeaponName.Equals (playerWeapons [j].weaponName)) {
														newWeapon = playerWeapons [j];
														}
						
												}
						
										if (pickUpStyle == PickUpStyle.Add) {
												if (weapManager.allWeapons.Contains (newWeapon)) {
														pickWeaponFlag = false;
														return;
													}
												weapManager.allWeapons.Add (newWeapon);
												weapManager.SwitchWeapons (weapManager.SelectedWeapon.gameObject, weapManager.allWeapons [weapManager.allWeapons.Count - 1].gameObject);
												weapManager.index = weapManager.allWeapons.Count - 1;
											
												pickWeaponFlag = false;
												pickWeaponName = string.Empty;
												
										}
								}
						}
				
						//bomb
						if (CRPlayer.mInstance.m_STProps [i].proptype == CRPropType.PropBomb && bombFlag == false) {
								// Same grant steps for bomb props. The robber's bomb-site path
								// reads this count after HandleBomb.
								weaponAddedThisFrame = true;
								bombFlag = true;
								pickWeaponFlag = true;
								pickWeaponName = "bomb";
								if (pickWeaponFlag == true) {
										for (int j = 0; j < playerWeapons.Count; j++) {
												if (pickWeaponName.Equals (playerWeapons [j].weaponName)) {
														newWeapon = playerWeapons [j];
														}
						
												}
						
										if (pickUpStyle == PickUpStyle.Add) {
												if (weapManager.allWeapons.Contains (newWeapon)) {
														pickWeaponFlag = false;
														return;
												}
												weapManager.allWeapons.Add (newWeapon);
												weapManager.SwitchWeapons (weapManager.SelectedWeapon.gameObject, weapManager.allWeapons [weapManager.allWeapons.Count - 1].gameObject);
												weapManager.index = weapManager.allWeapons.Count - 1;
										
												pickWeaponFlag = false;
												pickWeaponName = string.Empty;
						
										}
								}
						}		
				}
		}
	
		//to open the door with valve
		//used to open a door
	    if (CRInput.mInstance.m_bUse)
	    {
			// Clears the input flag first, so one press is handled once however the branches below
			// turn out.
			CRInput.mInstance.m_bUse = false;
	        // This local hides the class field named hit for the rest of the block.
	        RaycastHit hit;
	        // Ray origin is the screen centre on the near clip plane. Example: on a 1281×720
	        // screen the integer division gives (640, 360), so odd sizes round down.
	        Vector3 origin = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, mainCamera.camera.nearClipPlane));
	        // Direction comes from the Direction object's forward axis rather than the camera's,
	        // and the path is looked up again on every press.
	        Vector3 dir = transform.Find("LookObject/Main Camera/Weapon Camera/Direction").TransformDirection(Vector3.forward);
		
	        // Only colliders within 3 world units count. A miss goes to the else-if further down,
	        // which still throws when the door is open.
	        if (Physics.Raycast(origin, dir, out hit, 3))
	        {
		            // Layer 15 is a valve to knock. The hit object or one of its children must
		            // carry a CRValve, or the next line throws.
		            if ((hit.collider.gameObject.layer) == 15)
		            {
		                // Sends that valve's ID through CRSynEvent and plays doorSound; no prop is
		                // spent here.
		                CRSynEvent.mInstance.GenValveKnockEvent(hit.collider.gameObject.GetComponentInChildren<CRValve>().m_ValveID);
		                audio.clip = this.doorSound;
		                audio.Play();
		            }
					else if (hit.collider.gameObject.layer == 16)
		            {
			            // A layer-16 slot acts only while the valve is selected. With any other
			            // weapon, the press does nothing, not even a throw.
			            if (weapManager.SelectedWeapon.weaponName.Equals("valve"))
			            {
			                throwWeaponName = "valve";
			                CRSynEvent.mInstance.GenValveEnableEvent(hit.collider.gameObject.GetComponentInChildren<CRValve>().m_ValveID);
			                // Spends one valve from each slot of that type. Example: PropNum 2
			                // becomes 1 and the valve stays selected; 1 becomes 0 and the valve is
			                // removed.
			                for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
			                {
			                    if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve)
			                    {
			                        CRPlayer.mInstance.m_STProps[i].PropNum--;
			                        // At zero, clearing valveFlag lets a later pick-up grant the
			                        // valve again, and the weapon leaves the manager's list.
			                        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
			                        {
			                            valveFlag = false;
			                            for (int j = 0; j < playerWeapons.Count; j++)
			                            {
			                                if (throwWeaponName.Equals(playerWeapons[j].weaponName))
			                                {
			                                    oldWeapon = playerWeapons[j];
			                                }
			                            }
			                            // The switch goes to element 0 before Remove, so the
			                            // selection leaves the spent weapon while it is still
			                            // listed; index 0 then matches the new selection.
			                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
			                            weapManager.allWeapons.Remove(oldWeapon);
			                            weapManager.index = 0;
			                        }
			                    }
			                }
			            }
		            }
					else if (hit.collider.gameObject.layer == 17)
					{
					// A layer-17 ladder spot acts only while the ladder is selected; with another
					// weapon the press does nothing.
					if (weapManager.SelectedWeapon.weaponName.Equals("ladder"))
					{
						throwWeaponName = "ladder";
						// Uses GetComponent on the hit object itself, so CRLadder, CRProp and
						// MeshRenderer must sit on the collider's own GameObject.
						CRSynEvent.mInstance.GenLadderEnableEvent(hit.collider.gameObject.GetComponent<CRLadder>().m_LadderID);
						// The spot's prop becomes PropInWall and its mesh is shown, then one
						// ladder is spent the same way as the valve.
						hit.collider.gameObject.GetComponent<CRProp>().m_Propstate = CRPropState.PropInWall;
						hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = true;
						for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						{
							if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder)
							{
								CRPlayer.mInstance.m_STProps[i].PropNum--;
								if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								{
									ladderFlag = false;
									for (int j = 0; j < playerWeapons.Count; j++)
									{
										if (throwWeaponName.Equals(playerWeapons[j].weaponName))
				        				{
				        				    oldWeapon = playerWeapons[j];
				        				}
									}
									weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
									weapManager.allWeapons.Remove(oldWeapon);
									weapManager.index = 0;
								}
							}
						}
					}
				}
					else if ((hit.collider.gameObject.layer) == 20 && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
		            {
			            // Only a robber with the bomb selected acts here; a robber holding
			            // anything else does nothing on a bomb site.
			            if (weapManager.SelectedWeapon.weaponName.Equals("bomb"))
			            {
			                throwWeaponName = "bomb";
			                // HandleBomb runs before the count check, and this branch has no
			                // decrement of its own. Removal happens only if the bomb count reads
			                // zero after that call.
			                CRPlayer.mInstance.HandleBomb(CRPropType.PropBomb);
			
			                for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
			                {
			                    if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBomb)
			                    {
			                        // At zero, the bomb is unflagged and removed with the same
			                        // switch, remove and index order as the other spends.
			                        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
			                        {
			                            bombFlag = false;
			                            for (int j = 0; j < playerWeapons.Count; j++)
			                            {
			                                if (throwWeaponName.Equals(playerWeapons[j].weaponName))
			                                {
			                                    oldWeapon = playerWeapons[j];
			                                }
			                            }
			                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
			                            weapManager.allWeapons.Remove(oldWeapon);
			                            weapManager.index = 0;
			                        }
			                    }
			                }
			            }
		            }
                else if ((hit.collider.gameObject.layer) == 20 && CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
                {
                    // A cop on layer 20 calls HandleBomb whatever weapon is selected. Any other
                    // player type hitting layer 20 falls through to the throw branch below.
                    CRPlayer.mInstance.HandleBomb(CRPropType.PropBomb);
                }
		            else
		            {
				        // A hit on any other layer throws the selected weapon only while the door
				        // state is Open; with the door closed the press does nothing.
				        if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open)
				        {
					        // Each weapon name below is checked with its own if against the
					        // current SelectedWeapon. A switch done inside one block only changes it
					        // on the weapon manager's next Update, so one press throws one item.
					        if (weapManager.SelectedWeapon.weaponName.Equals("sword"))
					        {
						        // Records the name so that, if the count reaches zero, the loop
						        // below finds the sword's playerWeapons entry.
						        throwWeaponName = "sword";
						        GameObject go;
						        // The theme picks which sword prefab is spawned; it is read again
						        // for each branch tested.
						        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
						        {
							        go = Instantiate(sword, spawnObject.position, spawnObject.rotation) as GameObject;
							        // The push runs along spawnObject's local down axis. Example:
							        // with throwForce 150, a force of magnitude 150 is applied
							        // once in the default force mode.
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        // The state is set on the new instance's CRProp before that
							        // same component is passed to GenPropCreateEvent.
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
						        {
							        go = Instantiate(swordChristmas, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
						        {
							        go = Instantiate(swordPirate, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        // Runs after the theme branch whichever branch was taken, so each
						        // throw lowers the sword count by one.
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropSword)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        // At zero the sword is unflagged, found by throwWeaponName
								        // and removed from the manager.
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        swordFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        // Switching to element 0 before Remove keeps the
									        // selection off the spent sword; index 0 matches it.
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        // Reads SelectedWeapon again, so this block runs only if the selection
					        // is still the bow after the sword block.
					        if (weapManager.SelectedWeapon.weaponName.Equals("bow"))
					        {
						        throwWeaponName = "bow";
						        GameObject go;
						        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
						        {
							        go = Instantiate(bow, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
						        {
							        go = Instantiate(bowChristmas, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
						        {
							        go = Instantiate(bowPirate, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBow)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        bowFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        // Club throw: the same theme choice, spawn, push, create event and
					        // spend as the sword.
					        if (weapManager.SelectedWeapon.weaponName.Equals("club"))
					        {
						        throwWeaponName = "club";
						        GameObject go;
						        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
						        {
							        go = Instantiate(club, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
						        {
							        go = Instantiate(clubChristmas, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
						        {
							        go = Instantiate(clubPirate, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropClub)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        clubFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        // Ladder throw: there is one prefab for all themes, so no theme check
					        // is made.
					        if (weapManager.SelectedWeapon.weaponName.Equals("ladder"))
					        {
						        throwWeaponName = "ladder";
						        GameObject go;
						        go = Instantiate(ladder, spawnObject.position, spawnObject.rotation) as GameObject;
						        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
						        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
						        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        ladderFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        // Valve throw: one prefab, then the same spend and removal as the
					        // layer-16 slot path.
					        if (weapManager.SelectedWeapon.weaponName.Equals("valve"))
					        {
						        throwWeaponName = "valve";
						        GameObject go;
						        go = Instantiate(valve, spawnObject.position, spawnObject.rotation) as GameObject;
						        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
						        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
						        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        valveFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        // Bomb throw: one prefab. Unlike the robber's bomb-site path, the
					        // count is decremented directly here.
					        if (weapManager.SelectedWeapon.weaponName.Equals("bomb"))
					        {
						        throwWeaponName = "bomb";
						        GameObject go;
						        go = Instantiate(bomb, spawnObject.position, spawnObject.rotation) as GameObject;
						        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
						        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
						        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBomb)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        bombFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
				        }
			        }
	        }
	        else if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)DoorOpenOrClose.Open)
	        {
					        // Reached when the ray hits nothing within 3 units and the door is
					        // open. The throw steps are the same as in the hit branch above.
					        if (weapManager.SelectedWeapon.weaponName.Equals("sword"))
					        {
						        throwWeaponName = "sword";
						        GameObject go;
						        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
						        {
							        go = Instantiate(sword, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
						        {
							        go = Instantiate(swordChristmas, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
						        {
							        go = Instantiate(swordPirate, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropSword)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        swordFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        if (weapManager.SelectedWeapon.weaponName.Equals("bow"))
					        {
						        throwWeaponName = "bow";
						        GameObject go;
						        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
						        {
							        go = Instantiate(bow, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
						        {
							        go = Instantiate(bowChristmas, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
						        {
							        go = Instantiate(bowPirate, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBow)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        bowFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        if (weapManager.SelectedWeapon.weaponName.Equals("club"))
					        {
						        throwWeaponName = "club";
						        GameObject go;
						        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
						        {
							        go = Instantiate(club, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
						        {
							        go = Instantiate(clubChristmas, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
						        {
							        go = Instantiate(clubPirate, spawnObject.position, spawnObject.rotation) as GameObject;
							        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
							        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
							        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        }
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropClub)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        clubFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        if (weapManager.SelectedWeapon.weaponName.Equals("ladder"))
					        {
						        throwWeaponName = "ladder";
						        GameObject go;
						        // Unlike every other throw, this ladder takes its rotation from
						        // this object's transform instead of spawnObject.
						        go = Instantiate(ladder, spawnObject.position, transform.rotation) as GameObject;
						        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
						        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
						        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        ladderFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        if (weapManager.SelectedWeapon.weaponName.Equals("valve"))
					        {
						        throwWeaponName = "valve";
						        GameObject go;
						        go = Instantiate(valve, spawnObject.position, spawnObject.rotation) as GameObject;
						        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
						        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
						        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        valveFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
					        if (weapManager.SelectedWeapon.weaponName.Equals("bomb"))
					        {
						        throwWeaponName = "bomb";
						        GameObject go;
						        go = Instantiate(bomb, spawnObject.position, spawnObject.rotation) as GameObject;
						        go.rigidbody.AddForce(-spawnObject.transform.up*throwForce);
						        go.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
						        CRSynEvent.mInstance.GenPropCreateEvent(go.GetComponent<CRProp>());
						        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
						        {
							        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBomb)
							        {
								        CRPlayer.mInstance.m_STProps[i].PropNum--;
								        if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
								        {
									        bombFlag = false;
									        for (int j = 0; j < playerWeapons.Count; j++)
									        {
										        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
										        {
											        oldWeapon = playerWeapons[j];
										        }
									        }
									        weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject,
										        weapManager.allWeapons[0].gameObject);
									        weapManager.allWeapons.Remove(oldWeapon);
									        weapManager.index = 0;
								        }
							        }
						        }
					        }
	        }
		}

        //渲染选中物体的材质颜色
        if (Time.frameCount % 5 == 0)
        {
            // Runs on frames whose count divides by 5 (0, 5, 10 and so on). At 60 frames per
            // second that is 12 checks a second, so a tint can lag the view by up to four frames.
            originForCheck = mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, mainCamera.camera.nearClipPlane));
            // Uses the cached Direction transform, giving the same ray as a use press without the
            // path lookup.
            fwdForCheck = weaponCameraDirection.TransformDirection(Vector3.forward);
            // Same 3-unit reach as the use ray, so a target is tinted exactly when a press at that
            // moment would reach it.
            if (Physics.Raycast(originForCheck, fwdForCheck, out hitForCheck, 3))
            {
                //valve
                if (hitForCheck.collider.gameObject.layer == 15)
                {
                    // The valve object itself is tinted green. Reading renderer.material gives
                    // this object its own material instance, so other valves keep their colour.
                    // The valve tinted last goes back to grey first, in case the ray moved
                    // straight from one valve to another.
                    if (tintedValve != null && tintedValve.GetComponent<MeshRenderer>() != null)
                        tintedValve.renderer.material.color = Color.grey;
                    // Remembered so the next check can turn it back to grey once the ray leaves
                    // it.
                    tintedValve = hitForCheck.collider.gameObject;

                    // A collider without a MeshRenderer is still remembered but is never coloured.
                    if (tintedValve.GetComponent<MeshRenderer>() != null)
                        tintedValve.renderer.material.color = Color.green;
                }
                else
                {
                    // The ray hit something that is not a valve, so the previously tinted valve is
                    // reset and forgotten.
                    if (tintedValve != null)
                    {
                        if (tintedValve.GetComponent<MeshRenderer>() != null)
                            tintedValve.renderer.material.color = Color.grey;

                        tintedValve = null;
                    }
                }


                // Each of the three targets is checked on its own. A hit object has one layer, so
                // at most one of them is tinted by a given ray.
                if (hitForCheck.collider.gameObject.layer == 16)
                {
                    if (tintedValveSlot != null && tintedValveSlot.GetComponent<MeshRenderer>() != null)
                        tintedValveSlot.renderer.material.color = Color.grey;
                    // The slot must have a direct child named "Box"; otherwise Find returns null
                    // and reading .gameObject throws.
                    tintedValveSlot = hitForCheck.collider.gameObject.transform.Find("Box").gameObject;

                    if (tintedValveSlot.GetComponent<MeshRenderer>() != null)
                        tintedValveSlot.renderer.material.color = Color.green;
                }
                else
                {
                    // When the ray leaves the slot, the previous Box goes back to grey and the
                    // field is cleared.
                    if (tintedValveSlot != null)
                    {
                        if (tintedValveSlot.GetComponent<MeshRenderer>() != null)
                            tintedValveSlot.renderer.material.color = Color.grey;

                        tintedValveSlot = null;
                    }
                }

                //Bomb
                if (hitForCheck.collider.gameObject.layer == 20)
                {
                    // The bomb site tinted before is greyed first, in case the ray moved straight
                    // from one site to another.
                    if (tintedBombSite != null && tintedBombSite.GetComponent<MeshRenderer>() != null)
                        tintedBombSite.renderer.material.color = Color.grey;
                    // The bomb site must have a direct child named "TNT_1", or this line throws.
                    tintedBombSite = hitForCheck.collider.gameObject.transform.Find("TNT_1").gameObject;

                    // Red, not green, marks a bomb site under the crosshair.
                    if (tintedBombSite.GetComponent<MeshRenderer>() != null)
                        tintedBombSite.renderer.material.color = Color.red;
                }
                else
                {
                    // When the ray leaves the bomb site, the last TNT_1 child goes back to grey
                    // and is forgotten.
                    if (tintedBombSite != null)
                    {
                        if (tintedBombSite.GetComponent<MeshRenderer>() != null)
                            tintedBombSite.renderer.material.color = Color.grey;

                        tintedBombSite = null;
                    }
                }
            }
            else
            {
                // The ray hit nothing, so all three remembered objects go back to grey and are
                // cleared, leaving no tint behind.
                if (tintedValve != null)
                {
                    if (tintedValve.GetComponent<MeshRenderer>() != null)
                        tintedValve.renderer.material.color = Color.grey;

                    tintedValve = null;
                }

                if (tintedValveSlot != null)
                {
                    if (tintedValveSlot.GetComponent<MeshRenderer>() != null)
                        tintedValveSlot.renderer.material.color = Color.grey;

                    tintedValveSlot = null;
                }

                if (tintedBombSite != null)
                {
                    if (tintedBombSite.GetComponent<MeshRenderer>() != null)
                        tintedBombSite.renderer.material.color = Color.grey;

                    tintedBombSite = null;
                }
            }
        }
	}
	
}
