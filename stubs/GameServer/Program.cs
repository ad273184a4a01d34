// Game server stand-in: the console program. Usage: GameServer <port> [seed.json]; runs until it reads "quit" or is interrupted (Ctrl+C);
// "stop" and "start" stop and resume listening (the players are kept); the other console lines are the server's switches
// (GameApi.RunCommand).
using System;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Starts the server on 127.0.0.1 at the port of the command line, with the seed beside the
	/// program unless a seed file is named.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: GameServer <port> [seed.json]");
				return 1;
			}

			GameServerHost host = new GameServerHost(args.Length > 1 ? args[1] : GameServerHost.DefaultSeedPath);
			host.Start(port);
			Console.WriteLine("[GameServer] listening on " + host.Url + " (\"quit\" stops)");

			string line;
			while ((line = Console.ReadLine()) == null || line.Trim() != "quit")
			{
				if (line == null)
				{
					// No console input (started in the background): serve until interrupted.
					Thread.Sleep(Timeout.Infinite);
				}
				else if (line.Trim() == "stop")
				{
					// The players are kept; "start" listens again on the same port.
					host.Stop();
					Console.WriteLine("[GameServer] stopped (\"start\" listens again)");
				}
				else if (line.Trim() == "start")
				{
					host.Start(port);
					Console.WriteLine("[GameServer] listening on " + host.Url);
				}
				else if (line.Trim().Length > 0)
				{
					Console.WriteLine("[GameServer] " + host.Api.RunCommand(line));
				}
			}
			host.Stop();
			return 0;
		}
	}
}
