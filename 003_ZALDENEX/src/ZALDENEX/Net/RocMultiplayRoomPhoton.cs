/*
 * Parses one server entry used when a cooperative room is created: an index, an address string, a
 * room-creation limit and an IsValidCustomAuth flag. Every value except the address is stored
 * XORed with XOR_BIT32 and restored by a second XOR in its getter.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイ協力ルーム作成Photon情報モデルクラス.
    /// </summary>
    public class RocMultiplayRoomPhoton : IMsgPack
    {
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// A fresh instance reads the mask here rather than 0, because the field starts at 0.
        /// </summary>
        private int _ClassCode;   //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _PhotonIndex;         //< Photonのインデックス
        /// <summary>
        /// Photonのインデックスを取得・設定.
        /// </summary>
        public int PhotonIndex
        {
            get { return _PhotonIndex ^ (int)XOR_BIT32; }
            set { _PhotonIndex = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// Photonのアドレスを取得・設定.
        /// </summary>
        public string PhotonUrl { get; protected set; }

        private int _RoomMax;         //< 部屋生成上限数
        /// <summary>
        /// 部屋生成上限数を取得・設定.
        /// </summary>
        public int RoomMax
        {
            get { return _RoomMax ^ (int)XOR_BIT32; }
            set { _RoomMax = value ^ (int)XOR_BIT32; }
        }

        private int _IsValidCustomAuth;         //< 暗号化有無
        /// <summary>
        /// 暗号化有無を取得・設定.
        /// </summary>
        public int IsValidCustomAuth
        {
            get { return _IsValidCustomAuth ^ (int)XOR_BIT32; }
            set { _IsValidCustomAuth = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // The entry has five positional elements, and only index 2 is a byte array. The
            // integers convert null to 0 and throw OverflowException outside the int range.
            ClassCode = Convert.ToInt32(obj[0]);

            PhotonIndex = Convert.ToInt32(obj[1]);

            // The address is decoded as UTF-8. A non-byte[] element makes the as cast return null,
            // so GetString throws ArgumentNullException with ClassCode and PhotonIndex already
            // set.
            PhotonUrl = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);

            RoomMax = Convert.ToInt32(obj[3]);

            // The flag is stored as any int that converts, not only 0 or 1.
            IsValidCustomAuth = Convert.ToInt32(obj[4]);
        }
    }
}
