// Entry point of the player: dotnet run --project player -- <Scene> [variant]; reads commands on standard input until quit or EOF.
using System;
using UnityEngine;

namespace Player
{
	/// <summary>Starts the named scene and feeds the commands read on standard input to PlayerHost.</summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: player <Scene> [variant]");
				Console.Error.WriteLine("scenes: " + string.Join(", ", SceneTable.Names()));
				return 2;
			}
			if (args.Length > 1)
			{
				SceneTable.Variant = args[1];
			}
			if (!PlayerHost.Start(args[0]))
			{
				Console.Error.WriteLine("scenes: " + string.Join(", ", SceneTable.Names()));
				return 1;
			}
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				if (!PlayerHost.Execute(line))
				{
					break;
				}
			}
			EngineRuntime.ApplicationQuit();
			EngineRuntime.Output.Flush();
			return 0;
		}
	}
}
