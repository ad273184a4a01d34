/*
 * Holds an index entry with a type, a 64-bit id and an index, which Parse reads from array
 * positions 1 to 3 after the class code at 0. The id uses the 64-bit XOR mask and the others use
 * the 32-bit one.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocIndexInfo: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _Type;
		public int Type { set{ _Type = value ^ (0x7D7D7D7D); } get{ return _Type ^ (0x7D7D7D7D); } }
		private ulong _Id;
		public ulong Id { set{ _Id = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _Id ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		private int _Index;
		public int Index { set{ _Index = value ^ (0x7D7D7D7D); } get{ return _Index ^ (0x7D7D7D7D); } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			Type = Convert.ToInt32(obj[1]);
			Id = Convert.ToUInt64(obj[2]);
			// The order of the reads follows the array layout, so moving a line changes which
			// element fills which property.
			Index = Convert.ToInt32(obj[3]);
		}

	}
}
