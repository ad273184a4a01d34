// Shared test support for everything that touches the engine stand-in (static, global state).
//
// How to use (all helpers):
//   [Collection(EngineCollection.Name)]            on every test class that uses UnityEngine, the player or game code on it:
//                                                   the collection runs its tests one at a time, never beside each other.
//   StringWriter log = EngineTest.Reset();         fresh engine (no objects, time 0, no input), Debug output captured in `log`,
//                                                   the player's scene table hooked in (Application.LoadLevel works).
//   StringWriter log = EngineTest.Start("test01"); the same, then the scene built from the player's table and its first frame run;
//                                                   drive it with PlayerHost.Execute("click 10 10") etc. or EngineRuntime.RunFrames(n).
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Tests.TestSupport
{
	/// <summary>The xunit collection of engine tests: serial, since the engine runtime is static.</summary>
	[CollectionDefinition(EngineCollection.Name, DisableParallelization = true)]
	public class EngineCollection
	{
		public const string Name = "Engine";
	}

	/// <summary>Resets the engine for a test and captures what it logs.</summary>
	public static class EngineTest
	{
		/// <summary>Clears the engine, hooks in the player's scene table (default variant) and returns the captured log.</summary>
		public static StringWriter Reset()
		{
			EngineRuntime.Reset();
			StringWriter log = new StringWriter();
			EngineRuntime.Output = log;
			SceneTable.Variant = "";
			PlayerHost.Install();
			return log;
		}

		/// <summary>Reset, then start the scene (of the variant) as the player does: build it and run its first frame.</summary>
		public static StringWriter Start(string scene, string variant = "")
		{
			StringWriter log = Reset();
			SceneTable.Variant = variant;
			Assert.True(PlayerHost.Start(scene), "no scene " + scene);
			return log;
		}
	}
}
