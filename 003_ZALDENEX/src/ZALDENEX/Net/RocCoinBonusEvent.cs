/*
 * Holds the coin bonus state. Parse takes ClassCode from slot 0 and hands slots 1 and 2, each
 * expected to be a nested object array, to MsgPackHelper.ParseArrayList to build the coin and item
 * event arrays.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// コインボーナス情報
    /// </summary>
    public class RocCoinBonusEvent : IMsgPack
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
        /// コインボーナスイベント
        /// </summary>
        public RocCoinBonusEventCoin[] BonusEventCoin { get; protected set; }

        /// <summary>
        /// アイテムボーナスイベント
        /// </summary>
        public RocCoinBonusEventItem[] BonusEventItem { get; protected set; }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	ClassCode = Convert.ToInt32(obj[0]);
        	// The as cast yields null when the slot is not an object[], and that null is passed to
        	// the helper unchanged. The two arrays are not masked and can be replaced only here or
        	// in a subclass.
        	BonusEventCoin = MsgPackHelper.ParseArrayList<RocCoinBonusEventCoin>(obj[1] as object[]);
        	BonusEventItem = MsgPackHelper.ParseArrayList<RocCoinBonusEventItem>(obj[2] as object[]);
        }

        #endregion //メソッド
    }
}
