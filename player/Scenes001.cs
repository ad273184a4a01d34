// Scene table of 001_part: test01/test02, 3D_Effect_test01..04 and the model viewer scene Test_en01.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// 001_part's scenes, holding only what its scripts need: the scene switchers; and in "Test_en01" the model
	/// "Test_en01_model" (a blank placeholder whose Animation has the twelve clips the scripts name), MotionViewer (CharAni =
	/// the model's Animation), TestModelPlay, an object with UVanime and a renderer, and "Logger" with PrintStringLogger.
	/// The 3D_Effect scenes change by click (ScenesChange3OrMore) or, in variant "buttons", by GUI buttons (ScenesChangeByBottun).
	/// </summary>
	internal static class Scenes001
	{
		/// <summary>The clips of the placeholder model, in the order TestModelPlay's buttons name them.</summary>
		public static readonly string[] ModelClips =
		{
			"Test_en01_idle01", "Test_en01_idle02", "Test_en01_move01", "Test_en01_move02", "Test_en01_attack01", "Test_en01_attack02",
			"Test_en01_damage01", "Test_en01_damage02", "Test_en01_damage03", "Test_en01_damage04", "Test_en01_dead01", "Test_en01_dead02"
		};

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("test01", () => SceneTable.Root("ScenesChange2Scenes", typeof(ScenesChange2Scenes)));
			SceneTable.Register("test02", () => SceneTable.Root("ScenesChange2Scenes", typeof(ScenesChange2Scenes)));
			for (int i = 1; i <= 4; i++)
			{
				string scene = "3D_Effect_test0" + i;
				SceneTable.Register(scene, () => SceneTable.Root("ScenesChange3OrMore", typeof(ScenesChange3OrMore)));
				SceneTable.Register(scene, () => SceneTable.Root("ScenesChangeByBottun", typeof(ScenesChangeByBottun)), "buttons");
			}
			SceneTable.Register("Test_en01", BuildModelScene);
		}

		private static void BuildModelScene()
		{
			GameObject model = new GameObject("Test_en01_model");
			model.SetActive(false);
			Animation anim = Placeholders.Clips(model, 1f, ModelClips);
			model.SetActive(true);

			SceneTable.Root("MotionViewer", typeof(MotionViewer)).GetComponent<MotionViewer>().CharAni = anim;

			SceneTable.Root("TestModelPlay", typeof(TestModelPlay));

			GameObject uv = new GameObject("UVanime");
			uv.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
			uv.AddComponent<UVanime>();

			SceneTable.Root("Logger", typeof(PrintStringLogger));
		}
	}
}
