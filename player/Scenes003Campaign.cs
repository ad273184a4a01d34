// Scene table of 003_ZALDENEX, the team campaign scene "Campaign" (SceneCampaign) and the placeholder prefabs it opens.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Campaign": "UI_Campaign" (UIRoot, its UI camera and "Camera/Anchor/Panel", where CUIMng, the info bar, the event window
	/// and the campaign's views go) and the SceneCampaign object (INFO_BAR = the info bar placeholder). Placeholder prefabs:
	/// the top screen "Campaign/New/UI/Campaign_Top", the quest list, the quest panel and the team panel under
	/// "Campaign/New/UI/", the team-made and campaign-complete directions "Campaign/[Eng/]UI_TeamMake" and
	/// "Campaign/[Eng/]UICampaignComplete", the campaign banner atlas, a team member's profile "Azito/UIAzitoChar" and the
	/// request to a member "Campaign/UITeamRequest".
	/// </summary>
	internal static class Scenes003Campaign
	{
		private const string NEW_UI = "Campaign/New/UI/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Campaign", BuildCampaign);

			// The top screen (CUITop): the host character's texture, the writings with the sign-up/join button and the
			// banner (CUITopWritings' two buttons), and the objects each mode shows or hides.
			Placeholders.Register(NEW_UI + "Campaign_Top", root =>
			{
				Placeholders.Build(root, "Chara_Dummy/chara:UITexture", "Writings/Button/Background:UISprite", "Writings/Button/Text:UISprite,UILocalize",
					"Writings/Banner:BoxCollider", "Writings/Banner/Banner_BG:UISprite",
					"Wait_Campaign_Start", "End", "Close", "Campaign_Shukeityu", "Team_Make");
				GameObject writings = Placeholders.Child(root, "Writings");
				CUITopWritings view = writings.AddComponent<CUITopWritings>();
				Placeholders.Wire(view, "Button", Placeholders.Button(writings, "Button", null, "").GetComponent<UIButtonMessage>());
				Placeholders.Wire(view, "BannerButton", Placeholders.Child(writings, "Banner").AddComponent<UIButtonMessage>());
				root.AddComponent<CUITop>();
			});
			// The quest list (CUIQuestList makes a row a quest): the new/finished tabs and the team button.
			Placeholders.Register(NEW_UI + "Campaign_Quest_List", "Button_New:UIButton", "Button_Finish:UIButton", "Button_Team:UIButton");
			// The quest panel (CUIQuestInfo finds its buttons, labels, icon, stars, rank and reward lines by name).
			Placeholders.Register(NEW_UI + "Campaign_Quest_Info_Group", root =>
			{
				Placeholders.Build(root, "Button_X:UIButton", "scale/Icon_Dummy/Quest_Icon_Dummy:UISprite", "scale/Ontri_Rank/Rank_A:UISprite", "scale/Reward:CUIRewardLabels");
				foreach (string button in new[] { "Button_Break", "Button_Achieved", "Button_Get", "Button_Order", "Button_ReStart", "Button_Reward" })
				{
					Placeholders.Build(root, "scale/" + button + ":UIButton");
				}
				foreach (string label in new[] { "Label_QuestNemu", "Label_Irai", "Label_Message", "Label_Info_Message", "Label_QuestNum", "Text_Kills", "Label_Kills", "Text_Ontri", "Label_Ontri" })
				{
					Placeholders.Build(root, "scale/" + label + ":UILabel");
				}
				for (int star = 1; star <= 5; star++)
				{
					Placeholders.Child(root, "scale/Mark_Star_" + star);
				}
				// A reward line a rank (D, C, B, A, S).
				foreach (string rank in new[] { "D", "C", "B", "A", "S" })
				{
					Placeholders.Build(root, "scale/Reward/Label_Rank_" + rank + ":UILabel");
				}
				root.AddComponent<CUIQuestInfo>();
			});
			// The team panel (CUITeamInfo): the team name, the close button and the member rows' grid.
			Placeholders.Register(NEW_UI + "Campaign_Team_Info", "Label_TeamName:UILabel", "Button_X:UIButton", "Grid");
			// The directions (DirectionRoot plays their animations; the blank ones have none, so they end at once).
			foreach (string language in new[] { "", "Eng/" })
			{
				Placeholders.Register("Campaign/" + language + "UI_TeamMake", "Label_TeamName:UILabel");
				Placeholders.Register("Campaign/" + language + "UICampaignComplete");
			}
			// A team member's profile (UIAzitoChar, added when it opens): the hidden close button, the player's card (AJUIPlayer:
			// name and level) and the friend buttons (its buttons send to it).
			Placeholders.Register("Azito/UIAzitoChar", root =>
			{
				GameObject player = Placeholders.Child(root, "Anchor/Panel/Player");
				Placeholders.Build(player, "Label_Name:UILabel", "Label_Level:UILabel");
				Placeholders.WireAll(player.AddComponent<AJUIPlayer>(), player, "m_NameLabel:Label_Name", "m_LevelLabel:Label_Level");
				Placeholders.Button(root, "Anchor/Panel/Button_X", null, "onClose");
				Placeholders.Button(root, "Anchor/Panel/Button_FriendBreak", null, "onRemove");
				Placeholders.Button(root, "Anchor/Panel/Button_FriendRequest", null, "onRequest");
			});
			// The request to a team member (CUIRequest): the member's name and face, the fixed message list and the send and close
			// buttons (the close button at Anchor/Campaign_Mail/Button_X is hidden when it opens).
			Placeholders.Register("Campaign/UITeamRequest", root =>
			{
				Placeholders.Build(root, "Anchor/Campaign_Mail/Label_Name:UILabel", "Anchor/Campaign_Mail/Chara_Face:UISprite,CharaIconLoadApply",
					"Anchor/Campaign_Mail/Message:FixedMessageApply");
				Placeholders.Wire(Placeholders.Find<FixedMessageApply>(root, "Anchor/Campaign_Mail/Message"), "_PopupList",
					Placeholders.PopupList(root, "Anchor/Campaign_Mail/Message"));
				Placeholders.Button(root, "Anchor/Campaign_Mail/Button_X", root, "onClose");
				Placeholders.Button(root, "Anchor/Campaign_Mail/Button_Enter", root, "onEnter");
				Placeholders.Button(root, "Anchor/Campaign_Mail/Button_Close", root, "onClose");
				root.AddComponent<CUIRequest>();
			});
			// The campaign banner's atlas (the server's banner bundle names this prefab).
			Placeholders.Register("Campaign_00000001.prefab", ":UIAtlas");
		}

		/// <summary>"Campaign": "UI_Campaign" with its panel and the SceneCampaign object.</summary>
		private static void BuildCampaign()
		{
			Placeholders.UiRoot("UI_Campaign");
			GameObject scene = new GameObject("SceneCampaign");
			scene.SetActive(false);
			SceneCampaign sceneCampaign = scene.AddComponent<SceneCampaign>();
			sceneCampaign.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			scene.SetActive(true);
		}
	}
}
