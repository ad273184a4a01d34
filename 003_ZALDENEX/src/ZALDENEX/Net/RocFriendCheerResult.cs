/*
 * Holds the result of cheering a friend, filled by Parse from a six-slot positional array. Its int
 * properties are masked with XOR_BIT32 on set and unmasked on get. The online ID string and the
 * point list are stored as given.
 */
using System;
namespace ZALDENEX.Net
{
    /** ロッカフレンド応援結果Class */
    public class RocFriendCheerResult : IMsgPack
    {
        /** 8bit xor */
        protected const byte            XOR_BIT8  = 0x7D;       // xor: 125
        /** 16bit xor */
        protected const ushort          XOR_BIT16 = 0x7D7D;     // xor: 32125
        /** 32bit xor */
        protected const uint            XOR_BIT32 = 0x7D7D7D7D; // xor: 2105376125
        /** 64bit xor */
        protected const ulong           XOR_BIT64 = 0x7D7D7D7D7D7D7D7D; // xor: 9042521604759584125

        #region [PROPPERY]
        /// <summary>
        /// Before they are set, these fields read as 2105376125 through their getters, because 0 ^
        /// 0x7D7D7D7D is that value.
        /// </summary>
        int _ClassCode;
        int _TargetPlayerId;
        int _IsCheer;
        int _FriendCheerCount;
        /// <summary> クラスコード </summary>
        public int              ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set { _ClassCode = value ^ (int)XOR_BIT32; } }
        /// <summary> 応援対象プレイヤーID </summary>
        public int              TargetPlayerId { get { return _TargetPlayerId ^ (int)XOR_BIT32; } set { _TargetPlayerId = value ^ (int)XOR_BIT32; } }
        /// <summary> 応援対象プレイヤーのオンラインID </summary>
        public string           TargetOnlineId { get; protected set; }
        /// <summary> 応援状態（１：被応援成立、２：被応援未成立） </summary>
        public int              IsCheer { get { return _IsCheer ^ (int)XOR_BIT32; } set { _IsCheer = value ^ (int)XOR_BIT32; } }
        /// <summary> 本日施允済みフレンド応援回数 </summary>
        public int              FriendCheerCount { get { return _FriendCheerCount ^ (int)XOR_BIT32; } set { _FriendCheerCount = value ^ (int)XOR_BIT32; } }
        /// <summary> 今回獲得したフレンド応援ポイント </summary>
        public RocValueInfo[]   FriendCheerPoint { get; protected set; }
        #endregion [PROPPERY]

        /// <summary> int32型XORセット </summary>
        public void Parse(object[] obj)
        {
            ClassCode           = Convert.ToInt32(obj[0]);
            TargetPlayerId      = Convert.ToInt32(obj[1]);
            // Slot 2 must be a byte array; otherwise the as-cast yields null and GetString throws
            // ArgumentNullException.
            TargetOnlineId      = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            IsCheer             = Convert.ToInt32(obj[3]);
            FriendCheerCount    = Convert.ToInt32(obj[4]);
            // Slot 5 is cast to object[] and handed to MsgPackHelper to build the RocValueInfo
            // array. That array is assigned as returned, without masking or copying.
            FriendCheerPoint    = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[5] as object[]);
        }

    }
}
