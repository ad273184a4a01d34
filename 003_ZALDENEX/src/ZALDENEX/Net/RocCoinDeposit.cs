/*
 * Holds one deposit record, the element type of RocCoinDepositList.CoinDepositList. Parse copies
 * five positional slots into ClassCode, two UInt64 dates and two Int32 counts. Each is stored
 * XOR-masked and unmasked on read.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// デポジット詳細データ
	/// </summary>
    public class RocCoinDeposit : IMsgPack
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
        /// 発行日付
        /// </summary>
        private UInt64 _IssuedDate;
        /// <summary>
        /// 失効期限日付
        /// </summary>
        private UInt64 _AfterDate;
        /// <summary>
        /// 残り回数
        /// </summary>
        private Int32 _RemainingCount;
        /// <summary>
        /// 消化済み回数
        /// </summary>
        private Int32 _ConsumedCount;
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
        /// 発行日付
        /// </summary>
        public UInt64 IssuedDate
        {
            // The 64-bit getters XOR ulong with ulong, so the stored bits come back unchanged
            // across the full UInt64 range.
            get { return (UInt64)(_IssuedDate ^ XOR_BIT64); }
            set { _IssuedDate = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }
        /// <summary>
        /// 失効期限日付
        /// </summary>
        public UInt64 AfterDate
        {
            // AfterDate is kept as sent; nothing here compares it with IssuedDate or the current
            // time.
            get { return (UInt64)(_AfterDate ^ XOR_BIT64); }
            set { _AfterDate = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }
        /// <summary>
        /// 残り回数
        /// </summary>
        public Int32 RemainingCount
        {
            get { return (Int32)(_RemainingCount ^ XOR_BIT32); }
            set { _RemainingCount = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 消化済み回数
        /// </summary>
        public Int32 ConsumedCount
        {
            get { return (Int32)(_ConsumedCount ^ XOR_BIT32); }
            set { _ConsumedCount = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	ClassCode = Convert.ToInt32(obj[0]);
        	// Both dates go through Convert.ToUInt64, which throws OverflowException on a negative
        	// value and gives 0 for a null slot.
        	IssuedDate = Convert.ToUInt64(obj[1]);
        	AfterDate = Convert.ToUInt64(obj[2]);
        	// RemainingCount and ConsumedCount are separate slots. This class never adds, compares
        	// or checks them, so any relation between them holds only as sent.
        	RemainingCount = Convert.ToInt32(obj[3]);
        	ConsumedCount = Convert.ToInt32(obj[4]);
        }

        #endregion //メソッド
    }
}
