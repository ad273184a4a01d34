/*
 * Holds a maintenance notice: Parse reads the masked class code from element 0 and decodes element
 * 1 as UTF-8 text.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocMaintenance: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		public string Text { get; protected set; }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// Text is kept as a plain string with no mask, unlike the int class code.
			Text = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
		}

	}
}
