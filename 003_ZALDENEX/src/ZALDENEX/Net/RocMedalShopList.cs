/*
 * Holds a list of medal shop entries: element 0 gives the class code, and element 1, cast to
 * object[], is passed to MsgPackHelper.ParseArrayList to produce the RocMedalShop array.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocMedalShopList: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		public RocMedalShop[] MedalShopList { get; protected set; }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// The cast yields null for an element that is not an object[] before the helper sees
			// it.
			MedalShopList = MsgPackHelper.ParseArrayList<RocMedalShop>(obj[1] as object[]);
		}

	}
}
