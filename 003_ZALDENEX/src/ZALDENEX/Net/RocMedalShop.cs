/*
 * Holds one medal shop entry, the element type that RocMedalShopList builds its array from. Parse
 * reads the class code, item template id and count as ints, and the register and update dates as
 * ulongs, from positions 0 to 4. Each value is stored XORed with a mask of matching width.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocMedalShop: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _ItemTemplateId;
		public int ItemTemplateId { set{ _ItemTemplateId = value ^ (0x7D7D7D7D); } get{ return _ItemTemplateId ^ (0x7D7D7D7D); } }
		private int _Count;
		public int Count { set{ _Count = value ^ (0x7D7D7D7D); } get{ return _Count ^ (0x7D7D7D7D); } }
		private ulong _RegisterDate;
		public ulong RegisterDate { set{ _RegisterDate = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _RegisterDate ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		private ulong _UpdateDate;
		public ulong UpdateDate { set{ _UpdateDate = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _UpdateDate ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			ItemTemplateId = Convert.ToInt32(obj[1]);
			Count = Convert.ToInt32(obj[2]);
			// Both dates go through Convert.ToUInt64, which yields 0 for a null element rather
			// than throwing.
			RegisterDate = Convert.ToUInt64(obj[3]);
			UpdateDate = Convert.ToUInt64(obj[4]);
		}

	}
}
