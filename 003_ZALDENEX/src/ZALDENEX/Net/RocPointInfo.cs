/*
 * Reads four integers by position from an object array into properties whose backing fields are
 * XOR-masked with XOR_BIT32. Each setter stores value ^ XOR_BIT32 and each getter applies the same
 * mask again, so 0 is stored as 2105376125 and read back as 0, while a field never written reads
 * as 2105376125.
 */
#region

using System;
using ExitGames.Client.Photon;

#endregion

namespace ZALDENEX.Net
{
    public class RocPointInfo : IMsgPack
    {
        #region Base

        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125UL;

        #endregion Base

        #region Value

        private int _ClassCode;
        private int _Type;
        private int _NowPoint;
        private int _OldPoint;

        public int ClassCode
        {
            get { return _ClassCode ^ (int) XOR_BIT32; }
            set { _ClassCode = value ^ (int) XOR_BIT32; }
        }

        public int Type
        {
            get { return _Type ^ (int) XOR_BIT32; }
            set { _Type = value ^ (int) XOR_BIT32; }
        }

        public int NowPoint
        {
            get { return _NowPoint ^ (int) XOR_BIT32; }
            set { _NowPoint = value ^ (int) XOR_BIT32; }
        }

        public int OldPoint
        {
            get { return _OldPoint ^ (int) XOR_BIT32; }
            set { _OldPoint = value ^ (int) XOR_BIT32; }
        }

        #endregion Value

        public void Parse(object[] obj)
        {
            // Expects at least four slots in the order class code, type, now point, old point;
            // Convert.ToInt32 turns a null slot into 0 and throws OverflowException for values
            // outside the int range.
            ClassCode = Convert.ToInt32(obj[0]);
            Type = Convert.ToInt32(obj[1]);
            NowPoint = Convert.ToInt32(obj[2]);
            OldPoint = Convert.ToInt32(obj[3]);
        }
    }
}
