using System;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ZALDENEX.Net
{
    /// <summary>
    /// 処理結果. The first element of every server reply (see NetResponse): the wire result code,
    /// the player id and the session id to send with the next request.
    /// Wire layout: [0] result code (0x1000 = success, see ServerResultCodeHelper), [1] player id,
    /// [2] new session id.
    /// </summary>
    public class RocResultCode : IMsgPack
    {
        /// <summary>
        /// bit32 XOR の bit.
        /// </summary>
        protected const uint XOR_BIT32 = 0x7d7d7d7d;

        /// <summary>
        /// 処理結果コード.
        /// </summary>
        private uint _ResultCode;

        /// <summary>
        /// プレイヤーID.
        /// </summary>
        private int _PlayerId;

        /// <summary>
        /// 次の通信で送るセッションID.
        /// </summary>
        private int _NewSessionId;

        /// <summary>
        /// A result not received yet: every value reads 0, so the first request goes out with
        /// player id 0 and session id 0.
        /// </summary>
        public RocResultCode()
        {
            ResultCode = 0;
            PlayerId = 0;
            NewSessionId = 0;
        }

        public uint ResultCode
        {
            get
            {
                return (uint)(_ResultCode ^ XOR_BIT32);
            }
            set
            {
                _ResultCode = (uint)(value ^ XOR_BIT32);
            }
        }

        public int PlayerId
        {
            get
            {
                return (int)(_PlayerId ^ XOR_BIT32);
            }
            set
            {
                _PlayerId = (int)(value ^ XOR_BIT32);
            }
        }

        public int NewSessionId
        {
            get
            {
                return (int)(_NewSessionId ^ XOR_BIT32);
            }
            set
            {
                _NewSessionId = (int)(value ^ XOR_BIT32);
            }
        }

        #region IMsgPack メンバー(Parse)
        public void Parse(object[] obj)
        {
            ResultCode = Convert.ToUInt32(obj[0]);
            PlayerId = Convert.ToInt32(obj[1]);
            NewSessionId = Convert.ToInt32(obj[2]);
        }
        #endregion
    }
}
