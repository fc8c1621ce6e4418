using UnityEngine;

/// <summary>
/// The level's shared changes: each Gen... applies the change here and sends it to the room, and
/// the other players apply it (OnEvent). Things are named by their index in CRGameInfo's lists or
/// by their scene ID. One per level scene.
///
/// Events: 11 prop created {dynamic index, CRPropType, position, rotation, CRPropState};
/// 12 prop destroyed "index"; 13 open box "CRPropBoxID" (to the Server); 14 box opened "CRPropBoxID";
/// 15 bomb "True"/"False"; 16 valve knocked "CRValveID"; 17 valve shown "CRValveID";
/// 18 ladder shown "CRLadderID".
/// </summary>
public class CRSynEvent : MonoBehaviour
{
	public static CRSynEvent mInstance;

	public const byte EV_PROP_CREATE = 11;
	public const byte EV_PROP_DESTROY = 12;
	public const byte EV_BOX_OPEN = 13;
	public const byte EV_BOX_OPENED = 14;
	public const byte EV_BOMB = 15;
	public const byte EV_VALVE_KNOCK = 16;
	public const byte EV_VALVE_ENABLE = 17;
	public const byte EV_LADDER_ENABLE = 18;

	void Awake()
	{
		mInstance = this;
		PhotonNetwork.OnEventCall += OnEvent;
	}

	void OnDestroy()
	{
		PhotonNetwork.OnEventCall -= OnEvent;
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	/// <summary>
	/// The new prop takes the next dynamic index and joins CRGameInfo.props; the others create the
	/// same type at the same place with that index.
	/// </summary>
	public void GenPropCreateEvent(CRProp prop)
	{
		CRGameInfo info = CRGameInfo.mInstance;
		prop.m_DynamicIndex = info.PropDynamicIndexCount++;
		info.props.Add(prop);
		Vector3 pos = prop.transform.position;
		Quaternion rot = prop.transform.rotation;
		CRMultiplayerManager.RaiseToRoom(EV_PROP_CREATE, new string[] { prop.m_DynamicIndex.ToString(),
			((int)prop.m_Proptype).ToString(), CRMultiplayerManager.Exact(pos.x, pos.y, pos.z),
			CRMultiplayerManager.Exact(rot.x, rot.y, rot.z, rot.w), ((int)prop.m_Propstate).ToString() }, ReceiverGroup.Others);
	}

	/// <summary>
	/// Only props of CRGameInfo.props are shared, since a dynamic index names them.
	/// </summary>
	public void GenPropDestroyEvent(CRProp prop)
	{
		if (CRGameInfo.mInstance.props.Remove(prop))
		{
			CRMultiplayerManager.RaiseToRoom(EV_PROP_DESTROY, prop.m_DynamicIndex.ToString(), ReceiverGroup.Others);
		}
		Destroy(prop.gameObject);
	}

	/// <summary>
	/// Only the Server opens boxes (out of a room, this player): the prop it drops and the box's new
	/// state reach the others.
	/// </summary>
	public void GenProbBoxOpenEvent(CRPropBoxID boxId)
	{
		if (PhotonNetwork.room == null || PhotonNetwork.isMasterClient)
		{
			OpenBox(boxId);
		}
		else
		{
			CRMultiplayerManager.RaiseToRoom(EV_BOX_OPEN, ((int)boxId).ToString(), ReceiverGroup.MasterClient);
		}
	}

	void OpenBox(CRPropBoxID boxId)
	{
		foreach (CRPropBox box in CRGameInfo.mInstance.probBoxs)
		{
			if (box.PropBoxID == boxId && box.PropBoxLifeState == CRLifeState.Live)
			{
				box.GenProp();
				CRMultiplayerManager.RaiseToRoom(EV_BOX_OPENED, ((int)boxId).ToString(), ReceiverGroup.Others);
			}
		}
	}

	public void GenBombInstall(bool on)
	{
		SetBomb(on);
		CRMultiplayerManager.RaiseToRoom(EV_BOMB, on.ToString(), ReceiverGroup.Others);
	}

	void SetBomb(bool on)
	{
		CRGameInfo.mInstance.BombOne = on;
		CRGameInfo.mInstance.mrBombOne.enabled = on;
	}

	public void GenValveKnockEvent(CRValveID valveId)
	{
		KnockValve(valveId);
		CRMultiplayerManager.RaiseToRoom(EV_VALVE_KNOCK, ((int)valveId).ToString(), ReceiverGroup.Others);
	}

	void KnockValve(CRValveID valveId)
	{
		CRValve valve = FindValve(valveId);
		if (valve != null)
		{
			valve.SetDoorValveState();
		}
	}

	public void GenValveEnableEvent(CRValveID valveId)
	{
		EnableValve(valveId);
		CRMultiplayerManager.RaiseToRoom(EV_VALVE_ENABLE, ((int)valveId).ToString(), ReceiverGroup.Others);
	}

	void EnableValve(CRValveID valveId)
	{
		CRValve valve = FindValve(valveId);
		if (valve != null)
		{
			valve.isVisible = true;
		}
	}

	public void GenLadderEnableEvent(CRLadderID ladderId)
	{
		EnableLadder(ladderId);
		CRMultiplayerManager.RaiseToRoom(EV_LADDER_ENABLE, ((int)ladderId).ToString(), ReceiverGroup.Others);
	}

	void EnableLadder(CRLadderID ladderId)
	{
		foreach (CRLadder ladder in CRGameInfo.mInstance.dynamicLadders)
		{
			if (ladder.m_LadderID == ladderId)
			{
				ladder.isVisible = true;
			}
		}
	}

	CRValve FindValve(CRValveID valveId)
	{
		foreach (CRValve valve in CRGameInfo.mInstance.staticValves)
		{
			if (valve.m_ValveID == valveId)
			{
				return valve;
			}
		}
		foreach (CRValve valve in CRGameInfo.mInstance.dynamicValves)
		{
			if (valve.m_ValveID == valveId)
			{
				return valve;
			}
		}
		return null;
	}

	CRProp FindProp(int index)
	{
		foreach (CRProp prop in CRGameInfo.mInstance.props)
		{
			if (prop.m_DynamicIndex == index)
			{
				return prop;
			}
		}
		return null;
	}

	void OnEvent(byte code, object content, int senderId)
	{
		if (CRGameInfo.mInstance == null)
		{
			return;
		}
		switch (code)
		{
		case EV_PROP_CREATE:
			CreateProp((string[])content);
			break;
		case EV_PROP_DESTROY:
			CRProp prop = FindProp(int.Parse((string)content));
			if (prop != null)
			{
				CRGameInfo.mInstance.props.Remove(prop);
				Destroy(prop.gameObject);
			}
			break;
		case EV_BOX_OPEN:
			OpenBox((CRPropBoxID)int.Parse((string)content));
			break;
		case EV_BOX_OPENED:
			foreach (CRPropBox box in CRGameInfo.mInstance.probBoxs)
			{
				if ((int)box.PropBoxID == int.Parse((string)content))
				{
					box.PropBoxLifeState = CRLifeState.Died;
				}
			}
			break;
		case EV_BOMB:
			SetBomb((string)content == "True");
			break;
		case EV_VALVE_KNOCK:
			KnockValve((CRValveID)int.Parse((string)content));
			break;
		case EV_VALVE_ENABLE:
			EnableValve((CRValveID)int.Parse((string)content));
			break;
		case EV_LADDER_ENABLE:
			EnableLadder((CRLadderID)int.Parse((string)content));
			break;
		}
	}

	/// <summary>
	/// A prop already known (from the Server's state) is not created twice.
	/// </summary>
	void CreateProp(string[] fields)
	{
		int index = int.Parse(fields[0]);
		CRGameInfo info = CRGameInfo.mInstance;
		if (FindProp(index) != null)
		{
			return;
		}
		CRProp prop = info.CreateAPropObj((CRPropType)int.Parse(fields[1]), CRMultiplayerManager.ParseVector3(fields[2]));
		prop.transform.rotation = CRMultiplayerManager.ParseQuaternion(fields[3]);
		prop.m_Propstate = (CRPropState)int.Parse(fields[4]);
		prop.m_DynamicIndex = index;
		info.props.Add(prop);
		if (info.PropDynamicIndexCount <= index)
		{
			info.PropDynamicIndexCount = index + 1;
		}
	}
}
