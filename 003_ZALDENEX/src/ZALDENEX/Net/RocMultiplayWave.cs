/*
 * Parses one wave of a multiplayer session. Index 0 is the class code and index 1 the wave index,
 * both masked with XOR_BIT32. Indexes 2 and 3 are sub-arrays that MsgPackHelper.ParseArrayList
 * turns into enemy and drop-reward arrays.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイウェーブモデルクラス.
    /// </summary>
    public class RocMultiplayWave : IMsgPack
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
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _WaveIndex;         //< ウェーブのインデックス
        /// <summary>
        /// ウェーブのインデックスを取得・設定.
        /// </summary>
        public int WaveIndex
        {
            // Before Parse, this getter returns the mask rather than 0, because the field starts
            // at 0.
            get { return _WaveIndex ^ (int)XOR_BIT32; }
            set { _WaveIndex = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// 敵リストを取得・設定.
        /// </summary>
        public RocMultiplayEnemy[] EnemyList { get; protected set; }

        /// <summary>
        /// 討伐報酬リストを取得・設定.
        /// </summary>
        public RocMultiplayReward[] DropRewardList { get; protected set; }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);

            WaveIndex = Convert.ToInt32(obj[1]);

            // The enemy list comes from index 2 and the drop rewards from index 3. Each as cast
            // yields null instead of throwing when its element is not an object array.
            EnemyList = MsgPackHelper.ParseArrayList<RocMultiplayEnemy>(obj[2] as object[]);

            // The drop rewards use RocMultiplayReward, which reads three integers from each
            // sub-array.
            DropRewardList = MsgPackHelper.ParseArrayList<RocMultiplayReward>(obj[3] as object[]);
        }
    }
}
