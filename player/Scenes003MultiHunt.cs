// Placeholder prefabs of 003_ZALDENEX's multiplay hunt and result: the parts the MultiPlay scene instantiates once the hunt
// starts (the hunt scene, the player's guns and sight, the member, timer, wave and reward displays, the jingles, the enemies)
// and the result scene.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The multiplay hunt's and result's placeholder prefabs, holding only what their scripts look up. "MultiHunt/Hunt/SceneMultiHunt":
	/// the SceneMultiHunt object with its view, stage and the lag simulation object it destroys.
	/// </summary>
	internal static class Scenes003MultiHunt
	{
		private const string HUNT = "MultiHunt/Hunt/";

		[ModuleInitializer]
		internal static void Register()
		{
			Placeholders.Register(HUNT + "SceneMultiHunt", root =>
			{
				Placeholders.Build(root, "LagSimulation:PhotonLagSimulationGui");
				SceneMultiHuntView view = root.AddComponent<SceneMultiHuntView>();
				MHStageCtrl stage = root.AddComponent<MHStageCtrl>();
				SceneMultiHunt hunt = root.AddComponent<SceneMultiHunt>();
				Placeholders.Wire(hunt, "_View", view);
				Placeholders.Wire(hunt, "_StageCtrl", stage);
				Placeholders.Wire(hunt, "m_PhotonLagSimulation", Placeholders.Find<PhotonLagSimulationGui>(root, "LagSimulation"));
			});
		}
	}
}
