/*
 * Reads a two-integer record, the class code at index 0 and Hoge at index 1, and keeps each
 * XOR-masked with 0x7D7D7D7D behind its property.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionBattle : IMsgPack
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
		public int Hoge { get { return this._Hoge ^ (int)0x7D7D7D7D; } set { this._Hoge = value ^ (int)0x7D7D7D7D; } }
		private			int _Hoge;

		/// <summary>
		/// Needs at least two elements; Convert.ToInt32 maps a null element to 0 rather than
		/// throwing.
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.Hoge = Convert.ToInt32( obj[ 1 ] );
		}
	}
}
