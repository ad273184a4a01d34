/*
 * Decodes a class code and an array of RocEquip objects from a two-element object array; ClassCode
 * is stored XORed with XOR_BIT32.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocEquipList : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;

		public RocEquipList()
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

		public RocEquip[] EquipList { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            // Each element of the nested array is handed to ParseArrayList, which yields RocEquip
            // objects.
            EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[1] as object[]);
        }
    }
}
