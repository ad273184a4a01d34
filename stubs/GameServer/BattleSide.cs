// Game server stand-in: one side of a card battle as BattleFight fights it.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// One side of a battle: its deck, the card it has on the field and that card as it stands now: HP and MP with their
	/// full values (a swap exchanges them), ATK, DEF, SPD and INT as abilities raised or lowered them, poisoned or tolerant
	/// of poison, and the turn it came on the field. A card put on the field starts from its deck values.
	/// </summary>
	internal class BattleSide
	{
		/// <summary>The places of ATK, DEF, SPD and INT in Stats (the order of a status result's values).</summary>
		public const int ATK = 0;
		public const int DEF = 1;
		public const int SPD = 2;
		public const int INT = 3;

		public BattleSide(IList<BattleWriter.Fighter> deck)
		{
			Deck = deck;
		}

		public IList<BattleWriter.Fighter> Deck { get; }

		/// <summary>The deck index of the card on the field.</summary>
		public int Index { get; private set; }

		public BattleWriter.Fighter Card { get { return Deck[Index]; } }

		public int Hp { get; set; }
		public int Mp { get; set; }
		public int MaxHp { get; set; }
		public int MaxMp { get; set; }

		/// <summary>ATK, DEF, SPD and INT now.</summary>
		public int[] Stats { get; } = new int[4];

		public bool Poisoned { get; set; }
		public bool Tolerant { get; set; }

		/// <summary>The turn the card came on the field (0 for the first cards).</summary>
		public int CameIn { get; private set; }

		/// <summary>Puts the deck's card at index on the field in the given turn, as its deck gives it.</summary>
		public void PutOn(int index, int turn)
		{
			Index = index;
			CameIn = turn;
			MaxHp = Hp = Card.Hp;
			MaxMp = Mp = Card.Mp;
			Stats[ATK] = Card.Atk;
			Stats[DEF] = Card.Def;
			Stats[SPD] = Card.Spd;
			Stats[INT] = Card.Int;
			Poisoned = false;
			Tolerant = false;
		}
	}
}
