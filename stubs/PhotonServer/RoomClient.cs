// Stands in for the Photon client peer: one TCP link to the room server speaking RoomMessage lines.
// The Photon client stand-in (PhotonNetwork) uses it, and tests use it directly as a second player.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class RoomClient
{
	/// <summary>Messages from the server, in arrival order. A lost link adds one message with Op "closed".</summary>
	public readonly ConcurrentQueue<RoomMessage> Received = new ConcurrentQueue<RoomMessage>();
	/// <summary>Player id the server gave in "welcome" (0 before).</summary>
	public int Id { get; private set; }
	/// <summary>Last measured round trip of Ping(), milliseconds (-1 before the first answer).</summary>
	public int LastPing { get; private set; } = -1;
	public bool Connected { get { return connected; } }

	volatile bool connected;
	volatile bool closing;
	TcpClient tcp;
	StreamWriter writer;
	readonly object writeLock = new object();
	readonly SemaphoreSlim arrived = new SemaphoreSlim(0);

	/// <summary>Opens the link (blocking), says hello with the player name and starts the reader thread.
	/// Throws when the server cannot be reached.</summary>
	public void Connect(string host, int port, string name)
	{
		tcp = new TcpClient();
		tcp.NoDelay = true;
		tcp.Connect(host, port);
		if (closing) { tcp.Close(); throw new ObjectDisposedException("RoomClient"); }
		NetworkStream stream = tcp.GetStream();
		writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
		StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
		connected = true;
		Thread t = new Thread(() => ReadLoop(reader)) { IsBackground = true, Name = "RoomClient reader" };
		t.Start();
		Send(new RoomMessage { Op = "hello", Name = name });
	}

	void ReadLoop(StreamReader reader)
	{
		try
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				RoomMessage m = RoomMessage.Decode(line);
				if (m.Op == "welcome") Id = m.Actor;
				// The round trip is taken here, on arrival, so frame timing does not count in it.
				if (m.Op == "pong") LastPing = (int)((Stopwatch.GetTimestamp() - m.Stamp) * 1000 / Stopwatch.Frequency);
				Received.Enqueue(m);
				arrived.Release();
			}
		}
		catch (Exception)
		{
			// The link broke or Close closed it: reported below as a lost link unless closing.
		}
		connected = false;
		if (!closing)
		{
			Received.Enqueue(new RoomMessage { Op = "closed" });
			arrived.Release();
		}
	}

	/// <summary>Sends one message; false when the link is down.</summary>
	public bool Send(RoomMessage m)
	{
		if (!connected) return false;
		try
		{
			lock (writeLock) writer.WriteLine(RoomMessage.Encode(m));
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	public bool Ping()
	{
		return Send(new RoomMessage { Op = "ping", Stamp = Stopwatch.GetTimestamp() });
	}

	/// <summary>Creates a room; maxPlayers 0 means no limit; lobbyProps are the keys listed in the lobby.</summary>
	public bool CreateRoom(string name, int maxPlayers, System.Collections.Generic.Dictionary<string, string> props, string[] lobbyProps, bool open = true, bool visible = true)
	{
		return Send(new RoomMessage { Op = "create", Room = new RoomData { Name = name, MaxPlayers = maxPlayers, Props = props, Lobby = lobbyProps, Open = open, Visible = visible } });
	}

	public bool JoinRoom(string name)
	{
		return Send(new RoomMessage { Op = "join", Name = name });
	}

	public bool LeaveRoom()
	{
		return Send(new RoomMessage { Op = "leave" });
	}

	/// <summary>Raises an event in the room: to targets when given, else to RoomMessage.ToOthers/ToMaster.</summary>
	public bool RaiseEvent(byte code, object content, int receivers = RoomMessage.ToOthers, int[] targets = null)
	{
		RoomMessage m = new RoomMessage { Op = "event", Code = code, Receivers = receivers, Targets = targets };
		m.Content = content;
		return Send(m);
	}

	/// <summary>Takes messages from the queue until one with this op arrives (the others are dropped);
	/// null after timeoutMs.</summary>
	public RoomMessage WaitFor(string op, int timeoutMs = 5000)
	{
		long end = Environment.TickCount64 + timeoutMs;
		while (true)
		{
			RoomMessage m;
			while (Received.TryDequeue(out m))
			{
				if (m.Op == op) return m;
			}
			long left = end - Environment.TickCount64;
			if (left <= 0 || !arrived.Wait((int)left)) return null;
		}
	}

	public void Close()
	{
		closing = true;
		connected = false;
		try { if (tcp != null) tcp.Close(); }
		catch (Exception)
		{
			// The link is already closed: nothing is left to release.
		}
	}
}
