/*
 * Parses the player's ammunition state. The class code and the current and maximum amounts are
 * ints masked with XOR_BIT32. The recovery timestamp is a ulong masked with XOR_BIT64.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// プレイヤー弾薬量.
    /// </summary>
    public class RocPlayerAmmunition : IMsgPack
    {
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        private int _ClassCode; //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _NowAmmunition;
        /// <summary>
        /// 現在の弾薬を取得・設定.
        /// 0～当日5：59まで→昨日の値
        /// 6：00～→今日の値.
        /// </summary>
        public int NowAmmunition
        {
            // The getter returns the stored value unmasked. Nothing in this class applies the
            // switch between yesterday's and today's value described in the summary.
            get { return _NowAmmunition ^ (int)XOR_BIT32; }
            set { _NowAmmunition = value ^ (int)XOR_BIT32; }
        }

        private int _MaxAmmunition;  //< 弾薬MAX値（弾薬自動回復魔法があったら+1）.
        /// <summary>
        /// 弾薬MAX値（弾薬自動回復魔法があったら+1）を取得・設定.
        /// </summary>
        public int MaxAmmunition
        {
            get { return _MaxAmmunition ^ (int)XOR_BIT32; }
            set { _MaxAmmunition = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// This field uses the 64-bit mask without a cast, since both are ulong. As with the ints,
        /// XORing twice restores the value, and before Parse the getter returns the mask itself.
        /// </summary>
        private ulong _HealingAmmunitionDate;      //< 回復した日付のタイムスタンプ
        /// <summary>
        /// 回復した日付のタイムスタンプを取得・設定.
        /// クライアント側で弾薬回復する時刻は常に6時.
        /// </summary>
        public ulong HealingAmmunitionDate
        {
            get { return _HealingAmmunitionDate ^ XOR_BIT64; }
            set { _HealingAmmunitionDate = value ^ XOR_BIT64; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            
            NowAmmunition = Convert.ToInt32(obj[1]);

            MaxAmmunition = Convert.ToInt32(obj[2]);
            
            // Convert.ToUInt64 throws OverflowException on a negative number, so the timestamp
            // must be non-negative. A null element becomes 0.
            HealingAmmunitionDate = Convert.ToUInt64(obj[3]);
        }
    }
}
