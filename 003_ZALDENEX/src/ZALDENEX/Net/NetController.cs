/*
 * Defines classes that each fill their properties from one positional array of decoded MsgPack
 * values, for a battle result with its turn log and for campaign data. Every Parse reads fixed
 * indexes, converts each element with System.Convert and assigns it through a property setter.
 * Each setter XORs the value with a constant mask before storing it, and each getter applies the
 * same XOR again, so callers always read back the value they assigned. Nested arrays are handed to
 * MsgPackHelper, which builds the child objects from their own sub-arrays.
 */
using System;
using UnityEngine;
using System.Net.Sockets;

namespace ZALDENEX.Net
{
    #region RocBattle
    /// <summary>
    /// Holds one battle result: two integer headers plus the ordered list of turn entries that
    /// follows them in the message.
    /// </summary>
    public class RocBattle : IMsgPack
    {
        /// <summary>
        /// XOR masks for 8, 16, 32 and 64 bits; the 32-bit one is cast to int for int fields, and
        /// the 64-bit one is used as is for ulong fields.
        /// </summary>
        protected const byte XOR_BIT8 = (byte)'}';
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        /// <summary>
        /// Backing fields hold values in masked form; read them only through the properties, or the
        /// mask will not be removed.
        /// </summary>
        private int _ClassCode;
        private int _WinnerSide;

        /// <summary>
        /// 結構 Code
        /// </summary>
        public int ClassCode
        {
            set
            {
                // XOR is its own inverse, so storing value ^ mask and later returning stored ^
                // mask recovers the input exactly; for example 1 is stored as 0x7D7D7D7C and read
                // back as 1.
                _ClassCode = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _ClassCode ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 勝利陣營
        /// </summary>
        public int WinnerSide
        {
            set
            {
                _WinnerSide = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _WinnerSide ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 戰鬥記錄表
        /// </summary>
        public RocBattleLog[] BattleLog { get; protected set; }

        /// <summary>
        /// Expects at least three elements in this order: class code, winner side, then a nested
        /// array of log entries; a shorter array throws IndexOutOfRangeException, and a number
        /// outside the int range makes Convert throw OverflowException.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.WinnerSide = Convert.ToInt32(obj[1]);
            // If element 2 is not an object[], the as cast yields null, and that null is what the
            // helper receives.
            this.BattleLog = MsgPackHelper.ParseArrayList<RocBattleLog>(obj[2] as object[]);
        }
    }

    /// <summary>
    /// One turn entry of a battle log: the turn reached, an event code and a variable-length list
    /// of integers that goes with that event.
    /// </summary>
    public class RocBattleLog : IMsgPack
    {
        protected const byte XOR_BIT8 = (byte)'}';
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        private int _ClassCode;
        private int _TurnCount;
        private int _Event;
        /// <summary>
        /// Unlike the scalar fields, this array is masked element by element rather than as a
        /// whole.
        /// </summary>
        private int[] _Values;

        /// <summary>
        /// 結構 Code
        /// </summary>
        public int ClassCode
        {
            set
            {
                _ClassCode = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _ClassCode ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 經過的回合數
        /// </summary>
        public int TurnCount
        {
            set
            {
                _TurnCount = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _TurnCount ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 發生事件
        /// </summary>
        public int Event
        {
            set
            {
                _Event = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _Event ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 相關數值
        /// </summary>
        public int[] Values
        {
            set
            {
                // The incoming array reference is kept and its elements are masked in place, so
                // the caller's array ends up holding masked values; a null value throws at
                // value.Length.
                _Values = value;
                for (int i = 0; i < value.Length; i++)
                    _Values[i] = _Values[i] ^ (int)XOR_BIT32;
            }

            get
            {
                // Returns a new unmasked copy on each read, so changing the returned array does
                // not change the stored data; reading before any assignment throws because _Values
                // is still null.
                int[] ret = new int[_Values.Length];
                for (int i = 0; i < _Values.Length; i++)
                    ret[i] = _Values[i] ^ (int)XOR_BIT32;
                return ret;
            }
        }

        /// <summary>
        /// Reads four elements in order: class code, turn count, event, and a nested array of ints
        /// at index 3.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.TurnCount = Convert.ToInt32(obj[1]);
            this.Event = Convert.ToInt32(obj[2]);
            // The helper turns the nested object array into int[], and the Values setter then
            // masks each element.
            this.Values = MsgPackHelper.ParseToPrimitiveArray<int>(obj[3] as object[]);
        }
    }
    #endregion //RocBattle

    #region RocCampaign
    /// <summary>
    /// Campaign state for one player, with four ulong date fields that use the 64-bit mask instead
    /// of the 32-bit one.
    /// </summary>
    public class RocCampaign : IMsgPack
    {
        protected const byte XOR_BIT8 = (byte)'}';
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        private int _ClassCode;
        private int _CampaignTemplateId;
        private int _EventState;
        private int _PlayerState;
        private int _TeamIndex;
        private int _IsStartRead;
        private int _IsCloseRead;
        /// <summary>
        /// These four ulong fields are masked with the 64-bit constant, so every byte of the stored
        /// value differs from the plain date value.
        /// </summary>
        private ulong _StartRegisterDatetime;
        private ulong _EndRegisterDatetime;
        private ulong _StartDatetime;
        private ulong _EndDatetime;

        /// <summary>
        /// 結構 Code
        /// </summary>
        public int ClassCode
        {
            set
            {
                _ClassCode = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _ClassCode ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 活動Template id
        /// </summary>
        public int CampaignTemplateId
        {
            set
            {
                _CampaignTemplateId = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _CampaignTemplateId ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 活動狀態
        /// </summary>
        public int EventState
        {
            set
            {
                _EventState = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _EventState ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 參加活動玩家的狀態,1:參加活動中 , 2:已經結束活動等獎勵中
        /// </summary>
        public int PlayerState
        {
            set
            {
                _PlayerState = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _PlayerState ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 軍團Index
        /// </summary>
        public int TeamIndex
        {
            set
            {
                _TeamIndex = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _TeamIndex ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 活動開始logger狀態 , 1:活動沒有開始紀錄logger ,2:活動已經開始紀錄logger
        /// </summary>
        public int IsStartRead
        {
            set
            {
                _IsStartRead = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _IsStartRead ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 活動結束logger狀態 , 1:活動沒有結束紀錄logger ,2:活動已經結束紀錄logger
        /// </summary>
        public int IsCloseRead
        {
            set
            {
                _IsCloseRead = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _IsCloseRead ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 活動開始報名日期
        /// </summary>
        public ulong StartRegisterDatetime
        {
            set
            {
                _StartRegisterDatetime = value ^ XOR_BIT64;
            }

            get
            {
                return _StartRegisterDatetime ^ XOR_BIT64;
            }
        }

        /// <summary>
        /// 活動結束報名日期 
        /// </summary>
        public ulong EndRegisterDatetime
        {
            set
            {
                _EndRegisterDatetime = value ^ XOR_BIT64;
            }

            get
            {
                return _EndRegisterDatetime ^ XOR_BIT64;
            }
        }

        /// <summary>
        /// 活動開始日期
        /// </summary>
        public ulong StartDatetime
        {
            set
            {
                _StartDatetime = value ^ XOR_BIT64;
            }

            get
            {
                return _StartDatetime ^ XOR_BIT64;
            }
        }

        /// <summary>
        /// 活動結束日期
        /// </summary>
        public ulong EndDatetime
        {
            set
            {
                _EndDatetime = value ^ XOR_BIT64;
            }

            get
            {
                return _EndDatetime ^ XOR_BIT64;
            }
        }

        /// <summary>
        /// Needs eleven elements: seven ints at indexes 0 to 6, then the four dates at 7 to 10, in
        /// the same order as the properties are declared.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.CampaignTemplateId = Convert.ToInt32(obj[1]);
            this.EventState = Convert.ToInt32(obj[2]);
            this.PlayerState = Convert.ToInt32(obj[3]);
            this.TeamIndex = Convert.ToInt32(obj[4]);
            this.IsStartRead = Convert.ToInt32(obj[5]);
            this.IsCloseRead = Convert.ToInt32(obj[6]);
            // Convert.ToUInt64 throws OverflowException on a negative input, so a negative date
            // element stops parsing here, and the fields from this one onward keep their previous
            // values.
            this.StartRegisterDatetime = Convert.ToUInt64(obj[7]);
            this.EndRegisterDatetime = Convert.ToUInt64(obj[8]);
            this.StartDatetime = Convert.ToUInt64(obj[9]);
            this.EndDatetime = Convert.ToUInt64(obj[10]);
        }
    }

    /// <summary>
    /// List wrapper for campaign activities: a class code, a count sent by the server, and the
    /// parsed activity array.
    /// </summary>
    public class RocCampaignActivityList : IMsgPack
    {
        protected const byte XOR_BIT8 = (byte)'}';
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
        private int _ClassCode;
        private int _TotalActivityCount;

        /// <summary>
        /// 結構 Code
        /// </summary>
        public int ClassCode
        {
            set
            {
                _ClassCode = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _ClassCode ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 所有開啟活動數量
        /// </summary>
        public int TotalActivityCount
        {
            set
            {
                // This count is stored exactly as received and is never checked against the length
                // of CampaignActivityList.
                _TotalActivityCount = value ^ (int)XOR_BIT32;
            }

            get
            {
                return _TotalActivityCount ^ (int)XOR_BIT32;
            }
        }

        /// <summary>
        /// 單一活動結構
        /// </summary>
        public RocCampaignActivity[] CampaignActivityList { get; protected set; }

        /// <summary>
        /// Reads the class code, the total count and, at index 2, the nested array of activities,
        /// in that order.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.TotalActivityCount = Convert.ToInt32(obj[1]);
            // Each sub-array is parsed into a RocCampaignActivity by the helper; a non-array
            // element is passed on as null through the as cast.
            this.CampaignActivityList = MsgPackHelper.ParseArrayList<RocCampaignActivity>(obj[2] as object[]);
        }
    }
    #endregion //RocCampaign
}
