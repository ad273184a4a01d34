/*
 * Describes one coin bonus event, the element type of RocCoinBonusEvent.BonusEventCoin. Parse
 * fills four properties from slots 0 to 3. It masks the Int32 values with XOR_BIT32 and the UInt64
 * end time with XOR_BIT64.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// コインボーナスイベント情報
    /// </summary>
    public class RocCoinBonusEventCoin : IMsgPack
    {
        #region 変数宣言

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125;
        /// <summary>
        /// XOR_BIT64 masks the 64-bit EndDatetime field. As with the 32-bit mask, a second XOR
        /// restores the value.
        /// </summary>
        protected const ulong XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// クラスコード
        /// </summary>
        private Int32 _ClassCode;

        /// <summary>
        /// テンプレートID
        /// </summary>
        private Int32 _BonusCoinEventTemplateId;

        /// <summary>
        /// 終了日付
        /// </summary>
        private UInt64 _EndDatetime;

        /// <summary>
        /// 残り回数
        /// </summary>
        private Int32 _RemainingNum;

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
        /// テンプレートID
        /// </summary>
        public Int32 BonusCoinEventTemplateId
        {
            get { return (Int32)(_BonusCoinEventTemplateId ^ XOR_BIT32); }
            set { _BonusCoinEventTemplateId = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        /// <summary>
        /// 終了日付
        /// </summary>
        public UInt64 EndDatetime
        {
            // Both operands are ulong, so no widening occurs. An EndDatetime that was never set
            // reads as 9042521604759584125, not 0.
            get { return (UInt64)(_EndDatetime ^ XOR_BIT64); }
            set { _EndDatetime = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }

        /// <summary>
        /// 残り回数
        /// </summary>
        public Int32 RemainingNum
        {
            // RemainingNum is stored exactly as sent; nothing here lowers it or checks it for
            // zero.
            get { return (Int32)(_RemainingNum ^ XOR_BIT32); }
            set { _RemainingNum = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	ClassCode = Convert.ToInt32(obj[0]);
        	BonusCoinEventTemplateId = Convert.ToInt32(obj[1]);
        	// Convert.ToUInt64 throws OverflowException for a negative slot value. A negative end
        	// time therefore fails here, after ClassCode and the template ID are already stored.
        	EndDatetime = Convert.ToUInt64(obj[2]);
        	RemainingNum = Convert.ToInt32(obj[3]);
        }

        #endregion //メソッド
    }
}
