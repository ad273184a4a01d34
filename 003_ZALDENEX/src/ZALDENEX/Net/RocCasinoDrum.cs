/*
 * Holds a casino drum result taken from a six-slot array. Parse converts each slot in order and
 * writes it through the matching property. Every property keeps its Int32 XOR-masked with
 * XOR_BIT32 in its private field. EffectId, Type and Value0 to Value2 are copied as sent, and
 * nothing here interprets them.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// カジノドラムの返答
	/// </summary>
    public class RocCasinoDrum : IMsgPack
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
        /// 主キーであるID
        /// </summary>
        private Int32 _EffectId;
        /// <summary>
        /// 種別識別子
        /// </summary>
        private Int32 _Type;
        /// <summary>
        /// アイテム値0
        /// </summary>
        private Int32 _Value0;
        /// <summary>
        /// アイテム値1
        /// </summary>
        private Int32 _Value1;
        /// <summary>
        /// アイテム値2
        /// </summary>
        private Int32 _Value2;

        #endregion // 変数宣言


        #region プロパティ
        /// <summary>
        /// クラスコード
        /// </summary>
        public Int32 ClassCode
        {
            // Until Parse or a setter runs, the field is 0, so the getter returns 2105376125
            // rather than 0.
            get { return (Int32)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// m_effect主キー
        /// </summary>
        public Int32 EffectId
        {
            get { return (Int32)(_EffectId ^ XOR_BIT32); }
            set { _EffectId = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// type
        /// </summary>
        public Int32 Type
        {
            get { return (Int32)(_Type ^ XOR_BIT32); }
            set { _Type = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 値0
        /// </summary>
        public Int32 Value0
        {
            get { return (Int32)(_Value0 ^ XOR_BIT32); }
            set { _Value0 = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 値1
        /// </summary>
        public Int32 Value1
        {
            get { return (Int32)(_Value1 ^ XOR_BIT32); }
            set { _Value1 = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 値2
        /// </summary>
        public Int32 Value2
        {
            get { return (Int32)(_Value2 ^ XOR_BIT32); }
            set { _Value2 = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        #endregion // プロパティ


        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RocCasinoDrum()
        {
        }

        #endregion // コンストラクタ


        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
            // Slots are positional, and obj needs at least six elements. Convert.ToInt32 turns a
            // null slot into 0 and rounds a fractional number to the nearest even integer (2.5
            // gives 2). It throws OverflowException beyond the Int32 range.
            ClassCode = Convert.ToInt32(obj[0]);
            EffectId = Convert.ToInt32(obj[1]);
            // Type is stored as sent, with no check against a set of allowed values.
            Type = Convert.ToInt32(obj[2]);
            Value0 = Convert.ToInt32(obj[3]);
            Value1 = Convert.ToInt32(obj[4]);
            // A failure on any slot leaves the properties before it already set, so a half-filled
            // object remains after an exception.
            Value2 = Convert.ToInt32(obj[5]);
        }

        #endregion // メソッド
    }
}
