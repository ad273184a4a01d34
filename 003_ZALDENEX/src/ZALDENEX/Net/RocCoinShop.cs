/*
 * Holds one item registered to the online shop. Parse copies five positional slots into ClassCode,
 * the item template ID, a count and two UInt64 dates. Each is kept XOR-masked in its private field
 * and restored by its getter.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// オンラインショップへの登録データ
	/// </summary>
    public class RocCoinShop : IMsgPack
    {
        #region 変数宣言
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125;
        protected const ulong XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// クラスコード
        /// </summary>
        private Int32 _ClassCode;
        /// <summary>
        /// アイテムテンプレートID
        /// </summary>
        private Int32 _ItemTemplateId;
        /// <summary>
        /// 個数
        /// </summary>
        private Int32 _Count;
        /// <summary>
        /// 登録日付
        /// </summary>
        private UInt64 _RegisterDate;
        /// <summary>
        /// 更新日付
        /// </summary>
        private UInt64 _UpdateDate;
        #endregion //変数宣言


        #region プロパティ

        /// <summary>
        /// クラスコード
        /// </summary>
        public Int32 ClassCode
        {
            get { return (Int32)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// アイテムテンプレートID
        /// </summary>
        public Int32 ItemTemplateId
        {
            // Setting ItemTemplateId to 0 stores 2105376125, and the getter XORs it back to 0.
            get { return (Int32)(_ItemTemplateId ^ XOR_BIT32); }
            set { _ItemTemplateId = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 個数
        /// </summary>
        public Int32 Count
        {
            // Count is stored as sent; a zero or negative count passes through without a check.
            get { return (Int32)(_Count ^ XOR_BIT32); }
            set { _Count = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 登録日付
        /// </summary>
        public UInt64 RegisterDate
        {
            // Nothing here orders RegisterDate and UpdateDate; each is copied from its own slot.
            get { return (UInt64)(_RegisterDate ^ XOR_BIT64); }
            set { _RegisterDate = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }
        /// <summary>
        /// 更新日付
        /// </summary>
        public UInt64 UpdateDate
        {
            get { return (UInt64)(_UpdateDate ^ XOR_BIT64); }
            set { _UpdateDate = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	// obj needs at least five elements. A shorter array throws IndexOutOfRangeException
        	// once Parse reaches the missing index, leaving the earlier properties already set.
        	ClassCode = Convert.ToInt32(obj[0]);
        	ItemTemplateId = Convert.ToInt32(obj[1]);
        	Count = Convert.ToInt32(obj[2]);
        	// The dates use Convert.ToUInt64: a null slot becomes 0 and a negative value throws
        	// OverflowException.
        	RegisterDate = Convert.ToUInt64(obj[3]);
        	UpdateDate = Convert.ToUInt64(obj[4]);
        }

        #endregion //メソッド
    }
}
