// Stands in for the Photon Unity Networking (PUN 1.x) client's data types: Photon.MonoBehaviour,
// RoomInfo, Room, PhotonPlayer, RaiseEventOptions, ReceiverGroup and the event callback delegate.
using System.Collections;
using System.Collections.Generic;

namespace Photon
{
	/// <summary>Base of network-aware scripts; it receives the Photon callbacks like any MonoBehaviour.</summary>
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
	}
}

/// <summary>Delivered on the frame loop for each event another player raised.</summary>
public delegate void EventCallback(byte eventCode, object content, int senderId);

public enum ReceiverGroup { Others, MasterClient }

public class RaiseEventOptions
{
	/// <summary>Player ids to send to; when set, Receivers is not used.</summary>
	public int[] TargetActors;
	public ReceiverGroup Receivers = ReceiverGroup.Others;
}

/// <summary>A room as listed in the lobby (only its lobby-listed custom properties) or joined.
/// Custom property values travel as strings.</summary>
public class RoomInfo
{
	public string name { get; internal set; }
	public Hashtable customProperties { get; internal set; }
	public int maxPlayers { get; internal set; }
	public int playerCount { get; internal set; }

	internal RoomInfo(RoomData d)
	{
		name = d.Name;
		customProperties = new Hashtable();
		if (d.Props != null)
		{
			foreach (KeyValuePair<string, string> p in d.Props) customProperties[p.Key] = p.Value;
		}
		maxPlayers = d.MaxPlayers;
		playerCount = d.PlayerCount;
	}
}

/// <summary>The room this client is in (PhotonNetwork.room).</summary>
public class Room : RoomInfo
{
	internal Room(RoomData d) : base(d)
	{
	}
}

public class PhotonPlayer
{
	/// <summary>Player id given by the server (-1 before connecting).</summary>
	public int ID { get; private set; }
	public bool isLocal { get; private set; }

	internal PhotonPlayer(int id, bool isLocal)
	{
		ID = id;
		this.isLocal = isLocal;
	}
}
