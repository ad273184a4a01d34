/*
 * Decodes a deck name record from a three-element object array: ClassCode and Index are stored
 * XOR-masked, and the name arrives as raw UTF-8 bytes that Parse turns into a string.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
	public class RocDeckName : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;
		private int _Index;

		public RocDeckName()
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
		
		public int Index
		{
			get
			{
                return this._Index ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._Index = value ^ (int)XOR_BIT32;
			}
		}
		
		public string DeckName { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            Index = System.Convert.ToInt32(obj[1]);
            // If element 2 is not a byte[], the as cast yields null and Encoding.UTF8.GetString
            // throws ArgumentNullException after ClassCode and Index have already been set.
            DeckName = Encoding.UTF8.GetString(obj[2] as byte[]);
        }
    }
}
