using System;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX.Net;

using TEvent = TutorialDefine.ETutorialEvent;

namespace Tests.Logic003
{
	/// <summary>
	/// J30 tutorial flow: the step the client plays stands at the first event of the first chapter the server has not
	/// counted, follows the count forward (never back) as chapters are counted, and the event window runs the close
	/// handler added for an event once.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class TutorialStepTests
	{
		private static void SetCount(int count, bool isEnd = false)
		{
			GameMng.Inst.PlayerInfo.UpdateFrom(Records.Parse<RocPlayerTutorial>(0, count, isEnd ? 1 : 0));
		}

		[Fact]
		public void AtLoginTheStepIsTheFirstEventOfTheChapterNotCounted()
		{
			EngineTest.Reset();
			MasterData.Boot();
			TEvent[] first = { TEvent.eOpening1, TEvent.Hunt2Prologue, TEvent.eBeforeFieldDeck, TEvent.eCardbattle, TEvent.eBeforeMission,
				TEvent.eTouchPanel, TEvent.eInColiseum, TEvent.eInColiseum, TEvent.eSelectColiseum, TEvent.eBeforeMerge, TEvent.eBeforeCocktail };
			for (int count = 0; count < first.Length; count++)
			{
				SetCount(count);
				TutorialMng.Inst.EditDone();
				Assert.Equal((int)first[count], TutorialMng.Inst.GetDone());
				Assert.True(TutorialMng.Inst.IsExec());
			}
			// The last chapter counted: the tutorial is over.
			SetCount(11, true);
			TutorialMng.Inst.EditDone();
			Assert.Equal((int)TEvent.eMax, TutorialMng.Inst.GetDone());
			Assert.False(TutorialMng.Inst.IsExec());
		}

		[Fact]
		public void TheStepFollowsTheCountForwardOnly()
		{
			EngineTest.Reset();
			MasterData.Boot();
			SetCount(2);
			TutorialMng.Inst.EditDone();
			Assert.Equal((int)TEvent.eBeforeFieldDeck, TutorialMng.Inst.GetDone());
			// The field deck counted: the step moves on to the practice battle by itself.
			SetCount(3);
			Assert.Equal((int)TEvent.eCardbattle, TutorialMng.Inst.GetDone());
			Assert.True(TutorialMng.Inst.IsDone(TEvent.eDeckFieldEdit));
			// Played ahead of the count (Home's talk before the practice battle): counting the battle keeps the step.
			TutorialMng.Inst.Done();
			TutorialMng.Inst.Done();
			SetCount(4);
			Assert.Equal((int)TEvent.eStartMission, TutorialMng.Inst.GetDone());
		}

		[Fact]
		public void AnEventWindowRunsTheCloseHandlerAddedForItOnce()
		{
			EngineTest.Reset();
			MasterData.Boot();
			EventStage stage = EventStage.Create(null, new GameObject("Panel"));
			int first = 0;
			int second = 0;
			stage.DidClose += () => first++;
			// An event with no talk closes at once.
			Assert.False(stage.Open(TutorialMng.TUTORIAL_EVENT_ID_BASE, EventStage.ECloseMode.eAuto));
			stage.DidClose += () => second++;
			stage.Open(TutorialMng.TUTORIAL_EVENT_ID_BASE + 1, EventStage.ECloseMode.eAuto);
			Assert.Equal(1, first);
			Assert.Equal(1, second);
		}

		[Fact]
		public void TheShippedBattleFilesUnpackToTheirBattles()
		{
			EngineTest.Reset();
			TutorialBattleMng battles = new TutorialBattleMng();
			battles.Init();
			int loaded = 0;
			battles.LoadPractice(success => loaded += success ? 1 : 0);
			for (int index = 0; index < 5; index++)
			{
				battles.Load(index, 0, success => loaded += success ? 1 : 0);
			}
			for (int frame = 0; frame < 100 && loaded < 6; frame++)
			{
				EngineRuntime.RunFrame();
			}
			Assert.Equal(6, loaded);
			// The practice: the seed's card 101 against the player's first card, both put on the field first.
			Assert.Equal(101, battles.PracBattleDeck.items[0].card_id);
			Assert.Equal(40, battles.PracBattleLog.items.Length);
			Assert.Equal(1, battles.PracBattleLog.items[0].Event);
			Assert.Equal(new[] { 1, 0 }, battles.PracBattleLog.items[1].Values);
			Assert.Equal(102, battles.BattleDeck[1].items[0].card_id);
		}

		[Fact]
		public void ABattleWhoseFilesAreMissingAnswersItsLoadWithAFailure()
		{
			EngineTest.Reset();
			TutorialBattleMng battles = new TutorialBattleMng();
			battles.Init();
			bool? answer = null;
			// No battle files are shipped for deck group 9.
			battles.Load(0, 9, success => answer = success);
			for (int frame = 0; frame < 100 && answer == null; frame++)
			{
				EngineRuntime.RunFrame();
			}
			Assert.False(answer);
		}
	}
}
