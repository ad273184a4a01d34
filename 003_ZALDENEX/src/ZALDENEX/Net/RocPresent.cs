/*
 * Fills a fourteen-slot record from a positional object array: integers and two ulong values go
 * through XOR-masked properties, and two UTF-8 byte arrays become plain strings. Integer fields
 * use XOR_BIT32 and the two ulong fields use XOR_BIT64, each getter undoing the mask its setter
 * applied. Parse should run first, since an unwritten field reads back as the mask constant rather
 * than 0.
 */
#region

using System;
using System.Text;
using ExitGames.Client.Photon;

#endregion

namespace ZALDENEX.Net
{
    public class RocPresent : IMsgPack
    {
        #region Base

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125UL;

        #endregion Base

        #region Value

        private int _ClassCode;
        private int _Index;
        /// <summary>
        /// Both dates are 64-bit fields masked with XOR_BIT64 rather than XOR_BIT32, so the mask
        /// covers the full width of the value.
        /// </summary>
        private ulong _RegisterDate;
        private ulong _DeleteDate;
        private int _IsNew;
        private int _Type;
        private int _TitleTextId;

        /// <summary>
        /// These two strings are kept unmasked, and their protected setters leave outside code only
        /// able to read them.
        /// </summary>
        public string PlayerName { get; protected set; }
        public string OnlineId { get; protected set; }
        private int _Value0;
        private int _Value1;
        private int _Value2;
        private int _Value3;
        private int _ChatDisabled;

        public int ClassCode
        {
            get { return _ClassCode ^ (int) XOR_BIT32; }
            set { _ClassCode = value ^ (int) XOR_BIT32; }
        }

        public int Index
        {
            get { return _Index ^ (int) XOR_BIT32; }
            set { _Index = value ^ (int) XOR_BIT32; }
        }

        public ulong RegisterDate
        {
            // XOR_BIT64 is already a ulong, so no cast is needed here, unlike the int properties
            // that cast XOR_BIT32.
            get { return _RegisterDate ^ XOR_BIT64; }
            set { _RegisterDate = value ^ XOR_BIT64; }
        }

        public ulong DeleteDate
        {
            get { return _DeleteDate ^ XOR_BIT64; }
            set { _DeleteDate = value ^ XOR_BIT64; }
        }

        public int IsNew
        {
            get { return _IsNew ^ (int) XOR_BIT32; }
            set { _IsNew = value ^ (int) XOR_BIT32; }
        }

        public int Type
        {
            get { return _Type ^ (int) XOR_BIT32; }
            set { _Type = value ^ (int) XOR_BIT32; }
        }

        public int TitleTextId
        {
            get { return _TitleTextId ^ (int) XOR_BIT32; }
            set { _TitleTextId = value ^ (int) XOR_BIT32; }
        }

        public int Value0
        {
            get { return _Value0 ^ (int) XOR_BIT32; }
            set { _Value0 = value ^ (int) XOR_BIT32; }
        }

        public int Value1
        {
            get { return _Value1 ^ (int) XOR_BIT32; }
            set { _Value1 = value ^ (int) XOR_BIT32; }
        }

        public int Value2
        {
            get { return _Value2 ^ (int) XOR_BIT32; }
            set { _Value2 = value ^ (int) XOR_BIT32; }
        }

        public int Value3
        {
            get { return _Value3 ^ (int) XOR_BIT32; }
            set { _Value3 = value ^ (int) XOR_BIT32; }
        }

        public int ChatDisabled
        {
            get { return _ChatDisabled ^ (int) XOR_BIT32; }
            set { _ChatDisabled = value ^ (int) XOR_BIT32; }
        }

        #endregion Value

        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            Index = Convert.ToInt32(obj[1]);
            // Convert.ToUInt64 throws OverflowException for a negative slot value, so slots 2 and
            // 3 must hold non-negative numbers.
            RegisterDate = Convert.ToUInt64(obj[2]);
            DeleteDate = Convert.ToUInt64(obj[3]);
            IsNew = Convert.ToInt32(obj[4]);
            Type = Convert.ToInt32(obj[5]);
            TitleTextId = Convert.ToInt32(obj[6]);
            // Slots 7 and 8 must be byte arrays; the as cast yields null for any other type, and
            // GetString then throws ArgumentNullException.
            PlayerName = Encoding.UTF8.GetString(obj[7] as byte[]);
            OnlineId = Encoding.UTF8.GetString(obj[8] as byte[]);
            // Slots 9 to 13 follow the strings, so the array needs at least 14 entries or this
            // throws IndexOutOfRangeException.
            Value0 = Convert.ToInt32(obj[9]);
            Value1 = Convert.ToInt32(obj[10]);
            Value2 = Convert.ToInt32(obj[11]);
            Value3 = Convert.ToInt32(obj[12]);
            ChatDisabled = Convert.ToInt32(obj[13]);
        }
    }
}
