// Scene table of 003_ZALDENEX: "ColosseumResult" (the arena session's result that the card battle leads to when the session's last battle is fought).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "ColosseumResult": "UI_ColosseumResult" (UIRoot, its UI camera and panel) holding what SceneColosseumRresult finds by
	/// name: the league title (CRUITitle with its atlas loader and an animation), the result panels (each with its
	/// TweenPosition) and their labels and digit sprites, the rank sprite, the reward places, the next button, the background
	/// tap and the rank-up effect (UIRankup, hidden, with a rank object for each tier of the seed and its animator); and the
	/// SceneColosseumRresult object.
	/// </summary>
	internal static class Scenes003ColosseumResult
	{
		private const string PANEL = "Camera/Anchor/Panel/";

		/// <summary>The result panels and their parts ("name:Component,..."), as SetPage1DispPanels and SetPage2DispPanels fill them.</summary>
		private static readonly string[] PANELS =
		{
			"WinLoseObj:TweenPosition", "WinLoseObj/WinCount:UILabel", "WinLoseObj/LoseCount:UILabel", "WinLoseObj/Point:UILabel",
			"WinLoseObj/WinLoseText_P:UILabel", "WinLoseObj/WinLoseText_W:UILabel", "WinLoseObj/WinLoseText_L:UILabel",
			"VSWin:TweenPosition", "VSWin/VSWinPoint:UILabel",
			"TotalWinBonusObj:TweenPosition", "TotalWinBonusObj/Text_totalwin:UISprite", "TotalWinBonusObj/TotalWinBonusPoint:UILabel",
			"PerfectWinBonusObj:TweenPosition", "PerfectWinBonusObj/Text_alllose:UISprite", "PerfectWinBonusObj/Text_allwin:UISprite",
			"PerfectWinBonusObj/PerfectWinBonusPoint:UILabel",
			"WinningStreakBonusObj:TweenPosition", "WinningStreakBonusObj/Text_win00:UISprite", "WinningStreakBonusObj/WinningStreakBonusPoint:UILabel",
			"ChainBonusObj:TweenPosition",
			"TotalPointObj:TweenPosition", "TotalPointObj/TotalPointNum:UILabel",
			"HolderTotalPointObj:TweenPosition", "HolderTotalPointObj/Point:UILabel",
			"CurrentRankObj:TweenPosition", "CurrentRankObj/CurrentRankNum:UILabel", "CurrentRankObj/CurrentRankText:UILabel,UILocalize",
			"JudgeObj:TweenPosition", "JudgeObj/Rank:UISprite",
			"NextRankObj:TweenPosition", "NextRankObj/NextRankNum:UILabel",
			"Reward:TweenPosition",
		};

		/// <summary>The tiers of the seed's Tm_colosseum_tier_text, whose rank objects the rank-up effect shows.</summary>
		private static readonly string[] RANKS = { "S", "A", "B" };

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("ColosseumResult", BuildColosseumResult);
		}

		private static void BuildColosseumResult()
		{
			GameObject ui = SceneTable.Root("UI_ColosseumResult", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", "Camera/Anchor/Panel:UIPanel", PANEL + "Title/Bar:UISprite",
				PANEL + "Title/Name:UISprite", PANEL + "Title/Anim:Animation", PANEL + "BG:BoxCollider", PANEL + "NextButton/Label:UILabel");
			foreach (string part in PANELS)
			{
				Placeholders.Build(ui, PANEL + part);
			}
			foreach (string digits in new[] { "TotalWinBonusObj/No/Text_", "WinningStreakBonusObj/No/Text_" })
			{
				for (int i = 0; i < 5; i++)
				{
					Placeholders.Build(ui, PANEL + digits + i + ":UISprite");
				}
			}

			// The league title: its bar and name sprites are the atlas loader's two widgets.
			GameObject title = Placeholders.Child(ui, PANEL + "Title");
			AtlasLoader titleAtlas = title.AddComponent<AtlasLoader>();
			titleAtlas._Widgets = new[] { new AtlasLoader.Widget(), new AtlasLoader.Widget() };
			titleAtlas._Widgets[0]._Sprite = title.transform.FindChild("Bar").GetComponent<UISprite>();
			titleAtlas._Widgets[1]._Sprite = title.transform.FindChild("Name").GetComponent<UISprite>();
			Placeholders.Wire(title.AddComponent<CRUITitle>(), "_AtlasLoader", titleAtlas);

			GameObject scene = new GameObject("SceneColosseumRresult");
			scene.SetActive(false);
			SceneColosseumRresult result = scene.AddComponent<SceneColosseumRresult>();
			Placeholders.WireAll(result, ui, "RankSprite:" + PANEL + "JudgeObj/Rank", "m_RankObject:" + PANEL + "JudgeObj/Rank");
			Placeholders.Wire(result, "_BGButton", Placeholders.Button(ui, PANEL + "BG", scene, "SkipDirection").GetComponent<UIButtonMessage>());
			Placeholders.Button(ui, PANEL + "NextButton", scene, "NextButtonExec");

			// Two reward places: the place, its item icon, card icon, card frame and count.
			GameObject[] places = new GameObject[2];
			UISprite[] icons = new UISprite[2];
			UISprite[] cards = new UISprite[2];
			UISprite[] frames = new UISprite[2];
			UILabel[] counts = new UILabel[2];
			for (int i = 0; i < places.Length; i++)
			{
				string place = PANEL + "Reward/Item_Dummy" + i;
				Placeholders.Build(ui, place + ":UISprite", place + "/Icon:UISprite", place + "/Card:UISprite", place + "/Frame:UISprite", place + "/Num:UILabel");
				places[i] = ui.transform.FindChild(place).gameObject;
				icons[i] = places[i].transform.FindChild("Icon").GetComponent<UISprite>();
				cards[i] = places[i].transform.FindChild("Card").GetComponent<UISprite>();
				frames[i] = places[i].transform.FindChild("Frame").GetComponent<UISprite>();
				counts[i] = places[i].transform.FindChild("Num").GetComponent<UILabel>();
			}
			Placeholders.Wire(result, "m_IconObj", places);
			Placeholders.Wire(result, "m_SpriteIcon", icons);
			Placeholders.Wire(result, "m_SpriteCard", cards);
			Placeholders.Wire(result, "m_SpriteFrame", frames);
			Placeholders.Wire(result, "m_LabelNum", counts);

			// The rank-up effect, hidden until it plays: a rank object for each tier and its animator.
			GameObject rankup = Placeholders.Child(ui, PANEL + "Rankup");
			rankup.SetActive(false);
			GameObject[] ranks = new GameObject[RANKS.Length];
			for (int i = 0; i < RANKS.Length; i++)
			{
				ranks[i] = Placeholders.Child(rankup, "RANK_" + RANKS[i]);
			}
			UIRankup effect = rankup.AddComponent<UIRankup>();
			Placeholders.Wire(effect, "m_RankupRank", ranks);
			Placeholders.Wire(effect, "m_RankAnimator", rankup.AddComponent<Animator>());
			Placeholders.Wire(effect, "m_LastDispObject", new GameObject[0]);
			Placeholders.Wire(result, "m_UIRankup", effect);
			scene.SetActive(true);
		}
	}
}
