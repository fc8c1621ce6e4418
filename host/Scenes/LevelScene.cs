/*
 * Builds the jail level's objects for any of the six CR scenes, each named by a slash path and
 * made through SceneKit's helpers. Build runs six steps in a fixed order, and later steps lean on
 * earlier ones. The player step makes the Arrow prefab that each avatar later finds by name. Prop
 * prefabs are made on first request and then reused by the prop boxes, the pick-up script and the
 * round's shared info. Whether the HUD gets the worldwide lobby buttons depends only on the loaded
 * level's name.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The level (the jail): one loader for CRScene1..3 and their worldwide twins CRScene1_1..3_1, which
/// the scripts tell apart by Application.loadedLevelName; the twins' lobby has the worldwide buttons.
/// Holds the spawn points, the house (doors, valves, ladders, prop boxes, bomb site), the zones and
/// portals, the local player "ExampleCharacter" with its first-person weapons, the HUD and the round's
/// managers with their prefabs (props, arrow, the cop and robber avatars). The floor is y 0 (the
/// engine stand-in's ground); the HUD sits far off so no ray or body meets its colliders.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Layer numbers handed to Box as its last argument; every other collider here passes 0.
	/// </summary>
	const int LayerValve = 15, LayerValveSlot = 16, LayerLadder = 17, LayerBox = 18, LayerBomb = 20;

	/// <summary>
	/// The order of the six steps matters: BuildManagers' avatars find the Arrow prefab that
	/// BuildPlayer makes, and prop prefabs made in BuildHouse are reused by the later steps.
	/// </summary>
	public static void Build()
	{
		BuildSpawns();
		BuildHouse();
		BuildZones();
		BuildPlayer();
		// "CRScene2_1" ends in "_1" and gets the worldwide buttons; "CRScene2" does not, since it
		// ends in "2" alone.
		BuildHud(Application.loadedLevelName.EndsWith("_1"));
		BuildManagers();
	}

	/// <summary>
	/// Lays out count numbered points (names ending 1..count) at floor height, perRow to a row: the
	/// column is i % perRow times dx and the row is i / perRow times dz. With perRow 5, dx 2 and dz
	/// 2 from (-24, -4), the eighth point (i 7) lands in column 2, row 1, at (-20, -2).
	/// </summary>
	static void Points(string path, int count, float x, float z, float dx, float dz, int perRow)
	{
		for (int i = 0; i < count; i++)
		{
			At(Make(path + (i + 1)), x + (i % perRow) * dx, 0f, z + (i / perRow) * dz);
		}
	}

	/// <summary>
	/// Only empty marker objects are made here, each placed at floor height or on the given point.
	/// </summary>
	static void BuildSpawns()
	{
		const string s = "SpawnPosition/";
		At(Make(s + "EntrancePosition"), 0f, 0f, 4f);
		At(Make(s + "PositionCop"), 20f, 0f, 0f);
		At(Make(s + "PositionDead"), 0f, 0f, -40f);
		At(Make(s + "PositionDeadCop"), 4f, 0f, -40f);
		// Twenty robber spawn points in four rows of five, running from (-24, -4) to (-16, 2).
		Points(s + "Position", 20, -24f, -4f, 2f, 2f, 5);
		Points(s + "PotalPosition/ToHallPosition/ToHallPosition", 6, -5f, 8f, 2f, 0f, 6);
		Points(s + "PotalPosition/ToBoatPosition/ToBoatPosition", 4, 40f, 10f, 2f, 0f, 4);
		Points(s + "CopPortalPosition/CopHallPosition/CopHallPosition", 4, -4f, 12f, 2f, 0f, 4);
		Points(s + "CopPortalPosition/CopMazePosition/CopMazePosition", 4, -34f, 30f, 2f, 0f, 4);
		Points(s + "CopPortalPosition/CopBoatPosition/CopBoatPosition", 4, 40f, 14f, 2f, 0f, 4);
		At(Make(s + "CopPortalPosition/CopPortalHousePosition"), 60f, 0f, -36f);
		// Twenty-six prop spots in two rows of thirteen, 4 apart along x and 20 apart along z, so
		// Position14 starts the second row at (-24, 10).
		Points(s + "PropPosition/Position", 26, -24f, -10f, 4f, 20f, 13);
		// Eight bomb spots one unit apart in a single row, near the bomb at (30, -12).
		Points(s + "PropPosition/BombPosition/BombPosition", 8, 26f, -18f, 1f, 0f, 8);
	}

	/// <summary>
	/// Doors 0..3 close the jail (a door swings about its hinge, its local Z pointing up as the scripts
	/// turn it); static valves 0..3 in the jail and the valve slots (valves 4..7) turn them; ladder
	/// mounts, prop boxes (0..3 live, chests 16..23 opened by the timer) and the bomb site.
	/// </summary>
	static void BuildHouse()
	{
		// Each pass makes one of four sets that share index i: a door, the jail valve that turns
		// it, a valve slot tied to the same door, a ladder with its wall, and a prop box.
		for (int i = 0; i < 4; i++)
		{
			// Doors stand 2.5 apart along x from -25, so Door3 is at -17.5.
			GameObject door = Tagged(At(Make("Skookum-house1/doors/Door" + i), -25f + i * 2.5f, 0f, 4f), "Door");
			door.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
			door.AddComponent<CRDoor>().m_DoorID = (CRDoorID)i;
			// The box runs 2 along local x and 3 along local z, which the -90 degree turn about X
			// makes the height; the center offset puts the hinge at the box's edge rather than its
			// middle.
			Box(door, new Vector3(2f, 0.2f, 3f), false, 0).center = new Vector3(1f, 0f, 1.5f);
			Mesh(door, true);

			GameObject valve = At(Make("Skookum-house1/Valve" + i), -24f + i * 2.5f, 1.6f, 3.5f);
			// The jail's own valves carry valve IDs 0..3, the same numbers as their doors.
			Valve(valve, i, i, null);

			GameObject slot = At(Make("ValveStaticBox/ValveSlot" + i), 10f + i * 2.5f, 1.6f, 3.5f);
			Box(slot, new Vector3(0.8f, 0.8f, 0.4f), false, LayerValveSlot);
			// The slot counts as a PropValve prop, and its positioner names door i.
			slot.AddComponent<CRProp>().m_Proptype = CRPropType.PropValve;
			slot.AddComponent<CRValvePositioner>().m_DoorID = (CRDoorID)i;
			Mesh(Make("ValveStaticBox/ValveSlot" + i + "/Box"), true);
			// The slot's valve takes ID 4 + i (4..7) but turns the same door i as the jail valve,
			// and gets the slot as its static parent.
			Valve(Make("ValveStaticBox/ValveSlot" + i + "/Valve"), i, 4 + i, slot.transform);

			// The fourth wall is high enough that stepping off its top is a fall that hurts (over 0.5 s).
			float high = i == 3 ? 7f : 3f;
			// Centring at half its height puts the ladder's foot on the floor: the 7 high ladder
			// sits at y 3.5 and spans 0 to 7.
			GameObject ladder = At(Make("LadderStaticBox/Ladder" + i), -10f + i * 3f, high / 2f, -6f);
			Box(ladder, new Vector3(0.8f, high, 0.2f), false, LayerLadder);
			ladder.AddComponent<CRProp>().m_Proptype = CRPropType.PropLadder;
			Mesh(ladder, false);
			ladder.AddComponent<CRLadder>().m_LadderID = (CRLadderID)i;
			// The wall the ladder leans on: it stops the climber going on, and its top is where he gets.
			Box(At(Make("Skookum-house1/LadderWall" + i), -10f + i * 3f, high / 2f, -5.5f), new Vector3(2f, high, 0.6f), false, 0);

			// Prop boxes are named PropBox1..4 but carry IDs 0..3.
			GameObject box = At(Make("PropBoxs/PropBox" + (i + 1)), i * 2f, 1f, -8f);
			PropBox(box, i);
			Mesh(box, true);
		}
		// Chest i (1..8) gets ID 15 + i, so IDs 16..23, and stands at x -16 + 4i, from -12 to 16.
		for (int i = 1; i <= 8; i++)
		{
			string chest = "PropBoxs/PropChestBox" + i;
			// PropBox returns the box's collider, which is switched off here, so no chest collider
			// is on when the scene starts.
			PropBox(At(Make(chest), -16f + i * 4f, 1f, 16f), 15 + i).enabled = false;
			Mesh(Make(chest + "/BeginLooking"), false);
			Mesh(Make(chest + "/EndLooking"), false);
		}
		// The bomb sits in the middle of the bomb zone made in BuildZones, which is centred on the
		// same x 30, z -12.
		GameObject bomb = At(Make("Bomb"), 30f, 1.5f, -12f);
		Box(bomb, Vector3.one, false, LayerBomb);
		// Only the TNT child carries CRBomb; TNT_1 is a second mesh beside it.
		Mesh(Make("Bomb/TNT", typeof(CRBomb)), false);
		Mesh(Make("Bomb/TNT_1"), true);
	}

	/// <summary>
	/// Shared by the jail valves and the slot valves: door picks the door it turns, id its own
	/// valve ID, and slot is null for the jail valves.
	/// </summary>
	static void Valve(GameObject go, int door, int id, Transform slot)
	{
		Box(go, new Vector3(0.5f, 0.5f, 0.2f), false, LayerValve);
		Mesh(go, true);
		CRValve valve = go.AddComponent<CRValve>();
		valve.m_DoorID = (CRDoorID)door;
		valve.m_ValveID = (CRValveID)id;
		valve.m_ParentStatic = slot;
	}

	/// <summary>
	/// Gives a prop box the six prop prefabs it can hand out, all through PropPrefab, so every box
	/// holds the same prefab objects; returns the box's non-trigger collider on LayerBox so callers
	/// can adjust it.
	/// </summary>
	static BoxCollider PropBox(GameObject go, int id)
	{
		CRPropBox box = go.AddComponent<CRPropBox>();
		box.PropBoxID = (CRPropBoxID)id;
		box.goPropClub = PropPrefab("PropClub", CRPropType.PropClub);
		box.goPropSword = PropPrefab("PropSword", CRPropType.PropSword);
		box.goPropBow = PropPrefab("PropBow", CRPropType.PropBow);
		box.goPropLadder = PropPrefab("PropLadder", CRPropType.PropLadder);
		box.goPropValve = PropPrefab("PropValve", CRPropType.PropValve);
		box.goPropGift1NotUse = PropPrefab("PropGift1", CRPropType.PropGift1NotUse);
		return Box(go, new Vector3(1f, 2f, 1f), false, LayerBox);
	}

	/// <summary>
	/// Triggers: the entrance (out of the way until CRGame places it), the captain, pilot and bomb
	/// zones with their indicators, the portals, the cop portals by the portal house and the escape.
	/// </summary>
	static void BuildZones()
	{
		Zone("Portal/Entrance", 0f, -50f, 0f, 2f).AddComponent<CREntranceDoor>();
		Zone("Zones/CaptainBoxCollider", 40f, 0f, 0f, 2f).AddComponent<CRColliderProcess>();
		Zone("Zones/PilotBoxCollider", 40f, 0f, 6f, 2f).AddComponent<CRColliderProcess>();
		// The bomb zone is 6 wide, three times the size of the others, around the bomb at (30,
		// -12).
		Zone("Zones/BombBoxCollider", 30f, 0f, -12f, 6f).AddComponent<CRColliderProcess>();
		// The two rotating boat objects sit 3 above the captain and pilot zones, at the same x and
		// z.
		At(Make("Boat/k", typeof(CRRotation)), 40f, 3f, 0f);
		At(Make("Boat/duo", typeof(CRRotation)), 40f, 3f, 6f);
		Zone("Portal/BoatToHallPortal", 44f, 0f, -6f, 2f).AddComponent<CRPortal>();
		Zone("Portal/MazeToBoatPortalOne", -30f, 0f, 34f, 2f).AddComponent<CRPortal>();
		Zone("Portal/MazeToBoatPortalTwo", -26f, 0f, 34f, 2f).AddComponent<CRPortal>();
		// The three cop portals stand 3 apart along x near the portal house point at (60, -36).
		Zone("Portal/CopToHallPortal", 57f, 0f, -40f, 2f).AddComponent<CRCopPortal>();
		Zone("Portal/CopToMazePortal", 60f, 0f, -40f, 2f).AddComponent<CRCopPortal>();
		Zone("Portal/CopToBoatPortal", 63f, 0f, -40f, 2f).AddComponent<CRCopPortal>();
		Zone("Portal/Escape", 50f, 0f, 20f, 4f).AddComponent<CREscape>();
	}

	/// <summary>
	/// Makes a trigger box width by 3 by width; the center at y 1.5 puts its bottom at the object's
	/// own height, so a zone at y 0 spans from the floor to 3 up.
	/// </summary>
	static GameObject Zone(string path, float x, float y, float z, float width)
	{
		GameObject go = At(Make(path), x, y, z);
		Box(go, new Vector3(width, 3f, width), true, 0).center = new Vector3(0f, 1.5f, 0f);
		return go;
	}

	/// <summary>
	/// The local player: a character controller standing on y 0, the eye (LookObject, which blood
	/// bars face) with the camera the emotes animate, its rest pose (OldCamera), the weapon camera's
	/// aim (Direction) and the weapons; the hand is held first, the others join when picked up.
	/// </summary>
	static void BuildPlayer()
	{
		const string look = "ExampleCharacter/LookObject";
		const string cam = look + "/Main Camera";
		const string weapons = cam + "/Weapon Camera/WeaponManager";
		GameObject player = Tagged(Make("ExampleCharacter"), "Player");
		CharacterController controller = player.AddComponent<CharacterController>();
		// Radius 0.4 with the center 1 above the origin, so the capsule's middle is 1 above the
		// feet at y 0.
		controller.radius = 0.4f;
		controller.center = new Vector3(0f, 1f, 0f);
		Audio(player, null);
		player.AddComponent<CRPlayerInfo>();
		Audio(Make("ExampleCharacter/PlayerFoot"), "Footstep");

		// The eye sits 1.6 above the feet.
		Tagged(Make(look), "LookObject").transform.localPosition = new Vector3(0f, 1.6f, 0f);
		Tagged(Make(cam, typeof(Camera)), "MainCamera");
		Anim(Make(cam), "PlayerCrouch", "PlayerDance", "PlayerHappy", "PlayerHug", "PlayerHandup", "PlayerSitdown");
		Make(look + "/OldCamera");
		Make(cam + "/Weapon Camera", typeof(Camera));
		Make(cam + "/Weapon Camera/Direction");
		// SpawnObject, 1.2 in front of the eye, is handed to CRWeaponPickUp further down.
		Make(look + "/SpawnObject").transform.localPosition = new Vector3(0f, 0f, 1.2f);

		GameObject arrow = Prefab("Arrow");
		// Gravity is off on the arrow prefab's rigidbody, so arrows do not drop as they fly.
		arrow.AddComponent<Rigidbody>().useGravity = false;
		Mesh(arrow, true);
		// names, types and meshes are parallel arrays read with the same index, and the loop runs
		// over names, so all three must keep their seven entries in step: index 1 is Sword with
		// its four sword meshes, while Hand, Ladder, Valve and Bomb have none.
		string[] names = { "Hand", "Sword", "Bow", "Club", "Ladder", "Valve", "Bomb" };
		CRWeaponScript.weaponType[] types = { CRWeaponScript.weaponType.HAND, CRWeaponScript.weaponType.SWORD, CRWeaponScript.weaponType.BOW,
			CRWeaponScript.weaponType.CLUB, CRWeaponScript.weaponType.LADDER, CRWeaponScript.weaponType.VALVE, CRWeaponScript.weaponType.BOMB };
		string[][] meshes = { new string[0], new[] { "jian", "jianChristmas", "jianPirate", "jianPirate/dao_L" },
			new[] { "bow", "bowChristmas", "bowPirate" }, new[] { "mugun", "mugunChristmas", "gouziPirate" },
			new string[0], new string[0], new string[0] };
		// One material object shared by every weapon's arm mesh and by CRExampleSkin below.
		Material hand = Mat("Hand");
		var scripts = new CRWeaponScript[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			string w = weapons + "/" + names[i];
			Audio(Make(w), null);
			CRWeaponScript script = Make(w).AddComponent<CRWeaponScript>();
			// weaponName is the lowercased array name, "sword" for Sword.
			script.weaponName = names[i].ToLower();
			script.WeaponType = types[i];
			script.firePoint = Make(w + "/FirePoint").transform;
			script.Attack = Clip("Attack");
			script.bowAttack = Clip("BowAttack");
			script.arrow = arrow;
			// Each weapon's arm gets the same four clip names.
			Anim(Make(w + "/handother1/handright1"), "Idle_1", "Attack_1", "Attack", "BowAttack");
			// The arm every weapon is held by wears the hand material CRExampleSkin textures.
			Mesh(Make(w + "/handother1/handright1/handright1_new"), true).sharedMaterial = hand;
			foreach (string mesh in meshes[i])
			{
				Mesh(Make(w + "/handother1/handright1/" + mesh), true);
			}
			scripts[i] = script;
		}
		GameObject manager = Tagged(Make(weapons), "WeaponManager");
		Audio(manager, null);
		CRWeaponManager weaponManager = manager.AddComponent<CRWeaponManager>();
		weaponManager.takeInAudio = Clip("TakeIn");
		// Only scripts[0], the hand, starts in allWeapons, while CRWeaponPickUp is given all seven
		// scripts.
		weaponManager.allWeapons.Add(scripts[0]);

		// The player's scripts after the weapons', so the held weapon is selected before CRPlayer reads it.
		CRPlayer crPlayer = player.AddComponent<CRPlayer>();
		crPlayer.RobberCopDieVoice = Clip("DieVoice");
		crPlayer.BeAttackedAudio = Clip("BeAttacked");
		player.AddComponent<CRJoyStickController>().climbSpeed = 0.1f;
		player.AddComponent<CRLadderPlayer>();
		player.AddComponent<CRThemeWeaponSelect>();
		CRWeaponPickUp pickUp = player.AddComponent<CRWeaponPickUp>();
		pickUp.pickUpStyle = CRWeaponPickUp.PickUpStyle.Add;
		pickUp.spawnObject = Make(look + "/SpawnObject").transform;
		pickUp.playerWeapons.AddRange(scripts);
		pickUp.doorSound = Clip("Door");
		// The plain sword, bow, club, ladder and valve are the same objects the prop boxes already
		// got, since PropPrefab returns an existing prefab by name; the themed ones and PropBomb
		// are first made here.
		pickUp.sword = PropPrefab("PropSword", CRPropType.PropSword);
		pickUp.swordChristmas = PropPrefab("PropSwordChristmas", CRPropType.PropSword);
		pickUp.swordPirate = PropPrefab("PropSwordPirate", CRPropType.PropSword);
		pickUp.bow = PropPrefab("PropBow", CRPropType.PropBow);
		pickUp.bowChristmas = PropPrefab("PropBowChristmas", CRPropType.PropBow);
		pickUp.bowPirate = PropPrefab("PropBowPirate", CRPropType.PropBow);
		pickUp.club = PropPrefab("PropClub", CRPropType.PropClub);
		pickUp.clubChristmas = PropPrefab("PropClubChristmas", CRPropType.PropClub);
		pickUp.clubPirate = PropPrefab("PropClubPirate", CRPropType.PropClub);
		pickUp.ladder = PropPrefab("PropLadder", CRPropType.PropLadder);
		pickUp.valve = PropPrefab("PropValve", CRPropType.PropValve);
		pickUp.bomb = PropPrefab("PropBomb", CRPropType.PropBomb);

		// CRExampleSkin gets the shared arm material, the robber hand textures in skin-catalogue
		// order, and two cop hand textures with the first as the current one.
		CRExampleSkin hands = player.AddComponent<CRExampleSkin>();
		hands.handmaterial = hand;
		hands.copHands = Texs("CopHand", 2);
		hands.copHand = hands.copHands[0];
		hands.robberHandSkin = SkinTextures();
		hands.pInfo = player.GetComponent<CRPlayerInfo>();

		// The blood overlay and both game-over cameras start switched off.
		Make("MainScene/BloodScreenEffect", typeof(GUITexture)).GetComponent<GUITexture>().enabled = false;
		Make("AnimationCamera/BoatCamera", typeof(Camera), typeof(CRGameOverAnimation)).GetComponent<Camera>().enabled = false;
		Make("AnimationCamera/BombCamera", typeof(Camera), typeof(CRGameOverAnimation)).GetComponent<Camera>().enabled = false;
		// The fire effect is hidden, handed to the bomb camera's CRGameOverAnimation, and then
		// given its mesh.
		Make("AnimationCamera/BombCamera").GetComponent<CRGameOverAnimation>().m_FireEffect = Hide(Make("AnimationCamera/FireEffect"));
		Mesh(Make("AnimationCamera/FireEffect"), true);
	}

	/// <summary>The HUD: lobby, top and bottom bars, potion, bomb and transmit buttons, chat, and the panels.</summary>
	static void BuildHud(bool worldwide)
	{
		const string lobby = "UIRoot/Panel(Lobby)";
		const string top = "UIRoot/Panel(TopBar)";
		const string bottom = "UIRoot/Panel(BottomBar)";
		const string chat = "UIRoot/Panel(Chat)";
		const string bar = "UIRoot/CommandBar";
		// UIRoot carries the six UI scripts that the buttons and panels below are wired into.
		GameObject ui = At(Make("UIRoot", typeof(UIMenuDirector), typeof(UIMenuDirectorExt), typeof(UICRSceneDirector),
			typeof(UIChatDirector), typeof(CRUIEventInteract), typeof(CRInput)), 1000f, 1000f, 1000f);
		Audio(ui, null);

		// Cop, Robber and Start take the worldwide button names only in the _1 scenes; Refresh is
		// the same in both.
		Button(lobby + "/Button(Cop)", worldwide ? CRLobbyButtonEvent.ButtonName.WWCopSelectButton : CRLobbyButtonEvent.ButtonName.CopSelectButton);
		Button(lobby + "/Button(Robber)", worldwide ? CRLobbyButtonEvent.ButtonName.WWRobberSelectButton : CRLobbyButtonEvent.ButtonName.RobberSelectButton);
		Button(lobby + "/Button(Start)", worldwide ? CRLobbyButtonEvent.ButtonName.WWStartButton : CRLobbyButtonEvent.ButtonName.StartButton);
		Button(lobby + "/Button(Refresh)", CRLobbyButtonEvent.ButtonName.RefreshButton);
		Label(lobby + "/Label(TeamChange)", "").gameObject.AddComponent<UIWWTeamChangeLabel>();

		Button(top + "/Button(Pause)", UIButtonEventKit.ButtonName.Pause);
		Button(top + "/Button(Chat)", UIButtonEventKit.ButtonName.Chat);
		// Push chat text and Record each get an image first and then their button event, both on
		// the same path.
		ImageButton(top + "/Button(PushChatText)", "PopChatText");
		Button(top + "/Button(PushChatText)", UIButtonEventKit.ButtonName.PushChatText);
		ImageButton(top + "/Button(Record)", "VideoRecord_Start");
		Label(top + "/Button(Record)/Label", "");
		Button(top + "/Button(Record)", UIButtonEventKit.ButtonName.RecordBtnInGame);
		Button(top + "/Button(TopUp)", UIButtonEventKit.ButtonName.TopUp);
		Button("UIRoot/Button(TopDown)", UIButtonEventKit.ButtonName.TopDown);

		Button(bottom + "/Button(Fire)", UIButtonEventKit.ButtonName.Fire);
		Button(bottom + "/Button(Jump)", UIButtonEventKit.ButtonName.Jump);
		Button(bottom + "/Button(Use)", UIButtonEventKit.ButtonName.RightTap);
		Button(bottom + "/Button(Aim)", UIButtonEventKit.ButtonName.Aim);
		Button(bottom + "/Button(AddBullet)", UIButtonEventKit.ButtonName.AddBullet);
		UIMenuDirectorExt ext = ui.GetComponent<UIMenuDirectorExt>();
		// Prop buttons 1..5 fill propButtons 0..4.
		ext.propButtons = new GameObject[5];
		for (int i = 1; i <= 5; i++)
		{
			ext.propButtons[i - 1] = Button(bottom + "/Button(Prop" + i + ")", UIButtonEventKit.ButtonName.Prop);
			Label(bottom + "/Button(Prop" + i + ")/Label", "");
			Sprite(bottom + "/Button(Prop" + i + ")/Sprite", "");
		}
		Button(bottom + "/Button(BottomDown)", UIButtonEventKit.ButtonName.BottomDown);
		Button("UIRoot/Button(BottomUp)", UIButtonEventKit.ButtonName.BottomUp);
		Label("UIRoot/arrowAmount", "");
		// The joystick is named "stick", the name the host's stick command looks it up by.
		Make("UIRoot/Joystick", typeof(VCAnalogJoystickBase)).GetComponent<VCAnalogJoystickBase>().joystickName = "stick";

		UICRSceneDirector scene = ui.GetComponent<UICRSceneDirector>();
		// The three potion clips go in this order: error, open, use.
		scene.potionClips = new AudioClip[] { Clip("PotionError"), Clip("PotionOpen"), Clip("PotionUse") };
		scene.openPotionBtn = ImageButton(bottom + "/Button(OpenPotion)", "OpenPotion");
		// Each potion, bomb and transmit button is given UIRoot and the name of the
		// UICRSceneDirector method it goes with; the director also keeps the button and its count
		// label.
		Message(ui, bottom + "/Button(OpenPotion)", "OpenOnePotionBtnPressed");
		scene.potionNumLabel = Label(bottom + "/Button(OpenPotion)/Label", "");
		scene.usingPotionBtn = ImageButton(bottom + "/Button(UsePotion)", "UsePotion");
		Message(ui, bottom + "/Button(UsePotion)", "UsingPotionBtnPressed");
		scene.usingPotionFrontSprite = Sprite(bottom + "/Button(UsePotion)/Sprite(Front)", "PotionFront");
		scene.tapOpenPotionTip = Hide(Label(bottom + "/Tip(OpenPotion)", "NO POTION TO OPEN").gameObject);
		scene.tapUsePotionTip = Hide(Label(bottom + "/Tip(UsePotion)", "OPEN A POTION FIRST").gameObject);
		scene.bombBtn = ImageButton(bottom + "/Button(Bomb)", "Bomb");
		Message(ui, bottom + "/Button(Bomb)", "BombBtnPressed");
		scene.bombNumLabel = Label(bottom + "/Button(Bomb)/Label", "");
		// The bomb and transmit buttons start hidden.
		Hide(scene.bombBtn.gameObject);
		scene.transmitBtn = ImageButton(bottom + "/Button(Transmit)", "Transmit");
		Message(ui, bottom + "/Button(Transmit)", "TransmitBtnPressed");
		Hide(scene.transmitBtn.gameObject);

		// The chat panel is hidden below, so the host's type command reports this input inactive
		// until the panel is shown.
		UIInput input = Add<UIInput>(chat + "/Input(Message)");
		input.label = Label(chat + "/Input(Message)/Label", "");
		Button(chat + "/Button(Send)", UIButtonEventKit.ButtonName.SendMsg);
		for (int i = 1; i <= 6; i++)
		{
			// The cast adds i - 1 to the first member, so i = 3 gives the value two past
			// QuickPhrase1; this names QuickPhrase3 only while each group's six members follow one
			// another in the enum.
			Button(chat + "/Button(QuickPhrase" + i + ")", (UIChatBtnEvent.ButtonName)(UIChatBtnEvent.ButtonName.QuickPhrase1 + i - 1));
			Button(bar + "/Button(QuickCommand" + i + ")", (UIChatBtnEvent.ButtonName)(UIChatBtnEvent.ButtonName.QuickCommand1 + i - 1));
			Button(bar + "/Button(ExecuteCommand" + i + ")", (UIChatBtnEvent.ButtonName)(UIChatBtnEvent.ButtonName.ExecuteCommand1 + i - 1));
		}
		Button(bar + "/Button(PushCommand)", UIChatBtnEvent.ButtonName.PushCommand);
		UIChatDirector chatDirector = ui.GetComponent<UIChatDirector>();
		chatDirector.commandBar = Make(bar);
		// The command bar is shifted 0.3 along x from its parent.
		chatDirector.commandBar.transform.localPosition = new Vector3(0.3f, 0f, 0f);
		chatDirector.popCommandBtn = ImageButton("UIRoot/Button(PopCommand)", "PopCommand");
		Button("UIRoot/Button(PopCommand)", UIChatBtnEvent.ButtonName.PopCommand);

		Button("UIRoot/Panel(Pause)/Button(Resume)", UIButtonEventKit.ButtonName.Resume);
		Button("UIRoot/Panel(Pause)/Button(Restart)", UIButtonEventKit.ButtonName.Restart);
		Button("UIRoot/Panel(Pause)/Button(Play)", UIButtonEventKit.ButtonName.Play);
		Button("UIRoot/Panel(Pause)/Button(Quit)", UIButtonEventKit.ButtonName.Quit);
		// The Win and Lose panels get the same three buttons: next round, quit, and back to the
		// hall.
		foreach (string result in new[] { "UIRoot/Panel(Win)", "UIRoot/Panel(Lose)" })
		{
			Button(result + "/Button(NextRound)", UIButtonEventKit.ButtonName.CRRestart);
			Button(result + "/Button(Quit)", UIButtonEventKit.ButtonName.Quit);
			Button(result + "/Button(Hall)", UIButtonEventKit.ButtonName.GotoHall);
		}
		Label("UIRoot/Panel(Win)/Label", "YOU WIN!");
		Label("UIRoot/Panel(Lose)/Label", "YOU LOSE!");
		Label("UIRoot/Panel(Die)/Label", "YOU WERE KILLED!");
		Button("UIRoot/Panel(Die)/Button(Respawn)", UIButtonEventKit.ButtonName.Respawn);

		UIMenuDirector menu = ui.GetComponent<UIMenuDirector>();
		menu.chatTextLabel = Label("UIRoot/Label(ChatText)", "");
		// The top and bottom bars start shown; the chat, pause, win, lose and die panels start
		// hidden, and the director keeps each of them.
		ext.topBar = Make(top);
		ext.bottomBar = Make(bottom);
		ext.chatPanel = Hide(Make(chat));
		ext.chatInput = input;
		ext.pausePanel = Hide(Make("UIRoot/Panel(Pause)"));
		ext.winPanel = Hide(Make("UIRoot/Panel(Win)"));
		ext.losePanel = Hide(Make("UIRoot/Panel(Lose)"));
		ext.diePanel = Hide(Make("UIRoot/Panel(Die)"));
	}

	/// <summary>The round (CRGame), the shared state with its prop prefabs, spawning, sync, chat filter,
	/// ambient sounds, and the multiplayer manager with the avatar prefabs.</summary>
	static void BuildManagers()
	{
		GameObject game = Make("GameManager");
		Audio(game, null);
		CRGame crGame = game.AddComponent<CRGame>();
		crGame.m_WinAudio = Clip("Win");
		crGame.m_LoseAudio = Clip("Lose");
		crGame.m_BoatSailAudio = Clip("BoatSail");
		crGame.m_JailOnfireAudio = Clip("JailOnFire");
		// CRGameInfo keeps the plain, Christmas and pirate prop prefabs; the plain ones are the
		// same objects the boxes and pick-up script already hold.
		CRGameInfo info = game.AddComponent<CRGameInfo>();
		info.goPropClub = PropPrefab("PropClub", CRPropType.PropClub);
		info.goPropSword = PropPrefab("PropSword", CRPropType.PropSword);
		info.goPropBow = PropPrefab("PropBow", CRPropType.PropBow);
		info.goPropLadder = PropPrefab("PropLadder", CRPropType.PropLadder);
		info.goPropValve = PropPrefab("PropValve", CRPropType.PropValve);
		info.goPropGift1 = PropPrefab("PropGift1", CRPropType.PropGift1NotUse);
		info.goPropBomb1 = PropPrefab("PropBomb", CRPropType.PropBomb);
		info.goChritmasPropClub = PropPrefab("PropClubChristmas", CRPropType.PropClub);
		info.goChritmasPropSword = PropPrefab("PropSwordChristmas", CRPropType.PropSword);
		info.goChritmasPropBow = PropPrefab("PropBowChristmas", CRPropType.PropBow);
		info.goPiratePropClub = PropPrefab("PropClubPirate", CRPropType.PropClub);
		info.goPiratePropSword = PropPrefab("PropSwordPirate", CRPropType.PropSword);
		info.goPiratePropBow = PropPrefab("PropBowPirate", CRPropType.PropBow);
		game.AddComponent<CRSpwan>();
		// The prop spawner gets five of the info's prefab objects, not new copies.
		CRSpwanProp spawnProp = game.AddComponent<CRSpwanProp>();
		spawnProp.goPropLadder = info.goPropLadder;
		spawnProp.goPropValve = info.goPropValve;
		spawnProp.goPropSword = info.goPropSword;
		spawnProp.goPropClub = info.goPropClub;
		spawnProp.goPropBomb = info.goPropBomb1;
		game.AddComponent<CRTimer>();
		game.AddComponent<CRSynEvent>();
		game.AddComponent<WordFilter>();

		// Each ambient sound gets its own object under Audio, named after its clip.
		string[] ambient = { "laoshu1", "laoshu2", "feng", "tushuguan", "yushi", "zoulang1", "zoulang2", "migong" };
		foreach (string sound in ambient)
		{
			Audio(Make("Audio/" + sound), sound);
		}
		// The Christmas hall sound is added only in CRScene2 and its twin CRScene2_1, as both
		// names start with "CRScene2".
		if (Application.loadedLevelName.StartsWith("CRScene2"))
		{
			Audio(Make("Audio/HallChritsmas"), "HallChritsmas");
		}
		// The Audio parent gets CRAudioManager after its children exist.
		Make("Audio", typeof(CRAudioManager));
		Make("jidi");

		// The multiplayer manager keeps one cop and one robber prefab, each built by Avatar.
		CRMultiplayerManager manager = Add<CRMultiplayerManager>("CRMultiplayerManager");
		manager.copPrefab = Avatar("Cop", true);
		manager.robberPrefab = Avatar("Robber", false);
	}

	/// <summary>A prop prefab of that name (made once per scene): a trigger that falls to the floor.</summary>
	static GameObject PropPrefab(string name, CRPropType type)
	{
		// A second request for the same name returns the first prefab unchanged, and the type
		// argument is then not used.
		GameObject prop = Found(name);
		if (prop != null)
		{
			return prop;
		}
		// Made only on the first request: a CRProp of the given type, a 0.6 trigger cube, a
		// rigidbody and a mesh.
		prop = Prefab(name);
		prop.AddComponent<CRProp>().m_Proptype = type;
		Box(prop, new Vector3(0.6f, 0.6f, 0.6f), true, 0);
		prop.AddComponent<Rigidbody>();
		Mesh(prop, true);
		return prop;
	}

	/// <summary>
	/// A remote player's avatar: its info, a hit box, CRCop or CRRobber and the mirror scripts; the
	/// body (Capsule/handother) with the skin parts and three themed right hands holding each weapon;
	/// the death sound and the blood bar with the name.
	/// </summary>
	static GameObject Avatar(string name, bool cop)
	{
		// Every body part sits under name/Capsule/handother, so a cop's head mesh is
		// "Cop/Capsule/handother/head/head_new".
		const string body = "/Capsule/handother";
		// The thirteen clip names given to the body and to each right hand.
		string[] clips = { "Idle", "Idle_yotate", "Walk", "Walk_obscene", "Attack", "Attack_1", "BowAttack",
			"Sitdown", "Crouch", "Pushup", "Dance", "Happy", "Hug" };
		GameObject avatar = Tagged(Prefab(name), cop ? "Cop" : "Robber");
		avatar.AddComponent<CRPlayerInfo>();
		// The hit box is 0.8 by 2 by 0.8 with its center 1 up, so it spans from the avatar's feet
		// to 2 above them.
		Box(avatar, new Vector3(0.8f, 2f, 0.8f), false, 0).center = new Vector3(0f, 1f, 0f);
		Audio(Make(name + "/Audio/EnemyDieAudio"), "EnemyDie");
		Anim(Make(name + body), clips);
		// Three themed right hands, each with all seven weapon meshes, a firePoint on its bow, and
		// its own arm mesh named after the hand, such as handright/handright_new.
		foreach (string hand in new[] { "handright", "handrightThemeChristmas", "handrightThemePirate" })
		{
			Anim(Make(name + body + "/" + hand), clips);
			foreach (string weapon in new[] { "hand", "sword", "bow", "club", "ladder", "valve", "bomb" })
			{
				Mesh(Make(name + body + "/" + hand + "/" + weapon), true);
			}
			Make(name + body + "/" + hand + "/bow/firePoint");
			Mesh(Make(name + body + "/" + hand + "/" + hand + "_new"), true);
		}
		foreach (string part in new[] { "handleft", "head", "trunk", "legleft", "legright" })
		{
			Mesh(Make(name + body + "/" + part + "/" + part + "_new"), true);
		}
		// Exactly one of CRCop or CRRobber, picked by the same flag that picked the tag.
		if (cop)
		{
			avatar.AddComponent<CRCop>();
		}
		else
		{
			avatar.AddComponent<CRRobber>();
		}
		avatar.AddComponent<CRMillorPlayerWeaponSelect>();
		// Found("Arrow") finds the arrow prefab BuildPlayer made, which is why BuildManagers must
		// run after BuildPlayer.
		avatar.AddComponent<CRMillorPlayerAnimationControl>().arrow = Found("Arrow");
		// The skin script sits on the body object and holds the robber materials in skin-catalogue
		// order plus two cop materials.
		CRCharacterSkin skin = Make(name + body).AddComponent<CRCharacterSkin>();
		skin.robberBodySkin = SkinMaterials();
		skin.copBodySkin = new Material[] { Mat("CopBody1"), Mat("CopBody2") };
		CRBloodBar blood = Make(name + "/BloodBar").AddComponent<CRBloodBar>();
		// The blood bar sits 2.3 above the avatar's origin, over the top of the 2 high hit box.
		blood.transform.localPosition = new Vector3(0f, 2.3f, 0f);
		blood.mBloodTransform = Mesh(Make(name + "/BloodBar/Blood"), true).transform;
		blood.mNameTransform = Make(name + "/BloodBar/Name", typeof(TextMesh)).transform;
		return avatar;
	}

	/// <summary>The 28 robber body materials, named as GrowthManagerKit's skin catalogue names them.</summary>
	static Material[] SkinMaterials()
	{
		// The k-th material here and the k-th hand texture in SkinTextures both come from the k-th
		// name of GetAllSkinNameList, which keeps body and hand skins matched by index.
		string[] skins = GrowthManagerKit.GetAllSkinNameList();
		var mats = new Material[skins.Length];
		for (int i = 0; i < skins.Length; i++)
		{
			// Each name's catalogue entry gives the body material name, which Mat turns into a
			// material.
			mats[i] = Mat(GrowthManagerKit.GetSkinItemInfoByName(skins[i]).mBodyMaterialName);
		}
		return mats;
	}

	/// <summary>The first-person hand textures, named as the catalogue's head materials.</summary>
	static Texture[] SkinTextures()
	{
		string[] skins = GrowthManagerKit.GetAllSkinNameList();
		var texs = new Texture[skins.Length];
		for (int i = 0; i < skins.Length; i++)
		{
			// The catalogue's head material name is used as the texture name for the first-person
			// hand.
			texs[i] = Tex(GrowthManagerKit.GetSkinItemInfoByName(skins[i]).mHeadMaterialName);
		}
		return texs;
	}
}
