// Stands in for the Photon cloud's wire protocol: the message framing shared by the loopback room
// server (RoomServer), the Photon client stand-in (PhotonNetwork) and tests (RoomClient).
// One message is one line of UTF-8 JSON ending in '\n'; fields left at their default (null, 0 or false)
// are not written.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// Client to server ops: hello(Name), create(Room), join(Name), leave,
/// event(Code, Text|List, Receivers, Targets), ping(Stamp).
/// Server to client ops: welcome(Actor), rooms(Rooms), joined(Room, Players, Master),
/// createFailed(Reason), joinFailed(Reason), left, playerJoined(Players[0]),
/// playerLeft(Actor, Master), event(Code, Text|List, Actor = sender), pong(Stamp).
/// </summary>
public class RoomMessage
{
	public string Op { get; set; }
	public int Actor { get; set; }
	public string Name { get; set; }
	public string Reason { get; set; }
	public byte Code { get; set; }
	// Event content: Text when it is a string, List when it is a string[], both null for null.
	public string Text { get; set; }
	public string[] List { get; set; }
	// Event receivers when Targets is null: 0 the others, 2 the master.
	public int Receivers { get; set; }
	public int[] Targets { get; set; }
	public long Stamp { get; set; }
	public int Master { get; set; }
	public RoomData Room { get; set; }
	public RoomData[] Rooms { get; set; }
	public PlayerData[] Players { get; set; }

	public const int ToOthers = 0, ToMaster = 2;

	static readonly JsonSerializerOptions options = new JsonSerializerOptions {
		DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault
	};

	public static string Encode(RoomMessage m)
	{
		return JsonSerializer.Serialize(m, options);
	}

	public static RoomMessage Decode(string line)
	{
		return JsonSerializer.Deserialize<RoomMessage>(line, options);
	}

	/// <summary>The event content as the game raised it: a string, a string[] or null.</summary>
	[JsonIgnore]
	public object Content
	{
		get { return Text != null ? (object)Text : List; }
		set { Text = value as string; List = value as string[]; }
	}
}

/// <summary>A room as the server keeps and lists it. Props hold string values; in the lobby list
/// only the keys named in Lobby are sent, inside the room all of them.</summary>
public class RoomData
{
	public string Name { get; set; }
	public Dictionary<string, string> Props { get; set; }
	public string[] Lobby { get; set; }
	public int MaxPlayers { get; set; }
	public int PlayerCount { get; set; }
	public bool Open { get; set; }
	public bool Visible { get; set; }
}

public class PlayerData
{
	public int Id { get; set; }
	public string Name { get; set; }
}
