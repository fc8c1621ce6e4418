using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with its own PlayerPrefs file, the host's scenes registered and
/// a fixed random seed; scenes are loaded and clicked (OnClick, then one frame) and run frame by frame.
/// </summary>
public abstract class GameTest : IDisposable
{
	static RoomServer sServer;
	readonly List<RoomClient> mRaw = new List<RoomClient>();

	protected GameTest()
	{
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("CR_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "crprefs-" + Guid.NewGuid().ToString("N")));
		Environment.SetEnvironmentVariable("CR_ALBUM_DIR", Path.Combine(Path.GetTempPath(), "cralbum-" + Guid.NewGuid().ToString("N")));
		Engine.Log = s => { };
		Engine.Reset();
		Scenes.RegisterAll();
		UnityEngine.Random.seed = 7;
	}

	public virtual void Dispose()
	{
		foreach (RoomClient c in mRaw) c.Close();
		PhotonNetwork.Disconnect();
		Engine.Reset();
	}

	/// <summary>Starts the loopback room server once for the run and points the game at it.</summary>
	protected static int StartRoomServer()
	{
		if (sServer == null)
		{
			sServer = new RoomServer();
			sServer.Start(0);
		}
		Environment.SetEnvironmentVariable("CR_ROOM_SERVER", "localhost:" + sServer.Port);
		return sServer.Port;
	}

	/// <summary>A second player, Bob, connected to the room server and closed with the test.</summary>
	protected RoomClient Raw()
	{
		var c = new RoomClient();
		c.Connect("localhost", StartRoomServer(), "Bob");
		Assert.NotNull(c.WaitFor("welcome"));
		mRaw.Add(c);
		return c;
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>The object at "Root/Child/..." in the loaded scenes, inactive ones too.</summary>
	protected static GameObject Obj(string path)
	{
		string[] parts = path.Split(new char[] { '/' }, 2);
		foreach (GameObject root in SceneKit.Roots())
		{
			if (root == null || root.name != parts[0]) continue;
			Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
			if (t != null) return t.gameObject;
		}
		return null;
	}

	protected static void Click(string path)
	{
		GameObject go = Obj(path);
		Assert.True(go != null, "no object " + path);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	protected static string Text(string path)
	{
		return Obj(path).GetComponent<UILabel>().text;
	}

	protected static bool Active(string path)
	{
		GameObject go = Obj(path);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>Runs frames until cond holds (network answers come on later frames); false on time-out.</summary>
	protected static bool RunUntil(Func<bool> cond, float seconds = 10f)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!cond())
		{
			if (DateTime.Now > end) return false;
			Engine.Step();
			System.Threading.Thread.Sleep(2);
		}
		return true;
	}
}
