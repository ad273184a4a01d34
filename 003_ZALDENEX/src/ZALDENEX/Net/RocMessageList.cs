/*
 * Holds a page of messages: Parse reads the class code, passes element 1 to
 * MsgPackHelper.ParseArrayList for the RocMessage array, and reads a total count from element 2.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocMessageList: IMsgPack
	{
		protected const byte XOR_BIT8 = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;
		private int _ClassCode;
		public int ClassCode { set{ _ClassCode = value ^ (0x7D7D7D7D); } get{ return _ClassCode ^ (0x7D7D7D7D); } }
		public RocMessage[] MessageList { get; protected set; }
		private int _MessageTotalCount;
		/// <summary>
		/// MessageTotalCount is read from its own array element, and nothing here ties it to
		/// MessageList.Length.
		/// </summary>
		public int MessageTotalCount { set{ _MessageTotalCount = value ^ (0x7D7D7D7D); } get{ return _MessageTotalCount ^ (0x7D7D7D7D); } }
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			MessageList = MsgPackHelper.ParseArrayList<RocMessage>(obj[1] as object[]);
			MessageTotalCount = Convert.ToInt32(obj[2]);
		}

	}
}
