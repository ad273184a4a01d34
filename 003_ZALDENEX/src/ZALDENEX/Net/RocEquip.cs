/*
 * Represents one piece of equipment decoded from a ten-element object array by position. Nine
 * integer properties mask their fields with XOR_BIT32, and RegisterDate, the only 64-bit value,
 * masks with XOR_BIT64; each getter applies the same mask again, which restores the original
 * because XOR with one constant twice is the identity. RocEquipList and RocEquipLevelup build
 * arrays of these objects through MsgPackHelper.ParseArrayList.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocEquip : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;
		private int _EquipTemplateId;
		private int _EquipIndex;
		private int _LevelMax;
		private int _Level;
		/// <summary>
		/// Uses the 64-bit mask, so on a new instance RegisterDate reads 9042521604759584125 until
		/// Parse assigns it.
		/// </summary>
		private ulong _RegisterDate;
		private int _IsEquippedCard;
		private int _IsEquippedCardIndex;
		private int _Favorite;
		private int _IsNew;

		public RocEquip()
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

		public int EquipTemplateId
		{
			get
			{
                return this._EquipTemplateId ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._EquipTemplateId = value ^ (int)XOR_BIT32;
			}
		}

		public int EquipIndex
		{
			get
			{
                return this._EquipIndex ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._EquipIndex = value ^ (int)XOR_BIT32;
			}
		}

		public int LevelMax
		{
			get
			{
                return this._LevelMax ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._LevelMax = value ^ (int)XOR_BIT32;
			}
		}

		public int Level
		{
			get
			{
                return this._Level ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._Level = value ^ (int)XOR_BIT32;
			}
		}

		public ulong RegisterDate
		{
			get
			{
                return this._RegisterDate ^ XOR_BIT64;
			}
			
			set
            {
                this._RegisterDate = value ^ XOR_BIT64;
			}
		}

		/// <summary>
		/// Kept as an int flag, not a bool, so callers compare it with numbers; the mask applies
		/// just as for the other integers.
		/// </summary>
		public int IsEquippedCard
		{
			get
			{
                return this._IsEquippedCard ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._IsEquippedCard = value ^ (int)XOR_BIT32;
			}
		}

		public int IsEquippedCardIndex
		{
			get
			{
                return this._IsEquippedCardIndex ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._IsEquippedCardIndex = value ^ (int)XOR_BIT32;
			}
		}

		public int Favorite
		{
			get
			{
                return this._Favorite ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._Favorite = value ^ (int)XOR_BIT32;
			}
		}
		
		public int IsNew
		{
			get
			{
                return this._IsNew ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._IsNew = value ^ (int)XOR_BIT32;
			}
		}

        /// <summary>
        /// The index order here is the wire layout; inserting or reordering a field shifts every
        /// later index. A missing element throws IndexOutOfRangeException part way through, so
        /// earlier properties may already hold the new values.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            EquipTemplateId = System.Convert.ToInt32(obj[1]);
            EquipIndex = System.Convert.ToInt32(obj[2]);
            LevelMax = System.Convert.ToInt32(obj[3]);
            Level = System.Convert.ToInt32(obj[4]);
            // Convert.ToUInt64 throws OverflowException for a negative number, unlike the integer
            // fields, which accept negatives.
            RegisterDate = System.Convert.ToUInt64(obj[5]);
            IsEquippedCard = System.Convert.ToInt32(obj[6]);
            IsEquippedCardIndex = System.Convert.ToInt32(obj[7]);
            Favorite = System.Convert.ToInt32(obj[8]);
            IsNew = System.Convert.ToInt32(obj[9]);
        }
    }
}
