/*
 * Holds a list of icons: Parse reads the class code from element 0 and passes element 1, cast to
 * object[], to MsgPackHelper.ParseArrayList, which yields the RocIcon array.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocIconList: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		public RocIcon[] IconList { get; protected set; }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// An element that is not an object[] reaches the helper as null through the as cast.
			IconList = MsgPackHelper.ParseArrayList<RocIcon>(obj[1] as object[]);
		}

	}
}
