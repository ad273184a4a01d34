// Scene table of 003_ZALDENEX's card battle: "CardBattle" (the replay of a battle log) and "CardBattle_Asset" (its effects).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The card battle's scenes and placeholder prefabs, holding only what its scripts look up. "CardBattle": "UI_CardBattle"
	/// (UIRoot and camera; the faces and names of both sides, the background, the opening "UI BeforeEffect", the log window,
	/// both decks, the fighting cards, the gauges and gears, the skip and fast-forward parts) and the SceneCardBattle object.
	/// "CardBattle_Asset" (loaded into it): "BattleEffect_UI" with the effect manager, its 3D and 2D effect roots and the 2D
	/// camera.
	/// </summary>
	internal static class Scenes003CardBattle
	{
		private const string UI = "Camera/Anchor/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("CardBattle", BuildCardBattle);
			SceneTable.Register("CardBattle_Asset", BuildCardBattleAsset);

			// A card of a deck's row (CBUICardInDeck): its picture, attribute, ace mark and beaten mark.
			Placeholders.Register("CardBattle/CardInDeck", root =>
			{
				Placeholders.Build(root, "Card:UISprite,EditCardTex", "Attribute:UISprite", "Ace:UISprite,TweenAlpha", "Dead");
				CBUICardInDeck card = root.AddComponent<CBUICardInDeck>();
				Placeholders.WireAll(card, root, "_Card:Card", "_Attribute:Attribute", "_SpriteAce:Ace", "_markDead:Dead");
			});
			// The opening banner of a battle, in both languages: an animation that plays once (UI_BattleStart ends with it).
			foreach (string language in new[] { "", "Eng/" })
			{
				Placeholders.Register("Scene/CardBattle/" + language + "UI_BattleStart", root =>
				{
					Placeholders.Build(root, "Anchor:UIAnchor");
					Placeholders.Clips(Placeholders.Child(root, "Anchor/Banner"), 0.5f, "BattleStart");
				});
			}
			// The flash over a hit card (BattleEffectDamageFlush is added when it shows) or a rushing one (BFXRushFlash): a sprite
			// that fades out.
			foreach (string flash in new[] { "CardBattle/flush_dmg", "CardBattle/flush_block", "CardBattle/flush_rush" })
			{
				Placeholders.Register(flash, root =>
				{
					Placeholders.Build(root, "Flash:UISprite,TweenAlpha");
					Placeholders.Find<TweenAlpha>(root, "Flash").duration = 0.3f;
				});
			}
			// The mask over a card that counters (BattleEffectMask) or avoids (BattleEffectParryMask): its sprite.
			Placeholders.Register("CardBattle/flush_mask", "Mask:UISprite");
			Placeholders.Register("CardBattle/UI_BattleResult", BuildResult);
			Placeholders.Register("Scene/CardBattle/Senseki01", "Text_senseki2:UILabel", "Text_senseki3:UILabel");
			Placeholders.Register("Scene/CardBattle/Eng/Senseki01", "Text_senseki2:UILabel", "Text_senseki3:UILabel");
			// The hint after a lost battle (BattleResultLoseHint is added when it opens): its text, and the fade that ends it.
			Placeholders.Register("CardBattle/UILoseHint", root =>
			{
				Placeholders.Build(root, "Panel:UIPanel", "Panel/Message:UILabel,UILocalize,TweenAlpha");
				Placeholders.Find<TweenAlpha>(root, "Panel/Message").duration = 0.5f;
			});
			// The battle's background atlas (item icon pack).
			Placeholders.Register("At_Battle_mission.prefab", ":UIAtlas");
		}

		/// <summary>"CardBattle": the battle's UI root and the SceneCardBattle object.</summary>
		private static void BuildCardBattle()
		{
			GameObject ui = SceneTable.Root("UI_CardBattle", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", UI + "Fast",
				UI + "Battle_Back:UISprite,AtlasLoader",
				UI + "Face_L/Face/Battle_Face:UISprite,CharaIconLoadApply", UI + "Face_L/Face/Battle_FaceFlameHide_Player:UISprite",
				UI + "Face_L/Name_Anchor_L/Battle_Name:UILabel",
				UI + "Face_R/Face/Battle_Face:UISprite,CharaIconLoadApply", UI + "Face_R/Face/Battle_Face_Mission:UISprite",
				UI + "Face_R/Face/Battle_FaceFlame:UISprite", UI + "Face_R/Face/Battle_FaceFlameHide_Enemy:UISprite",
				UI + "Face_R/Battle_FaceFlameBG_Enemy:UISprite", UI + "Face_R/Battle_FaceFlameBG_Official:UISprite",
				UI + "Face_R/Name_Anchor_R/Battle_Name:UILabel", UI + "Face_R/Name_Anchor_R/Mark_Official:UISprite",
				UI + "UI BeforeEffect:CardBattleBegin", UI + "UI BeforeEffect/Label_MyName:UILabel", UI + "UI BeforeEffect/Label_EnemyName:UILabel",
				UI + "Log/Battle_LogWindow_Message:UILabel");

			GameObject anchor = Placeholders.Child(ui, "Camera/Anchor");
			CBUIDeckRoot myDeck = Deck(anchor, "Deck_L", 0);
			CBUIDeckRoot enemyDeck = Deck(anchor, "Deck_R", 1);

			// The HP/MP gauges and the equipped gear of both sides, with their camera (made first: a card's swap reaction finds its
			// gauge as it wakes).
			GameObject gauges = Placeholders.Child(anchor, "Gauges");
			Placeholders.Build(gauges, "Camera:Camera");
			CBUIGageRoot gaugeRoot = gauges.AddComponent<CBUIGageRoot>();
			Placeholders.Wire(gaugeRoot, "m_LeftGage", Gauge(gauges, "Gage_L"));
			Placeholders.Wire(gaugeRoot, "m_RightGage", Gauge(gauges, "Gage_R"));
			Placeholders.Wire(gaugeRoot, "m_LeftGear", Gear(gauges, "Gear_L", 0));
			Placeholders.Wire(gaugeRoot, "m_RightGear", Gear(gauges, "Gear_R", 1));
			Placeholders.Wire(gaugeRoot, "m_Camera", Placeholders.Find<Camera>(gauges, "Camera"));

			// The fighting cards of both sides, with the camera that draws them and the state icons.
			GameObject cards = Placeholders.Child(anchor, "Cards");
			Placeholders.Build(cards, "Camera:Camera", "Icon_L/Buf", "Icon_L/Debuf", "Icon_R/Buf", "Icon_R/Debuf");
			CBUICard cardRoot = cards.AddComponent<CBUICard>();
			Placeholders.Wire(cardRoot, "m_LeftCard", FieldCard(cards, "Card_L", 0));
			Placeholders.Wire(cardRoot, "m_RightCard", FieldCard(cards, "Card_R", 1));
			Placeholders.Wire(cardRoot, "m_LeftIcon", IconRoot(cards, "Icon_L"));
			Placeholders.Wire(cardRoot, "m_RightIcon", IconRoot(cards, "Icon_R"));

			// The skip button of the battle (shown when the enemy may be skipped), its closed cover and the time left.
			GameObject skip = Placeholders.Child(anchor, "Skip");
			Placeholders.Build(skip, "Button_Skip:UIButton,UIButtonMessage,BoxCollider", "Button_SkipClose", "Label_Skip_Time:UILabel");
			Placeholders.Find<UIButtonMessage>(skip, "Button_Skip").functionName = "OnSkip";
			CBUIBattleSkipButton skipButton = skip.AddComponent<CBUIBattleSkipButton>();
			Placeholders.WireAll(skipButton, skip, "m_ButtonSkip:Button_Skip", "m_ButtonSkipClose:Button_SkipClose");

			GameObject scene = new GameObject("SceneCardBattle");
			scene.SetActive(false);
			SceneCardBattle sceneCardBattle = scene.AddComponent<SceneCardBattle>();
			Placeholders.WireAll(sceneCardBattle, anchor, "m_uiFast:Fast", "m_CardBattleBegin:UI BeforeEffect");
			Placeholders.Wire(sceneCardBattle, "m_MyDeckUI", myDeck);
			Placeholders.Wire(sceneCardBattle, "m_EnemyDeckUI", enemyDeck);
			Placeholders.Wire(sceneCardBattle, "m_CBUIBattleSkipButton", skipButton);
			scene.SetActive(true);
		}

		/// <summary>
		/// "CardBattle_Asset": the effect manager with its 3D and 2D effect roots (the 2D one with the prefab of a stat's rise or
		/// fall text, its sprite "Enhance_Text") and the 2D effects' camera.
		/// </summary>
		private static void BuildCardBattleAsset()
		{
			GameObject effects = SceneTable.Root("BattleEffect_UI");
			Placeholders.Build(effects, "Root_Effect3D:BattleEffectHolder", "Root_Effect2D:BattleEffectTextCreator", "Root_Effect2D/Camera_2D:Camera");
			Placeholders.Wire(Placeholders.Find<BattleEffectTextCreator>(effects, "Root_Effect2D"), "m_TextPrefabs", Placeholders.Asset("Text", "Enhance_Text:UISprite"));
			effects.AddComponent<BattleEffectMng>();
		}

		/// <summary>
		/// The battle's result (CBUIBattleResultText): its camera and fading panel, the win and lose banners (an animation that
		/// plays once), the rows of the record, gold, exp and items, the rival's names, and the next, replay and whole-screen
		/// buttons.
		/// </summary>
		private static void BuildResult(GameObject root)
		{
			const string RESULT = "Camera_Result/Anchor/Result_Battle/";
			Placeholders.Build(root, "Camera_Result:Camera", "Camera_Result/Anchor:UIAnchor", "Camera_Result/Anchor/Panel:UIPanel",
				"Camera_Result/Anchor/Result_Battle:UIPanel", RESULT + "WIN/Text", RESULT + "LOSE/Text", RESULT + "Mark_Official", RESULT + "Chain",
				RESULT + "TotalWin", RESULT + "GetGold/Text_PT:UILabel", RESULT + "GetEP_NextLV/Label_GetEP:UILabel",
				RESULT + "GetEP_NextLV/Label_NextLV:UILabel", RESULT + "Label_Name:UILabel", RESULT + "Label_Official_Name:UILabel",
				RESULT + "Label_Official_VS:UILabel");
			// The arena's record of the session (wins and losses, battles left) and the digits of the wins in a row.
			Placeholders.Build(root, RESULT + "Senseki01/Text_senseki2:UILabel", RESULT + "Senseki01/Text_senseki3:UILabel");
			for (int i = 1; i <= 5; i++)
			{
				Placeholders.Build(root, RESULT + "TotalWin/Text_" + i + ":UISprite");
			}
			for (int i = 0; i < 4; i++)
			{
				Placeholders.Build(root, RESULT + "GetItem/Item" + i + "/icon_Item" + i + ":UISprite", RESULT + "GetItem/Item" + i + "/icon_card" + i + ":UISprite",
					RESULT + "GetItem/Item" + i + "/label_Num" + i + ":UILabel");
			}
			foreach (string banner in new[] { "WIN", "LOSE" })
			{
				Placeholders.Clips(Placeholders.Child(root, RESULT + banner + "/Text"), 0.5f, banner);
			}
			Placeholders.Build(root, "Camera_Result/Anchor/Button_Next:BoxCollider", "Camera_Result/Anchor/Button_Replay:BoxCollider",
				"Camera_Result/Anchor/Sprite_OverAll:BoxCollider");
			Placeholders.Button(root, "Camera_Result/Anchor/Button_Next", null, "ResultBtn_OnClick");
			Placeholders.Button(root, "Camera_Result/Anchor/Button_Replay", null, "ReplayBtn_OnClick");
			Placeholders.Button(root, "Camera_Result/Anchor/Sprite_OverAll", null, "ResultBtn_OnClick");
			CBUIBattleResultText result = root.AddComponent<CBUIBattleResultText>();
			Placeholders.Wire(result, "_Panels", new[] { Placeholders.Find<UIPanel>(root, "Camera_Result/Anchor/Panel") });
			Placeholders.Wire(result, "_uiRoot_Senseki", Placeholders.Find<UIPanel>(root, "Camera_Result/Anchor/Result_Battle"));
		}

		/// <summary>A deck's row of cards (CBUIDeckRoot): its panel and grid, the card prefab, the side (0 left, 1 right).</summary>
		private static CBUIDeckRoot Deck(GameObject parent, string name, int side)
		{
			GameObject root = Placeholders.Child(parent, name);
			root.SetActive(false);
			Placeholders.Build(root, ":UIPanel", "Grid:UIGrid");
			CBUIDeckRoot deck = root.AddComponent<CBUIDeckRoot>();
			Placeholders.Wire(deck, "_Prefabs", Placeholders.Load("CardBattle/CardInDeck").GetComponent<CBUICardInDeck>());
			Placeholders.WireAll(deck, root, "m_Panel:", "m_Grid:Grid");
			SetEnum(deck, "m_Dir", side);
			root.SetActive(true);
			return deck;
		}

		/// <summary>
		/// A fighting card (CBUIFieldCard): its picture and the beaten one left behind, their fades, its action with the
		/// reactions it plays (counter, swap, backing away) and its level. Made inactive: the reactions wake wired.
		/// </summary>
		private static CBUIFieldCard FieldCard(GameObject parent, string name, int side)
		{
			GameObject root = Placeholders.Child(parent, name);
			root.SetActive(false);
			Placeholders.Build(root, ":EditCardTex", "Main:UISprite,CBUICardFeed", "Defeat:UISprite,CBUICardFeed",
				"Action:CBUICardAction,CRCounterAtk,CRHpMpSwap,CRBackAway", "Action/Card:UISprite", "Action/level:UILabel,TweenAlpha,UIPanel");
			GameObject action = Placeholders.Child(root, "Action");
			Placeholders.New(action.GetComponent<CRCounterAtk>(), "m_Color");
			Placeholders.WireAll(action.GetComponent<CRHpMpSwap>(), root, "m_MainObj:Action/Card", "m_DefeatObj:Defeat", "m_Level:Action/level");
			foreach (ICardReaction reaction in action.GetComponents<ICardReaction>())
			{
				SetEnum(reaction, "m_Dir", side);
			}
			CBUIFieldCard card = root.AddComponent<CBUIFieldCard>();
			SetEnum(card, "m_Pos", side);
			SetEnum(Placeholders.Find<CBUICardFeed>(root, "Main"), "m_CardPos", side);
			SetEnum(Placeholders.Find<CBUICardFeed>(root, "Defeat"), "m_CardPos", side);
			Placeholders.WireAll(card, root, "m_TexLoad:", "m_MainSpr:Main", "m_DefeatSpr:Defeat", "m_MainFead:Main", "m_DefaetFead:Defeat",
				"m_Action:Action", "m_LvAlpha:Action/level", "m_LvLabel:Action/level");
			root.SetActive(true);
			return card;
		}

		/// <summary>A side's state icons (CBUIIconRoot): buff and debuff.</summary>
		private static CBUIIconRoot IconRoot(GameObject parent, string name)
		{
			GameObject root = Placeholders.Child(parent, name);
			CBUIIconRoot icons = root.AddComponent<CBUIIconRoot>();
			Placeholders.WireAll(icons, root, "m_BufIcon:Buf", "m_DebufIcon:Debuf");
			return icons;
		}

		/// <summary>A side's HP and MP gauge (CBUIHealthGage).</summary>
		private static CBUIHealthGage Gauge(GameObject parent, string name)
		{
			GameObject root = Placeholders.Child(parent, name);
			Placeholders.Build(root, "Hp:UISprite", "Mp:UISprite");
			CBUIHealthGage gauge = root.AddComponent<CBUIHealthGage>();
			Placeholders.WireAll(gauge, root, "m_HpBar:Hp", "m_MpBar:Mp");
			return gauge;
		}

		/// <summary>A side's equipped gear (CBUIEquipGear): its icon, name, level and fade.</summary>
		private static CBUIEquipGear Gear(GameObject parent, string name, int side)
		{
			GameObject root = Placeholders.Child(parent, name);
			Placeholders.Build(root, ":CBUICardFeed", "Icon_Gear:UISprite", "Name:UILabel", "Level:UILabel");
			SetEnum(root.GetComponent<CBUICardFeed>(), "m_CardPos", side);
			CBUIEquipGear gear = root.AddComponent<CBUIEquipGear>();
			Placeholders.WireAll(gear, root, "_NameLabel:Name", "_LevelLabel:Level", "_Feed:");
			return gear;
		}

		/// <summary>Sets a script's private enum field to the member of that value, as the scene file would.</summary>
		private static void SetEnum(object script, string field, int value)
		{
			System.Reflection.FieldInfo info = script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			Placeholders.Wire(script, field, System.Enum.ToObject(info.FieldType, value));
		}
	}
}
