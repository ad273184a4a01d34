// Scene table of 003_ZALDENEX's debug and test scenes: "DScene_Assets" (the asset viewers), "HuntTest" (SceneHuntTest) and
// "MultiMapEditor" (SceneMultiMapEditor, the multi hunt map editor).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The debug scenes, started by name as a developer starts them in the editor, holding only what their scripts look up.
	/// "DScene_Assets": the app object whose local settings the field viewer reads (ZALDENEXApp, without the boot), the UI
	/// camera that takes the touches, the 3D camera the viewer turns (DS_HuntFieldViewerInput) and the two banner views.
	/// "HuntTest": SceneHuntTest with two blank enemy models (EN) and two blank backgrounds (BG). "MultiMapEditor":
	/// SceneMultiMapEditor with its menu (the menu and edit button rows, the tool labels, the shelter and wave lists, the
	/// operation id and height inputs), the edit controller, the route check, the 3D camera, the shelter and line roots, and the
	/// field's floor that the square under the pointer is found on. Placeholder prefabs: the editor's square info window, square
	/// panel, grid line, route point and the ten shelters.
	/// </summary>
	internal static class Scenes003Debug
	{
		private const string MENU = "Camera/Menu";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("DScene_Assets", BuildAssets);
			SceneTable.Register("HuntTest", BuildHuntTest);
			SceneTable.Register("MultiMapEditor", BuildMapEditor);

			Placeholders.Register("MapMultiHunt/Map/SquareInfoWindow", root =>
			{
				Placeholders.Build(root, "Position/Label:UILabel");
				Placeholders.WireAll(root.AddComponent<MultiMapUISquareInfoWindow>(), root, "_LabelInfo:Position/Label", "_Position:Position");
			});
			Placeholders.Register("MapMultiHunt/Map/Panel", ":MeshRenderer");
			Placeholders.Register("MapMultiHunt/Map/Line");
			Placeholders.Register("MapMultiHunt/Map/Point", root =>
			{
				Placeholders.Build(root, "Text:TextMesh");
				Placeholders.Wire(root.AddComponent<MultiMapPointObject>(), "_TextMeshPoint", Placeholders.Find<TextMesh>(root, "Text"));
			});
			for (int i = 0; i < 10; i++)
			{
				Placeholders.Register("MultiHunt/Hunt/Shelter" + i);
			}
		}

		private static void BuildAssets()
		{
			BuildApp();
			GameObject ui = SceneTable.Root("UI_Assets", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor/Panel:UIPanel",
				"Camera/Anchor/Panel/DSUI_AreanaBannerView/Sprite:UISprite", "Camera/Anchor/Panel/DSUI_CampaignBannerView/Sprite:UISprite");
			WireBanner(ui, "Camera/Anchor/Panel/DSUI_AreanaBannerView", typeof(DSUI_AreanaBannerView));
			WireBanner(ui, "Camera/Anchor/Panel/DSUI_CampaignBannerView", typeof(DSUI_CampaignBannerView));

			GameObject camera = SceneTable.Root("Camera3D", typeof(Camera));
			GameObject viewer = new GameObject("DS_HuntFieldViewer");
			viewer.SetActive(false);
			Placeholders.Wire(viewer.AddComponent<DS_HuntFieldViewerInput>(), "_3DCamera", camera.GetComponent<Camera>());
			viewer.SetActive(true);
		}

		/// <summary>
		/// The app object as the title leaves it for the debug menu that opens these scenes ("App" as in "Title", through
		/// AppMng.BootInit as SceneTitle does), without the boot's downloads: ZALDENEXApp is disabled before its Start.
		/// </summary>
		private static void BuildApp()
		{
			GameObject app = new GameObject("App");
			app.AddComponent<AppMng>();
			app.AddComponent<ButtonControl>();
			app.AddComponent<DialogControl>();
			Placeholders.Child(app, "SoundMng").AddComponent<SoundMng>();
			Placeholders.Child(app, "Net");
			AppMng.BootInit();
			ZALDENEXApp.SharedInstance.enabled = false;
		}

		/// <summary>A banner view on the object at path under ui, its sprite list holding the object's "Sprite".</summary>
		private static void WireBanner(GameObject ui, string path, System.Type view)
		{
			GameObject go = ui.transform.FindChild(path).gameObject;
			Component banner = go.AddComponent(view);
			Placeholders.Wire(banner, "_Sprites", new[] { Placeholders.Find<UISprite>(go, "Sprite") });
		}

		private static void BuildHuntTest()
		{
			BuildApp();
			GameObject scene = new GameObject("SceneHuntTest");
			scene.SetActive(false);
			SceneHuntTest test = scene.AddComponent<SceneHuntTest>();
			test.EN = new[] { Prefab("EN0"), Prefab("EN1") };
			test.BG = new[] { Prefab("BG0"), Prefab("BG1") };
			scene.SetActive(true);
		}

		/// <summary>A blank prefab (out of the scene) that a scene file would reference.</summary>
		private static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			EngineRuntime.MarkAsset(prefab);
			return prefab;
		}

		private static void BuildMapEditor()
		{
			GameObject ui = SceneTable.Root("UI_MapEditor", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", MENU + "/Button_Settings/Label:UILabel");
			GameObject menu = Placeholders.Child(ui, MENU);
			menu.SetActive(false);
			MultiMapMenuView view = menu.AddComponent<MultiMapMenuView>();
			Placeholders.Wire(menu.AddComponent<MultiMapMenuCtrl>(), "_View", view);
			Placeholders.Wire(view, "_Camera2D", ui.transform.FindChild("Camera").GetComponent<Camera>());
			Placeholders.Wire(view, "_MenuRoot", Placeholders.Child(menu, "MenuRoot"));
			Placeholders.Wire(view, "_EditRoot", Placeholders.Child(menu, "EditRoot"));
			Placeholders.Button(menu, "Button_Settings", menu, "OnSettings");
			Placeholders.Wire(view, "_SettingLabel", Placeholders.Find<UILabel>(menu, "Button_Settings/Label"));
			string[] menuButtons = { "Button_Create:OnCreate", "Button_Save:OnSave", "Button_Load:OnLoad", "Button_Reroute:OnReroute" };
			foreach (string button in menuButtons)
			{
				string[] b = button.Split(':');
				Placeholders.Button(menu, "MenuRoot/" + b[0], menu, b[1]);
			}
			// The tool buttons, each with the label the view colours when its tool is chosen.
			string[] toolButtons =
			{
				"Button_Pop:OnSetPop:_PopLabel", "Button_PopSetting:OnSetPopSetting:_PopSettingLabel", "Button_BanMove:OnSetBanMove:_BanMoveLabel",
				"Button_Upland:OnSetUpland:_UplandLabel", "Button_Remove:OnSetRemove:_RemoveLabel", "Button_Scroll:OnSetScroll:_CameraLabel"
			};
			foreach (string button in toolButtons)
			{
				string[] b = button.Split(':');
				Placeholders.Button(menu, "EditRoot/" + b[0], menu, b[1]);
				Placeholders.Wire(view, b[2], Placeholders.Child(menu, "EditRoot/" + b[0] + "/Label").AddComponent<UILabel>());
			}
			Placeholders.Wire(view, "_ShelterPopupList", Placeholders.PopupList(menu, "MenuRoot/Popup_Shelter"));
			Placeholders.Wire(view, "_WavePopupList", Placeholders.PopupList(menu, "MenuRoot/Popup_Wave"));
			Placeholders.Wire(view, "_InputOperationID", Placeholders.TextInput(menu, "MenuRoot/Input_OperationID"));
			UIInput height = Placeholders.TextInput(menu, "EditRoot/Input_Height");
			// The height a painted square gets; the scene file's text is a number (the model parses it).
			height.text = "0";
			Placeholders.Wire(view, "_HeightLabel", height.label);
			menu.SetActive(true);

			GameObject camera3D = SceneTable.Root("Camera3D", typeof(Camera));
			GameObject shelterPos = SceneTable.Root("MapShelterPos");
			GameObject linePos = SceneTable.Root("LinePos");
			// The field's floor, under the 50 x 50 squares (x -25..25, z 0..50), for the ray that finds the square under the pointer.
			BoxCollider floor = SceneTable.Root("Floor", typeof(BoxCollider)).GetComponent<BoxCollider>();
			floor.center = new Vector3(0f, -0.5f, 25f);
			floor.size = new Vector3(50f, 1f, 50f);

			GameObject scene = new GameObject("SceneMultiMapEditor");
			scene.SetActive(false);
			SceneMultiMapEditor editor = scene.AddComponent<SceneMultiMapEditor>();
			Placeholders.Wire(editor, "_MenuCtrl", menu.GetComponent<MultiMapMenuCtrl>());
			Placeholders.Wire(editor, "_EditCtrl", SceneTable.Root("MultiMapEditCtrl", typeof(MultiMapEditCtrl)).GetComponent<MultiMapEditCtrl>());
			Placeholders.Wire(editor, "_AITest", SceneTable.Root("MultiMapAITest", typeof(MultiMapAITest)).GetComponent<MultiMapAITest>());
			Placeholders.Wire(editor, "_Camera3D", camera3D.GetComponent<Camera>());
			Placeholders.Wire(editor, "_MapShelterPos", shelterPos);
			Placeholders.Wire(editor, "_LinePos", linePos);
			scene.SetActive(true);
		}
	}
}
