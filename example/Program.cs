// The start: `dotnet run --project example [--scene NAME] [--server URL] [--address \"CN|Guangdong|Shenzhen\"]`, then one command a line on standard input.
using System;

public static class Program
{
	public static int Main (string[] args)
	{
		string scene = "SplashScene", server = null;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args [i] == "--scene") scene = args [++i];
			else if (args [i] == "--server") server = args [++i];
			else if (args [i] == "--address") AndroidActivity.Address = args [++i];
		GameHost host = new GameHost (Console.Out);
		host.Start (scene, server);
		for (string line; (line = Console.ReadLine ()) != null;)
			if (!host.Execute (line)) return 0;
		host.Execute ("quit");
		return 0;
	}
}
