using System;
using System.Text;

#pragma warning disable 219 // The variable is assigned but its value is never used.

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ZALDENEX.Net
{
    /// <summary>
    /// メール送信応答のクラス.
    /// </summary>
    public class RocMessageSendResult : IMsgPack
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
        /// メール送信応答のクラス.
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// 送信側に返すプレイヤーID.
        /// </summary>
        private int _TargetPlayerId;

        /// <summary>
        /// 生成日時.
        /// </summary>
        private ulong _RegisterDate;

        /// <summary>
        /// 送信済み件数.
        /// </summary>
        private int _MessageOnedayCount;
        /// <summary>
        /// Gets or sets the class code.
        /// </summary>
        /// <value>The class code.</value>
        public int ClassCode
        {
            // Setter and getter share one mask, and XOR applied twice returns the original. For
            // example, 3 is stored as 0x7D7D7D7E.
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
        /// Gets or sets the message oneday count.
        /// </summary>
        /// <value>The message oneday count.</value>
        public int MessageOnedayCount
        {
            // Before Parse this reads 0x7D7D7D7D, because the field starts at 0 in masked form.
            get
            {
                return (int)(_MessageOnedayCount ^ XOR_BIT32);
            }
            set
            {
                _MessageOnedayCount = (int)(value ^ XOR_BIT32);
            }
        }

        #region IMsgPack メンバー(Parse)
        /// <summary>
        /// Parses the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Parse(object[] obj)
        {
            // Entries 0 to 4 follow the server reply's order. The layout matches RocMessageResult
            // except index 4, which here holds the sent count.
            ClassCode = Convert.ToInt32(obj[0]);
            TargetPlayerId = Convert.ToInt32(obj[1]);
            // A nil or non-byte[] entry makes GetString throw ArgumentNullException. The decoded
            // string is kept unmasked.
            TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            RegisterDate = Convert.ToUInt64(obj[3]);
            // Convert.ToInt32 gives 0 for nil and throws OverflowException above int.MaxValue.
            MessageOnedayCount = Convert.ToInt32(obj[4]);
        }
        #endregion
    }
}
