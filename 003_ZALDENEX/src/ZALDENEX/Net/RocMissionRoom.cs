/*
 * Holds one room of a hex: four masked integers from indices 0 to 3, then two integer arrays,
 * DamageList and MpList, converted by MsgPackHelper.ParseToPrimitiveArray. Both arrays are masked
 * element by element with 0x7D7D7D7D and unmasked into a fresh copy on each read, so callers never
 * receive the stored array.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionRoom : IMsgPack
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
		public int RoomIndex { get { return this._RoomIndex ^ (int)0x7D7D7D7D; } set { this._RoomIndex = value ^ (int)0x7D7D7D7D; } }
		private			int _RoomIndex;
		public int Count { get { return this._Count ^ (int)0x7D7D7D7D; } set { this._Count = value ^ (int)0x7D7D7D7D; } }
		private			int _Count;
		public int State { get { return this._State ^ (int)0x7D7D7D7D; } set { this._State = value ^ (int)0x7D7D7D7D; } }
		private			int _State;
		public int[] DamageList
		{
			// Each read allocates and returns a new unmasked array. Writing to an element of the
			// result does not change the stored data, so assign the property again to update it.
			// Reading before any set throws NullReferenceException.
			get
			{
				int[] buff = new int[ _DamageList.Length ];
				for ( int i = 0; i < _DamageList.Length; i++ )
				{
					buff[ i ] = _DamageList[ i ] ^ (int)0x7D7D7D7D;
				}
				return buff;
			}
			set
			{
				// The setter keeps the caller's array and masks it in place, so that array holds
				// masked values afterwards; passing null throws on value.Length.
				_DamageList = value;
				for ( int i = 0; i < value.Length; i++ )
				{
					_DamageList[ i ] = _DamageList[ i ] ^ (int)0x7D7D7D7D;
				}
			}
		}
		private			int[] _DamageList;
		public int[] MpList
		{
			// MpList follows the same rules as DamageList: the getter returns a fresh unmasked
			// copy, and the setter masks and keeps the given array.
			get
			{
				int[] buff = new int[ _MpList.Length ];
				for ( int i = 0; i < _MpList.Length; i++ )
				{
					buff[ i ] = _MpList[ i ] ^ (int)0x7D7D7D7D;
				}
				return buff;
			}
			set
			{
				_MpList = value;
				for ( int i = 0; i < value.Length; i++ )
				{
					_MpList[ i ] = _MpList[ i ] ^ (int)0x7D7D7D7D;
				}
			}
		}
		private			int[] _MpList;

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.RoomIndex = Convert.ToInt32( obj[ 1 ] );
			this.Count = Convert.ToInt32( obj[ 2 ] );
			this.State = Convert.ToInt32( obj[ 3 ] );
			this.DamageList = MsgPackHelper.ParseToPrimitiveArray<int>( obj[ 4 ] as object[] );
			this.MpList = MsgPackHelper.ParseToPrimitiveArray<int>( obj[ 5 ] as object[] );
		}
	}
}
