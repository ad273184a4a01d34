/*
 * Holds a hunt start record: Parse reads the class code, template id and two ulong datetimes from
 * array positions 0 to 3, in that order. Every value is stored XORed with a mask of its own width
 * and unmasked by the getter.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocHuntfeverStart: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _HuntTemplateId;
		public int HuntTemplateId { set{ _HuntTemplateId = value ^ (0x7D7D7D7D); } get{ return _HuntTemplateId ^ (0x7D7D7D7D); } }
		private ulong _StartDatetime;
		/// <summary>
		/// The 64-bit mask works the same way: setting 0 stores 0x7D7D7D7D7D7D7D7D, and the getter
		/// XORs that back to 0.
		/// </summary>
		public ulong StartDatetime { set{ _StartDatetime = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _StartDatetime ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		private ulong _EndDatetime;
		public ulong EndDatetime { set{ _EndDatetime = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _EndDatetime ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			HuntTemplateId = Convert.ToInt32(obj[1]);
			// Convert.ToUInt64 throws OverflowException for a negative numeric element, because a
			// negative value cannot fit a ulong.
			StartDatetime = Convert.ToUInt64(obj[2]);
			EndDatetime = Convert.ToUInt64(obj[3]);
		}

	}
}
