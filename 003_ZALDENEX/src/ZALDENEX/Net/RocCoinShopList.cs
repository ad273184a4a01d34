/*
 * Holds the list of online shop registrations. Parse takes ClassCode from slot 0 and passes slot
 * 1, expected to be a nested object array, to MsgPackHelper.ParseArrayList to build the
 * RocCoinShop array.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// オンラインショップへの登録アイテム一覧リスト
	/// </summary>
    public class RocCoinShopList : IMsgPack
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
        /// オンラインショップへの登録アイテム一覧
        /// </summary>
        public RocCoinShop[] CoinShopList { get; protected set; }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	ClassCode = Convert.ToInt32(obj[0]);
        	// CoinShopList is not masked and is replaced whole on each Parse. If slot 1 is not an
        	// object[], the as cast hands null to the helper.
        	CoinShopList = MsgPackHelper.ParseArrayList<RocCoinShop>(obj[1] as object[]);
        }

        #endregion //メソッド
    }
}
