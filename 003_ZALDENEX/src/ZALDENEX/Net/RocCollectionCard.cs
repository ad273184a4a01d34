/*
 * Holds one collected card, an element of RocCollectionCardlist.CardList. Parse copies three
 * positional slots into ClassCode, CardTemplateId and the UInt64 RegisterDate. Each is stored
 * XOR-masked and unmasked on read.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// コレクションカード
	/// </summary>
    public class RocCollectionCard : IMsgPack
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
        /// カードテンプレートID
        /// </summary>
        private Int32 _CardTemplateId;
        /// <summary>
        /// 登録日
        /// </summary>
        private UInt64 _RegisterDate;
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
        /// カードテンプレートID
        /// </summary>
        public Int32 CardTemplateId
        {
            // CardTemplateId uses the 32-bit mask. The long produced by int ^ uint narrows back to
            // Int32 without loss, so negative IDs survive the round trip.
            get { return (Int32)(_CardTemplateId ^ XOR_BIT32); }
            set { _CardTemplateId = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 登録日
        /// </summary>
        public UInt64 RegisterDate
        {
            // An unset RegisterDate reads as 9042521604759584125 rather than 0.
            get { return (UInt64)(_RegisterDate ^ XOR_BIT64); }
            set { _RegisterDate = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	ClassCode = Convert.ToInt32(obj[0]);
        	CardTemplateId = Convert.ToInt32(obj[1]);
        	// RegisterDate is read last with Convert.ToUInt64, so a negative slot throws after
        	// ClassCode and CardTemplateId are already stored.
        	RegisterDate = Convert.ToUInt64(obj[2]);
        }

        #endregion //メソッド
    }
}
