/*
 * Parses a three-integer reward entry (class code, reward master index and rarity) from a
 * positional array. Each value is stored XORed with XOR_BIT32, and the property getters undo that
 * with a second XOR using the same mask.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイ報酬モデルクラス.
    /// </summary>
    public class RocMultiplayReward : IMsgPack
    {
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        private int _ClassCode;   //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            // Reading before Parse returns the mask instead of 0, because the backing field starts
            // at 0.
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _RewardIndex;         //< 報酬マスターindex
        /// <summary>
        /// 報酬マスターindexを取得・設定
        /// </summary>
        public int RewardIndex
        {
            get { return _RewardIndex ^ (int)XOR_BIT32; }
            set { _RewardIndex = value ^ (int)XOR_BIT32; }
        }

        private int _Rarity;         //< レアリティ
        /// <summary>
        /// レアリティを取得・設定
        /// </summary>
        public int Rarity
        {
            get { return _Rarity ^ (int)XOR_BIT32; }
            set { _Rarity = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // Elements 0 to 2 are read in order. A null element converts to 0, and an array
            // shorter than three throws IndexOutOfRangeException.
            ClassCode = Convert.ToInt32(obj[0]);

            RewardIndex = Convert.ToInt32(obj[1]);

            Rarity = Convert.ToInt32(obj[2]);
        }
    }
}
