/*
 * Holds a class code and a second int, both read by Parse from the first two array elements and
 * kept XORed with 0x7D7D7D7D in their backing fields.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocHuntfeverEffect: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _Dummy;
		public int Dummy { set{ _Dummy = value ^ (0x7D7D7D7D); } get{ return _Dummy ^ (0x7D7D7D7D); } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// Convert.ToInt32 returns 0 for a null element but throws when the element's value
			// lies outside the int range.
			Dummy = Convert.ToInt32(obj[1]);
		}

	}
}
