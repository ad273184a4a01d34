// Scene table of 003_ZALDENEX, the system scene "Reboot" (SceneReboot), which every error path of the game ends in.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Reboot": the SceneReboot object, which clears the scene assets and the app objects and loads a fresh "Title".
	/// </summary>
	internal static class Scenes003System
	{
		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Reboot", BuildReboot);
		}

		private static void BuildReboot()
		{
			SceneTable.Root("SceneReboot", typeof(SceneReboot));
		}
	}
}
