/*
 * Builds server battle logs by hand, hands them to GameMng's BattleMng and steps through them with
 * a BattleConductor. At each step it checks the event, the acting and target sides, and the HP or
 * MP each result line carries. Every replay starts from a reset engine and master data holding
 * just the two abilities below, so the tests share no state. The last test drives a
 * CardActionVibration on its own, on a bare transform.
 */
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// J13 card battle: the server computes the battle and the client replays its log. A RocBattle
	/// arrives (with mission_step or colosseum_battle), GameMng's BattleMng takes it, and the card
	/// battle scene walks it with BattleLogAnalyzer and BattleConductor.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class BattleReplayTests
	{
		/// <summary>
		/// Ability template ids booted by Replay: the heal one is a support-triggered heal and the
		/// save one a reaction-triggered save, and ability lines name them in their second value.
		/// </summary>
		private const int HEAL_ABILITY = 901;
		private const int SAVE_ABILITY = 902;

		/// <summary>A log line as the server packs it: class code, turn, event, values.</summary>
		private static object[] Line(int turn, ServerDefine battleEvent, params int[] values)
		{
			// The values go in as one int array, so a line can carry any number of them; the
			// leading 0 is the class code.
			return new object[] { 0, turn, (int)battleEvent, values };
		}

		/// <summary>The battle reply as the client unpacks it off the wire.</summary>
		private static RocBattle Battle(int winnerSide, params object[] lines)
		{
			// winnerSide uses the log's side numbering: 0 comes back as ePlayer1 and 1 as ePlayer2
			// in the winner checks.
			return Records.Parse<RocBattle>(0, winnerSide, lines);
		}

		/// <summary>
		/// The order matters: the reset clears the previous test's state before the master data is
		/// booted, and BattleMng must hold the battle before the analyzer reads its BattleLog.
		/// </summary>
		private static BattleConductor Replay(RocBattle battle)
		{
			EngineTest.Reset();
			MasterData.Boot(
				(ParamName.Tm_ability, new[]
				{
					MasterData.Row<Tm_ability_list>(("ability_template_id", HEAL_ABILITY), ("type", (int)ServerDefine.ABILITY_TYPE_HEAL), ("trigger", (int)ServerDefine.ABILITY_TRIGGER_SUPPORT)),
					MasterData.Row<Tm_ability_list>(("ability_template_id", SAVE_ABILITY), ("type", (int)ServerDefine.ABILITY_TYPE_SAVE), ("trigger", (int)ServerDefine.ABILITY_TRIGGER_REACTION)),
				}),
				(ParamName.Tm_ability_name, new[] { MasterData.Row<Tm_ability_name_list>(("ability_template_id", HEAL_ABILITY)), MasterData.Row<Tm_ability_name_list>(("ability_template_id", SAVE_ABILITY)) }));
			GameMng.Inst.BattleMng.UpdateFrom(battle);
			BattleLogAnalyzer analyzer = new BattleLogAnalyzer();
			analyzer.Init(GameMng.Inst.BattleMng.BattleLog);
			return new BattleConductor(analyzer);
		}

		[Fact]
		public void Replay_PlaysCardsAttackDamageAbilityHealThenEnds_AndKnowsTheWinner()
		{
			BattleConductor conductor = Replay(Battle(0,
				Line(0, ServerDefine.BATTLE_EVENT_SET_FIELD, 0, 2),
				Line(0, ServerDefine.BATTLE_EVENT_SET_FIELD, 1, 4),
				Line(1, ServerDefine.BATTLE_EVENT_ATTACK, 0),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_SLASH, 1, 0, 500, 320),
				Line(2, ServerDefine.BATTLE_EVENT_ABILITY, 1, HEAL_ABILITY, 320, 320, 40, 30),
				Line(2, ServerDefine.BATTLE_EVENT_RESULT_HEAL, 1, 320, 420),
				Line(3, ServerDefine.BATTLE_EVENT_NONE)));

			// The first set-field line is current from the start: side 0 with card 2 is ePlayer1,
			// and the next line gives side 1 with card 4 as ePlayer2.
			Assert.Equal(BattleDefine.EBattleEvent.eCardIn, conductor.GetBattleEvent());
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer1, conductor.GetLogInfo<BattleLogInfoEntree>().PlayerIdx);
			Assert.Equal(2, conductor.GetLogInfo<BattleLogInfoEntree>().CardIdx);
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer2, conductor.GetLogInfo<BattleLogInfoEntree>().PlayerIdx);
			Assert.Equal(4, conductor.GetLogInfo<BattleLogInfoEntree>().CardIdx);

			// Player 1 attacks, player 2 takes the damage the result line says.
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattleEvent.eAttack, conductor.GetBattleEvent());
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer1, conductor.GetAttackInfo().AttackPlayerIdx);
			// At the attack step the conductor already reports the damage type, and that the last
			// target is not player 1; both match the result line that follows.
			Assert.False(conductor.isLastTargetPlayer1);
			Assert.Equal(BattleLogInfoResult.EType.Damage, conductor.GetEventResultType());
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattleEvent.eResult, conductor.GetBattleEvent());
			Assert.Equal(BattleLogInfoResult.EType.Damage, conductor.GetEventResultType());
			BattleLogData damage = conductor.GetEventResultInfo<BattleLogData>();
			Assert.NotNull(damage);
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer2, damage.Player_Index);
			// The result line targets side 1, and its last two values are that card's HP before
			// and after, 500 and 320.
			Assert.Equal(500, damage.Card_Target.PrevHP);
			Assert.Equal(320, damage.Card_Target.NewHP);

			// Player 2 heals itself with the ability, then the heal result.
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattleEvent.eAbility, conductor.GetBattleEvent());
			// The ability line gives side 1 and HEAL_ABILITY, so the target is ePlayer2; the heal
			// result line then raises that card from 320 to 420.
			Assert.Equal(HEAL_ABILITY, conductor.GetAbilityInfo().AbilityID);
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer2, conductor.GetAbilityInfo().TargetPlayerIdx);
			Assert.Equal(BattleLogInfoResult.EType.Healing, conductor.GetEventResultType());
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleLogInfoResult.EType.Healing, conductor.GetEventResultType());
			Assert.Equal(420, conductor.GetEventResultInfo<BattleLogData>().Card_Target.NewHP);

			// The closing line adds nothing; the replay ends and stays at its end.
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattleEvent.eEnd, conductor.GetBattleEvent());
			// Once the replay is at eEnd, SetNextLog returns false and the replay does not move
			// past the end.
			Assert.False(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer1, GameMng.Inst.BattleMng.WinnersPlayer);
		}
	
		[Fact]
		public void Replay_PlaysASaveAbilityWithItsResultAfterTheAttackItAnswers()
		{
			BattleConductor conductor = Replay(Battle(1,
				Line(1, ServerDefine.BATTLE_EVENT_ABILITY, 1, SAVE_ABILITY, 500, 500, 40, 40),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_SAVE, 1, 1),
				Line(1, ServerDefine.BATTLE_EVENT_ATTACK, 0),
				Line(1, ServerDefine.BATTLE_EVENT_NONE)));

			// The save ability and its result come first in the log, yet the conductor starts on
			// the attack they answer, marked as a phase whose wait can be skipped, and plays the
			// save only after it.
			Assert.Equal(BattleDefine.EBattleEvent.eAttack, conductor.GetBattleEvent());
			Assert.True(conductor.IsFaseWaitSkip());
			Assert.True(conductor.SetNextLog());
			Assert.Equal(SAVE_ABILITY, conductor.GetAbilityInfo().AbilityID);
			Assert.Equal(BattleLogInfoResult.EType.Save, conductor.GetEventResultType());
			Assert.True(conductor.SetNextLog());
			Assert.True(conductor.GetEventResultInfo<BattleLogData>().IsSave());
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattleEvent.eEnd, conductor.GetBattleEvent());
			// Winner side 1 reads back as ePlayer2.
			Assert.Equal(BattleDefine.EBattlePlayer.ePlayer2, GameMng.Inst.BattleMng.WinnersPlayer);
		}

		[Fact]
		public void Replay_PlaysASaveAbilityThatIsTheLastLineBeforeTheEnd()
		{
			BattleConductor conductor = Replay(Battle(1,
				Line(1, ServerDefine.BATTLE_EVENT_ABILITY, 1, SAVE_ABILITY, 500, 500, 40, 40),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_SAVE, 1, 1),
				Line(1, ServerDefine.BATTLE_EVENT_NONE)));

			// With no attack after it, the save ability stays where the log puts it, first, and
			// its result follows before the end.
			Assert.Equal(BattleDefine.EBattleEvent.eAbility, conductor.GetBattleEvent());
			Assert.Equal(SAVE_ABILITY, conductor.GetAbilityInfo().AbilityID);
			Assert.True(conductor.SetNextLog());
			Assert.True(conductor.GetEventResultInfo<BattleLogData>().IsSave());
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleDefine.EBattleEvent.eEnd, conductor.GetBattleEvent());
		}

		[Fact]
		public void Replay_ReadsDrainDeathMpDamageMegaMagicAndReraiseWhereTheirLinesHoldThem()
		{
			BattleConductor conductor = Replay(Battle(0,
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_DRAIN, 1, 0, 500, 380, 200, 320),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_ASPIRATE, 1, 0, 40, 25, 10, 25),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_DEATH, 1, 0, 0, 380, 380),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_M_SLASH, 1, 0, 40, 25),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_MEGAMAGICK, 1, 0, 380, 380, 0),
				Line(1, ServerDefine.BATTLE_EVENT_RESULT_RERAISE, 1, 0, 0, 0),
				Line(2, ServerDefine.BATTLE_EVENT_NONE)));

			// Drain: the hit card's HP at [2]/[3], the drainer's at [4]/[5]; aspirate: the same places hold MP.
			Assert.Equal(BattleLogInfoResult.EType.Drain, conductor.GetEventResultType());
			BattleLogData log = conductor.GetEventResultInfo<BattleLogData>();
			// Traced: drain values 1, 0, 500, 380, 200, 320 give the target HP 500 to 380 with no
			// MP change, and the drainer's HP 200 to 320.
			Assert.Equal((500, 380, 0, 200, 320), (log.Card_Target.PrevHP, log.Card_Target.NewHP, log.Card_Target.GetDiffMP(), log.Card_Other.PrevHP, log.Card_Other.NewHP));
			Assert.True(conductor.SetNextLog());
			log = conductor.GetEventResultInfo<BattleLogData>();
			Assert.Equal((40, 25, 10, 25, 0), (log.Card_Target.PrevMP, log.Card_Target.NewMP, log.Card_Other.PrevMP, log.Card_Other.NewMP, log.Card_Target.GetDiffHP()));

			// Death: the outcome at [2], HP before/after at [3]/[4]; here the death failed.
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleLogInfoResult.EType.Death, conductor.GetEventResultType());
			log = conductor.GetEventResultInfo<BattleLogData>();
			// Death values 1, 0, 0, 380, 380: the 0 at [2] marks the failure, and HP stays at 380.
			Assert.False(log.isSuccess);
			Assert.Equal((380, 380), (log.Card_Target.PrevHP, log.Card_Target.NewHP));

			// Sword master damage hits MP; mega magic misses when [4] is 0; a reraise fails on [1].
			Assert.True(conductor.SetNextLog());
			log = conductor.GetEventResultInfo<BattleLogData>();
			Assert.True(log.IsDamageMP());
			// M_SLASH values 1, 0, 40, 25 put the hit on MP, 40 to 25, rather than on HP.
			Assert.Equal((40, 25), (log.Card_Target.PrevMP, log.Card_Target.NewMP));
			Assert.True(conductor.SetNextLog());
			Assert.False(conductor.GetEventResultInfo<BattleLogData>().isSuccess);
			Assert.True(conductor.SetNextLog());
			Assert.Equal(BattleLogInfoResult.EType.Reraise, conductor.GetEventResultType());
			Assert.False(conductor.GetEventResultInfo<BattleLogData>().isSuccess);
		}

		[Fact]
		public void Vibration_ShakesARightSideCardAroundItsOwnPlace()
		{
			EngineTest.Reset();
			Transform card = new GameObject("Action").transform;
			// Placing the card at x 120 rather than 0 shows that the shake is measured from the
			// card's own place.
			card.localPosition = new Vector3(120f, 0f, 0f);
			CardActionVibration shake = new CardActionVibration(false, false, card, 1f, 12.5f);

			// One update step moves the card once; the range allows 3 either side of 120.
			shake.UpdateTransform();

			// The shake's reach is 12.5 * 0.2325, about 3.
			Assert.InRange(card.localPosition.x, 117f, 123f);
		}
	}
}
