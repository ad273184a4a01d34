/*
 * Holds an array of RocPresent plus a separate total count, with the class code and the count
 * stored XORed with 0x7D7D7D7D and unmasked by their getters. Parse fills all three from a
 * MessagePack array by E_PRESENTLIST positions.
 */
using System;

namespace ZALDENEX.Net
{
    /// <summary>
    /// プレゼント一覧
    /// </summary>
    public class RocPresentList: IMsgPack
    {
        /// <summary>
        /// 1バイト数値読み書き時のXORパターン
        /// </summary>
        protected const byte XOR_BIT8 = 0x7D;

        /// <summary>
        /// 2バイト数値読み書き時のXORパターン
        /// </summary>
        protected const ushort XOR_BIT16 = 0x7D7D;

        /// <summary>
        /// 4バイト数値読み書き時のXORパターン
        /// </summary>
        protected const uint XOR_BIT32 = 0x7D7D7D7D;

        /// <summary>
        /// 8バイト数値読み書き時のXORパターン
        /// </summary>
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        /// <summary>
        /// RocPresentListクラスコード
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// プレゼント総数
        /// </summary>
        private int _PresentTotalCount;

        /// <summary>
        /// プレゼント一覧
        /// </summary>
        public RocPresentList()
        {
        }

        //-------------------------------------------------------
        // Get/Set アクセッサ
        //-------------------------------------------------------
        /// <summary>
        /// クラスコード
        /// </summary>
        /// 説明：クラスの競合をチェックするためのID
        public int ClassCode
        {
            // A new instance reads 0x7D7D7D7D here, since the constructor leaves the backing field
            // at 0.
            get { return this._ClassCode ^ (int)0x7D7D7D7D; }
            set { this._ClassCode = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント一覧
        /// </summary>
        public RocPresent[] PresentList { get ; protected set; }

        /// <summary>
        /// プレゼント総数
        /// </summary>
        public int PresentTotalCount
        {
            // Taken from its own slot and not derived from PresentList.Length, so the two can
            // differ; e.g. a list of 20 with a total of 57 is kept as both numbers.
            get { return this._PresentTotalCount ^ (int)0x7D7D7D7D; }
            set { this._PresentTotalCount = value ^ (int)0x7D7D7D7D; }
        }

        //-------------------------------------------------------
        // メッセージパック処理
        //-------------------------------------------------------
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="obj">渡されたオブジェクト</param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[(int)E_PRESENTLIST.CLASSCODE_____]);
            // ParseArrayList builds RocPresent objects from the nested arrays. The slot is cast
            // with as object[], which gives null for a non-array.
            PresentList = MsgPackHelper.ParseArrayList<RocPresent>(obj[(int)E_PRESENTLIST.PRESENTLIST____] as object[]);
            // as object is a no-op. A nil slot converts to 0, and a value outside int range throws
            // OverflowException.
            PresentTotalCount = Convert.ToInt32(obj[(int)E_PRESENTLIST.PRESENTTOTALCOUNT] as object);
        }
    }
}
