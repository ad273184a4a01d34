/*
 * Holds the result of an equipment level-up decoded from a seven-element object array: lists of
 * base and sacrificed RocEquip entries, RocValueInfo kit entries, and four XOR-masked integers.
 * Parse alternates between Convert calls for scalars and MsgPackHelper.ParseArrayList for the
 * nested arrays.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocEquipLevelup : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;
		private int _CntSuccess;
		private int _NowEquip;
		private int _NowGp;

		public RocEquipLevelup()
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

		public RocEquip[] BaseEquipList { get; protected set; }

		public int CntSuccess
		{
			get
			{
                return this._CntSuccess ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._CntSuccess = value ^ (int)XOR_BIT32;
			}
		}

		public RocValueInfo[] LevelupKit { get; protected set; }

		public RocEquip[] SacrificeEquipList { get; protected set; }

		public int NowEquip
		{
			get
			{
                return this._NowEquip ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._NowEquip = value ^ (int)XOR_BIT32;
			}
		}

		public int NowGp
		{
			get
			{
                return this._NowGp ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._NowGp = value ^ (int)XOR_BIT32;
			}
		}

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            // Elements 1, 3 and 4 are nested arrays; a wrong type at any of them turns into null
            // through the as cast rather than failing here.
            BaseEquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[1] as object[]);
            CntSuccess = System.Convert.ToInt32(obj[2]);
            LevelupKit = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);
            SacrificeEquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[4] as object[]);
            NowEquip = System.Convert.ToInt32(obj[5]);
            NowGp = System.Convert.ToInt32(obj[6]);
        }
    }
}
