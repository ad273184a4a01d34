// Scene table of 003_ZALDENEX: "Title" (the boot and the new-player registration) and "Home" ("Azito" is in Scenes003Azito.cs).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// 003's scenes and placeholder prefabs, holding only what its scripts look up. "Title": the "SmartBeat" object
	/// (SmartBeatBehaviour, which SmartBeatBehaviour.Init finds), the "App" object that
	/// AppMng.BootInit finds (AppMng, ButtonControl, DialogControl, a SoundMng child and a "Net" child), the SceneTitle
	/// object (INFO_BAR = the info bar placeholder) and "UI_Title" (UIRoot, its UI camera and panel, the title view
	/// Screen02_Title and the registration view Screen03_User with the parts their fields name). "Home": "UI_Home" (its UI
	/// camera, the panel HomeUIMng finds with "Cover" and "Video_Noizu", the header and mission-name anchors), "Home_3DMap"
	/// (the "Map" the map prefab goes under, with "Building", and "MAP_BASE" with the map camera) and the SceneHome object.
	/// Placeholder prefabs: the boot progress screen, the info bar, the start-mode selection, the login bonus and login
	/// campaign views, Home's shortcut panel, footer, channel anchor, header and mission marker, and the system dialogs (their
	/// message label).
	/// </summary>
	internal static class Scenes003
	{
		private const string UI_PANEL = "Camera/Anchor/Panel";

		private const string API_PATH = "/game/api/";

		[ModuleInitializer]
		internal static void Register()
		{
			WWW.Requested = PrintApiCall;
			SceneTable.Register("Title", BuildTitle);
			SceneTable.Register("Home", BuildHome);

			Placeholders.Register("Boot/BootProgress",
				":BootProgress",
				"Progress Bar:UISlider", "Progress Bar/Background",
				"Tick_Walk_Anime:TweenPosition,TweenPosition", "Tick_Walk_Anime/Tick_Walk:ParticleSystem",
				"Tick_Death_Anime", "Tick_Death_Blood",
				"Text_Download:UILabel", "Text_WiFi:UILabel", "Label_Persent:UILabel", "Sprite_Black:UISprite");
			// Dialog_SystemBase.SetMessage writes the message into the dialog's label.
			foreach (string dialog in new[] { "Dialog_SystemOk", "Dialog_SystemYesNo" })
			{
				Placeholders.Register("Common/UI/" + dialog, "Label_Message:UILabel");
			}
			Placeholders.Register("Title/TUI_StartmodeSelect", root =>
			{
				Placeholders.Child(root, "Anchor/Panel").AddComponent<UIPanel>();
				TUIStartmodeSelectDisp disp = root.AddComponent<TUIStartmodeSelectDisp>();
				Placeholders.Wire(disp, "btn_NewGame", Placeholders.Button(root, "Anchor/Panel/btn_NewGame", root, "onNewGame"));
				Placeholders.Wire(disp, "btn_ConvStart", Placeholders.Button(root, "Anchor/Panel/btn_ConvStart", root, "onConvStart"));
			});
			Placeholders.Register("Title/TUI_LoginBonus", root =>
			{
				Placeholders.Build(root, ":TUILoginBonus", "Card/Label_Card:UILabel", "Bonus/Label_Day:UILabel");
				Placeholders.Button(root, "Bonus/Button_OK", root, "Btn_OK");
				Placeholders.Button(root, "Bonus/Button_Present", root, "Btn_Present");
			});
			// The login campaign's present (TUILoginCampaign): its title, message and first content, and the OK button.
			Placeholders.Register("Title/TUI_LoginCampaign", root =>
			{
				Placeholders.Build(root, ":TUILoginCampaign", "Label_Title:UILabel", "Label_Message:UILabel", "Label_Item:UILabel");
				Placeholders.Button(root, "Button_OK", root, "Btn_OK");
			});
			Placeholders.Register("Common/UI_ShortCutR", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Offset:TweenPosition",
					"Anchor/Offset/Label_PresentNo:UILabel", "Anchor/Offset/Present_Batch:UISprite",
					"Anchor/Offset/Label_MailNo:UILabel", "Anchor/Offset/Mail_Batch:UISprite",
					"Anchor/Offset/Team_Batch:UISprite", "Anchor/Offset/Team_Batch_Ex:UISprite");
				Placeholders.Button(root, "Anchor/Offset/Button_Mail", root, "onMail");
				Placeholders.Button(root, "Anchor/Offset/Button_Present", root, "onPresent");
				Placeholders.Button(root, "Anchor/Offset/Button_Team", root, "onTeam");
				Placeholders.Button(root, "Anchor/Offset/Button_Exit", root, "onExit");
				UIShortCutRView view = root.AddComponent<UIShortCutRView>();
				Placeholders.Wire(view, "_Anchor", Placeholders.Find<UIAnchor>(root, "Anchor"));
				Placeholders.Wire(view, "_TeamButtonObject", root.transform.FindChild("Anchor/Offset/Button_Team").gameObject);
				Placeholders.Wire(root.AddComponent<UIShortCutR>(), "_View", view);
			});
			Placeholders.Register("Common/UI/UIFooter", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Offset:TweenPosition", "Anchor/Offset/QuestIcon/icon_mission:UISprite");
				// In UIFooterView.EButton order; the footer takes the buttons' messages (no target of their own).
				string[] buttons = { "Button_hunt:onHunt", "Button_colosseum:onColosseum", "Button_bar:onBar", "Button_deadman:onDeadman", "Button_multi:onMultiPlay", "Button_access:onAccess" };
				UIFooterButton[] footerButtons = new UIFooterButton[buttons.Length];
				for (int i = 0; i < buttons.Length; i++)
				{
					string[] button = buttons[i].Split(':');
					GameObject go = Placeholders.Button(root, "Anchor/Offset/" + button[0], null, button[1]).gameObject;
					Placeholders.Build(go, "Batch/Label_BatchNO:UILabel", "Text_Tickets:UISprite");
					footerButtons[i] = go.AddComponent<UIFooterButton>();
					Placeholders.Wire(footerButtons[i], "_Batch", go.transform.FindChild("Batch").gameObject);
				}
				UIFooterView view = root.AddComponent<UIFooterView>();
				Placeholders.Wire(view, "_Buttons", footerButtons);
				Placeholders.Wire(view, "_QuestIcon", Placeholders.Child(root, "Anchor/Offset/QuestIcon").AddComponent<UIFooterQuestIcon>());
				Placeholders.Wire(root.AddComponent<UIFooter>(), "_View", view);
			});
			Placeholders.Register("Common/UIChannel", "Anchor:UIAnchor");
			Placeholders.Register("Common/UI/UIHeader", root =>
			{
				Placeholders.Build(root, "Left_Anchor_Mony/num_money:UILabel", "Coin/num_coin:UILabel",
					"Right_Anchor_energy/energy/num_energy:UILabel", "Right_Anchor_energy/energy/num_energy_max:UILabel",
					"Right_Anchor_energy/energy/num_recover_time:UILabel", "Right_Anchor_energy/energy/Icon_ApOver",
					"Right_Anchor_energy/UseEnergy/num_usepower");
				// The coin shop and recovery buttons send to the header (UIHeader goes on the root).
				Placeholders.Button(root, "Coin/Button_pay", root, "DidTapPay");
				Placeholders.Button(root, "Right_Anchor_energy/Button_recover", root, "DidTapRecover");
			});
			Placeholders.Register("Home/Mission_Marker", root =>
			{
				Placeholders.Build(root, "QuestMarker:HUIMissionCursor", "QuestMarker/Text_m_quest:UISprite",
					"CampaignMarker:HUIMissionCursor", "CampaignMarker/Text_m_campaing:UISprite");
				HUIMissionMarkerMng marker = root.AddComponent<HUIMissionMarkerMng>();
				Placeholders.Wire(marker, "QuestMarker", Placeholders.Find<HUIMissionCursor>(root, "QuestMarker"));
				Placeholders.Wire(marker, "CampaignMarker", Placeholders.Find<HUIMissionCursor>(root, "CampaignMarker"));
			});
			Placeholders.Register("Scene/InfoBar",
				":UIInfobar,UIInfobarScroll",
				"Right_Anchor_Battery:UIAnchor", "Right_Anchor_Battery/Button_Back:UIButton",
				"Right_Anchor_Battery/battery/icon_battery_1", "Right_Anchor_Battery/battery/icon_battery_2",
				"Right_Anchor_Battery/battery/icon_battery_3",
				"Right_Anchor_Battery/text_line name:UILabel", "Right_Anchor_Battery/time_connect time:UILabel",
				"Left_Anchor_Recent:UIAnchor", "Left_Anchor_Recent/Panel:UIPanel", "Left_Anchor_Recent/Panel/Label:UILabel");
		}

		private static void BuildTitle()
		{
			// The crash reporter's object, which AppMng.BootInit finds through SmartBeatBehaviour.Init.
			SceneTable.Root("SmartBeat", typeof(SmartBeat.SmartBeatBehaviour));
			GameObject app = new GameObject("App");
			app.AddComponent<AppMng>();
			app.AddComponent<ButtonControl>();
			app.AddComponent<DialogControl>();
			Placeholders.Child(app, "SoundMng").AddComponent<SoundMng>();
			Placeholders.Child(app, "Net");

			GameObject ui = UIRootObject("UI_Title");
			GameObject panel = Placeholders.Child(ui, UI_PANEL);

			GameObject title = Placeholders.Child(panel, "Screen02_Title");
			TUITitle titleView = title.AddComponent<TUITitle>();
			Placeholders.Wire(titleView, "m_ButtonGameStart", Placeholders.Button(title, "Button_GameStart", title, "BtnGameStart").GetComponent<UIButtonMessage>());
			Placeholders.Wire(titleView, "m_ButtonCacheClear", Placeholders.Button(title, "Button_CacheClear", title, "BtnCacheClear").GetComponent<UIButtonMessage>());
			Placeholders.Button(title, "Button_Help", title, "BtnHelp");

			GameObject user = Placeholders.Child(panel, "Screen03_User");
			Placeholders.Build(user,
				"NameInput:TweenPosition", "NameInput/Input:UIInput", "NameInput/Input/Label_Name:UILabel",
				"CodeInput:TweenPosition", "CodeInput/Input:UIInput", "CodeInput/Input/Label_Code:UILabel",
				"CodeInput/Label_PlayerName:UILabel",
				"Chara_Dummy:CharaLoadApply");
			Placeholders.Button(user, "NameInput/Button_Next", user, "BtnStart");
			Placeholders.Button(user, "Button_Start_for_Review", user, "BtnStart");
			Placeholders.Find<UIInput>(user, "NameInput/Input").label = Placeholders.Find<UILabel>(user, "NameInput/Input/Label_Name");
			Placeholders.Find<UIInput>(user, "CodeInput/Input").label = Placeholders.Find<UILabel>(user, "CodeInput/Input/Label_Code");
			TUINewRegister register = user.AddComponent<TUINewRegister>();
			Placeholders.Wire(register, "Label_Name", Placeholders.Find<UILabel>(user, "NameInput/Input/Label_Name"));
			Placeholders.Wire(register, "Label_Code", Placeholders.Find<UILabel>(user, "CodeInput/Input/Label_Code"));
			Placeholders.Wire(register, "Label_PlayerName", Placeholders.Find<UILabel>(user, "CodeInput/Label_PlayerName"));
			Placeholders.Wire(register, "NameInputTween", Placeholders.Find<TweenPosition>(user, "NameInput"));
			Placeholders.Wire(register, "CodeInputTween", Placeholders.Find<TweenPosition>(user, "CodeInput"));
			Placeholders.Wire(register, "Button_Next", user.transform.FindChild("NameInput/Button_Next").gameObject);
			Placeholders.Wire(register, "Button_Start_for_Review", user.transform.FindChild("Button_Start_for_Review").gameObject);

			GameObject scene = new GameObject("SceneTitle");
			scene.SetActive(false);
			SceneTitle sceneTitle = scene.AddComponent<SceneTitle>();
			sceneTitle.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			scene.SetActive(true);
		}

		/// <summary>"Home": "UI_Home" (UIRoot, "Camera" and "Camera/Panel"), "Home_3DMap/Map" (where the map goes) and the SceneHome object.</summary>
		private static void BuildHome()
		{
			GameObject ui = SceneTable.Root("UI_Home", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Panel:UIPanel", "Camera/Panel/Cover:BoxCollider", "Camera/Panel/Video_Noizu",
				"Camera/UIHeaderAnchor:UIAnchor", "Camera/MissionMarker_Anchor/MissionMarker_Name/Label_DungeonName:UILabel");
			Placeholders.Build(SceneTable.Root("Home_3DMap"), "Map/Building", "MAP_BASE/Camera/Main Camera:Camera", "MAP_BASE/CameraCenterPos");
			GameObject scene = new GameObject("SceneHome");
			scene.SetActive(false);
			SceneHome sceneHome = scene.AddComponent<SceneHome>();
			sceneHome.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			sceneHome.MISSION_ARROW = Placeholders.Load("Home/MissionArrow");
			sceneHome.MISSION_ARROW_EN = Placeholders.Load("Home/MissionArrow");
			scene.SetActive(true);
		}

		/// <summary>An NGUI root: UIRoot, "Camera" (Camera, UICamera), "Camera/Anchor" and "Camera/Anchor/Panel" (UIPanel).</summary>
		private static GameObject UIRootObject(string name)
		{
			GameObject root = SceneTable.Root(name, typeof(UIRoot));
			Placeholders.Build(root, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", UI_PANEL + ":UIPanel");
			return root;
		}

		/// <summary>Prints each API call the game posts ("[API] user_login").</summary>
		private static void PrintApiCall(string url, bool post)
		{
			int at = url.IndexOf(API_PATH, System.StringComparison.Ordinal);
			if (post && at >= 0)
			{
				string api = url.Substring(at + API_PATH.Length);
				EngineRuntime.Output.WriteLine("[API] " + (api.EndsWith(".php") ? api.Substring(0, api.Length - 4) : api));
			}
		}
	}
}
