/*
 * Decodes a friend point result from a three-element object array: a masked ClassCode, a
 * RocValueInfo list and a RocPresentInfo list, each nested list parsed by
 * MsgPackHelper.ParseArrayList.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocFriendConsumePointResult : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;

		public RocFriendConsumePointResult()
		{
		}
		
		public int ClassCode
		{
			get
			{
                return this._ClassCode ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._ClassCode = value ^ (int)XOR_BIT32;
			}
		}

		public RocValueInfo[] FriendCheerPoint { get; protected set; }

		public RocPresentInfo[] PresentInfoList { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            // Elements 1 and 2 must be object[]; anything else arrives at ParseArrayList as null
            // through the as cast.
            FriendCheerPoint = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[1] as object[]);
            PresentInfoList = MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[2] as object[]);
        }
    }
}
