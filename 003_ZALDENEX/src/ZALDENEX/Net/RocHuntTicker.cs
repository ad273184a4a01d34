/*
 * Holds a ticker message: Parse reads a class code, a UTF-8 text and a priority from array
 * positions 0 to 2, and both ints are stored XOR-masked and unmasked on read.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocHuntTicker: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		public string Ticker { get; protected set; }
		private int _Priority;
		public int Priority { set{ _Priority = value ^ (0x7D7D7D7D); } get{ return _Priority ^ (0x7D7D7D7D); } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// Element 1 must be a byte[]; anything else turns into null and makes GetString throw.
			Ticker = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
			Priority = Convert.ToInt32(obj[2]);
		}

	}
}
