/*
 * Holds one colosseum point change. Parse copies four positional slots into ClassCode, Type, Value
 * and Point. Each Int32 is kept XOR-masked with XOR_BIT32 and unmasked by its getter.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// ポイントデータ
	/// </summary>
    public class RocColosseumPoint : IMsgPack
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
        /// 種別
        /// </summary>
        private Int32 _Type;
        /// <summary>
        /// 変動値
        /// </summary>
        private Int32 _Value;
        /// <summary>
        /// 累計Point
        /// </summary>
        private Int32 _Point;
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
        /// 種別
        /// </summary>
        public Int32 Type
        {
            get { return (Int32)(_Type ^ XOR_BIT32); }
            set { _Type = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 変動値
        /// </summary>
        public Int32 Value
        {
            // Value and Point come from separate slots. Nothing here adds Value to an earlier
            // Point, so Point is whatever total the sender gives.
            get { return (Int32)(_Value ^ XOR_BIT32); }
            set { _Value = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 累計Point
        /// </summary>
        public Int32 Point
        {
            get { return (Int32)(_Point ^ XOR_BIT32); }
            set { _Point = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	// obj needs at least four elements, and a null slot becomes 0.
        	ClassCode = Convert.ToInt32(obj[0]);
        	// Type is an Int32 copied as sent, with no mapping to named kinds here.
        	Type = Convert.ToInt32(obj[1]);
        	// Value may be negative. The int-to-long widening in the getter keeps the sign, so a
        	// stored -10 reads back as -10.
        	Value = Convert.ToInt32(obj[2]);
        	Point = Convert.ToInt32(obj[3]);
        }

        #endregion //メソッド
    }
}
