// Placeholder prefabs of 003_ZALDENEX's first-play tutorial: the parts the tutorial's own classes load over the scenes of
// the other areas (Home's tutorial overlay, ...).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Home/UI_Tutorial_Home": HomeUITutorial with its four footer arrows (hunt, arena, bar, card menu), the quest icon's
	/// message and the three backgrounds (black, the character's, the opening's) wired. "Hunt000.prefab": the first
	/// ground's map with its roof spawn points.
	/// </summary>
	internal static class Scenes003Tutorial
	{
		[ModuleInitializer]
		internal static void Register()
		{
			Placeholders.Register("Home/UI_Tutorial_Home", BuildHomeTutorial);
			Placeholders.Register("Hunt000.prefab", BuildHuntMap);
		}

		/// <summary>
		/// The map of the first ground (the tutorial's first hunt plays on it, ParamManager.GetTmHuntList_tutorial): its two
		/// roof spawn points, the second of which the tutorial's last enemy comes from (HEnemyEmitter.GetCreateTutorialPos),
		/// on the ground ahead of the player.
		/// </summary>
		private static void BuildHuntMap(GameObject root)
		{
			for (int i = 0; i < 2; i++)
			{
				GameObject roof = Placeholders.Child(root, "EnemyEmitRoofPos" + i);
				roof.tag = "EnemyEmitRoofPos";
				roof.transform.localPosition = new Vector3(i == 0 ? -4f : 4f, 0f, 13f);
			}
		}

		private static void BuildHomeTutorial(GameObject root)
		{
			Placeholders.Build(root, "Arrow_Hunt", "Arrow_Areana", "Arrow_Bar", "Arrow_Deadman", "QuestIconMes", "QuestIconMesVita",
				"BG_Black:UISprite", "BG_Chara:UISprite", "BG_Opening:UISprite");
			HomeUITutorial tutorial = root.AddComponent<HomeUITutorial>();
			Scenes003Hunt.WireAll(Scenes003Hunt.New(tutorial, "m_Arrows"), root, "_Hunt:Arrow_Hunt", "_Areana:Arrow_Areana",
				"_Bar:Arrow_Bar", "_Deadman:Arrow_Deadman");
			Scenes003Hunt.WireAll(tutorial, root, "m_QuestIconMes:QuestIconMes", "m_QuestIconMesVita:QuestIconMesVita",
				"m_UISprite_Black:BG_Black", "m_UISprite_BG:BG_Chara", "m_UISprite_OpBG:BG_Opening");
		}
	}
}
