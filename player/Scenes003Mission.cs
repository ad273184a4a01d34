// Scene table of 003_ZALDENEX's missions: "Mission" (walking a started mission quest's dungeon) and Home's mission arrow.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The mission scene and its placeholder prefabs, holding only what its scripts look up. "Mission": "UI_MissionVer2" (UIRoot,
	/// its UI camera and panel with the 3D buttons' colliders (the walk buttons also tell Scene_Mission to walk), the event UI
	/// "UI_Event2D" (with the sprite of an item found) and the room background), "MBG01" (the field: MissionFieldMng with its
	/// light, camera and enemy camera, the 3D button models, the enemy with the place of its corridor model), "RoomScr" (the 2D
	/// enemy), "UI_Mission_SystemWindow" and the Scene_Mission object.
	/// Placeholder prefabs: Home's mission arrow; the map pack's ruins "Mission000" (the corridor block the field copies, with
	/// the parts each block kind switches) and room atlas; the model pack's room zombie and treasure chest; the floor progress
	/// with its rows; the message window, the invisible screen button, the treasure's icon and text, the energy used and the
	/// exp and GP gained; the corridor events' windows (the pit's slider, the sensor's lasers and its screen button, the
	/// shortcut's and the bomb's buttons, the rubble), the camp's, food's and weak room's overlays and the level up.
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
			Placeholders.Register("Home/MissionArrow", root =>
			{
				Placeholders.Clips(Placeholders.Child(root, "quest_arrow"), 0.5f, "Quest_arrow_anim_active", "Quest_arrow_anim_grayout");
				Placeholders.Clips(Placeholders.Child(root, "champaign_arrow"), 0.5f, "Champaign_arrow_anim_active", "Champaign_arrow_anim_gryout");
			});
			// The map of the ruins: one corridor block with the parts the field controllers switch on and off.
			Placeholders.Register("Mission000.prefab", "d_junction", "d_dead_end", "d_goal", "d_stair_down", "d_stair_up", "d_passage/door_L",
				"d_passage/door_R", "d_passage/door_L_mark1", "d_passage/door_R_mark1", "d_passage/door_L_mark2", "d_passage/door_R_mark2",
				"d_passage/variation01", "d_passage/variation02", "d_passage/variation03", "d_passage/variation04");
			// The room background atlas of the ruins (map pack "At_Mission_room00"): one sprite, the room.
			Placeholders.Register("At_Mission_room00.prefab", root =>
			{
				root.AddComponent<UIAtlas>().spriteList.Add(new UIAtlas.Sprite { name = "m_bg01_room00" });
			});
			// The models of the model pack: the zombie of the rooms (its appearing clips) and the treasure chest (under its root).
			Placeholders.Register("en01_mission.prefab", root => Placeholders.Clips(root, 0.5f, "en01_mission02", "en01_mission06", "en01_mission03", "en01_mission04"));
			Placeholders.Register("TreasureV2.prefab", root => Placeholders.Clips(Placeholders.Child(root, "treasure"), 0.5f, "treasure", "treasure_touch", "treasure_open"));
			// The floor progress (MUIFloorProgress is added when it opens): its labels, and the tweened root its rows go under.
			Placeholders.Register("Mission/UIMissionProgress", "Anchor:UIAnchor", "Anchor/Root:TweenPosition", "Anchor/Root/Label_DungeonName:UILabel",
				"Anchor/Root/Label_FloorMax:UILabel", "Anchor/Root/Label_QuestName:UILabel", "Anchor/Root/Label_FloorNum:UILabel",
				"Anchor/Root/Label_percentage:UILabel");
			Placeholders.Register("Mission/Parts/TimeLimit", ":MUITimeLimit", "Label_Hour:UILabel", "Label_Minute:UILabel", "Text_TimeLimit_Comma:UISprite");
			Placeholders.Register("Mission/Parts/target", "Label_Norma:UILabel", "Label_Name:UILabel", "Label_Count:UILabel", "Text_Sla:UISprite",
				"Text_hyphen:UISprite");
			// The invisible button over the screen (MUICommonBtn is added when it opens; a press sends it onEnter).
			Placeholders.Register("Mission/UIMDummyBtn", root =>
			{
				Placeholders.Build(root, "Button:BoxCollider");
				Placeholders.Button(root, "Button", root, "onEnter");
			});
			// The treasure's reward icon flying out of the chest: its sprite, turning, fading in and rising.
			Placeholders.Register("Mission/UITreasureItemIcon", root =>
			{
				Placeholders.Build(root, "Icon:UISprite,YRotAnimation,TweenAlpha,TweenPosition");
				MTreasureItemIcon icon = root.AddComponent<MTreasureItemIcon>();
				Placeholders.Find<YRotAnimation>(root, "Icon")._AnimTime = 0.5f;
				Placeholders.WireAll(icon, root, "m_Anim:Icon", "m_twAlpha:Icon", "m_twPosition:Icon");
			});
			// The treasure's text (MUITextTreasure is added when it opens).
			Placeholders.Register("Mission/UITextTreasure", "Label:UILabel");
			// The HP a step used (UIAddEnergy is added when it opens and fades it out).
			Placeholders.Register("Common/UIUseEnergy", ":UIPanel", "Label:UILabel");
			// The exp and GP a step or a reward gave (MUIExp is added when it opens): a row for each, and the fade that ends it.
			Placeholders.Register("Mission/Effect/MUIExp", root =>
			{
				Placeholders.Build(root, "Panel:UIPanel,TweenAlpha", "Panel/Exp/Label_Exp:UILabel", "Panel/Bolt/Label_Bolt:UILabel");
				TweenAlpha fade = Placeholders.Find<TweenAlpha>(root, "Panel");
				fade.duration = 0.5f;
				fade.eventReceiver = root;
				fade.callWhenFinished = "onEnd";
			});
			// The message window (MUIWnd is added when it opens): its text, and the button that sends onTap to it.
			Placeholders.Register("Mission/MUIWnd", root =>
			{
				Placeholders.Build(root, "Label:UILabel", "Button:BoxCollider");
				Placeholders.Button(root, "Button", root, "onTap");
			});
			// The sensor's screen button (MUIScreenTouch is added when it opens): a press sends it onTap.
			Placeholders.Register("Mission/MUIDispTouch", root =>
			{
				Placeholders.Build(root, "Button:BoxCollider");
				Placeholders.Button(root, "Button", root, "onTap");
			});
			// Overlays with nothing looked up in them (the event's script is added when they open).
			Placeholders.Register("Mission/Effect/MUICamp");
			Placeholders.Register("Mission/Effect/MUIFood");
			Placeholders.Register("Mission/Effect/MUIWeak");
			// The pit (MUIFall is added when it opens): its panel with the collider, and the slider's clear area, needle and bar.
			Placeholders.Register("Mission/Effect/UIFallEvent", root =>
			{
				Placeholders.Build(root, "Panel:UIPanel,BoxCollider", "Panel/Slider:MUIFallSlider");
				Placeholders.WireAll(Placeholders.Find<MUIFallSlider>(root, "Panel/Slider"), root, "m_ClearAreaObj:Panel/Slider/ClearArea",
					"m_SliderObj:Panel/Slider/Needle", "m_BackObj:Panel/Slider/Back");
			});
			// The sensor's lasers (MUILaser is added when it opens): the four lasers, each a beam and its flash with their clips.
			Placeholders.Register("Mission/Effect/UILaser", root =>
			{
				foreach (string laser in new[] { "LaserAnchorR/Laser0", "LaserAnchorL/Laser1", "LaserAnchorR/Laser2", "LaserAnchorL/Laser3" })
				{
					Placeholders.Build(root, "Lasers/" + laser + ":MUIDirectionLaser");
					Placeholders.Clips(Placeholders.Child(root, "Lasers/" + laser + "/laser"), 0.5f, "laser_awake", "laser_idle", "laser_die");
					Placeholders.Clips(Placeholders.Child(root, "Lasers/" + laser + "/laser_eff"), 0.5f, "laser_eff_1");
				}
				Placeholders.Child(root, "Lasers").AddComponent<MUIDirectionLaserMng>();
			});
			// The shortcut (MUIShotcut is added when it opens): the up and down signs, and the use and don't use buttons.
			Placeholders.Register("Mission/Effect/MUIShortcut", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Panel/shortcut_up:UISprite", "Anchor/Panel/shortcut_down:UISprite");
				Placeholders.Buttons(root, root, "Anchor/Panel/Button_use:onUse", "Anchor/Panel/Button_notuse:onNouse");
			});
			// The bomb (MUIMine is added when it opens): the blue and red wires, and the scale tween whose end sends onFinish.
			Placeholders.Register("Mission/Effect/MUIMine", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Panel:UIPanel,BoxCollider", "Anchor/Panel/Bomb:TweenScale");
				Placeholders.Buttons(root, root, "Anchor/Panel/Button_blue:onBlue", "Anchor/Panel/Button_red:onRed");
				Placeholders.Build(root, "Anchor/Panel/Button_blue:UIImageButton", "Anchor/Panel/Button_red:UIImageButton");
				TweenScale scale = Placeholders.Find<TweenScale>(root, "Anchor/Panel/Bomb");
				scale.enabled = false;
				scale.duration = 0.5f;
				scale.eventReceiver = root;
				scale.callWhenFinished = "onFinish";
			});
			// The rubble: its script, the face (its sprite named by the atlas loader), the time bar and the effects of a hit,
			// one a material, each a particle.
			Placeholders.Register("Mission/Effect/UIRubble", root =>
			{
				Placeholders.Build(root, ":MUIRubble,AtlasLoader", "Panel:UIPanel", "Panel/Face:UIButtonScale", "Panel/Face/Sprite:UISlicedSprite",
					"Panel/TimeBar:MUIDirectionTimeBar", "Panel/TimeBar/Bar:UISprite", "Panel/Effect:MUIDirectionRubbleMng");
				Placeholders.WireAll(root.GetComponent<MUIRubble>(), root, "_Sprite:Panel/Face/Sprite");
				Placeholders.Find<MUIDirectionRubbleMng>(root, "Panel/Effect").m_RubbleObj = new[]
				{
					Placeholders.Asset("Rubble_stone", ":ParticleSystem"), Placeholders.Asset("Rubble_wood", ":ParticleSystem"),
					Placeholders.Asset("Rubble_iron", ":ParticleSystem")
				};
			});
			// The level up (MUILevelup is added when it opens): the player's level shown in the label under UI_Player_LVUP.
			Placeholders.Register("Mission/UILevelup", "Panel/UI_Player_LVUP/Label:UILabel");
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
			Placeholders.Build(panel, "UI_Event2D/ItemCoin:UISprite", "UI_Event2D/ItemEvGimmick", "UI_Event2D/BtnCoin",
				"UI_Event2D/SkipBattle:UIPanel", "UI_Event2D/CoinTossEnd:UIPanel", "RoomBG:UIPanel", "RoomBG/m_bg01_room00:UISprite");
			GameObject event2D = Placeholders.Child(panel, "UI_Event2D");
			MEventUIMng eventUI = event2D.AddComponent<MEventUIMng>();
			Placeholders.WireAll(eventUI, event2D, "_ItemCoinObj:ItemCoin", "_ItemEvGimmickObj:ItemEvGimmick", "_BtnCoinObj:BtnCoin", "_SkipBattleObj:SkipBattle",
				"_CoinTossEndObj:CoinTossEnd");
			Placeholders.Child(panel, "RoomBG").AddComponent<MUIRoomBGMng>();

			GameObject field = SceneTable.Root("MBG01");
			Placeholders.Build(field, "BGLight:Light", "Camera:Camera", "Camera/EnemyCamera:Camera", "Mdl_Btn/arrow_rootC", "Mdl_Btn/door_L",
				"Mdl_Btn/door_R", "Mdl_Btn/arrow_rootL", "Mdl_Btn/arrow_rootR", "Mdl_Btn/arrow_up", "Mdl_Enemy/Shadow", "Mdl_Enemy/en01_mission");
			field.AddComponent<MissionFieldMng>();
			MEnemyAnimMng enemy = Placeholders.Child(field, "Mdl_Enemy").AddComponent<MEnemyAnimMng>();
			Placeholders.Build(SceneTable.Root("RoomScr"), "Mdl_Enemy:MEnemyAnim2DMng", "Mdl_Enemy/en01_mission", "Mdl_Enemy/en02_mission");
			SceneTable.Root("UI_Mission_SystemWindow");

			GameObject scene = new GameObject("Scene_Mission");
			scene.SetActive(false);
			SceneMission sceneMission = scene.AddComponent<SceneMission>();
			// The walk buttons also tell the scene to walk on (before the 3D buttons' own message, which MUI3DBtnMng adds).
			foreach (string walk in new[] { "Btn_Walk", "Btn_WalkStair", "Btn_WalkStraight" })
			{
				UIButtonMessage message = Placeholders.Child(panel, "UI_3DBtn/" + walk).AddComponent<UIButtonMessage>();
				message.target = scene;
				message.functionName = "BtnWalk";
			}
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
