/*
 * Holds the shared match state for the house scene (valves, ladders, prop boxes, doors, dropped
 * props, a prop index counter and the first bomb's visibility), reachable through the static
 * instance set in Awake. Awake gathers the scene objects once by hierarchy path, then Init picks
 * themed prop prefabs. ParseGameInfoToString flattens that state into one '@'-separated string,
 * and ParseStringToGameInfo applies such a string back. It matches fixed lists by position and
 * dropped props by dynamic index, so both ends must hold the same scene objects in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
public class CRGameInfo : MonoBehaviour {

	public static CRGameInfo mInstance;
	/// <summary>
	/// Lists are built only here, so objects added under these parents later are never in the
	/// snapshot. Static valves start shown and dynamic ones hidden. The order
	/// GetComponentsInChildren returns is the order entries are written and read.
	/// </summary>
	void Awake()
	{
		mInstance = this;
		staticValves = new List<CRValve>(GameObject.Find("Skookum-house1").GetComponentsInChildren<CRValve>());
		foreach (CRValve valve in staticValves) {
			valve.isVisible = true;
		}

		dynamicValves = new List<CRValve>(GameObject.Find("ValveStaticBox").GetComponentsInChildren<CRValve>());

		foreach (CRValve valve in dynamicValves) {
			valve.isVisible = false;
		}

		probBoxs = new List<CRPropBox>(GameObject.Find("PropBoxs").GetComponentsInChildren<CRPropBox>());

		dynamicLadders = new List<CRLadder>(GameObject.Find("LadderStaticBox").GetComponentsInChildren<CRLadder>());

		doors = new List<CRDoor>(GameObject.Find("Skookum-house1/doors").GetComponentsInChildren<CRDoor>());

		mrBombOne= GameObject.Find("Bomb/TNT").GetComponent<MeshRenderer>();

		Init ();
	}

	/// <summary>
	/// Christmas and pirate themes replace the club, sword and bow prefabs. Any other theme keeps
	/// the ones assigned in the inspector.
	/// </summary>
	void Init()
	{

		if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
		{
			goPropClub = goChritmasPropClub;
			goPropSword = goChritmasPropSword;
			goPropBow = goChritmasPropBow;
		}
		else if(GrowthManagerKit.GetCurTheme() == CRThemeType.ThemePirate)
		{
			goPropClub = goPiratePropClub;
			goPropSword = goPiratePropSword;
			goPropBow = goPiratePropBow;
		}
	}


	public List<CRValve> staticValves;
	public List<CRValve> dynamicValves;
	public List<CRLadder> dynamicLadders;
	public List<CRPropBox> probBoxs;
	/// <summary>
	/// Dropped props now in the scene, each identified by m_DynamicIndex. ParseStringToGameInfo
	/// adds and destroys entries to match the received snapshot.
	/// </summary>
	public List<CRProp> props = new List<CRProp>();
	public List<CRDoor> doors;
	public int PropDynamicIndexCount;
	public bool BombOne;

	public GameObject goPropClub;
	public GameObject goPropSword;
	public GameObject goPropBow;
	public GameObject goPropLadder;
	public GameObject goPropValve;
	public GameObject goPropGift1;
	public GameObject goPropBomb1;

	public GameObject goChritmasPropClub;
	public GameObject goChritmasPropSword;
	public GameObject goChritmasPropBow;

	public GameObject goPiratePropClub;
	public GameObject goPiratePropSword;
	public GameObject goPiratePropBow;

	public MeshRenderer mrBombOne;

	/// <summary>
	/// Instantiates the prefab for the type at pos with identity rotation and returns its CRProp.
	/// The new prop gets no dynamic index and is not added to props, so it is not part of the
	/// snapshot until both are done.
	/// </summary>
	public CRProp CreateAPropObj(CRPropType type, Vector3 pos)
	{
		GameObject propObj = null;
		switch (type) {
		case CRPropType.PropClub:
			propObj = Instantiate(goPropClub,pos,Quaternion.identity) as GameObject;
			break;
		case CRPropType.PropSword:
			propObj = Instantiate(goPropSword,pos,Quaternion.identity) as GameObject;
			break;
		case CRPropType.PropBow:
			propObj = Instantiate(goPropBow,pos,Quaternion.identity) as GameObject;
			break;
		case CRPropType.PropLadder:
			propObj = Instantiate(goPropLadder,pos,Quaternion.identity) as GameObject;
			break;
		case CRPropType.PropValve:
			propObj = Instantiate(goPropValve,pos,Quaternion.identity) as GameObject;
			break;
		case CRPropType.PropGift1NotUse:
			propObj = Instantiate(goPropGift1,pos,Quaternion.identity ) as GameObject;
			break;
		case CRPropType.PropBomb:
			propObj = Instantiate(goPropBomb1,pos,Quaternion.identity) as GameObject;
			break;
		default:
			break;
		}
		return propObj.GetComponent<CRProp> ();
	}
	

	public int BoolToInt(bool b)
	{
		return b?1:0;
	}

	/// <summary>
	/// Only exactly 1 reads as true; 0, 2 or -1 all give false.
	/// </summary>
	public bool IntToBool(int i)
	{
		return i==1?true:false;
	}
	/// <summary>
	/// Sections in order are static valves, dynamic valves, ladders, prop boxes, doors, props,
	/// index counter and bomb flag, joined by '@'. Entries inside a section are joined by '_' and
	/// fields by '&amp;'. For example, two static valves with states 1 and 0, the first visible,
	/// give "1&amp;1_0&amp;0".
	/// </summary>
	public string ParseGameInfoToString()
	{
		string info = string.Empty;

		string infoSV = string.Empty;
		string infoDV = string.Empty;
		string infoDL = string.Empty;
		string infoPB = string.Empty;
		string infoDR = string.Empty;

		string infoPROP = string.Empty;

		string infoPropDynamicIndexCount = string.Empty;
		string infoBombOne = string.Empty;

		// i counts entries written so '_' goes between entries and never after the last one. With
		// three doors, only the first two append '_'.
		int i = 0;
		foreach (CRValve valve in staticValves) {
			i++;
			infoSV += (int)valve.m_Doorvalvestate + "&" + BoolToInt(valve.isVisible);
			if (i< staticValves.Count)
			{
				infoSV += "_";
			}
		}

		i = 0;
		foreach (CRValve valve in dynamicValves) {
			i++;
			infoDV += (int)valve.m_Doorvalvestate + "&" + BoolToInt(valve.isVisible);
			if (i< dynamicValves.Count)
			{
				infoDV += "_";
			}
		}


		i = 0;
		foreach (CRLadder ladder in dynamicLadders) {
			i++;
			infoDL += (BoolToInt(ladder.isVisible));
			if (i< dynamicLadders.Count)
			{
				infoDL += "_";
			}
		}

		i = 0;
		foreach (CRPropBox box in probBoxs) {
			i++;
			infoPB += (int)box.PropBoxLifeState;
			if (i< probBoxs.Count)
			{
				infoPB += "_";
			}
		}

		i = 0;
		foreach (CRDoor door in doors) {
			i++;
			infoDR += (int)door.m_Doorstate;
			if (i< doors.Count)
			{
				infoDR += "_";
			}
		}

		// Each prop entry is index&position&type&rotation. Output of CRMultiplayerManager.Exact
		// must not contain '@', '_' or '&', or the receiver splits it wrongly.
		for (int j = 0; j < props.Count; j ++)
		{
			Vector3 pos = props[j].transform.position;
			Quaternion rot = props[j].transform.rotation;
			infoPROP += props[j].m_DynamicIndex + "&"+ CRMultiplayerManager.Exact(pos.x, pos.y, pos.z) + "&"+
				((int)props[j].m_Proptype).ToString () + "&" + CRMultiplayerManager.Exact(rot.x, rot.y, rot.z, rot.w);
			if (j < props.Count - 1)
			{
				infoPROP += "_";
			}
		}

		infoPropDynamicIndexCount = PropDynamicIndexCount.ToString ();

		// bool.ToString yields "True" or "False", and the receiver compares against "True".
		infoBombOne = mrBombOne.enabled.ToString ();

		info = infoSV + "@" + infoDV + "@" + infoDL + "@" + infoPB+ "@" + infoDR+ "@" + infoPROP
			 + "@" + infoPropDynamicIndexCount + "@" + infoBombOne;
		return info;
	}


	/// <summary>
	/// Expects at least eight '@' sections and, for each fixed list, one entry per local object in
	/// the same order; fewer entries throw on the index. States are assigned directly, so no door
	/// open or close call is made here.
	/// </summary>
	public void ParseStringToGameInfo(string str)
	{
		string[] split = str.Split('@');

		string recvSV = split[0];
		string recvDV = split[1];
		string recvDL = split[2];
		string recvPB = split[3];
		string recvDR = split[4];

		string recvPR = split[5];

		string recvPDIC = split[6];
		string recvBombOne = split[7];

		string[] arrSV = recvSV.Split('_');
		string[] arrDV = recvDV.Split('_');
		string[] arrDL = recvDL.Split('_');
		string[] arrPB = recvPB.Split('_');
		string[] arrDR = recvDR.Split('_');
		// An empty prop section would split into one empty string and fail int.Parse, so it
		// becomes an empty array instead.
		string[] arrPROP = recvPR == string.Empty ? new string[0] : recvPR.Split('_');

		int i = 0;
		foreach (CRValve valve in staticValves) {
			string[] fields = arrSV[i].Split('&');
			valve.m_Doorvalvestate = (CRDoorValveState)int.Parse(fields[0]);
			valve.isVisible = IntToBool(int.Parse(fields[1]));
			i++;
		}
		
		i = 0;
		foreach (CRValve valve in dynamicValves) {

			string[] fields = arrDV[i].Split('&');
			valve.m_Doorvalvestate = (CRDoorValveState)int.Parse(fields[0]);
			valve.isVisible =  IntToBool(int.Parse(fields[1]));
			i++;
		}
		
		i = 0;
		foreach (CRLadder ladder in dynamicLadders) {
			ladder.isVisible =IntToBool(int.Parse(arrDL[i]));
			i++;
		}
		
		i = 0;
		foreach (CRPropBox box in probBoxs) {
			box.PropBoxLifeState = (CRLifeState)int.Parse(arrPB[i]);
			i++;
		}
		
		i = 0;
		foreach (CRDoor door in doors) {
			door.m_Doorstate = (CRDoorState)int.Parse(arrDR[i]);
			i++;
		}

		List<int> toRemove = new List<int>();
		// Removes every local prop whose dynamic index is missing from the received list.
		for(int j = 0;j < props.Count;j ++)
		{
			bool missing = true;
			for (int w = 0;w < arrPROP.Length;w++)
			{
				string[] fields = arrPROP[w].Split('&');
				if ( int.Parse(fields[0]) == props[j].m_DynamicIndex)
				{
					missing = false;
					break;
				}
			}
			if (missing)
			{
				toRemove.Add(j);
			}
		}
		// Indices were gathered in ascending order, so removing from the highest down keeps lower
		// ones valid. With props 0..3 and 1 and 3 missing, 3 goes first, then 1.
		toRemove.Reverse();
		foreach (int j in toRemove)
		{
			GameObject obj = props[j].gameObject;
			props.Remove(props[j]);
			Destroy(obj);
		}
		// Props already held take the received rotation and position. Unknown indices are spawned
		// at the received position with identity rotation, so their rotation arrives only with a
		// later snapshot. Types with no case leave obj null and are skipped.
		for(int j = 0;j < arrPROP.Length;j ++)
		{
			string[] fields = arrPROP[j].Split('&');
			bool haveProp = false;
			for (int w = 0;w < props.Count;w++)
			{
				if ( int.Parse(fields[0]) == props[w].m_DynamicIndex)
				{
					haveProp = true;
					props[w].transform.rotation = CRMultiplayerManager.ParseQuaternion(fields[3]);

					props[w].transform.position = CRMultiplayerManager.ParseVector3(fields[1]);
					break;
				}
			}

			if (!haveProp)
			{
				CRPropType type = (CRPropType)int.Parse(fields[2]);
				Vector3 pos = CRMultiplayerManager.ParseVector3(fields[1]);
				GameObject obj = null;
				switch (type) {
				case CRPropType.PropClub:
					obj = Instantiate(goPropClub,pos,Quaternion.identity) as GameObject;
					break;
				case CRPropType.PropSword:
					obj = Instantiate(goPropSword,pos,Quaternion.identity) as GameObject;
					break;
				case CRPropType.PropBow:
					obj = Instantiate(goPropBow,pos,Quaternion.identity) as GameObject;
					break;
				case CRPropType.PropLadder:
					obj = Instantiate(goPropLadder,pos,Quaternion.identity) as GameObject;
					break;
				case CRPropType.PropValve:
					obj = Instantiate(goPropValve,pos,Quaternion.identity) as GameObject;
					break;
				case CRPropType.PropGift1NotUse:
					obj = Instantiate(goPropGift1,pos,Quaternion.identity ) as GameObject;
					break;				
				case CRPropType.PropBomb:
					obj = Instantiate(goPropBomb1,pos,Quaternion.identity) as GameObject;
					break;
				default:
					break;
				}
				if (obj!=null)
				{
					obj.GetComponent<CRProp>().m_DynamicIndex = int.Parse(fields[0]);
					props.Add(obj.GetComponent<CRProp>());
				}
			}
		}
		PropDynamicIndexCount = int.Parse(recvPDIC);
		BombOne = recvBombOne=="True"?true:false;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
