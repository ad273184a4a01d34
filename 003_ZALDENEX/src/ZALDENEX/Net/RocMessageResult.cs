using System;
using System.Text;

#pragma warning disable 219 // The variable is assigned but its value is never used.

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ZALDENEX.Net
{
    /// <summary>
    /// Class RocMessageResult.
    /// </summary>
    public class RocMessageResult : IMsgPack
    {
        /// <summary>
        /// bit8 XOR の bit.
        /// </summary>
        protected const byte XOR_BIT8 = 0x7d;

        /// <summary>
        /// bit16 XOR の bit.
        /// </summary>
        protected const ushort XOR_BIT16 = 0x7d7d;

        /// <summary>
        /// bit32 XOR の bit.
        /// </summary>
        protected const uint XOR_BIT32 = 0x7d7d7d7d;

        /// <summary>
        /// bit64 XOR の bit.
        /// </summary>
        protected const ulong XOR_BIT64 = 0x7d7d7d7d7d7d7d7dUL;

        /// <summary>
        /// プレイヤー詳細検索応答のクラス.
        /// </summary>
        private int _ClassCode;

        /// <summary>
        ///<para>応答に含むプレイヤーID</para >
        /// <para>ユーザーが未選択な場合 = 0</para >
        /// <para>該当者無し = -1</para >.
        /// </summary>
        private int _TargetPlayerId;

        /// <summary>
        /// 登録日時.
        /// </summary>
        private ulong _RegisterDate;

        /// <summary>
        /// 新規取得(同じデータの場合0).
        /// </summary>
        private int _IsNew;
        /// <summary>
        /// Gets or sets the class code.
        /// </summary>
        /// <value>The class code.</value>
        public int ClassCode
        {
            get
            {
                return (int)(_ClassCode ^ XOR_BIT32);
            }
            set
            {
                _ClassCode = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the target player id.
        /// </summary>
        /// <value>The target player id.</value>
        public int TargetPlayerId
        {
            // Negative ids survive the mask. -1 (no match) is held as 0x82828282 and reads back as
            // -1, while 0 (no user selected) is held as 0x7D7D7D7D.
            get
            {
                return (int)(_TargetPlayerId ^ XOR_BIT32);
            }
            set
            {
                _TargetPlayerId = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the target online identifier.
        /// </summary>
        /// <value>The target online identifier.</value>
        public string TargetOnlineId { get; protected set; }

        /// <summary>
        /// Gets or sets the register date.
        /// </summary>
        /// <value>The register date.</value>
        public ulong RegisterDate
        {
            // Both sides use the 64-bit mask, so every bit of the date round-trips.
            get
            {
                return (ulong)(_RegisterDate ^ XOR_BIT64);
            }
            set
            {
                _RegisterDate = (ulong)(value ^ XOR_BIT64);
            }
        }

        /// <summary>
        /// Gets or sets the is new.
        /// </summary>
        /// <value>The is new.</value>
        public int IsNew
        {
            get
            {
                return (int)(_IsNew ^ XOR_BIT32);
            }
            set
            {
                _IsNew = (int)(value ^ XOR_BIT32);
            }
        }

        #region IMsgPack メンバー(Parse)
        /// <summary>
        /// Parses the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Parse(object[] obj)
        {
            // Entries 0 to 4 must follow the order of the server reply. A shorter array throws
            // IndexOutOfRangeException, and Convert.ToInt32 throws OverflowException beyond the
            // int range.
            ClassCode = Convert.ToInt32(obj[0]);
            TargetPlayerId = Convert.ToInt32(obj[1]);
            // TargetOnlineId is stored without masking. A nil or non-byte[] entry becomes null
            // through the as cast, and GetString then throws ArgumentNullException.
            TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            RegisterDate = Convert.ToUInt64(obj[3]);
            IsNew = Convert.ToInt32(obj[4]);
        }
        #endregion
    }
}
