/*
 * Holds one item entry, the element type that RocItemList builds its array from. Parse fills the
 * class code, item id, index, count and use count from array positions 0 to 4, all as ints, each
 * stored XORed with 0x7D7D7D7D and restored on read.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocItem: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _ItemId;
		public int ItemId { set{ _ItemId = value ^ (0x7D7D7D7D); } get{ return _ItemId ^ (0x7D7D7D7D); } }
		private int _ItemIndex;
		public int ItemIndex { set{ _ItemIndex = value ^ (0x7D7D7D7D); } get{ return _ItemIndex ^ (0x7D7D7D7D); } }
		private int _ItemCount;
		public int ItemCount { set{ _ItemCount = value ^ (0x7D7D7D7D); } get{ return _ItemCount ^ (0x7D7D7D7D); } }
		private int _UseCount;
		public int UseCount { set{ _UseCount = value ^ (0x7D7D7D7D); } get{ return _UseCount ^ (0x7D7D7D7D); } }
		public void Parse(object[] obj)
		{
			// Parse needs at least five elements; a shorter array throws IndexOutOfRangeException
			// partway through, leaving the earlier properties already set.
			ClassCode = Convert.ToInt32(obj[0]);
			ItemId = Convert.ToInt32(obj[1]);
			ItemIndex = Convert.ToInt32(obj[2]);
			ItemCount = Convert.ToInt32(obj[3]);
			UseCount = Convert.ToInt32(obj[4]);
		}

	}
}
