/*
 * Parses a reply that lists server entries for room creation. Index 0 is the masked class code and
 * index 1 is a sub-array from which MsgPackHelper.ParseArrayList builds the RocMultiplayRoomPhoton
 * array.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイ協力ルーム作成Photon情報モデルクラス.
    /// </summary>
    public class RocMultiplayRoomPhotonList : IMsgPack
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
            // The XOR in the getter undoes the XOR in the setter, so the value read back equals
            // the value assigned.
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// Photon情報一覧を取得・設定.
        /// </summary>
        public RocMultiplayRoomPhoton[] PhotonList { get; protected set; }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);

            // The as cast yields null rather than throwing for a non-array element, and the
            // returned array is stored without masking.
            PhotonList = MsgPackHelper.ParseArrayList<RocMultiplayRoomPhoton>(obj[1] as object[]);
        }
    }
}
