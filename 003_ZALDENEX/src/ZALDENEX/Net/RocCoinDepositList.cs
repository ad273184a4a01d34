/*
 * Holds a page of deposit records with totals. Parse reads ClassCode and two Int32 totals from
 * slots 0 to 2. It then hands slot 3, expected to be a nested object array, to
 * MsgPackHelper.ParseArrayList to build RocCoinDeposit entries.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// デポジット詳細一覧データ
	/// </summary>
    public class RocCoinDepositList : IMsgPack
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
        /// 残り回数合計
        /// </summary>
        private Int32 _RemainingCountTotal;
        /// <summary>
        /// 該当する全件数
        /// </summary>
        private Int32 _DepositTotalCount;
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
        /// 残り回数合計
        /// </summary>
        public Int32 RemainingCountTotal
        {
            get { return (Int32)(_RemainingCountTotal ^ XOR_BIT32); }
            set { _RemainingCountTotal = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 該当する全件数
        /// </summary>
        public Int32 DepositTotalCount
        {
            get { return (Int32)(_DepositTotalCount ^ XOR_BIT32); }
            set { _DepositTotalCount = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// デポジット詳細一覧
        /// </summary>
        public RocCoinDeposit[] CoinDepositList { get; protected set; }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	ClassCode = Convert.ToInt32(obj[0]);
        	// RemainingCountTotal is taken as sent rather than summed from the RemainingCount of
        	// each entry.
        	RemainingCountTotal = Convert.ToInt32(obj[1]);
        	// DepositTotalCount comes from its own slot and is not derived from the length of
        	// CoinDepositList, so the two are not kept equal here.
        	DepositTotalCount = Convert.ToInt32(obj[2]);
        	// A slot that is not an object[] reaches the helper as null through the as cast.
        	CoinDepositList = MsgPackHelper.ParseArrayList<RocCoinDeposit>(obj[3] as object[]);
        }

        #endregion //メソッド
    }
}
