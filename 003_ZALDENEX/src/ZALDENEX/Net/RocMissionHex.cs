/*
 * Describes one hex of a mission, with four masked integers for its index and event data plus a
 * nested RoomList. Parse reads the scalars from indices 0 to 4, then hands the array at index 5 to
 * MsgPackHelper.ParseArrayList to build RocMissionRoom entries. RocMissionHexinfo in turn builds
 * arrays of this class.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionHex : IMsgPack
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
		public int HexIndex { get { return this._HexIndex ^ (int)0x7D7D7D7D; } set { this._HexIndex = value ^ (int)0x7D7D7D7D; } }
		private			int _HexIndex;
		public int Event { get { return this._Event ^ (int)0x7D7D7D7D; } set { this._Event = value ^ (int)0x7D7D7D7D; } }
		private			int _Event;
		public int EventCount { get { return this._EventCount ^ (int)0x7D7D7D7D; } set { this._EventCount = value ^ (int)0x7D7D7D7D; } }
		private			int _EventCount;
		public int EventValue { get { return this._EventValue ^ (int)0x7D7D7D7D; } set { this._EventValue = value ^ (int)0x7D7D7D7D; } }
		private			int _EventValue;
		/// <summary>
		/// RoomList itself is not masked; each RocMissionRoom masks its own values.
		/// </summary>
		public RocMissionRoom[] RoomList { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.HexIndex = Convert.ToInt32( obj[ 1 ] );
			this.Event = Convert.ToInt32( obj[ 2 ] );
			this.EventCount = Convert.ToInt32( obj[ 3 ] );
			this.EventValue = Convert.ToInt32( obj[ 4 ] );
			// The as cast yields null rather than throwing when index 5 holds anything other than
			// an object array.
			this.RoomList = MsgPackHelper.ParseArrayList<RocMissionRoom>( obj[ 5 ] as object[] );
		}
	}
}
