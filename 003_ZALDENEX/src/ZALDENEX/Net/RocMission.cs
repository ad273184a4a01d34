/*
 * Holds one mission record read from a positional object array. Parse reads fifteen integers by
 * fixed index, from the class code at 0 to the third junction's least count at 14, and assigns
 * each one through its property. Every property stores its value XOR-masked with 0x7D7D7D7D in a
 * private backing field and unmasks it on read, so the backing field never holds the plain number.
 * RocMissionList builds its MissionList from instances of this class.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMission : IMsgPack
	{
		/// <summary> XOR Key (1 Byte)</summary>
		protected const byte XOR_BIT8  = 125;
		/// <summary> XOR Key (2 Byte)</summary>
		protected const ushort XOR_BIT16 = 32125;
		/// <summary> XOR Key (4 Byte)</summary>
		protected const uint XOR_BIT32 = 2105376125;
		/// <summary> XOR Key (8 Byte)</summary>
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// The mask round-trips: setting 5 stores 5 ^ 0x7D7D7D7D = 0x7D7D7D78, and reading XORs
		/// again to give 5. A new instance whose field is still 0 reads back 0x7D7D7D7D
		/// (2105376125) until it is set.
		/// </summary>
		public int ClassCode { get { return this._ClassCode ^ (int)0x7D7D7D7D; } set { this._ClassCode = value ^ (int)0x7D7D7D7D; } }
		private			int _ClassCode;
		public int MissionScenarioId { get { return this._MissionScenarioId ^ (int)0x7D7D7D7D; } set { this._MissionScenarioId = value ^ (int)0x7D7D7D7D; } }
		private			int _MissionScenarioId;
		public int QuestTemplateId { get { return this._QuestTemplateId ^ (int)0x7D7D7D7D; } set { this._QuestTemplateId = value ^ (int)0x7D7D7D7D; } }
		private			int _QuestTemplateId;
		public int Floor { get { return this._Floor ^ (int)0x7D7D7D7D; } set { this._Floor = value ^ (int)0x7D7D7D7D; } }
		private			int _Floor;
		public int HexIndex { get { return this._HexIndex ^ (int)0x7D7D7D7D; } set { this._HexIndex = value ^ (int)0x7D7D7D7D; } }
		private			int _HexIndex;
		public int ClearCount { get { return this._ClearCount ^ (int)0x7D7D7D7D; } set { this._ClearCount = value ^ (int)0x7D7D7D7D; } }
		private			int _ClearCount;
		public int State { get { return this._State ^ (int)0x7D7D7D7D; } set { this._State = value ^ (int)0x7D7D7D7D; } }
		private			int _State;
		public int BywayLeastCount { get { return this._BywayLeastCount ^ (int)0x7D7D7D7D; } set { this._BywayLeastCount = value ^ (int)0x7D7D7D7D; } }
		private			int _BywayLeastCount;
		/// <summary>
		/// Junction 0 carries a state, a least count and a hex index, while junctions 1 and 2 carry
		/// only a state and a least count, so their indices 11 to 14 do not follow junction 0's
		/// three-value spacing.
		/// </summary>
		public int Junction0State { get { return this._Junction0State ^ (int)0x7D7D7D7D; } set { this._Junction0State = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction0State;
		public int Junction0LeastCount { get { return this._Junction0LeastCount ^ (int)0x7D7D7D7D; } set { this._Junction0LeastCount = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction0LeastCount;
		public int Junction0HexIndex { get { return this._Junction0HexIndex ^ (int)0x7D7D7D7D; } set { this._Junction0HexIndex = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction0HexIndex;
		public int Junction1State { get { return this._Junction1State ^ (int)0x7D7D7D7D; } set { this._Junction1State = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction1State;
		public int Junction1LeastCount { get { return this._Junction1LeastCount ^ (int)0x7D7D7D7D; } set { this._Junction1LeastCount = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction1LeastCount;
		public int Junction2State { get { return this._Junction2State ^ (int)0x7D7D7D7D; } set { this._Junction2State = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction2State;
		public int Junction2LeastCount { get { return this._Junction2LeastCount ^ (int)0x7D7D7D7D; } set { this._Junction2LeastCount = value ^ (int)0x7D7D7D7D; } }
		private			int _Junction2LeastCount;

		/// <summary>
		/// Parse needs at least 15 elements; a shorter array throws IndexOutOfRangeException
		/// partway through, with the earlier properties already assigned. Convert.ToInt32 turns a
		/// null element into 0 and throws OverflowException for a value outside the int range.
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.MissionScenarioId = Convert.ToInt32( obj[ 1 ] );
			this.QuestTemplateId = Convert.ToInt32( obj[ 2 ] );
			this.Floor = Convert.ToInt32( obj[ 3 ] );
			this.HexIndex = Convert.ToInt32( obj[ 4 ] );
			this.ClearCount = Convert.ToInt32( obj[ 5 ] );
			this.State = Convert.ToInt32( obj[ 6 ] );
			this.BywayLeastCount = Convert.ToInt32( obj[ 7 ] );
			this.Junction0State = Convert.ToInt32( obj[ 8 ] );
			this.Junction0LeastCount = Convert.ToInt32( obj[ 9 ] );
			this.Junction0HexIndex = Convert.ToInt32( obj[ 10 ] );
			this.Junction1State = Convert.ToInt32( obj[ 11 ] );
			this.Junction1LeastCount = Convert.ToInt32( obj[ 12 ] );
			this.Junction2State = Convert.ToInt32( obj[ 13 ] );
			this.Junction2LeastCount = Convert.ToInt32( obj[ 14 ] );
		}
	}
}
