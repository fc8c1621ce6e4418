// Stands in for the Photon cloud's server process: starts the loopback RoomServer.
// Port: the first argument, else the port of env CR_ROOM_SERVER ("host:port"), else 5055.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		int port = 5055;
		string setting = Environment.GetEnvironmentVariable("CR_ROOM_SERVER");
		if (args.Length > 0) port = int.Parse(args[0]);
		else if (!string.IsNullOrEmpty(setting) && setting.Contains(":")) port = int.Parse(setting.Substring(setting.LastIndexOf(':') + 1));
		RoomServer server = new RoomServer();
		server.Start(port);
		Console.WriteLine("listening on " + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
