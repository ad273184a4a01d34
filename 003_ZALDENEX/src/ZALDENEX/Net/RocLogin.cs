using System;

#pragma warning disable 219 // The variable is assigned but its value is never used.

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ZALDENEX.Net
{
    /// <summary>
    /// ログイン時の返り値.
    /// </summary>
    public class RocLogin : IMsgPack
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
        /// 応答メッセージのクラス.
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// 応答種別(プレイヤー生成済み:0 / プレイヤー新規生成:1).
        /// </summary>
        private int _IsCreatePlayer;

        /// <summary>
        /// デバイストークン登録指示(登録済み:0 / 登録するように指示:1).
        /// </summary>
        private int _IsRegisterDevicetoken;

        /// <summary>
        /// チュートリアルが完了しているか.
        /// </summary>
        private int _TutorialCount;

        /// <summary>
        /// 登録日時.
        /// </summary>
        private ulong _BirthDatetime;

        /// <summary>
        /// サーバ時刻.
        /// </summary>
        private ulong _ServerTime;

        /// <summary>
        /// スマートビート状態.
        /// </summary>
        private int _SmartbeatState;

        /// <summary>
        /// Reserve.
        /// </summary>
        private int _Reserve0;

        /// <summary>
        /// Reserve.
        /// </summary>
        private int _Reserve1;
        /// <summary>
        /// Gets or sets the class code.
        /// </summary>
        /// <value>The class code.</value>
        public int ClassCode
        {
            // int ^ uint widens both sides to long. Because the mask's top bit is clear, the
            // result always fits back into int, so the cast cannot overflow, even for negative
            // values. For example, -1 is held as 0x82828282 and reads back as -1.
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
        /// Gets or sets the is create player.
        /// </summary>
        /// <value>The is create player.</value>
        public int IsCreatePlayer
        {
            // Before Parse runs, every masked field is 0 in memory and so reads as 0x7D7D7D7D
            // rather than 0.
            get
            {
                return (int)(_IsCreatePlayer ^ XOR_BIT32);
            }
            set
            {
                _IsCreatePlayer = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the is register devicetoken.
        /// </summary>
        /// <value>The is register devicetoken.</value>
        public int IsRegisterDevicetoken
        {
            get
            {
                return (int)(_IsRegisterDevicetoken ^ XOR_BIT32);
            }
            set
            {
                _IsRegisterDevicetoken = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the tutorial count.
        /// </summary>
        /// <value>The tutorial count.</value>
        public int TutorialCount
        {
            get
            {
                return (int)(_TutorialCount ^ XOR_BIT32);
            }
            set
            {
                _TutorialCount = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the birth datetime.
        /// </summary>
        /// <value>The birth datetime.</value>
        public ulong BirthDatetime
        {
            // The 64-bit fields use the 64-bit mask, so all eight bytes are masked, not only the
            // low four.
            get
            {
                return (ulong)(_BirthDatetime ^ XOR_BIT64);
            }
            set
            {
                _BirthDatetime = (ulong)(value ^ XOR_BIT64);
            }
        }

        /// <summary>
        /// Gets or sets the server time.
        /// </summary>
        /// <value>The server time.</value>
        public ulong ServerTime
        {
            get
            {
                return (ulong)(_ServerTime ^ XOR_BIT64);
            }
            set
            {
                _ServerTime = (ulong)(value ^ XOR_BIT64);
            }
        }

        /// <summary>
        /// Gets or sets the smartbeat state.
        /// </summary>
        /// <value>The smartbeat state.</value>
        public int SmartbeatState
        {
            get
            {
                return (int)(_SmartbeatState ^ XOR_BIT32);
            }
            set
            {
                _SmartbeatState = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the reserve0.
        /// </summary>
        /// <value>The reserve0.</value>
        public int Reserve0
        {
            get
            {
                return (int)(_Reserve0 ^ XOR_BIT32);
            }
            set
            {
                _Reserve0 = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the reserve1.
        /// </summary>
        /// <value>The reserve1.</value>
        public int Reserve1
        {
            get
            {
                return (int)(_Reserve1 ^ XOR_BIT32);
            }
            set
            {
                _Reserve1 = (int)(value ^ XOR_BIT32);
            }
        }

        #region IMsgPack メンバー(Parse)
        /// <summary>
        /// Parses the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Parse(object[] obj)
        {
            // Indices 0 to 8 follow the field order of the server reply. Moving a line shifts
            // every later value into the wrong property, and a shorter array throws
            // IndexOutOfRangeException.
            ClassCode = Convert.ToInt32(obj[0]);
            IsCreatePlayer = Convert.ToInt32(obj[1]);
            IsRegisterDevicetoken = Convert.ToInt32(obj[2]);
            TutorialCount = Convert.ToInt32(obj[3]);
            // Convert.ToUInt64 turns a nil entry into 0 and throws OverflowException for a
            // negative number.
            BirthDatetime = Convert.ToUInt64(obj[4]);
            this.ServerTime = Convert.ToUInt64(obj[5]);
            SmartbeatState = Convert.ToInt32(obj[6]);
            Reserve0 = Convert.ToInt32(obj[7]);
            Reserve1 = Convert.ToInt32(obj[8]);
        }
        #endregion
    }
}
