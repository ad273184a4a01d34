// Scene table of 003_ZALDENEX's missions: "Mission" (walking a started mission quest's dungeon) and Home's mission arrow.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The mission scene and its placeholder prefabs, holding only what its scripts look up. "Mission": "UI_MissionVer2" (UIRoot,
	/// its UI camera and panel with the 3D buttons' colliders, the event UI "UI_Event2D" and the room background), "MBG01" (the
	/// field: MissionFieldMng with its light, camera and enemy camera, the 3D button models, the enemy), "RoomScr" (the 2D
	/// enemy), "UI_Mission_SystemWindow" and the Scene_Mission object. Placeholder prefabs: Home's mission arrow and the map
	/// "Mission000" (the corridor block the field copies, with the children each block kind switches).
	/// </summary>
	internal static class Scenes003Mission
	{
		private const string PANEL = "Camera/Panel";

		/// <summary>The 3D button colliders MUI3DBtnMng.Init looks up under the panel's UI_3DBtn, in its order.</summary>
		private static readonly string[] BUTTONS =
		{
			"Btn_Walk", "Btn_WalkStair", "Btn_WalkStraight", "Btn_DoorL", "Btn_DoorLB", "Btn_DoorR", "Btn_DoorRB",
			"Btn_JunctionL", "Btn_JunctionLArrow", "Btn_JunctionR", "Btn_JunctionRArrow"
		};

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Mission", BuildMission);

			// Home's arrow over a building with a started mission quest (Home3DArrow adds its collider and button).
			Placeholders.Register("Home/MissionArrow", "quest_arrow:Animation", "champaign_arrow:Animation");
			// The map of the ruins: one corridor block with the parts the field controllers switch on and off.
			Placeholders.Register("Mission000.prefab", "d_junction", "d_dead_end", "d_goal", "d_stair_down", "d_stair_up", "d_passage");
		}

		/// <summary>"Mission": the UI root, the field, the 2D enemy, the system window and the Scene_Mission object.</summary>
		private static void BuildMission()
		{
			GameObject ui = SceneTable.Root("UI_MissionVer2", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", PANEL + ":UIPanel,BoxCollider");
			GameObject panel = Placeholders.Child(ui, PANEL);
			foreach (string button in BUTTONS)
			{
				Placeholders.Build(panel, "UI_3DBtn/" + button + ":BoxCollider");
			}
			Placeholders.Build(panel, "UI_Event2D/ItemCoin", "UI_Event2D/ItemEvGimmick", "UI_Event2D/BtnCoin",
				"UI_Event2D/SkipBattle:UIPanel", "UI_Event2D/CoinTossEnd:UIPanel", "RoomBG:UIPanel", "RoomBG/m_bg01_room00:UISprite");
			GameObject event2D = Placeholders.Child(panel, "UI_Event2D");
			MEventUIMng eventUI = event2D.AddComponent<MEventUIMng>();
			Placeholders.Wire(eventUI, "_ItemCoinObj", Placeholders.Child(event2D, "ItemCoin"));
			Placeholders.Wire(eventUI, "_ItemEvGimmickObj", Placeholders.Child(event2D, "ItemEvGimmick"));
			Placeholders.Wire(eventUI, "_BtnCoinObj", Placeholders.Child(event2D, "BtnCoin"));
			Placeholders.Wire(eventUI, "_SkipBattleObj", Placeholders.Find<UIPanel>(event2D, "SkipBattle"));
			Placeholders.Wire(eventUI, "_CoinTossEndObj", Placeholders.Find<UIPanel>(event2D, "CoinTossEnd"));
			Placeholders.Child(panel, "RoomBG").AddComponent<MUIRoomBGMng>();

			GameObject field = SceneTable.Root("MBG01");
			Placeholders.Build(field, "BGLight:Light", "Camera:Camera", "Camera/EnemyCamera:Camera", "Mdl_Btn/arrow_rootC", "Mdl_Btn/door_L",
				"Mdl_Btn/door_R", "Mdl_Btn/arrow_rootL", "Mdl_Btn/arrow_rootR", "Mdl_Btn/arrow_up", "Mdl_Enemy/Shadow");
			field.AddComponent<MissionFieldMng>();
			MEnemyAnimMng enemy = Placeholders.Child(field, "Mdl_Enemy").AddComponent<MEnemyAnimMng>();
			Placeholders.Build(SceneTable.Root("RoomScr"), "Mdl_Enemy:MEnemyAnim2DMng");
			SceneTable.Root("UI_Mission_SystemWindow");

			GameObject scene = new GameObject("Scene_Mission");
			scene.SetActive(false);
			SceneMission sceneMission = scene.AddComponent<SceneMission>();
			sceneMission.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			MUIEffectMng effects = sceneMission.EffectMng;
			Placeholders.Wire(effects, "m_Direction", scene.AddComponent<MUIDirectionMng>());
			M3DDirectionMng direction3D = new M3DDirectionMng();
			Placeholders.Wire(direction3D, "_enmAnimMng", enemy);
			Placeholders.Wire(effects, "m_Direction3D", direction3D);
			scene.SetActive(true);
		}
	}
}
