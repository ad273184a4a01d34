/*
 * Decodes a class code and a list of RocColosseumRival entries from a two-element object array,
 * keeping ClassCode XOR-masked in its field.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocColosseumRivalList : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;

		public RocColosseumRivalList()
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

		public RocColosseumRival[] RivalList { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            // Element 1 goes through the as cast, so a non-array value reaches ParseArrayList as
            // null.
            RivalList = MsgPackHelper.ParseArrayList<RocColosseumRival>(obj[1] as object[]);
        }
    }
}
