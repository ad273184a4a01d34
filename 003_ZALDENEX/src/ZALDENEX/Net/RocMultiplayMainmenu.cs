/*
 * Reads a masked class code at index 0 and builds OperationInfoList from the nested array at index
 * 1, parsing each entry as a RocMultiplayOperationMenu.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMultiplayMainmenu : IMsgPack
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
		public RocMultiplayOperationMenu[] OperationInfoList { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			// If index 1 is not an object array, the as cast passes null on instead of throwing.
			this.OperationInfoList = MsgPackHelper.ParseArrayList<RocMultiplayOperationMenu>( obj[ 1 ] as object[] );
		}
	}
}
