/*
 * Holds an emergency maintenance notice: Parse reads the class code, UTF-8 text and two ulong
 * datetimes from array positions 0 to 3. The datetimes keep their 64-bit values XORed with
 * 0x7D7D7D7D7D7D7D7D, while the text is stored unmasked.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocMaintenanceEmergency: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		public string Text { get; protected set; }
		private ulong _StartDatetime;
		public ulong StartDatetime { set{ _StartDatetime = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _StartDatetime ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		private ulong _EndDatetime;
		public ulong EndDatetime { set{ _EndDatetime = value ^ (ulong)0x7D7D7D7D7D7D7D7D; } get{ return _EndDatetime ^ (ulong)0x7D7D7D7D7D7D7D7D; } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// If element 1 is not a byte[], GetString throws and the two datetimes after it are
			// left unset.
			Text = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
			StartDatetime = Convert.ToUInt64(obj[2]);
			EndDatetime = Convert.ToUInt64(obj[3]);
		}

	}
}
