/*
 * Describes one operation menu entry: a masked template id and clear flag, open and close times
 * masked with XOR_BIT64, and an image name decoded from UTF-8 bytes at index 5.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMultiplayOperationMenu : IMsgPack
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
		public int OperationTemplateId { get { return this._OperationTemplateId ^ (int)0x7D7D7D7D; } set { this._OperationTemplateId = value ^ (int)0x7D7D7D7D; } }
		private			int _OperationTemplateId;
		public int ClearFlg { get { return this._ClearFlg ^ (int)0x7D7D7D7D; } set { this._ClearFlg = value ^ (int)0x7D7D7D7D; } }
		private			int _ClearFlg;
		/// <summary>
		/// The two ulong times use the 64-bit key; Convert.ToUInt64 at indices 3 and 4 throws
		/// OverflowException on a negative element.
		/// </summary>
		public ulong DatetimeOpen { get { return this._DatetimeOpen ^ XOR_BIT64; } set { this._DatetimeOpen = value ^ XOR_BIT64; } }
		private			ulong _DatetimeOpen;
		public ulong DatetimeClose { get { return this._DatetimeClose ^ XOR_BIT64; } set { this._DatetimeClose = value ^ XOR_BIT64; } }
		private			ulong _DatetimeClose;
		public string OperationImg { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.OperationTemplateId = Convert.ToInt32( obj[ 1 ] );
			this.ClearFlg = Convert.ToInt32( obj[ 2 ] );
			this.DatetimeOpen = Convert.ToUInt64( obj[ 3 ] );
			this.DatetimeClose = Convert.ToUInt64( obj[ 4 ] );
			// Encoding.UTF8.GetString throws ArgumentNullException when index 5 is not a byte
			// array, because the as cast yields null.
			this.OperationImg = System.Text.Encoding.UTF8.GetString( obj[ 5 ] as byte[] );
		}
	}
}
