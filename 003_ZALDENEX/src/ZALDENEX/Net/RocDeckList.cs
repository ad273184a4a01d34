/*
 * Decodes a class code and an array of RocDeck entries from a two-element object array; ClassCode
 * is stored XORed with XOR_BIT32 and unmasked on read.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocDeckList : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;

		public RocDeckList()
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

		public RocDeck[] DeckList { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            // A non-array element 1 becomes null through the as cast before ParseArrayList sees
            // it.
            DeckList = MsgPackHelper.ParseArrayList<RocDeck>(obj[1] as object[]);
        }
    }
}
