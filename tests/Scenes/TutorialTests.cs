// scratch
using System;
using System.IO;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class TutorialTests
	{
		private readonly ITestOutputHelper m_out;
		public TutorialTests(ITestOutputHelper output) { m_out = output; }

		private static string Dump(object o, params string[] fields)
		{
			if (o == null) return "null";
			string r = o.GetType().Name + ":";
			foreach (string f in fields)
			{
				System.Reflection.FieldInfo fi = null;
				for (Type t = o.GetType(); t != null && fi == null; t = t.BaseType) fi = t.GetField(f, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
				r += " " + f + "=" + (fi == null ? "?" : fi.GetValue(o));
			}
			return r;
		}

		[Fact]
		public void ScratchFiles()
		{
			StringWriter log = EngineTest.Reset();
			TutorialBattleMng mng = new TutorialBattleMng();
			mng.Init();
			bool? ok = null;
			mng.LoadPractice(s => ok = s);
			for (int i = 0; i < 100 && ok == null; i++) EngineRuntime.RunFrame();
			m_out.WriteLine($"ok {ok} deck {mng.PracBattleDeck?.items.Length} {mng.PracBattleDeck?.items[0].enemy_name} log {mng.PracBattleLog?.items.Length} {mng.PracBattleLog?.items[0].Values[1]}");
			foreach (var it in mng.PracBattleLog.items) m_out.WriteLine($"{it.ClassCode} {it.TurnCount} {it.Event} [{string.Join(",", it.Values)}]");
			m_out.WriteLine(log.ToString());
		}

		[Fact]
		public void ScratchDeck()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 2, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				m_out.WriteLine($"home step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_deadman");
				EngineRuntime.RunFrames(300);
				PlayerHost.Execute("press UI_ZombieSelect/Camera/Anchor/Panel/Button_Deck");
				EngineRuntime.RunFrames(300);
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				PlayerHost.Execute("children UI_DeckOrganize/Camera/Anchor/Panel/DeckTop/List/Grid");
				m_out.WriteLine($"auto {GameObject.Find("UI_DeckTopMenu(Clone)/Others/Button_Auto")?.GetComponent<Collider>()?.enabled} {Dump(UnityEngine.Object.FindObjectOfType<UIDeckTop>(), "m_IsEvent")}");
				PlayerHost.Execute("press UI_DeckTopMenu(Clone)/Others/Button_Auto");
				EngineRuntime.RunFrames(60);
				m_out.WriteLine($"autoedit {GameObject.Find("UIAutoEdit(Clone)") != null} {Dump(UnityEngine.Object.FindObjectOfType<UIDeckTop>(), "m_IsEvent")}");
				PlayerHost.Execute("press UIAutoEdit(Clone)/Anchor/Panel/AutoEditPopup/Ok");
				EngineRuntime.RunFrames(60);
				m_out.WriteLine($"ok {GameObject.Find("UIAutoEdit(Clone)") != null} {Dump(UnityEngine.Object.FindObjectOfType<UIDeckTop>(), "m_IsEvent")} back {GameObject.Find("UI_DeckOrganize/Camera/Anchor/Panel/Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back")?.GetComponent<UIButton>()?.isEnabled}");
				PlayerHost.Execute("press UI_DeckOrganize/Camera/Anchor/Panel/Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back");
				EngineRuntime.RunFrames(300);
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}

		private void St(GameSession game, string what)
		{
			m_out.WriteLine($"{what}: scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount} end {GameMng.Inst.PlayerInfo.IsTutorialEnd} ok {GameObject.Find(GameSession.DIALOG_OK) != null}");
		}

		[Fact]
		public void ScratchPrologue()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 10, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				St(game, "home");
				while (TutorialMng.Inst.GetDone() < (int)TutorialDefine.ETutorialEvent.eBeforePrologue) TutorialMng.Inst.Done();
				TutorialMng.Inst.Home.Init();
				AppMng.Inst.SetNextScene(Define.EScene.eZombieSelect, 0.3f, 0.1f, 0.3f);
				game.RunUntil(() => Application.loadedLevelName == "ZombieSelect");
				EngineRuntime.RunFrames(100);
				AppMng.Inst.SetNextScene(Define.EScene.eHome, 0.3f, 0.1f, 0.3f);
				EngineRuntime.RunFrames(100);
				game.RunUntil(() => Application.loadedLevelName == "Home");
				for (int i = 0; i < 20 && Application.loadedLevelName != "Quest"; i++) { EngineRuntime.RunFrames(100); St(game, "h"); }
				EngineRuntime.RunFrames(300);
				St(game, "quest");
				for (int i = 0; i < 5; i++) { PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(100); }
				St(game, "talk");
				PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
				EngineRuntime.RunFrames(400);
				St(game, "back");
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}

		[Fact]
		public void ScratchArena()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 7, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				St(game, "home");
				Action z = () => m_out.WriteLine(Dump(UnityEngine.Object.FindObjectOfType<UIDeckTopView>(), "m_Page") + Dump(UIColosseumTutorial.Inst, "m_TutorialStep", "m_IsEnd", "m_IsNext") + " " + Dump(UnityEngine.Object.FindObjectOfType<SceneColosseum>(), "m_Step") + $" cstep {(TutorialDefine.ETutorialEvent)(TutorialMng.Inst.Colosseum?.TutorialStep ?? -1)} gstep {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} scene {Application.loadedLevelName} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				foreach (string c in new[] { "press UIFooter(Clone)/Anchor/Offset/Button_colosseum", "press UIColOption(Clone)/Anchor/Btn_Edit", "swipe 700 320 200 320", "children" })
				{
					PlayerHost.Execute(c);
					EngineRuntime.RunFrames(300);
					m_out.WriteLine(c);
					z();
				}
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}

		[Fact]
		public void ScratchMerge()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 9, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				St(game, "home");
				PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_deadman");
				EngineRuntime.RunFrames(300);
				PlayerHost.Execute("press UI_ZombieSelect/Camera/Anchor/Panel/Button_Merge");
				EngineRuntime.RunFrames(300);
				St(game, "merge");
				Action z = () => m_out.WriteLine(Dump(UnityEngine.Object.FindObjectOfType<ZMEUITutorial>(), "m_Step", "m_IsEnd") + " " + Dump(UnityEngine.Object.FindObjectOfType<SceneZombieMergeEmpower>(), "m_Step", "m_SubMode") + $" sel {UnityEngine.Object.FindObjectOfType<SceneZombieMergeEmpower>()?.GetSelectCount()} valid {UnityEngine.Object.FindObjectOfType<AJUICardScroll>()?.cardScrollVailed}" + $" gstep {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} scene {Application.loadedLevelName} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				z();
				foreach (string c in new[] { "press UI_ZombieMergeEmpower/Camera/Panel/Buttons/Button_Merge", "press UI_ZombieMergeEmpower/Camera/Panel/SacrificeList/Multi", "press UICardScroll(Clone)/ScrollList/grid/Items/SelCard0", "press UI_ZombieMergeEmpower/Camera/Panel/Mergecost/Button_Select", "press UI_ZombieMergeEmpower/Camera/Panel/Mergecost/Button_Exec", "press UI_ZombieMergeResult/Camera/Panel/PanelTouch", "press UI_ZombieMergeResult/Camera/Panel/PanelTouch" })
				{
					PlayerHost.Execute(c);
					EngineRuntime.RunFrames(200);
					m_out.WriteLine(c);
					z();
					PlayerHost.Execute("children UICardScroll(Clone)/ScrollList/grid/Items");
				}
				EngineRuntime.RunFrames(300);
				foreach (string c in new[] { "press UIFooter(Clone)/Anchor/Offset/Button_deadman", "press UI_ZombieSelect/Camera/Anchor/Panel/Button_Merge", "press UI_ZombieMergeEmpower/Camera/Panel/Buttons/Button_Empower", "press UI_ZombieMergeEmpower/Camera/Panel/CocktailList/Cocktail2", "press UICocktail(Clone)/Anchor/Panel/Btn_OK", "send Dialog_SystemOk(Clone) onOk", "click 10 10", "press InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "press InfoBar(Clone)/Right_Anchor_Battery/Button_Back" })
				{
					PlayerHost.Execute(c);
					EngineRuntime.RunFrames(300);
					m_out.WriteLine(c);
					z();
				}
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}

		[Fact]
		public void ScratchMission()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 4, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				St(game, "home");
				PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
				EngineRuntime.RunFrames(300);
				PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/Front/Button_Quest");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/List/Quest_List_Quest/Quest_Grid/uncheck_No0002");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveOrder");
				EngineRuntime.RunFrames(30);
				PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
				EngineRuntime.RunFrames(400);
				St(game, "accepted");
				PlayerHost.Execute("press Home_3DMap/Map/Building/MissionArrow(Clone)");
				EngineRuntime.RunFrames(600);
				St(game, "mission");
				for (int i = 0; i < 3; i++) { PlayerHost.Execute("send Dialog_SystemOk(Clone) onOk"); EngineRuntime.RunFrames(100); }
				St(game, "start done");
				PlayerHost.Execute("press UI_MissionVer2/Camera/Panel/UI_3DBtn/Btn_Walk");
				EngineRuntime.RunFrames(600);
				St(game, "at door");
				for (int i = 0; i < 2; i++) { PlayerHost.Execute("send Dialog_SystemOk(Clone) onOk"); EngineRuntime.RunFrames(100); }
				St(game, "door talk");
				PlayerHost.Execute("children UI_MissionVer2/Camera/Panel/UI_3DBtn");
				PlayerHost.Execute("press UI_MissionVer2/Camera/Panel/UI_3DBtn/Btn_DoorR");
				EngineRuntime.RunFrames(600);
				for (int i = 0; i < 3; i++) { PlayerHost.Execute("swipe 480 320 480 320"); EngineRuntime.RunFrames(100); }
				St(game, "room");
				PlayerHost.Execute("children UI_MissionVer2/Camera/Panel/UI_3DBtn");
				PlayerHost.Execute("press UI_MissionVer2/Camera/Panel/UI_3DBtn/Btn_Walk");
				EngineRuntime.RunFrames(600);
				St(game, "exit");
				PlayerHost.Execute("children UI_MissionVer2/Camera/Panel/UI_3DBtn");
				PlayerHost.Execute("press UI_MissionVer2/Camera/Panel/UI_3DBtn/Btn_Walk");
				EngineRuntime.RunFrames(600);
				for (int i = 0; i < 3; i++) { PlayerHost.Execute("swipe 480 320 480 320"); EngineRuntime.RunFrames(200); }
				St(game, "after");
				PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
				EngineRuntime.RunFrames(300);
				PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/Front/Button_Quest");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("children UI_Quest/Camera/Anchor/Panel/List/Quest_List_Quest/Quest_Grid");
				foreach (Transform t in GameObject.Find("UI_Quest/Camera/Anchor/Panel/List/Quest_List_Quest/Quest_Grid").transform) if (t.name.EndsWith("0002")) PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/List/Quest_List_Quest/Quest_Grid/" + t.name);
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveReward");
				EngineRuntime.RunFrames(30);
				PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
				EngineRuntime.RunFrames(300);
				for (int i = 0; i < 4; i++) { PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(100); }
				St(game, "reward");
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}

		[Fact]
		public void ScratchPractice()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 3, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				m_out.WriteLine($"home step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				for (int i = 0; i < 300 && Application.loadedLevelName == "Home"; i++) EngineRuntime.RunFrames(10);
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				for (int i = 0; i < 40 && Application.loadedLevelName != "Home"; i++)
				{
					PlayerHost.Execute("swipe 480 320 480 320");
					EngineRuntime.RunFrames(300);
					PlayerHost.Execute("press UI_BattleResult/Camera_Result/Anchor/Sprite_OverAll");
					m_out.WriteLine($"scene {Application.loadedLevelName} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				}
				EngineRuntime.RunFrames(300);
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount} {GameObject.Find("UI_Tutorial_Home(Clone)/QuestIconMes") != null}");
				PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
				EngineRuntime.RunFrames(300);
				PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/Front/Button_Quest");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("children UI_Quest/Camera/Anchor/Panel/List/Quest_List_Quest/Quest_Grid");
				PlayerHost.Execute("press UI_Quest/Camera/Anchor/Panel/List/Quest_List_Quest/Quest_Grid/uncheck_No0002");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveOrder");
				EngineRuntime.RunFrames(30);
				PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
				EngineRuntime.RunFrames(300);
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount} ms {TutorialMng.Inst.Mission.GetMissionState()}");
				for (int i = 0; i < 10; i++) { PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(60); }
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount} ms {TutorialMng.Inst.Mission.GetMissionState()}");
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}

		[Fact]
		public void Scratch()
		{
			using var game = new GameSession(null, "seed-tutorial.json");
			try
			{
				game.BootToNameInput();
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tutee");
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				game.RunUntil(() => Application.loadedLevelName == "Hunt");
				EngineRuntime.RunFrames(600);
				for (int i = 0; i < 4; i++)
				{
					PlayerHost.Execute("click 480 320");
					EngineRuntime.RunFrames(100);
				}
				for (int i = 0; i < 12 && Application.loadedLevelName == "Hunt"; i++)
				{
					const string SHOOT = "UIHunt/UICamera/Anchor/Panel/UI_Main/AnchorR/Button_Shoot";
					for (int k = 0; k < 8 && !(UnityEngine.Object.FindObjectOfType<UITarget>().IsTarget && GameObject.Find(SHOOT) is GameObject shoot && shoot.GetComponent<UIImageButton>().enabled); k++)
					{
						Transform cam = GameObject.Find("First Person Controller/Main Camera").transform;
						HEnemyBase en = UnityEngine.Object.FindObjectOfType<HEnemyBase>();
						bool right = en == null || Vector3.Cross(cam.forward, en.transform.position - cam.position).y > 0;
						PlayerHost.Execute(right ? "swipe 480 320 520 320" : "swipe 520 320 480 320");
						EngineRuntime.RunFrames(30);
						m_out.WriteLine(" fwd " + GameObject.Find("First Person Controller/Main Camera").transform.forward + " target " + UnityEngine.Object.FindObjectOfType<UITarget>().IsTarget + " " + SceneHunt.SharedInstance.GetType().GetField("m_Step", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(SceneHunt.SharedInstance));
						if (false) foreach (GameObject eo in (System.Collections.IList)typeof(HEnemyEmitter).GetField("m_EnemyArray", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(UnityEngine.Object.FindObjectOfType<HEnemyEmitter>())) { HEnemyBase e = eo ? eo.GetComponent<HEnemyBase>() : null; m_out.WriteLine($"  enemy {(bool)eo} {eo?.activeInHierarchy} pos {eo?.transform.position} {Dump(e, "m_State", "m_HuntCount")} dead {e?.Anim?.IsPlayDead()}"); }
					}
					PlayerHost.Execute("press " + SHOOT);
					EngineRuntime.RunFrames(200);
					PlayerHost.Execute("swipe 480 320 480 320");
					EngineRuntime.RunFrames(100);
					PlayerHost.Execute("swipe 480 320 480 320");
					EngineRuntime.RunFrames(100);
					PlayerHost.Execute("click 480 320");
					EngineRuntime.RunFrames(100);
					m_out.WriteLine($"step {TutorialMng.Inst.GetDone()} hunt {TutorialMng.Inst.Hunt.GetHuntCount()} scene {Application.loadedLevelName} {Dump(SceneHunt.SharedInstance, "m_Step", "m_SubStep", "m_Init")} {Dump(UnityEngine.Object.FindObjectOfType<UIHuntTutorial>(), "m_Step", "m_IsDisp", "m_IsInvalid")} locked {SceneHunt.SharedInstance?.UIManager?.Locked} {Dump(UnityEngine.Object.FindObjectOfType<HEnemyEmitter>(), "m_Stop", "m_Init", "m_InitGimmick", "m_isNowCreatingEnemy", "m_isTutorial_1st", "m_EnemyWalkNum", "m_EnemyIndex")} enemies {UnityEngine.Object.FindObjectsOfType<HEnemyBase>().Length}");
					foreach (HEnemyBase e in UnityEngine.Object.FindObjectsOfType<HEnemyBase>()) m_out.WriteLine($"  enemy {e.name} {e.GetType().Name} pos {e.transform.position} {Dump(e, "m_State", "m_HuntCount")} target {UnityEngine.Object.FindObjectOfType<UITarget>().IsTarget} cam {GameObject.Find("First Person Controller/Main Camera").transform.position} fwd {GameObject.Find("First Person Controller/Main Camera").transform.forward}");
					PlayerHost.Execute("click 480 320");
					EngineRuntime.RunFrames(100);
				}
				game.RunUntil(() => Application.loadedLevelName == "HuntResult");
				for (int i = 0; i < 10; i++)
				{
					m_out.WriteLine($"result step {TutorialMng.Inst.GetDone()} {Dump(UnityEngine.Object.FindObjectOfType<SceneHuntResult>(), "m_Step")} ev {EventStage.IsOpenMsgWnd}");
					PlayerHost.Execute("click 10 10");
					EngineRuntime.RunFrames(60);
				}
				PlayerHost.Execute("press UI_HuntResult/Camera/InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
				EngineRuntime.RunFrames(300);
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				m_out.WriteLine($"home step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_hunt");
				EngineRuntime.RunFrames(300);
				for (int i = 0; i < 4; i++) { PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(60); }
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()}");
				PlayerHost.Execute("press UIRevolverHuntField(Clone)/Revolver/_Center");
				EngineRuntime.RunFrames(200);
				for (int i = 0; i < 6; i++) { PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(60); }
				PlayerHost.Execute("press UICoursePopup(Clone)/Window_Tutorial/Button_NomalCourse");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
				EngineRuntime.RunFrames(600);
				m_out.WriteLine($"scene {Application.loadedLevelName} step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount}");
				for (int i = 0; i < 4; i++) { PlayerHost.Execute("click 480 320"); EngineRuntime.RunFrames(100); m_out.WriteLine($"h2 {Dump(SceneHunt.SharedInstance, "m_Step")} {Dump(UnityEngine.Object.FindObjectOfType<UIHuntTutorial>(), "m_Step", "m_IsDisp")}"); }
				PlayerHost.Execute("press UIHunt/UICamera/Anchor/Panel/UI_Main/AnchorR/Button_Shoot");
				EngineRuntime.RunFrames(200);
				PlayerHost.Execute("swipe 480 320 480 320");
				EngineRuntime.RunFrames(100);
				PlayerHost.Execute("swipe 480 320 480 320");
				game.RunUntil(() => Application.loadedLevelName == "HuntResult");
				EngineRuntime.RunFrames(200);
				for (int i = 0; i < 6; i++) { PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(60); }
				PlayerHost.Execute("press UI_HuntResult/Camera/InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
				game.RunUntil(() => Application.loadedLevelName == "Home");
				EngineRuntime.RunFrames(300);
				for (int i = 0; i < 4; i++) { m_out.WriteLine($"home2 step {(TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone()} count {GameMng.Inst.PlayerInfo.TutorialCount} arrows {string.Join(",", Array.ConvertAll(new[]{"Arrow_Hunt","Arrow_Areana","Arrow_Bar","Arrow_Deadman"}, n => n + "=" + (GameObject.Find("UI_Tutorial_Home(Clone)/" + n) != null)))}"); PlayerHost.Execute("click 10 10"); EngineRuntime.RunFrames(60); }
			}
			finally
			{
				string log = game.Log.ToString();
				m_out.WriteLine(log.Length > 20000 ? log.Substring(0, 20000) : log);
			}
		}
	}
}
