/*
 * Holds one icon entry, the element type that RocIconList builds its array from. Parse maps array
 * positions 0 to 4 to the class code, template id, new flag, count and register date, and each
 * value is kept XORed with a mask of its own width.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocIcon: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _IconTemplateId;
		public int IconTemplateId { set{ _IconTemplateId = value ^ (0x7D7D7D7D); } get{ return _IconTemplateId ^ (0x7D7D7D7D); } }
		private int _IsNew;
		/// <summary>
		/// IsNew is held as an int, so any integer the array carries is kept, not only 0 or 1.
		/// </summary>
		public int IsNew { set{ _IsNew = value ^ (0x7D7D7D7D); } get{ return _IsNew ^ (0x7D7D7D7D); } }
		private int _Count;
		public int Count { set{ _Count = value ^ (0x7D7D7D7D); } get{ return _Count ^ (0x7D7D7D7D); } }
		private ulong _RegisterDate;
		public ulong RegisterDate { set{ _RegisterDate = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _RegisterDate ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			IconTemplateId = Convert.ToInt32(obj[1]);
			IsNew = Convert.ToInt32(obj[2]);
			Count = Convert.ToInt32(obj[3]);
			// Element 4 is read as a ulong and masked with the 64-bit pattern, unlike the four int
			// fields before it.
			RegisterDate = Convert.ToUInt64(obj[4]);
		}

	}
}
