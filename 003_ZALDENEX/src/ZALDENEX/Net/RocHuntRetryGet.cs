/*
 * Holds one hunt-retry record read from a positional object array. Parse copies five elements in
 * order into properties, and each int or ulong backing field keeps its value XORed with a mask
 * whose every byte is 0x7D, so the getters hand back exactly what was set. RetryToken is decoded
 * from raw UTF-8 bytes and stored as a plain string.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocHuntRetryGet: IMsgPack
	{
		/// <summary>
		/// Masks of each width with every byte 0x7D; the properties below use the same 32- and
		/// 64-bit patterns written as literals.
		/// </summary>
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		/// <summary>
		/// The setter stores value ^ 0x7D7D7D7D and the getter applies the same XOR, which cancels
		/// it: setting 1 stores 0x7D7D7D7C, and reading returns 1.
		/// </summary>
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		private int _HuntTemplateId;
		public int HuntTemplateId { set{ _HuntTemplateId = value ^ (0x7D7D7D7D); } get{ return _HuntTemplateId ^ (0x7D7D7D7D); } }
		private int _Course;
		public int Course { set{ _Course = value ^ (0x7D7D7D7D); } get{ return _Course ^ (0x7D7D7D7D); } }
		private ulong _RetryLimitDatetime;
		public ulong RetryLimitDatetime { set{ _RetryLimitDatetime = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _RetryLimitDatetime ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		public string RetryToken { get; protected set; }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			HuntTemplateId = Convert.ToInt32(obj[1]);
			Course = Convert.ToInt32(obj[2]);
			RetryLimitDatetime = Convert.ToUInt64(obj[3]);
			// An element that is not a byte[] becomes null through the as cast, and GetString then
			// throws ArgumentNullException.
			RetryToken = System.Text.Encoding.UTF8.GetString(obj[4] as byte[]);
		}

	}
}
