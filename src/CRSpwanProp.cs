/*
 * Places pickup props during a match. On the host, Update scatters one burst of seventeen props
 * over random points, and GenBombProp and GenValveProp each add one prop per call up to a cap.
 * Every prop created this way is reported through CRSynEvent.GenPropCreateEvent. GenChestBoxProp
 * instead switches on pre-placed chest boxes in a fixed order. CRTimer drives the three Gen
 * methods on a schedule through the static mInstance set in Awake.
 */
using UnityEngine;

/// <summary>
/// CRSpwanProp 完成比赛进行中,道具出生点的设置
/// </summary>
public class CRSpwanProp : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still refers to this object. CRTimer
    /// calls through it, first at five seconds.
    /// </summary>
    public static CRSpwanProp mInstance;
	/// <summary>
	/// Prefabs cloned with Instantiate. Ladder is the most used, with six copies in the opening
	/// burst.
	/// </summary>
	public GameObject goPropLadder;
	public GameObject goPropValve;
	public GameObject goPropSword;
	public GameObject goPropClub;
	public GameObject goPropBomb;
	CRPlayer m_CRPlayer;
	/// <summary>
	/// Init clears this latch in Start. Once Update sets it, the opening burst does not repeat.
	/// </summary>
	bool bGenProp;
	/// <summary>
	/// Counts GenChestBoxProp calls, and its value picks which box opens next.
	/// </summary>
	int m_PropChestBoxReference;
	/// <summary>
	/// Number of bombs placed by GenBombProp, which stops at five.
	/// </summary>
	int m_PropBombReference;
	/// <summary>
	/// Number of valves placed by GenValveProp, which stops at five. Valves from the opening burst
	/// are not counted here.
	/// </summary>
	int m_PropValveReference;
    void Awake()
    {
        mInstance = this;
    }
	void Init()
	{
		bGenProp = false;
		// Requires an object named "ExampleCharacter" with a CRPlayer component in the scene.
		m_CRPlayer = (GameObject.Find ("ExampleCharacter")).GetComponent<CRPlayer> ();
		m_PropChestBoxReference = 0;
		m_PropBombReference = 0;
		m_PropValveReference = 0;
	}
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs only on the host and only while more than 15 seconds of round time remain. With
		// exactly 15.0 left the difference is 0 and fails the > 0 test, so no burst happens then.
		if (CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == CRServerOrClient.Server && !bGenProp && (CRMultiplayerManager.mInstance.mGameRoundTimeRest - 15.0f) > 0) {
			
						// The latch is set before spawning, so the burst runs at most once even
						// though Update keeps firing.
						bGenProp = true;
						// Seventeen props follow: six ladders, four swords, four clubs and three
						// valves. Each gets its own independent random point, so two can land on
						// the same spot. Each is announced with its CRProp component right after
						// Instantiate.
						Vector3 genPosition = getRandomPropPosition ();
						GameObject propLadder = Instantiate (goPropLadder, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (propLadder.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goValve = Instantiate (goPropValve, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goValve.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goSword = Instantiate (goPropSword, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goSword.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goClub = Instantiate (goPropClub, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goClub.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goLadder2 = Instantiate (goPropLadder, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goLadder2.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goLadder3 = Instantiate (goPropLadder, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goLadder3.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goValve2 = Instantiate (goPropValve, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goValve2.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goClub2 = Instantiate (goPropClub, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goClub2.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goLadder4 = Instantiate (goPropLadder, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goLadder4.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goSword2 = Instantiate (goPropSword, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goSword2.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goClub5 = Instantiate (goPropClub, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goClub5.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goLadder6 = Instantiate (goPropLadder, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goLadder6.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goSword8 = Instantiate (goPropSword, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goSword8.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goLadder7 = Instantiate (goPropLadder, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goLadder7.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goValve7 = Instantiate (goPropValve, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goValve7.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goClub7 = Instantiate (goPropClub, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goClub7.GetComponent <CRProp>());
						genPosition = getRandomPropPosition ();
						GameObject goSword6 = Instantiate (goPropSword, genPosition, Quaternion.identity) as GameObject;
						CRSynEvent.mInstance.GenPropCreateEvent (goSword6.GetComponent <CRProp>());
					}
	}
	/// <summary>
	/// Chooses one of eight bomb points under BombPosition. Range(1, 9) yields 1 to 8, so the
	/// default case is not reached by it.
	/// </summary>
	private Vector3 GetRandomBombPropPosition()
	{
		Vector3 vret = Vector3.zero;
		int irandom = UnityEngine.Random.Range(1, 9);
		switch(irandom)
		{
		case 1:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition1").transform.position;
			break;
		case 2:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition2").transform.position;
			break;
		case 3:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition3").transform.position;
			break;
		case 4:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition4").transform.position;
			break;
		case 5:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition5").transform.position;
			break;
		case 6:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition6").transform.position;
			break;
		case 7:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition7").transform.position;
			break;
		case 8:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition8").transform.position;
			break;
		default:vret = GameObject.Find("SpawnPosition/PropPosition/BombPosition/BombPosition1").transform.position;
			break;
		}
		return vret;
	}
	/// <summary>
	/// Draws only from PropPosition Position1–Position20. Valves from GenValveProp therefore never
	/// land on points 21–26, which getRandomPropPosition can use.
	/// </summary>
	private Vector3 getRandomValvePosition()
	{
		Vector3 vret = Vector3.zero;
		int irandom = UnityEngine.Random.Range(1, 21);
		switch(irandom)
		{
		case 1:vret = GameObject.Find("SpawnPosition/PropPosition/Position1").transform.position;
			break;
		case 2:vret = GameObject.Find("SpawnPosition/PropPosition/Position2").transform.position;
			break;
		case 3:vret = GameObject.Find("SpawnPosition/PropPosition/Position3").transform.position;
			break;
		case 4:vret = GameObject.Find("SpawnPosition/PropPosition/Position4").transform.position;
			break;
		case 5:vret = GameObject.Find("SpawnPosition/PropPosition/Position5").transform.position;
			break;
		case 6:vret = GameObject.Find("SpawnPosition/PropPosition/Position6").transform.position;
			break;
		case 7:vret = GameObject.Find("SpawnPosition/PropPosition/Position7").transform.position;
			break;
		case 8:vret = GameObject.Find("SpawnPosition/PropPosition/Position8").transform.position;
			break;
		case 9:vret = GameObject.Find("SpawnPosition/PropPosition/Position9").transform.position;
			break;
		case 10:vret = GameObject.Find("SpawnPosition/PropPosition/Position10").transform.position;
			break;
		case 11:vret = GameObject.Find("SpawnPosition/PropPosition/Position11").transform.position;
			break;
		case 12:vret = GameObject.Find("SpawnPosition/PropPosition/Position12").transform.position;
			break;
		case 13:vret = GameObject.Find("SpawnPosition/PropPosition/Position13").transform.position;
			break;
		case 14:vret = GameObject.Find("SpawnPosition/PropPosition/Position14").transform.position;
			break;
		case 15:vret = GameObject.Find("SpawnPosition/PropPosition/Position15").transform.position;
			break;
		case 16:vret = GameObject.Find("SpawnPosition/PropPosition/Position16").transform.position;
			break;
		case 17:vret = GameObject.Find("SpawnPosition/PropPosition/Position17").transform.position;
			break;
		case 18:vret = GameObject.Find("SpawnPosition/PropPosition/Position18").transform.position;
			break;
		case 19:vret = GameObject.Find("SpawnPosition/PropPosition/Position19").transform.position;
			break;
		case 20:vret = GameObject.Find("SpawnPosition/PropPosition/Position20").transform.position;
			break;
		default:vret = GameObject.Find("SpawnPosition/PropPosition/Position1").transform.position;
			break;
		}
		return vret;
	}
    /// <summary>
    /// 获取道具的随机出生位置
    /// </summary>
    /// <returns></returns>
    private Vector3 getRandomPropPosition()
    {
        Vector3 vret = Vector3.zero;
        // Range(1, 27) yields 1 to 26, one PropPosition child each. For example, 22 finds
        // "SpawnPosition/PropPosition/Position22" with a fresh GameObject.Find.
        int irandom = UnityEngine.Random.Range(1, 27);
		switch(irandom)
		{
		case 1:vret = GameObject.Find("SpawnPosition/PropPosition/Position1").transform.position;
			break;
		case 2:vret = GameObject.Find("SpawnPosition/PropPosition/Position2").transform.position;
			break;
		case 3:vret = GameObject.Find("SpawnPosition/PropPosition/Position3").transform.position;
			break;
		case 4:vret = GameObject.Find("SpawnPosition/PropPosition/Position4").transform.position;
			break;
		case 5:vret = GameObject.Find("SpawnPosition/PropPosition/Position5").transform.position;
			break;
		case 6:vret = GameObject.Find("SpawnPosition/PropPosition/Position6").transform.position;
			break;
		case 7:vret = GameObject.Find("SpawnPosition/PropPosition/Position7").transform.position;
			break;
		case 8:vret = GameObject.Find("SpawnPosition/PropPosition/Position8").transform.position;
			break;
		case 9:vret = GameObject.Find("SpawnPosition/PropPosition/Position9").transform.position;
			break;
		case 10:vret = GameObject.Find("SpawnPosition/PropPosition/Position10").transform.position;
			break;
		case 11:vret = GameObject.Find("SpawnPosition/PropPosition/Position11").transform.position;
			break;
		case 12:vret = GameObject.Find("SpawnPosition/PropPosition/Position12").transform.position;
			break;
		case 13:vret = GameObject.Find("SpawnPosition/PropPosition/Position13").transform.position;
			break;
		case 14:vret = GameObject.Find("SpawnPosition/PropPosition/Position14").transform.position;
			break;
		case 15:vret = GameObject.Find("SpawnPosition/PropPosition/Position15").transform.position;
			break;
		case 16:vret = GameObject.Find("SpawnPosition/PropPosition/Position16").transform.position;
			break;
		case 17:vret = GameObject.Find("SpawnPosition/PropPosition/Position17").transform.position;
			break;
		case 18:vret = GameObject.Find("SpawnPosition/PropPosition/Position18").transform.position;
			break;
		case 19:vret = GameObject.Find("SpawnPosition/PropPosition/Position19").transform.position;
			break;
		case 20:vret = GameObject.Find("SpawnPosition/PropPosition/Position20").transform.position;
			break;
		case 21:vret = GameObject.Find("SpawnPosition/PropPosition/Position21").transform.position;
			break;
		case 22:vret = GameObject.Find("SpawnPosition/PropPosition/Position22").transform.position;
			break;
		case 23:vret = GameObject.Find("SpawnPosition/PropPosition/Position23").transform.position;
			break;
		case 24:vret = GameObject.Find("SpawnPosition/PropPosition/Position24").transform.position;
			break;
		case 25:vret = GameObject.Find("SpawnPosition/PropPosition/Position25").transform.position;
			break;
		case 26:vret = GameObject.Find("SpawnPosition/PropPosition/Position26").transform.position;
			break;
		default:vret = GameObject.Find("SpawnPosition/PropPosition/Position1").transform.position;
			break;
		}
        return vret;
    }
	/// <summary>
    /// 随机产生炸弹道具
    /// </summary>
    public void GenBombProp()
	{
		// Counter values 0 through 4 pass, so this method makes at most five bombs. Later calls
		// return without doing anything.
		if (m_PropBombReference <= 4) {
			Vector3 genPosition = GetRandomBombPropPosition ();
			GameObject goBomb = Instantiate (goPropBomb, genPosition, Quaternion.identity) as GameObject;
			CRSynEvent.mInstance.GenPropCreateEvent(goBomb.GetComponent <CRProp>());
			// The count rises only after a bomb has been created and announced.
			m_PropBombReference++;
				}
	}
	/// <summary>
    /// 随机产生阀门道具
    /// </summary>
	public void GenValveProp()
	{
		// The same cap of five as for bombs, written with < instead of <=.
		if (m_PropValveReference < 5) {
			Vector3 genPosition = getRandomValvePosition ();
			GameObject goValve = Instantiate (goPropValve, genPosition, Quaternion.identity) as GameObject;
			CRSynEvent.mInstance.GenPropCreateEvent(goValve.GetComponent <CRProp>());
			m_PropValveReference++;
				}
	}
	/// <summary>
	/// 固定的产生宝箱
	/// </summary>
	public void GenChestBoxProp()
	{
		// Opens boxes in the fixed order 1, 8, 6, 7, 5, 3, 4, 2. Each step enables the box's
		// BoxCollider, shows its BeginLooking mesh and hides its EndLooking mesh. Nothing is
		// instantiated and no sync event is sent. CRTimer calls this on host and clients alike, so
		// each peer opens boxes by its own counter.
		switch(m_PropChestBoxReference)
		{
		case 0:
			GameObject.Find("PropBoxs/PropChestBox1").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox1/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox1/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 1:
			GameObject.Find("PropBoxs/PropChestBox8").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox8/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox8/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 2:
			GameObject.Find("PropBoxs/PropChestBox6").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox6/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox6/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 3:
			GameObject.Find("PropBoxs/PropChestBox7").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox7/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox7/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 4:
			GameObject.Find("PropBoxs/PropChestBox5").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox5/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox5/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 5:
			GameObject.Find("PropBoxs/PropChestBox3").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox3/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox3/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 6:
			GameObject.Find("PropBoxs/PropChestBox4").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox4/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox4/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		case 7:
			GameObject.Find("PropBoxs/PropChestBox2").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("PropBoxs/PropChestBox2/BeginLooking").GetComponent<MeshRenderer>().enabled = true;
			GameObject.Find("PropBoxs/PropChestBox2/EndLooking").GetComponent<MeshRenderer>().enabled = false;
			break;
		// From the ninth call on, the counter is 8 or more, so nothing changes.
		default:break;
		}
		// Incremented on every call, including calls that change nothing.
		m_PropChestBoxReference++;
	}
	void OnDestroy()
	{
		if( mInstance == this)
		{
			mInstance = null;
		}
	}
}
