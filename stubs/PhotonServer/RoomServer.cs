// Stands in for the Photon cloud (master and game servers): a loopback room server over TCP.
// Clients connect with a name and get a player id; outside rooms they get the room list and its
// updates; rooms have a name, custom properties, max players, open and visible flags; the first
// player of a room is its master, the next one takes over when it leaves; events are relayed to
// the room's others, the master or given player ids; joins and leaves are announced.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class RoomServer
{
	class Peer
	{
		public int Id;
		public string Name;
		public TcpClient Tcp;
		public StreamWriter Out;
		public Room Room;
	}

	class Room
	{
		public RoomData Data;
		public List<Peer> Players = new List<Peer>();
		public Peer Master;
	}

	readonly object sync = new object();
	readonly List<Peer> peers = new List<Peer>();
	readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
	TcpListener listener;
	int nextId = 1;

	/// <summary>The port listened on (the one chosen when Start was given 0).</summary>
	public int Port { get; private set; }

	/// <summary>Listens on this machine's loopback address; port 0 takes a free port.</summary>
	public void Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(AcceptLoop) { IsBackground = true, Name = "RoomServer accept" }.Start();
	}

	void AcceptLoop()
	{
		try
		{
			while (true)
			{
				TcpClient tcp = listener.AcceptTcpClient();
				tcp.NoDelay = true;
				Peer p = new Peer { Tcp = tcp, Out = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
				lock (sync)
				{
					p.Id = nextId++;
					peers.Add(p);
				}
				new Thread(() => ReadLoop(p)) { IsBackground = true, Name = "RoomServer peer " + p.Id }.Start();
			}
		}
		catch (Exception)
		{
			// The listening socket failed or closed (the process is ending): no more peers are accepted.
		}
	}

	void ReadLoop(Peer p)
	{
		try
		{
			StreamReader reader = new StreamReader(p.Tcp.GetStream(), new UTF8Encoding(false));
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				RoomMessage m = RoomMessage.Decode(line);
				lock (sync) Handle(p, m);
			}
		}
		catch (Exception)
		{
			// The peer's link broke: it leaves below, as when it closes.
		}
		lock (sync)
		{
			LeaveRoom(p);
			peers.Remove(p);
		}
		p.Tcp.Close();
	}

	void Handle(Peer p, RoomMessage m)
	{
		switch (m.Op)
		{
		case "hello":
			p.Name = m.Name ?? "";
			Send(p, new RoomMessage { Op = "welcome", Actor = p.Id });
			Send(p, RoomList());
			break;
		case "create":
			Create(p, m.Room);
			break;
		case "join":
			Join(p, m.Name);
			break;
		case "leave":
			if (p.Room == null) break;
			LeaveRoom(p);
			Send(p, new RoomMessage { Op = "left" });
			Send(p, RoomList());
			break;
		case "event":
			Relay(p, m);
			break;
		case "ping":
			Send(p, new RoomMessage { Op = "pong", Stamp = m.Stamp });
			break;
		}
	}

	void Create(Peer p, RoomData data)
	{
		string reason = null;
		if (p.Room != null) reason = "already in a room";
		else if (data == null || string.IsNullOrEmpty(data.Name)) reason = "no room name";
		else if (rooms.ContainsKey(data.Name)) reason = "room name taken";
		if (reason != null)
		{
			Send(p, new RoomMessage { Op = "createFailed", Reason = reason });
			return;
		}
		Room r = new Room { Data = data, Master = p };
		if (data.Props == null) data.Props = new Dictionary<string, string>();
		rooms[data.Name] = r;
		Enter(p, r);
	}

	void Join(Peer p, string name)
	{
		Room r;
		string reason = null;
		if (p.Room != null) reason = "already in a room";
		else if (name == null || !rooms.TryGetValue(name, out r)) reason = "room missing";
		else if (!r.Data.Open) reason = "room closed";
		else if (r.Data.MaxPlayers > 0 && r.Players.Count >= r.Data.MaxPlayers) reason = "room full";
		if (reason != null)
		{
			Send(p, new RoomMessage { Op = "joinFailed", Reason = reason });
			return;
		}
		Enter(p, rooms[name]);
	}

	void Enter(Peer p, Room r)
	{
		r.Players.Add(p);
		p.Room = r;
		r.Data.PlayerCount = r.Players.Count;
		SendRoom(r, p, new RoomMessage { Op = "playerJoined", Players = new[] { Player(p) } });
		Send(p, new RoomMessage { Op = "joined", Room = r.Data, Players = r.Players.Select(Player).ToArray(), Master = r.Master.Id });
		SendLobby();
	}

	void LeaveRoom(Peer p)
	{
		Room r = p.Room;
		if (r == null) return;
		p.Room = null;
		r.Players.Remove(p);
		r.Data.PlayerCount = r.Players.Count;
		if (r.Players.Count == 0)
		{
			rooms.Remove(r.Data.Name);
		}
		else
		{
			// The longest-staying player takes over as master.
			if (r.Master == p) r.Master = r.Players[0];
			SendRoom(r, null, new RoomMessage { Op = "playerLeft", Actor = p.Id, Master = r.Master.Id });
		}
		SendLobby();
	}

	void Relay(Peer p, RoomMessage m)
	{
		Room r = p.Room;
		if (r == null) return;
		RoomMessage e = new RoomMessage { Op = "event", Code = m.Code, Text = m.Text, List = m.List, Actor = p.Id };
		foreach (Peer to in r.Players)
		{
			bool send;
			if (m.Targets != null) send = m.Targets.Contains(to.Id);
			else if (m.Receivers == RoomMessage.ToMaster) send = to == r.Master;
			else send = to != p;
			if (send) Send(to, e);
		}
	}

	static PlayerData Player(Peer p)
	{
		return new PlayerData { Id = p.Id, Name = p.Name };
	}

	/// <summary>The visible rooms, with only their lobby-listed properties.</summary>
	RoomMessage RoomList()
	{
		List<RoomData> list = new List<RoomData>();
		foreach (Room r in rooms.Values)
		{
			if (!r.Data.Visible) continue;
			RoomData d = r.Data;
			Dictionary<string, string> props = new Dictionary<string, string>();
			foreach (string key in d.Lobby ?? new string[0])
			{
				if (d.Props.ContainsKey(key)) props[key] = d.Props[key];
			}
			list.Add(new RoomData { Name = d.Name, Props = props, MaxPlayers = d.MaxPlayers, PlayerCount = d.PlayerCount, Open = d.Open, Visible = true });
		}
		return new RoomMessage { Op = "rooms", Rooms = list.ToArray() };
	}

	void SendLobby()
	{
		RoomMessage list = RoomList();
		foreach (Peer p in peers)
		{
			if (p.Room == null && p.Name != null) Send(p, list);
		}
	}

	void SendRoom(Room r, Peer except, RoomMessage m)
	{
		foreach (Peer p in r.Players)
		{
			if (p != except) Send(p, m);
		}
	}

	static void Send(Peer p, RoomMessage m)
	{
		try { p.Out.WriteLine(RoomMessage.Encode(m)); }
		catch (Exception)
		{
			// The peer's link is closed: its ReadLoop ends and removes it.
		}
	}
}
