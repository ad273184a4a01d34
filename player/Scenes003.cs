// Scene table of 003_ZALDENEX: "Title" (the boot and the new-player registration) and "Home".
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// 003's scenes, holding only what its scripts look up: in "Title" the "App" object that AppMng.BootInit finds
	/// (AppMng, ButtonControl, DialogControl, a SoundMng child and a "Net" child) and the SceneTitle object.
	/// </summary>
	internal static class Scenes003
	{
		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Title", BuildTitle);
		}

		private static void BuildTitle()
		{
			GameObject app = new GameObject("App");
			app.AddComponent<AppMng>();
			app.AddComponent<ButtonControl>();
			app.AddComponent<DialogControl>();
			Child(app, "SoundMng").AddComponent<SoundMng>();
			Child(app, "Net");

			SceneTable.Root("SceneTitle", typeof(SceneTitle));
		}

		/// <summary>A new child object of parent.</summary>
		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}
	}
}
