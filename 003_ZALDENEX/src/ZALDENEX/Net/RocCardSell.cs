/*
 * Carries the reply to selling a card. Parse reads a three-slot array into ClassCode, NewMoney and
 * OldMoney. Each property stores its value XOR-masked in a private field and unmasks it when read.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// カードの売却レスポンス
    /// </summary>
    public class RocCardSell : IMsgPack
    {
        #region 変数宣言

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        /// <summary>
        /// XOR_BIT32 is the mask for every Int32 field here. Applying it twice gives the value
        /// back, so each getter undoes its setter.
        /// </summary>
        protected const uint XOR_BIT32 = 2105376125;
        protected const ulong XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// クラスコード
        /// </summary>
        private Int32 _ClassCode;
        /// <summary>
        /// 売却後の合計金額
        /// </summary>
        private Int32 _NewMoney;
        /// <summary>
        /// 売却前の合計金額
        /// </summary>
        private Int32 _OldMoney;

        #endregion // 変数宣言


        #region プロパティ

        /// <summary>
        /// クラスコード
        /// </summary>
        public Int32 ClassCode
        {
            // Int32 ^ uint is computed as long, but the cast back is exact because the mask is
            // below 2^31. Example: setting 1 stores 2105376124, and reading gives 1 again.
            get { return (Int32)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 売却後の合計金額
        /// </summary>
        public Int32 NewMoney
        {
            get { return (Int32)(_NewMoney ^ XOR_BIT32); }
            set { _NewMoney = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 売却前の合計金額
        /// </summary>
        public Int32 OldMoney
        {
            get { return (Int32)(_OldMoney ^ XOR_BIT32); }
            set { _OldMoney = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        #endregion // プロパティ


        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RocCardSell()
        {
        }

        #endregion // コンストラクタ


        #region メソッド

        public void Parse(object[] obj)
        {
            // Slots are positional, and a null slot becomes 0.
            ClassCode = Convert.ToInt32(obj[0]);
            NewMoney = Convert.ToInt32(obj[1]);
            OldMoney = Convert.ToInt32(obj[2]);
        }

        #endregion // メソッド
    }
}
