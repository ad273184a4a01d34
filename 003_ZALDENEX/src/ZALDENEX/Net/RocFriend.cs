/*
 * Holds one friend entry for another player, filled by Parse from a 19-slot positional array. Int
 * properties are masked with XOR_BIT32 and the four ulong timestamps with the full 64-bit
 * XOR_BIT64; each setter XORs in and each getter XORs out. The three strings are kept unmasked.
 * Parse writes through the setters in slot order, so the sender's layout must match the indices
 * used there.
 */
using System;
namespace ZALDENEX.Net
{
    /** ロッカフレンドClass */
    public class RocFriend : IMsgPack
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
        /// The backing fields start at 0 and the getters XOR them. So before any set, an int
        /// property reads 2105376125 and a ulong property reads 9042521604759584125.
        /// </summary>
        int _ClassCode;
        int _TargetPlayerId;
        int _TargetPlayerIcon;
        int _TargetLevel;
        int _TargetNowFriend;
        int _IsNew;
        int _IsCheer;
        int _IsCheered;
        int _State;
        /// <summary>
        /// The ulong fields use XOR_BIT64 directly, with no cast. For a time value of 1, the field
        /// holds 0x7D7D7D7D7D7D7D7C and the getter returns 1.
        /// </summary>
        ulong _RegisterDate;
        ulong _CompletionDate;
        int _CheerCount;
        ulong _CheerUpdateDate;
        int _PresentHuntCount;
        ulong _PresentHuntUpdateDate;
        int _TargetChatDisabled;
        /// <summary> クラスコード </summary>
        public int              ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set { _ClassCode = value ^ (int)XOR_BIT32; } }
        /// <summary> フレンド化対象プレイヤーID </summary>
        public int              TargetPlayerId { get { return _TargetPlayerId ^ (int)XOR_BIT32; } set { _TargetPlayerId = value ^ (int)XOR_BIT32; } }
        /// <summary> フレンド化対象プレイヤーアイコン </summary>
        public int              TargetPlayerIcon { get { return _TargetPlayerIcon ^ (int)XOR_BIT32; } set { _TargetPlayerIcon = value ^ (int)XOR_BIT32; } }
        /// <summary> フレンド化対象プレイヤー名 </summary>
        public string           TargetPlayerName { get; protected set; }
        /// <summary> フレンド化対象プレイヤーランク </summary>
        public int              TargetLevel { get { return _TargetLevel ^ (int)XOR_BIT32; } set { _TargetLevel = value ^ (int)XOR_BIT32; } }
        /// <summary> フレンド化対象プレイヤーのフレンド数 </summary>
        public int              TargetNowFriend { get { return _TargetNowFriend ^ (int)XOR_BIT32; } set { _TargetNowFriend = value ^ (int)XOR_BIT32; } }
        /// <summary> フレンド化対象プレイヤーのオンラインID </summary>
        public string           TargetOnlineId { get; protected set; }
        /// <summary> フレンド化対象プレイヤーとのフレンド状態に関わるメッセージ（申請時、応諾時、キャンセル時を通知） </summary>
        public string           Text { get; protected set; }
        /// <summary> 申請を受けた時に、人に教えたか </summary>
        public int              IsNew { get { return _IsNew ^ (int)XOR_BIT32; } set { _IsNew = value ^ (int)XOR_BIT32; } }
        /// <summary> 応援中か </summary>
        public int              IsCheer { get { return _IsCheer ^ (int)XOR_BIT32; } set { _IsCheer = value ^ (int)XOR_BIT32; } }
        /// <summary> 被応援中か </summary>
        public int              IsCheered { get { return _IsCheered ^ (int)XOR_BIT32; } set { _IsCheered = value ^ (int)XOR_BIT32; } }
        /// <summary> ステータス </summary>
        public int              State { get { return _State ^ (int)XOR_BIT32; } set { _State = value ^ (int)XOR_BIT32; } }
        /// <summary> 申請日付(UNIX時刻・単位：秒) </summary>
        public ulong            RegisterDate { get { return _RegisterDate ^ XOR_BIT64; } set { _RegisterDate = value ^ XOR_BIT64; } }
        /// <summary> 成立日付(UNIX時刻・単位：秒) </summary>
        public ulong            CompletionDate { get { return _CompletionDate ^ XOR_BIT64; } set { _CompletionDate = value ^ XOR_BIT64; } }
        /// <summary> 応援回数 </summary>
        public int              CheerCount { get { return _CheerCount ^ (int)XOR_BIT32; } set { _CheerCount = value ^ (int)XOR_BIT32; } }
        /// <summary> 最終応援日時（UNIX時刻・単位：秒） </summary>
        public ulong            CheerUpdateDate { get { return _CheerUpdateDate ^ XOR_BIT64; } set { _CheerUpdateDate = value ^ XOR_BIT64; } }
        /// <summary> ミッション回数 </summary>
        public int              PresentHuntCount { get { return _PresentHuntCount ^ (int)XOR_BIT32; } set { _PresentHuntCount = value ^ (int)XOR_BIT32; } }
        /// <summary> 最終ミッション日時（UNIX時刻・単位：秒） </summary>
        public ulong            PresentHuntUpdateDate { get { return _PresentHuntUpdateDate ^ XOR_BIT64; } set { _PresentHuntUpdateDate = value ^ XOR_BIT64; } }
        /// <summary> チャット禁止フラグ </summary>
        public int              TargetChatDisabled { get { return _TargetChatDisabled ^ (int)XOR_BIT32; } set { _TargetChatDisabled = value ^ (int)XOR_BIT32; } }
        #endregion [PROPPERY]

        /// <summary> int32型XORセット </summary>
        public void Parse(object[] obj)
        {
            // obj needs at least 19 elements. A shorter array throws IndexOutOfRangeException
            // partway, with the earlier properties already assigned.
            ClassCode               = Convert.ToInt32(obj[0]);
            TargetPlayerId          = Convert.ToInt32(obj[1]);
            TargetPlayerIcon        = Convert.ToInt32(obj[2]);
            // Slots 3, 6 and 7 must be byte arrays decoded as UTF-8. A missing slot, or one that
            // is not a byte array, becomes null and makes GetString throw ArgumentNullException.
            TargetPlayerName        = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
            TargetLevel             = Convert.ToInt32(obj[4]);
            TargetNowFriend         = Convert.ToInt32(obj[5]);
            TargetOnlineId          = System.Text.Encoding.UTF8.GetString(obj[6] as byte[]);
            Text                    = System.Text.Encoding.UTF8.GetString(obj[7] as byte[]);
            // IsNew, IsCheer, IsCheered and State are kept as ints exactly as received, with no
            // range check.
            IsNew                   = Convert.ToInt32(obj[8]);
            IsCheer                 = Convert.ToInt32(obj[9]);
            IsCheered               = Convert.ToInt32(obj[10]);
            State                   = Convert.ToInt32(obj[11]);
            // Convert.ToUInt64 throws OverflowException for a negative number, so timestamp slots
            // 12, 13, 15 and 17 must hold non-negative values. A null slot gives 0, which is then
            // stored masked.
            RegisterDate            = Convert.ToUInt64(obj[12]);
            CompletionDate          = Convert.ToUInt64(obj[13]);
            // Counts and timestamps alternate in slots 14 to 17, each count followed by its
            // matching last-update time.
            CheerCount              = Convert.ToInt32(obj[14]);
            CheerUpdateDate         = Convert.ToUInt64(obj[15]);
            PresentHuntCount        = Convert.ToInt32(obj[16]);
            PresentHuntUpdateDate   = Convert.ToUInt64(obj[17]);
            // Slot 18 is the last one read; any later elements are ignored, and nothing checks
            // obj.Length.
            TargetChatDisabled      = Convert.ToInt32(obj[18]);
        }

    }
}
