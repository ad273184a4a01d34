/*
 * Groups two arrays of RocMissionHex with a masked class code from index 0. Current is read from
 * index 1 and Next from index 2, and MsgPackHelper.ParseArrayList parses each hex.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionHexinfo : IMsgPack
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
		public RocMissionHex[] Current { get; protected set; }
		public RocMissionHex[] Next { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			// Current and Next are parsed one after the other, so if the conversion at index 2
			// throws, Current is already assigned.
			this.Current = MsgPackHelper.ParseArrayList<RocMissionHex>( obj[ 1 ] as object[] );
			this.Next = MsgPackHelper.ParseArrayList<RocMissionHex>( obj[ 2 ] as object[] );
		}
	}
}
