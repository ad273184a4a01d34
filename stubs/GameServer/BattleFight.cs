// Game server stand-in: the rules of a card battle between two decks and their cards' abilities, written as battle log lines.
using System;
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The plain rules of a battle (BattleWriter.Write), and the lines it writes as the client's battle log reader
	/// (BattleLogAnalyzer, BattleLogData and SceneCardBattle's replay) takes them. Side 0 is the first deck.
	///
	/// Each side puts its first card on the field; a card put on the field fires its passive, then its support abilities.
	/// Every turn each card fires its quick abilities; then the faster card (the first side on a tie) acts, then the other
	/// if it stands and did not come on the field this turn; then poison takes a tenth of each poisoned card's full HP (at
	/// least 1). A card acting fires its attack abilities without an attack motion (cardmove_atk 0), then attacks with its
	/// first attack ability that has one, or else plainly. An ability fires when its card has its use in MP (and more HP
	/// than its use_hp), which it pays. A hit takes the attacker's ATK less the target's DEF, at least 1 (blocked when the
	/// ATK is not above the DEF); a critical hit doubles it. A plain attack, or an ability of a hitting kind, is answered by
	/// the target's first reaction guard it can pay (a save answers plain attacks only; avoid and blink any), and then does
	/// nothing; else the target, still standing, fires its other reaction abilities. A card at 0 HP rises with half its full
	/// HP by its reaction reraise, or makes way for its side's next card; a side without cards left loses. After MAX_TURNS
	/// turns the battle is over (turn over) and the second side wins.
	///
	/// Abilities by type: buf and debuf add the buf_* values to the user's stats or take the debuf_* values from the
	/// target's (not below 0); slash, critical and counter hit; heal gives the user its INT in HP (only when hurt); drain
	/// hits and gives the user the HP taken; death kills a target at half its full HP or less, or fails; mp suck takes the
	/// user's INT from the target's MP; killer strike hits, and kills a target it leaves at half its full HP or less; repeat
	/// hits twice; swap exchanges the target's HP and MP (and their full values); poison attack hits and poisons a target not
	/// tolerant; tolerance (once) makes the user tolerant of poison and ends its poison. Other types never fire.
	///
	/// Lines (event: values): card in (SET_FIELD: side, card index); attack (ATTACK: side); ability (ABILITY: side, ability
	/// id, the user's HP before and after its use_hp, its MP before and after its use); a repeat's hits (REPEAT: side, ability
	/// id, hits); poison (POISON: side) before its damage. A result's first value is the side it changes: hits (RESULT_SLASH,
	/// _CRITICAL, _COUNTER, _REPEAT, _POISON_ATTACK, _KILLERSTRIKE: side, hit kind (BattleDefine.EAttackResultType), HP
	/// before, after); buf and debuf (side, ATK, DEF, SPD, INT after); heal (side, HP before, after); drain (side, hit kind,
	/// HP before, after, the drainer's HP before, after); death (side, hit kind, 1 killed or 0, HP before, after); reraise
	/// (side, 1, HP before, after); mp suck and swap (side, 0, HP before, after, MP before, after); tolerance (side, then
	/// burn .. leech, 1 where tolerated: poison); save, avoid and blink (side, 1). A save's lines come before the attack it
	/// answers (the client's reader moves them after it); avoid's and blink's after it.
	/// </summary>
	internal class BattleFight
	{
		// Ability triggers (Tm_ability trigger: ServerDefine.ABILITY_TRIGGER_*).
		private const int TRIGGER_QUICK = 0;
		private const int TRIGGER_SUPPORT = 1;
		private const int TRIGGER_ATTACK = 2;
		private const int TRIGGER_REACTION = 3;
		private const int TRIGGER_PASSIVE = 4;

		// Ability types (Tm_ability type: ServerDefine.ABILITY_TYPE_*).
		private const int TYPE_BUF = 0;
		private const int TYPE_DEBUF = 1;
		private const int TYPE_SLASH = 4;
		private const int TYPE_CRITICAL = 6;
		private const int TYPE_HEAL = 7;
		private const int TYPE_DRAIN = 8;
		private const int TYPE_DEATH = 11;
		private const int TYPE_RERAISE = 13;
		private const int TYPE_SAVE = 14;
		private const int TYPE_AVOID = 15;
		private const int TYPE_BLINK = 18;
		private const int TYPE_MPSUCK = 20;
		private const int TYPE_KILLERSTRIKE = 21;
		private const int TYPE_REPEAT = 24;
		private const int TYPE_COUNTER = 25;
		private const int TYPE_HPMPSWAP = 26;
		private const int TYPE_POISON_ATTACK = 30;
		private const int TYPE_TOLERANCE = 36;

		// Log events (ServerDefine.BATTLE_EVENT_*).
		private const int EVENT_SET_FIELD = 1;
		private const int EVENT_ATTACK = 2;
		private const int EVENT_ABILITY = 3;
		private const int EVENT_REPEAT = 4;
		private const int EVENT_POISON = 5;
		private const int RESULT_BUF = 9;
		private const int RESULT_DEBUF = 10;
		private const int RESULT_SLASH = 13;
		private const int RESULT_CRITICAL = 15;
		private const int RESULT_HEAL = 16;
		private const int RESULT_DRAIN = 17;
		private const int RESULT_DEATH = 20;
		private const int RESULT_RERAISE = 22;
		private const int RESULT_SAVE = 23;
		private const int RESULT_AVOID = 24;
		private const int RESULT_BLINK = 28;
		private const int RESULT_MPSUCK = 30;
		private const int RESULT_KILLERSTRIKE = 31;
		private const int RESULT_REPEAT = 34;
		private const int RESULT_COUNTER = 35;
		private const int RESULT_HPMPSWAP = 36;
		private const int RESULT_POISON_ATTACK = 39;
		private const int RESULT_TOLERANCE = 45;
		private const int RESULT_TURNOVER = 52;

		// Kinds of a hit (BattleDefine.EAttackResultType).
		private const int HIT_NORMAL = 0;
		private const int HIT_CRITICAL = 1;
		private const int HIT_BLOCK = 2;

		/// <summary>The types that hit the target: a guard answers them (they are among the client's BattleLogInfoAbility.IsAvoid).</summary>
		private static readonly HashSet<int> HITS = new HashSet<int>
		{
			TYPE_SLASH, TYPE_CRITICAL, TYPE_DRAIN, TYPE_DEATH, TYPE_MPSUCK, TYPE_KILLERSTRIKE, TYPE_REPEAT, TYPE_COUNTER, TYPE_POISON_ATTACK,
		};

		/// <summary>The types fired by their trigger (guards and reraise fire when their card is attacked or falls).</summary>
		private static readonly HashSet<int> FIRED = new HashSet<int>(HITS) { TYPE_BUF, TYPE_DEBUF, TYPE_HEAL, TYPE_HPMPSWAP, TYPE_TOLERANCE };

		private readonly BattleSide[] m_Sides;
		private readonly BattleWriter.Result m_Result = new BattleWriter.Result();
		private int m_Turn;
		private bool m_Over;

		public BattleFight(IList<BattleWriter.Fighter> first, IList<BattleWriter.Fighter> second)
		{
			m_Sides = new[] { new BattleSide(first), new BattleSide(second) };
		}

		/// <summary>
		/// Fights the battle. A side with no cards loses at once (the first side when both have none); the other side's first
		/// card is still put on the field.
		/// </summary>
		public BattleWriter.Result Run()
		{
			for (int side = 0; side < 2; side++)
			{
				if (m_Sides[side].Deck.Count > 0)
				{
					Add(EVENT_SET_FIELD, side, 0);
				}
			}
			if (m_Sides[0].Deck.Count == 0 || m_Sides[1].Deck.Count == 0)
			{
				m_Result.WinnerSide = m_Sides[0].Deck.Count == 0 ? BattleWriter.SIDE_SECOND : BattleWriter.SIDE_FIRST;
				return m_Result;
			}
			m_Sides[0].PutOn(0, 0);
			m_Sides[1].PutOn(0, 0);
			CardIn(0);
			CardIn(1);
			for (m_Turn = 1; m_Turn <= BattleWriter.MAX_TURNS && !m_Over; m_Turn++)
			{
				foreach (int side in Order())
				{
					Fire(side, TRIGGER_QUICK);
				}
				foreach (int side in Order())
				{
					if (!m_Over && m_Sides[side].CameIn < m_Turn)
					{
						Act(side);
					}
				}
				foreach (int side in Order())
				{
					Poison(side);
				}
			}
			if (!m_Over)
			{
				m_Result.Lines.Add(new BattleWriter.Line(BattleWriter.MAX_TURNS, RESULT_TURNOVER));
				m_Result.WinnerSide = BattleWriter.SIDE_SECOND;
			}
			return m_Result;
		}

		/// <summary>The sides by speed, the faster first (the first side on a tie).</summary>
		private int[] Order()
		{
			int first = m_Sides[1].Stats[BattleSide.SPD] > m_Sides[0].Stats[BattleSide.SPD] ? 1 : 0;
			return new[] { first, 1 - first };
		}

		private void CardIn(int side)
		{
			Fire(side, TRIGGER_PASSIVE);
			Fire(side, TRIGGER_SUPPORT);
		}

		/// <summary>Fires the abilities of side's card of the trigger that it can pay and that would change something.</summary>
		private void Fire(int side, int trigger)
		{
			BattleSide user = m_Sides[side];
			int index = user.Index;
			foreach (BattleWriter.Ability ability in user.Card.Abilities)
			{
				if (m_Over || user.Index != index || user.Hp == 0)
				{
					return;
				}
				if (ability.Trigger == trigger && FIRED.Contains(ability.Type) && (trigger != TRIGGER_ATTACK || ability.CardmoveAtk == 0)
					&& CanPay(user, ability) && Changes(user, ability))
				{
					Use(side, ability);
					Effect(side, ability);
					Settle(side);
				}
			}
		}

		/// <summary>Whether a fired ability changes anything: a heal only for a hurt card, a tolerance only once.</summary>
		private static bool Changes(BattleSide user, BattleWriter.Ability ability)
		{
			return ability.Type == TYPE_HEAL ? user.Hp < user.MaxHp : ability.Type != TYPE_TOLERANCE || !user.Tolerant;
		}

		private static bool CanPay(BattleSide user, BattleWriter.Ability ability)
		{
			return user.Mp >= ability.Use && (ability.UseHp == 0 || user.Hp > ability.UseHp);
		}

		/// <summary>The ability line of side's card using the ability: what it pays.</summary>
		private void Use(int side, BattleWriter.Ability ability)
		{
			BattleSide user = m_Sides[side];
			int hp = user.Hp;
			int mp = user.Mp;
			user.Hp -= ability.UseHp;
			user.Mp -= ability.Use;
			Add(EVENT_ABILITY, side, ability.Id, hp, user.Hp, mp, user.Mp);
		}

		/// <summary>Side's card acts: its attack abilities without a motion, then its attack.</summary>
		private void Act(int side)
		{
			BattleSide user = m_Sides[side];
			Fire(side, TRIGGER_ATTACK);
			if (m_Over)
			{
				return;
			}
			BattleWriter.Ability attack = null;
			foreach (BattleWriter.Ability ability in user.Card.Abilities)
			{
				if (attack == null && ability.Trigger == TRIGGER_ATTACK && ability.CardmoveAtk != 0 && FIRED.Contains(ability.Type) && CanPay(user, ability))
				{
					attack = ability;
				}
			}
			Strike(side, attack);
		}

		/// <summary>Side's card attacks the other's, with the ability or (null) plainly; the target's guard or reactions answer.</summary>
		private void Strike(int side, BattleWriter.Ability attack)
		{
			int target = 1 - side;
			BattleSide foe = m_Sides[target];
			BattleWriter.Ability guard = null;
			foreach (BattleWriter.Ability ability in foe.Card.Abilities)
			{
				if (guard == null && (attack == null || HITS.Contains(attack.Type)) && ability.Trigger == TRIGGER_REACTION && CanPay(foe, ability)
					&& (ability.Type == TYPE_AVOID || ability.Type == TYPE_BLINK || (ability.Type == TYPE_SAVE && attack == null)))
				{
					guard = ability;
				}
			}
			if (guard != null && guard.Type == TYPE_SAVE)
			{
				Use(target, guard);
				Add(RESULT_SAVE, target, 1);
			}
			if (attack == null)
			{
				Add(EVENT_ATTACK, side);
			}
			else
			{
				Use(side, attack);
			}
			if (guard != null)
			{
				if (guard.Type != TYPE_SAVE)
				{
					Use(target, guard);
					Add(guard.Type == TYPE_AVOID ? RESULT_AVOID : RESULT_BLINK, target, 1);
				}
				return;
			}
			int index = foe.Index;
			if (attack == null)
			{
				Hit(side, RESULT_SLASH, 1, 1);
			}
			else
			{
				Effect(side, attack);
			}
			Settle(side);
			if (foe.Index == index && foe.Hp > 0)
			{
				Fire(target, TRIGGER_REACTION);
			}
		}

		/// <summary>What the ability of side's card does (its result lines).</summary>
		private void Effect(int side, BattleWriter.Ability ability)
		{
			int target = 1 - side;
			BattleSide user = m_Sides[side];
			BattleSide foe = m_Sides[target];
			int kind;
			int hp = foe.Hp;
			int mp = foe.Mp;
			switch (ability.Type)
			{
			case TYPE_BUF:
				Change(side, ability.Buf, 1, RESULT_BUF);
				break;
			case TYPE_DEBUF:
				Change(target, ability.Debuf, -1, RESULT_DEBUF);
				break;
			case TYPE_SLASH:
				Hit(side, RESULT_SLASH, 1, 1);
				break;
			case TYPE_CRITICAL:
				Hit(side, RESULT_CRITICAL, 1, 2);
				break;
			case TYPE_COUNTER:
				Hit(side, RESULT_COUNTER, 1, 1);
				break;
			case TYPE_REPEAT:
				Add(EVENT_REPEAT, side, ability.Id, 2);
				Hit(side, RESULT_REPEAT, 2, 1);
				break;
			case TYPE_HEAL:
				hp = user.Hp;
				user.Hp = Math.Min(user.MaxHp, hp + user.Stats[BattleSide.INT]);
				Add(RESULT_HEAL, side, hp, user.Hp);
				break;
			case TYPE_DRAIN:
				foe.Hp = Math.Max(0, hp - Damage(side, 1, 1, out kind));
				int drained = user.Hp;
				user.Hp = Math.Min(user.MaxHp, drained + hp - foe.Hp);
				Add(RESULT_DRAIN, target, kind, hp, foe.Hp, drained, user.Hp);
				break;
			case TYPE_DEATH:
				bool killed = hp * 2 <= foe.MaxHp;
				foe.Hp = killed ? 0 : hp;
				Add(RESULT_DEATH, target, HIT_NORMAL, killed ? 1 : 0, hp, foe.Hp);
				break;
			case TYPE_RERAISE:
				user.Hp = Math.Max(1, user.MaxHp / 2);
				Add(RESULT_RERAISE, side, 1, 0, user.Hp);
				break;
			case TYPE_MPSUCK:
				foe.Mp = Math.Max(0, mp - user.Stats[BattleSide.INT]);
				Add(RESULT_MPSUCK, target, HIT_NORMAL, hp, hp, mp, foe.Mp);
				break;
			case TYPE_KILLERSTRIKE:
				foe.Hp = Math.Max(0, hp - Damage(side, 1, 1, out kind));
				foe.Hp = foe.Hp * 2 <= foe.MaxHp ? 0 : foe.Hp;
				Add(foe.Hp == 0 ? RESULT_KILLERSTRIKE : RESULT_SLASH, target, kind, hp, foe.Hp);
				break;
			case TYPE_HPMPSWAP:
				foe.Hp = mp;
				foe.Mp = hp;
				int max = foe.MaxHp;
				foe.MaxHp = foe.MaxMp;
				foe.MaxMp = max;
				Add(RESULT_HPMPSWAP, target, HIT_NORMAL, hp, foe.Hp, mp, foe.Mp);
				break;
			case TYPE_POISON_ATTACK:
				foe.Hp = Math.Max(0, hp - Damage(side, 1, 1, out kind));
				foe.Poisoned = !foe.Tolerant;
				Add(foe.Poisoned ? RESULT_POISON_ATTACK : RESULT_SLASH, target, kind, hp, foe.Hp);
				break;
			case TYPE_TOLERANCE:
				user.Tolerant = true;
				user.Poisoned = false;
				Add(RESULT_TOLERANCE, side, 0, 0, 0, 0, 0, 1, 0, 0);
				break;
			}
		}

		/// <summary>Adds values (sign 1) to or takes them (sign -1) from side's ATK, DEF, SPD and INT, not below 0; its result line.</summary>
		private void Change(int side, int[] values, int sign, int result)
		{
			int[] stats = m_Sides[side].Stats;
			for (int i = 0; i < stats.Length; i++)
			{
				stats[i] = Math.Max(0, stats[i] + sign * values[i]);
			}
			Add(result, side, stats[0], stats[1], stats[2], stats[3]);
		}

		/// <summary>The damage of side's card hitting the other's card hits times (times mult), and the hit's kind.</summary>
		private int Damage(int side, int hits, int mult, out int kind)
		{
			int damage = m_Sides[side].Stats[BattleSide.ATK] - m_Sides[1 - side].Stats[BattleSide.DEF];
			kind = damage < 1 ? HIT_BLOCK : mult > 1 ? HIT_CRITICAL : HIT_NORMAL;
			return Math.Max(1, damage) * mult * hits;
		}

		/// <summary>Side's card hits the other's; the result line.</summary>
		private void Hit(int side, int result, int hits, int mult)
		{
			BattleSide foe = m_Sides[1 - side];
			int kind;
			int hp = foe.Hp;
			foe.Hp = Math.Max(0, hp - Damage(side, hits, mult, out kind));
			Add(result, 1 - side, kind, hp, foe.Hp);
		}

		/// <summary>A poisoned card's damage at the turn's end.</summary>
		private void Poison(int side)
		{
			BattleSide card = m_Sides[side];
			if (m_Over || !card.Poisoned)
			{
				return;
			}
			int hp = card.Hp;
			card.Hp = Math.Max(0, hp - Math.Max(1, card.MaxHp / 10));
			Add(EVENT_POISON, side);
			Add(RESULT_SLASH, side, HIT_NORMAL, hp, card.Hp);
			Settle(side);
		}

		/// <summary>A card at 0 HP (the other side's first, then side's) rises by its reraise, or makes way for the next card.</summary>
		private void Settle(int side)
		{
			foreach (int fallen in new[] { 1 - side, side })
			{
				if (!m_Over && m_Sides[fallen].Hp == 0)
				{
					Fall(fallen);
				}
			}
		}

		private void Fall(int side)
		{
			BattleSide card = m_Sides[side];
			foreach (BattleWriter.Ability ability in card.Card.Abilities)
			{
				if (ability.Trigger == TRIGGER_REACTION && ability.Type == TYPE_RERAISE && CanPay(card, ability))
				{
					Use(side, ability);
					Effect(side, ability);
					return;
				}
			}
			if (card.Index + 1 >= card.Deck.Count)
			{
				m_Over = true;
				m_Result.WinnerSide = 1 - side;
				return;
			}
			card.PutOn(card.Index + 1, m_Turn);
			Add(EVENT_SET_FIELD, side, card.Index);
			CardIn(side);
		}

		private void Add(int battleEvent, params int[] values)
		{
			m_Result.Lines.Add(new BattleWriter.Line(m_Turn, battleEvent, values));
		}
	}
}
