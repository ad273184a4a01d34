/*
 * Carries the result of one mission step as before-and-after pairs for HP, max HP, experience,
 * level, card capacity and friend capacity, along with battle, card, item, equip and value lists,
 * sub-quest ids, added experience and a hunt template id. Parse reads 23 positional elements:
 * scalars at indices 0 to 13, six nested object arrays at 14 to 19 turned into typed arrays by
 * MsgPackHelper.ParseArrayList, an int array at 20, and two scalars at 21 and 22. Scalar ints are
 * masked with 0x7D7D7D7D and HealingHpDate with XOR_BIT64.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionStep : IMsgPack
	{
		/// <summary> XOR Key (1 Byte)</summary>
		protected const byte XOR_BIT8  = 125;
		/// <summary> XOR Key (2 Byte)</summary>
		protected const ushort XOR_BIT16 = 32125;
		/// <summary> XOR Key (4 Byte)</summary>
		protected const uint XOR_BIT32 = 2105376125;
		/// <summary> XOR Key (8 Byte)</summary>
		protected const ulong XOR_BIT64 = 9042521604759584125;

		public int ClassCode { get { return this._ClassCode ^ (int)0x7D7D7D7D; } set { this._ClassCode = value ^ (int)0x7D7D7D7D; } }
		private			int _ClassCode;
		/// <summary>
		/// Each Old/Now pair lets a caller work out a change; for example, OldLevel 4 and NowLevel
		/// 5 mean one level gained. The class itself computes no differences.
		/// </summary>
		public int OldHp { get { return this._OldHp ^ (int)0x7D7D7D7D; } set { this._OldHp = value ^ (int)0x7D7D7D7D; } }
		private			int _OldHp;
		public int NowHp { get { return this._NowHp ^ (int)0x7D7D7D7D; } set { this._NowHp = value ^ (int)0x7D7D7D7D; } }
		private			int _NowHp;
		/// <summary>
		/// This ulong uses the 64-bit key XOR_BIT64 instead of the int mask. Reading XORs the same
		/// key back, so the stored field never holds the plain value.
		/// </summary>
		public ulong HealingHpDate { get { return this._HealingHpDate ^ XOR_BIT64; } set { this._HealingHpDate = value ^ XOR_BIT64; } }
		private			ulong _HealingHpDate;
		public int OldMaxHp { get { return this._OldMaxHp ^ (int)0x7D7D7D7D; } set { this._OldMaxHp = value ^ (int)0x7D7D7D7D; } }
		private			int _OldMaxHp;
		public int NowMaxHp { get { return this._NowMaxHp ^ (int)0x7D7D7D7D; } set { this._NowMaxHp = value ^ (int)0x7D7D7D7D; } }
		private			int _NowMaxHp;
		public int OldExp { get { return this._OldExp ^ (int)0x7D7D7D7D; } set { this._OldExp = value ^ (int)0x7D7D7D7D; } }
		private			int _OldExp;
		public int NowExp { get { return this._NowExp ^ (int)0x7D7D7D7D; } set { this._NowExp = value ^ (int)0x7D7D7D7D; } }
		private			int _NowExp;
		public int OldLevel { get { return this._OldLevel ^ (int)0x7D7D7D7D; } set { this._OldLevel = value ^ (int)0x7D7D7D7D; } }
		private			int _OldLevel;
		public int NowLevel { get { return this._NowLevel ^ (int)0x7D7D7D7D; } set { this._NowLevel = value ^ (int)0x7D7D7D7D; } }
		private			int _NowLevel;
		public int OldMaxCard { get { return this._OldMaxCard ^ (int)0x7D7D7D7D; } set { this._OldMaxCard = value ^ (int)0x7D7D7D7D; } }
		private			int _OldMaxCard;
		public int NowMaxCard { get { return this._NowMaxCard ^ (int)0x7D7D7D7D; } set { this._NowMaxCard = value ^ (int)0x7D7D7D7D; } }
		private			int _NowMaxCard;
		public int OldMaxFriend { get { return this._OldMaxFriend ^ (int)0x7D7D7D7D; } set { this._OldMaxFriend = value ^ (int)0x7D7D7D7D; } }
		private			int _OldMaxFriend;
		public int NowMaxFriend { get { return this._NowMaxFriend ^ (int)0x7D7D7D7D; } set { this._NowMaxFriend = value ^ (int)0x7D7D7D7D; } }
		private			int _NowMaxFriend;
		/// <summary>
		/// These arrays hold the parsed records as they are; any masking happens inside each
		/// element type, not here.
		/// </summary>
		public RocMissionBattle[] Battle { get; protected set; }
		public RocCard[] CardList { get; protected set; }
		public RocValueInfo[] ItemList { get; protected set; }
		public RocEquip[] EquipList { get; protected set; }
		public RocValueInfo[] ValueList { get; protected set; }
		public RocValueInfo[] ValueOverList { get; protected set; }
		/// <summary>
		/// Uses the same scheme as the other masked lists: the setter masks the given array in
		/// place and keeps it, and the getter returns a fresh unmasked copy. A null value, or a
		/// read while the field is unset, throws.
		/// </summary>
		public int[] SubquestList
		{
			get
			{
				int[] buff = new int[ _SubquestList.Length ];
				for ( int i = 0; i < _SubquestList.Length; i++ )
				{
					buff[ i ] = _SubquestList[ i ] ^ (int)0x7D7D7D7D;
				}
				return buff;
			}
			set
			{
				_SubquestList = value;
				for ( int i = 0; i < value.Length; i++ )
				{
					_SubquestList[ i ] = _SubquestList[ i ] ^ (int)0x7D7D7D7D;
				}
			}
		}
		private			int[] _SubquestList;
		public int AddExp { get { return this._AddExp ^ (int)0x7D7D7D7D; } set { this._AddExp = value ^ (int)0x7D7D7D7D; } }
		private			int _AddExp;
		public int HuntTemplateId { get { return this._HuntTemplateId ^ (int)0x7D7D7D7D; } set { this._HuntTemplateId = value ^ (int)0x7D7D7D7D; } }
		private			int _HuntTemplateId;

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.OldHp = Convert.ToInt32( obj[ 1 ] );
			this.NowHp = Convert.ToInt32( obj[ 2 ] );
			// Convert.ToUInt64 throws OverflowException for a negative element, so a negative
			// value at index 3 stops Parse with indices 0 to 2 already set.
			this.HealingHpDate = Convert.ToUInt64( obj[ 3 ] );
			this.OldMaxHp = Convert.ToInt32( obj[ 4 ] );
			this.NowMaxHp = Convert.ToInt32( obj[ 5 ] );
			this.OldExp = Convert.ToInt32( obj[ 6 ] );
			this.NowExp = Convert.ToInt32( obj[ 7 ] );
			this.OldLevel = Convert.ToInt32( obj[ 8 ] );
			this.NowLevel = Convert.ToInt32( obj[ 9 ] );
			this.OldMaxCard = Convert.ToInt32( obj[ 10 ] );
			this.NowMaxCard = Convert.ToInt32( obj[ 11 ] );
			this.OldMaxFriend = Convert.ToInt32( obj[ 12 ] );
			this.NowMaxFriend = Convert.ToInt32( obj[ 13 ] );
			this.Battle = MsgPackHelper.ParseArrayList<RocMissionBattle>( obj[ 14 ] as object[] );
			this.CardList = MsgPackHelper.ParseArrayList<RocCard>( obj[ 15 ] as object[] );
			this.ItemList = MsgPackHelper.ParseArrayList<RocValueInfo>( obj[ 16 ] as object[] );
			this.EquipList = MsgPackHelper.ParseArrayList<RocEquip>( obj[ 17 ] as object[] );
			this.ValueList = MsgPackHelper.ParseArrayList<RocValueInfo>( obj[ 18 ] as object[] );
			this.ValueOverList = MsgPackHelper.ParseArrayList<RocValueInfo>( obj[ 19 ] as object[] );
			// AddExp and HuntTemplateId come after the list conversions, so a failure in any list
			// leaves these two unset.
			this.SubquestList = MsgPackHelper.ParseToPrimitiveArray<int>( obj[ 20 ] as object[] );
			this.AddExp = Convert.ToInt32( obj[ 21 ] );
			this.HuntTemplateId = Convert.ToInt32( obj[ 22 ] );
		}
	}
}
