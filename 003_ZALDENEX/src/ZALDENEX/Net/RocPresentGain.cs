/*
 * Holds the result of taking presents: the indexes of presents removed, plus lists of cards,
 * items, equipment, money values and HP changes. Parse fills it from a MessagePack array by fixed
 * E_PRESENTGAIN positions. The class code and every index pass through setters that store them
 * XORed with 0x7D7D7D7D, and the getters XOR again to return the plain number. The five object
 * lists are kept as parsed and are not masked.
 */
using System;

namespace ZALDENEX.Net
{
    /// <summary>
    /// プレゼント取得報酬
    /// </summary>
    public class RocPresentGain : IMsgPack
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
        /// RocPresentGainクラスコード
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// プレゼント取得報酬
        /// </summary>
        public RocPresentGain()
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
            // XOR with the same constant twice restores the input, so the getter undoes the
            // setter. A fresh instance holds 0, so this reads 0x7D7D7D7D (2105376125) until a
            // value is set.
            get { return this._ClassCode ^ (int)0x7D7D7D7D; }
            set { this._ClassCode = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 報酬入手で外した勝手プレゼントのインデックス
        /// </summary>
        /// 説明：報酬入手で外した勝手プレゼントのインデックス
        private int[] _GainIndexList;
        /// <summary>
        /// The backing array holds each element masked; e.g. setting {0, 3} stores {0x7D7D7D7D,
        /// 0x7D7D7D7E}, and reading returns {0, 3} again.
        /// </summary>
        public int[] GainIndexList
        {
            get
            {
                // A new array is built on every read, so edits to the returned array never reach
                // the stored values. Reading before any set throws, because the field is still
                // null.
                int[] x = new int[_GainIndexList.Length];
                for (int i = 0; i < _GainIndexList.Length; i++)
                {
                    x[i] = _GainIndexList[i] ^ (int)0x7D7D7D7D;
                }
                return x;
            }
            set
            {
                // The incoming array is kept by reference and rewritten in place, so after the set
                // the caller's own array holds the masked values. A null value throws
                // NullReferenceException at value.Length.
                _GainIndexList = value;
                for (int i = 0; i < value.Length; i++)
                {
                    _GainIndexList[i] = _GainIndexList[i] ^ (int)0x7D7D7D7D;
                }
            }
        }

        /// <summary>
        /// カード
        /// </summary>
        public RocCard[] CardList { get ; protected set; }

        /// <summary>
        /// アイテム
        /// </summary>
        public RocValueInfo[] ItemList { get ; protected set; }

        /// <summary>
        /// 装備品
        /// </summary>
        public RocEquip[] EquipList { get ; protected set; }

        /// <summary>
        /// 所持金
        /// </summary>
        public RocValueInfo[] ValueList { get ; protected set; }

        /// <summary>
        /// HP回復や減少
        /// </summary>
        public RocPlayerHp[] HpList { get ; protected set; }

        //-------------------------------------------------------
        // メッセージパック処理
        //-------------------------------------------------------
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="obj">渡されたオブジェクト</param>
        public void Parse(object[] obj)
        {
            // Assigning through the properties is what masks the numbers. Convert.ToInt32 accepts
            // whichever boxed integer type the unpacker produced and throws OverflowException if
            // the value is outside int range.
            ClassCode = Convert.ToInt32(obj[(int)E_PRESENTGAIN.CLASSCODE_]);
            GainIndexList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[(int)E_PRESENTGAIN.GAININDEXLIST____] as object[]);
            // as object[] yields null when the slot is not an array; each list is built from its
            // nested arrays by MsgPackHelper.
            CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[(int)E_PRESENTGAIN.CARDLIST________] as object[]);
            ItemList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[(int)E_PRESENTGAIN.ITEMLIST________] as object[]);
            EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[(int)E_PRESENTGAIN.EQUIPLIST_______] as object[]);
            ValueList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[(int)E_PRESENTGAIN.VALUELIST_______] as object[]);
            HpList = MsgPackHelper.ParseArrayList<RocPlayerHp>(obj[(int)E_PRESENTGAIN.HPLIST__________] as object[]);
        }
    }
}
