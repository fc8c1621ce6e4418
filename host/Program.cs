using System;

/// <summary>
/// The host: does Unity's part for the game's scripts. It loads the first scene (the splash, which goes
/// on to the main menu after 2 s of frames) and plays the typed commands of standard input, one a line,
/// until "quit" or the end of the input, each frame taking its fixed step of real time. Logs and command
/// output go to standard output as they come.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine(HostCommands.Usage);
		HostCommands.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			HostCommands.Execute(line);
			if (line.Trim() == "quit")
			{
				break;
			}
		}
	}
}
