// Stands in for the Photon Unity Networking (PUN 1.x) client: PhotonNetwork and its frame-loop
// handler. It talks TCP to the loopback room server (stubs/PhotonServer) whose address is the
// setting CR_ROOM_SERVER ("host:port", default localhost:5055). A reader thread queues what the
// server sends; the "PhotonHandler" object (DontDestroyOnLoad) applies it on its Update and sends the
// PUN callbacks to every active GameObject, as PUN does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class PhotonNetwork
{
	static RoomClient client;
	static bool welcomed;
	static bool disconnectPending;
	static string mPlayerName = "";
	static RoomInfo[] roomList = new RoomInfo[0];
	static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	static int masterId;
	static int lastPing;
	static long nextPingAt;
	internal static PhotonHandler handler;

	/// <summary>Events raised in the room, delivered on the frame loop.</summary>
	public static EventCallback OnEventCall;

	/// <summary>The local player (ID -1 until the server gives one).</summary>
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer(-1, true);

	/// <summary>The room this client is in; null outside rooms.</summary>
	public static Room room { get; private set; }

	/// <summary>True only while the link is up and the server has welcomed this player.</summary>
	public static bool connected { get { return client != null && client.Connected && welcomed; } }

	public static bool insideLobby { get { return connected && room == null; } }

	/// <summary>The players of the room, this one included, in the order they joined.</summary>
	public static PhotonPlayer[] playerList { get { return players.ToArray(); } }

	public static bool isMasterClient { get { return room != null && masterId == player.ID; } }

	/// <summary>Sent to the server in the hello of the next ConnectUsingSettings.</summary>
	public static string playerName
	{
		get { return mPlayerName; }
		set { mPlayerName = value ?? ""; }
	}

	/// <summary>Starts connecting to the room server; OnJoinedLobby follows,
	/// OnDisconnectedFromPhoton when it cannot be reached. False when already connecting or connected.</summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (client != null)
		{
			Debug.Log("PhotonNetwork: ConnectUsingSettings while already connecting or connected");
			return false;
		}
		Reset();
		if (handler == null)
		{
			GameObject go = new GameObject("PhotonHandler");
			UnityEngine.Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
		string address = Environment.GetEnvironmentVariable("CR_ROOM_SERVER");
		if (string.IsNullOrEmpty(address)) address = "localhost:5055";
		int colon = address.LastIndexOf(':');
		string host = colon < 0 ? address : address.Substring(0, colon);
		int port = colon < 0 ? 5055 : int.Parse(address.Substring(colon + 1));
		Debug.Log("PhotonNetwork: connecting to " + host + ":" + port + " (game version " + gameVersion + ")");
		RoomClient c = client = new RoomClient();
		string name = mPlayerName;
		Thread t = new Thread(() => {
			try
			{
				c.Connect(host, port, name);
			}
			catch (Exception e)
			{
				c.Received.Enqueue(new RoomMessage { Op = "closed", Reason = e.Message });
			}
		});
		t.IsBackground = true;
		t.Start();
		return true;
	}

	/// <summary>Closes the link and clears all state, so a new ConnectUsingSettings starts afresh;
	/// OnDisconnectedFromPhoton follows on the next frame.</summary>
	public static void Disconnect()
	{
		if (client == null) return;
		Reset();
		disconnectPending = true;
	}

	/// <summary>Closes the link and forgets the room, players, room list and pending callbacks.</summary>
	internal static void Reset()
	{
		if (client != null) client.Close();
		client = null;
		welcomed = false;
		disconnectPending = false;
		room = null;
		players.Clear();
		roomList = new RoomInfo[0];
		masterId = 0;
		player = new PhotonPlayer(-1, true);
	}

	/// <summary>Last measured round trip to the server, in milliseconds.</summary>
	public static int GetPing()
	{
		if (client != null && client.LastPing >= 0) lastPing = client.LastPing;
		return lastPing;
	}

	public static RoomInfo[] GetRoomList()
	{
		return (RoomInfo[])roomList.Clone();
	}

	/// <summary>Asks for a new room; OnJoinedRoom, or OnPhotonCreateRoomFailed when the name is taken.
	/// Property values are sent as strings; only the keys in propsToListInLobby show in the lobby.</summary>
	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby)
	{
		if (!connected || room != null) return false;
		Dictionary<string, string> props = new Dictionary<string, string>();
		if (customRoomProperties != null)
		{
			foreach (DictionaryEntry e in customRoomProperties) props[e.Key.ToString()] = e.Value == null ? null : e.Value.ToString();
		}
		return client.CreateRoom(roomName, maxPlayers, props, propsToListInLobby, isOpen, isVisible);
	}

	/// <summary>OnJoinedRoom, or OnPhotonJoinRoomFailed when the room is full, closed or missing.</summary>
	public static bool JoinRoom(string roomName)
	{
		if (!connected || room != null) return false;
		return client.JoinRoom(roomName);
	}

	/// <summary>OnLeftRoom, then OnJoinedLobby with the room list.</summary>
	public static void LeaveRoom()
	{
		if (connected && room != null) client.LeaveRoom();
	}

	/// <summary>Sends an event to the room: content is a string, a string[] or null.</summary>
	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (!connected || room == null) return false;
		if (eventContent != null && !(eventContent is string) && !(eventContent is string[]))
		{
			Debug.Log("PhotonNetwork.RaiseEvent: content must be a string, a string[] or null, not " + eventContent.GetType());
			return false;
		}
		if (options == null) options = new RaiseEventOptions();
		int receivers = options.Receivers == ReceiverGroup.MasterClient ? RoomMessage.ToMaster : RoomMessage.ToOthers;
		return client.RaiseEvent(eventCode, eventContent, receivers, options.TargetActors);
	}

	/// <summary>Called by the handler each frame: applies what arrived and sends the callbacks.</summary>
	internal static void Dispatch()
	{
		if (disconnectPending)
		{
			disconnectPending = false;
			Callback("OnDisconnectedFromPhoton", null);
		}
		RoomClient c = client;
		RoomMessage m;
		while (c != null && c == client && c.Received.TryDequeue(out m)) Handle(m);
		if (connected && Environment.TickCount64 >= nextPingAt)
		{
			nextPingAt = Environment.TickCount64 + 1000;
			client.Ping();
		}
	}

	static void Handle(RoomMessage m)
	{
		PhotonPlayer p;
		switch (m.Op)
		{
		case "welcome":
			welcomed = true;
			player = new PhotonPlayer(m.Actor, true);
			client.Ping();
			Callback("OnJoinedLobby", null);
			break;
		case "rooms":
			roomList = Array.ConvertAll(m.Rooms, d => new RoomInfo(d));
			break;
		case "joined":
			room = new Room(m.Room);
			masterId = m.Master;
			players.Clear();
			foreach (PlayerData d in m.Players) players.Add(d.Id == player.ID ? player : new PhotonPlayer(d.Id, false));
			Callback("OnJoinedRoom", null);
			break;
		case "createFailed":
			Debug.Log("PhotonNetwork: create room failed: " + m.Reason);
			Callback("OnPhotonCreateRoomFailed", null);
			break;
		case "joinFailed":
			Debug.Log("PhotonNetwork: join room failed: " + m.Reason);
			Callback("OnPhotonJoinRoomFailed", null);
			break;
		case "left":
			room = null;
			players.Clear();
			masterId = 0;
			Callback("OnLeftRoom", null);
			Callback("OnJoinedLobby", null);
			break;
		case "playerJoined":
			if (room == null) break;
			p = new PhotonPlayer(m.Players[0].Id, false);
			players.Add(p);
			room.playerCount = players.Count;
			Callback("OnPhotonPlayerConnected", p);
			break;
		case "playerLeft":
			p = players.Find(x => x.ID == m.Actor);
			if (room == null || p == null) break;
			players.Remove(p);
			room.playerCount = players.Count;
			masterId = m.Master;
			Callback("OnPhotonPlayerDisconnected", p);
			break;
		case "event":
			if (OnEventCall != null) OnEventCall(m.Code, m.Content, m.Actor);
			break;
		case "closed":
			Debug.Log("PhotonNetwork: disconnected" + (m.Reason != null ? ": " + m.Reason : ""));
			Reset();
			Callback("OnDisconnectedFromPhoton", null);
			break;
		}
	}

	/// <summary>Sends a PUN callback to every active GameObject (each MonoBehaviour that has it).</summary>
	static void Callback(string method, object arg)
	{
		foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
		{
			go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>Runs PhotonNetwork's dispatch on the frame loop; destroying it (Engine.Reset) drops the link.</summary>
public class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Dispatch();
	}

	void OnDestroy()
	{
		if (PhotonNetwork.handler != this) return;
		PhotonNetwork.handler = null;
		PhotonNetwork.Reset();
	}
}
