// Scene table of 003_ZALDENEX: "CharSelect" (the character icon choice that the arena's option panel opens after icon_get_list).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "CharSelect": "UI_CharSelect" (UIRoot, its UI camera and panel with the icon grid, the decide and back buttons) and the
	/// SceneCharSelect object. Placeholder prefab: one icon of the grid (its thumbnail sprite with CharaIconLoadApply and a
	/// button, the "Frame" of the icon picked with IconFrameApply, the "Lock" and "New" marks).
	/// </summary>
	internal static class Scenes003CharSelect
	{
		private const string PANEL = "Camera/Anchor/Panel";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("CharSelect", BuildCharSelect);
			Placeholders.Register("CharSelect/CharaIcon", ":UISprite,CharaIconLoadApply,BoxCollider,UIButtonMessage,UIButton",
				"Frame:UISprite,IconFrameApply", "Lock", "New");
		}

		private static void BuildCharSelect()
		{
			GameObject ui = SceneTable.Root("UI_CharSelect", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", PANEL + ":UIPanel", PANEL + "/Grid:UIGrid");

			GameObject scene = new GameObject("SceneCharSelect");
			scene.SetActive(false);
			SceneCharSelect sceneCharSelect = scene.AddComponent<SceneCharSelect>();
			Placeholders.Wire(sceneCharSelect, "m_Grid", ui.transform.FindChild(PANEL + "/Grid").GetComponent<UIGrid>());
			Placeholders.Wire(sceneCharSelect, "m_IconPrefab", Placeholders.Load("CharSelect/CharaIcon"));
			Placeholders.Button(ui, PANEL + "/Button_Decide", scene, "BtnDecide");
			Placeholders.Button(ui, PANEL + "/Button_Back", scene, "BtnReturn");
			scene.SetActive(true);
		}
	}
}
