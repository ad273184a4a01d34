// The team campaign of 003: Home's team button opens the Campaign scene with the server's campaign; joining makes a team, whose
// quests are listed, read, started, suspended and rewarded, and the campaign's end is read once.
using System;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class CampaignTests
	{
		private const string PANEL = "UI_Campaign/Camera/Anchor/Panel/";
		private const string TOP = PANEL + "Campaign_Top(Clone)/";
		private const string LIST = PANEL + "Campaign_Quest_List(Clone)/";
		private const string INFO = PANEL + "Campaign_Quest_Info_Group(Clone)/";

		/// <summary>
		/// Registers a player, goes Home and presses the shortcut panel's team button until the campaign's top shows; the log's
		/// length at Home.
		/// </summary>
		private static int OpenCampaign(GameSession game, string name)
		{
			game.RegisterToHome(name);
			int atHome = game.Log.ToString().Length;
			PlayerHost.Execute("press UI_ShortCutR(Clone)/Anchor/Offset/Button_Team");
			game.RunUntil(() => Application.loadedLevelName == "Campaign" && GameObject.Find(TOP + "Writings") != null);
			EngineRuntime.RunFrames(100);
			return atHome;
		}

		/// <summary>The top's button (sign up / join) until the quest list shows.</summary>
		private static void Join(GameSession game)
		{
			PlayerHost.Execute("press " + TOP + "Writings/Button");
			game.RunUntil(() => GameObject.Find(LIST + "quest_002") != null);
		}

		/// <summary>Opens the quest panel of a row of the list.</summary>
		private static void OpenQuest(GameSession game, string row)
		{
			game.PressAndWait(LIST + row, () => GameObject.Find(INFO + "scale") != null);
		}

		/// <summary>Presses a button of the quest panel, answers its question yes, and waits for the list to come back.</summary>
		private static void PressAndConfirm(GameSession game, string button)
		{
			PlayerHost.Execute("press " + INFO + "scale/" + button);
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameObject.Find(INFO) == null);
			EngineRuntime.RunFrames(100);
		}

		private static CampaignQuestInfo Quest(int id)
		{
			return GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo(id);
		}

		private static string Text(string path)
		{
			return GameObject.Find(path).GetComponent<UILabel>().text;
		}

		[Fact]
		public void JoiningFromTheTeamButtonMakesATeamAndListsItsQuests()
		{
			using var game = new GameSession();
			int atHome = OpenCampaign(game, "Joiner");
			int atTop = game.Log.ToString().Length;
			Join(game);

			string log = game.Log.ToString().Substring(atTop);
			foreach (string api in new[] { "campaign_get", "campaign_join", "campaign_set_start_read", "campaign_get_quest_list", "campaign_get_activity_log" })
			{
				Assert.Contains("[API] " + api, log);
			}
			// In team 1, the opening read; the seed's two quests; the team's log the seed starts it with (newest first).
			PlayerCampaignInfo campaign = GameMng.Inst.PlayerInfo.Campaign;
			Assert.Equal(CampaignDefine.EPlayerState.eStart, campaign.PlayerState);
			Assert.Equal(1, campaign.TeamIndex);
			Assert.True(campaign.IsStartRead);
			Assert.Equal("Hunt 30 zombies as a team", Text(LIST + "quest_001"));
			Assert.Equal("Hunt 10 zombies as a team", Text(LIST + "quest_002"));
			Assert.Equal(2, campaign.Activity.TotalLogCount);
			Assert.Equal("Sora", campaign.Activity.GetInfo(0).PlayerName);
			Assert.Equal("Ren", campaign.Activity.GetInfo(1).PlayerName);
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void ANewQuestIsMarkedReadWhenItsPanelFirstOpens()
		{
			using var game = new GameSession();
			int atHome = OpenCampaign(game, "Reader");
			Join(game);
			int atList = game.Log.ToString().Length;
			OpenQuest(game, "quest_001");

			// The team's 10 of 30 zombies, none of them the player's; only "order" is offered.
			Assert.Contains("[API] campaign_set_quest_read", game.Log.ToString().Substring(atList));
			Assert.Equal("Hunt 30 zombies as a team", Text(INFO + "scale/Label_QuestNemu"));
			Assert.Equal("10/30", Text(INFO + "scale/Label_Kills"));
			Assert.Equal("0/10", Text(INFO + "scale/Label_Ontri"));
			Assert.NotNull(GameObject.Find(INFO + "scale/Button_Order"));
			Assert.Equal(QuestDefine.EState.eCheck, Quest(1).QuestState);

			// Read now: opening it again sends nothing.
			PlayerHost.Execute("press " + INFO + "Button_X");
			game.RunUntil(() => GameObject.Find(INFO) == null);
			int atSecond = game.Log.ToString().Length;
			OpenQuest(game, "quest_001");
			Assert.DoesNotContain("[API]", game.Log.ToString().Substring(atSecond));
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void OrderingAQuestStartsItAndBreakingOffSuspendsIt()
		{
			using var game = new GameSession();
			int atHome = OpenCampaign(game, "Starter");
			Join(game);
			OpenQuest(game, "quest_001");
			PressAndConfirm(game, "Button_Order");

			Assert.Contains("[API] campaign_start_quest", game.Log.ToString());
			Assert.Equal(CampaignDefine.EQuestState.eStart, Quest(1).CampaignQuestState);
			Assert.Equal(1, Quest(1).StartCount);

			// Running: the panel offers to break it off; the server suspends it and the stop notice follows.
			OpenQuest(game, "quest_001");
			PlayerHost.Execute("press " + INFO + "scale/Button_Break");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find(INFO) == null);

			Assert.Contains("[API] campaign_suspend_quest", game.Log.ToString());
			Assert.Equal(CampaignDefine.EQuestState.eSuspend, Quest(1).CampaignQuestState);
			OpenQuest(game, "quest_001");
			Assert.NotNull(GameObject.Find(INFO + "scale/Button_ReStart"));
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void AQuestTheTeamHasMetGivesItsRewardFromTheFinishedList()
		{
			using var game = new GameSession();
			int atHome = OpenCampaign(game, "Winner");
			Join(game);
			// The team mates' 10 zombies meet the second quest's norm as soon as it runs.
			OpenQuest(game, "quest_002");
			PressAndConfirm(game, "Button_Order");
			Assert.Equal(CampaignDefine.EQuestState.eClear, Quest(2).CampaignQuestState);

			PlayerHost.Execute("press " + LIST + "Button_Finish");
			game.RunUntil(() => GameObject.Find(LIST + "quest_002") != null && Text(LIST + "quest_002") == "Hunt 10 zombies as a team");
			OpenQuest(game, "quest_002");
			PlayerHost.Execute("press " + INFO + "scale/Button_Get");
			game.RunUntil(() => GameObject.Find(INFO) == null);
			EngineRuntime.RunFrames(100);

			// None of the 10 was the player's: rank D's reward, a ruby, with the new player's two. The quest is done.
			string log = game.Log.ToString();
			Assert.Contains("[API] campaign_gain_quest_reward", log);
			Assert.Equal(3, GameMng.Inst.PlayerInfo.Value.Item.GetCnt(2));
			Assert.Equal(CampaignDefine.EQuestState.eArchive, Quest(2).CampaignQuestState);
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void AMissionQuestIsWalkedFromHomesArrowAndItsWinEarnsTheTopReward()
		{
			using var game = new GameSession();
			int atHome = OpenCampaign(game, "Raider");
			Join(game);
			// The field deck the mission's battle is fought with (card_get_list, then deck_update, as the deck screen sends them).
			game.MakeFieldDeck();

			// The third quest is a mission: ordered, it puts an arrow over its building at Home, which enters the mission.
			OpenQuest(game, "quest_003");
			PressAndConfirm(game, "Button_Order");
			PlayerHost.Execute("press " + PANEL + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
			game.RunUntil(() => Application.loadedLevelName == "Home" && GameObject.Find("Home_3DMap/Map/Building/MissionArrow(Clone)") != null);
			EngineRuntime.RunFrames(100);
			PlayerHost.Execute("press Home_3DMap/Map/Building/MissionArrow(Clone)");
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			// The right way at the junction to the battle room; its zombie beaten, on to the exit.
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_JunctionR");
			game.FightTheMissionsRoom();
			PlayerHost.Execute("press UI_BattleResult/Camera_Result/Anchor/Sprite_OverAll");
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			// The exit clears the quest: the client says so and goes Home.
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.Equal(CampaignDefine.EQuestState.eClear, Quest(3).CampaignQuestState);
			Assert.Equal(1, Quest(3).MissionEnemyCount);

			// All of the team's one win is the player's: rank A's reward, a Saint card (template 106).
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press UI_ShortCutR(Clone)/Anchor/Offset/Button_Team");
			game.RunUntil(() => GameObject.Find(LIST + "Button_Finish") != null);
			PlayerHost.Execute("press " + LIST + "Button_Finish");
			game.RunUntil(() => GameObject.Find(LIST + "quest_003") != null && Text(LIST + "quest_003") == "Beat the zombie in the ruins as a team");
			OpenQuest(game, "quest_003");
			PlayerHost.Execute("press " + INFO + "scale/Button_Get");
			game.RunUntil(() => GameObject.Find(INFO) == null);
			EngineRuntime.RunFrames(100);
			Assert.Equal(CampaignDefine.EQuestState.eArchive, Quest(3).CampaignQuestState);
			Assert.Contains(GameMng.Inst.PlayerInfo.Card.GetCardAry(), card => card.BaseCardID == 106);

			string log = game.Log.ToString().Substring(atHome);
			foreach (string api in new[] { "campaign_mission_step", "campaign_mission_enter", "campaign_gain_quest_reward" })
			{
				Assert.Contains("[API] " + api, log);
			}
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void TheTeamPanelListsTheMembersAndAMembersProfileAsksHerToBeFriends()
		{
			using var game = new GameSession();
			int atHome = OpenCampaign(game, "Leader");
			Join(game);
			PlayerHost.Execute("press " + LIST + "Button_Team");
			string team = PANEL + "Campaign_Team_Info(Clone)/Grid/";
			game.RunUntil(() => GameObject.Find(team + "member_02") != null);

			// The player and the seed's team mates Ren and Sora, each with the zombies of theirs in the first quest.
			Assert.Contains("[API] campaign_get_team", game.Log.ToString());
			Assert.Equal(new[] { "Leader", "Ren", "Sora" }, new[] { Text(team + "member_00"), Text(team + "member_01"), Text(team + "member_02") });
			Assert.Equal("4/10", Text(team + "member_02/Label_Progress"));

			// Sora's profile (not a friend yet): a request, sent with the list's message; the team panel comes back.
			PlayerHost.Execute("press " + team + "member_02");
			game.RunUntil(() => GameObject.Find("UIAzitoChar(Clone)/Anchor/Panel/Button_FriendRequest") != null);
			Assert.Equal("Sora", Text("UIAzitoChar(Clone)/Anchor/Panel/Player/Label_Name"));
			PlayerHost.Execute("press UIAzitoChar(Clone)/Anchor/Panel/Button_FriendRequest");
			game.RunUntil(() => GameObject.Find("UITeamRequest(Clone)") != null);
			PlayerHost.Execute("press UITeamRequest(Clone)/Anchor/Campaign_Mail/Button_Enter");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find("UIAzitoChar(Clone)") == null && GameObject.Find(team + "member_02") != null);

			Assert.Contains("[API] player_get_status", game.Log.ToString());
			Assert.Contains("[API] friend_send", game.Log.ToString());
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void SigningUpBeforeTheCampaignOpensWaitsForItAndItsOpeningMakesTheTeam()
		{
			// The registration period (the seed's campaign opens on 2026-01-01).
			DateTime now = new DateTime(2025, 6, 1, 0, 0, 0, DateTimeKind.Utc);
			using var game = new GameSession();
			game.Server.Api.Clock = () => now;
			int atHome = OpenCampaign(game, "Early");
			PlayerHost.Execute("press " + TOP + "Writings/Button");
			game.RunUntil(() => GameObject.Find(TOP + "Wait_Campaign_Start") != null);

			Assert.Contains("[API] campaign_register", game.Log.ToString());
			Assert.Equal(CampaignDefine.EState.eRegister, GameMng.Inst.PlayerInfo.Campaign.State);
			Assert.Equal(CampaignDefine.EPlayerState.eMatching, GameMng.Inst.PlayerInfo.Campaign.PlayerState);

			// Once it opens, the registered player is in a team.
			now = new DateTime(2026, 2, 1, 0, 0, 0, DateTimeKind.Utc);
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet(true, done)));
			Assert.Equal(CampaignDefine.EState.eOpen, GameMng.Inst.PlayerInfo.Campaign.State);
			Assert.Equal(CampaignDefine.EPlayerState.eStart, GameMng.Inst.PlayerInfo.Campaign.PlayerState);
			Assert.Equal(1, GameMng.Inst.PlayerInfo.Campaign.TeamIndex);
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void AnEndedCampaignsCloseIsReadOnceThenItShowsAsTallying()
		{
			// After the seed's campaign ended (2036-01-01), while it is tallied.
			using var game = new GameSession();
			game.Server.Api.Clock = () => new DateTime(2036, 1, 3, 0, 0, 0, DateTimeKind.Utc);
			game.RegisterToHome("Late");
			int atHome = game.Log.ToString().Length;
			PlayerHost.Execute("press UI_ShortCutR(Clone)/Anchor/Offset/Button_Team");
			game.RunUntil(() => game.Log.ToString().Contains("[API] campaign_set_close_read") && Application.loadedLevelName == "Home");
			EngineRuntime.RunFrames(300);

			PlayerHost.Execute("press UI_ShortCutR(Clone)/Anchor/Offset/Button_Team");
			game.RunUntil(() => GameObject.Find(TOP + "Campaign_Shukeityu") != null);
			Assert.True(GameMng.Inst.PlayerInfo.Campaign.IsCloseRead);
			Assert.Equal(1, game.Log.ToString().Split("[API] campaign_set_close_read").Length - 1);
			GameSession.AssertRanClean(game.Log.ToString().Substring(atHome));
		}
	}
}
