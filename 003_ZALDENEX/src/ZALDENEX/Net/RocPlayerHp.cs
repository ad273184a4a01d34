/*
 * Decodes a four-slot array into a class code, current and maximum hit points and a healing time.
 * Each value is held XOR-masked with 0x7D7D7D7D and unmasked again on read.
 * RocPlayerSync.UpdateFrom copies these values across.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerHp : IMsgPack
    {
        protected const byte XOR_BIT8 = 0x7D;
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        private int _ClassCode;
        public int ClassCode
        {
            get{ return _ClassCode ^ (int)XOR_BIT32; }
            set{ _ClassCode = value ^ (int)XOR_BIT32; }
        }
        private int _NowHp;
        public int NowHp
        {
            get{ return _NowHp ^ (int)XOR_BIT32; }
            set{ _NowHp = value ^ (int)XOR_BIT32; }
        }
        private int _MaxHp;
        public int MaxHp
        {
            get{ return _MaxHp ^ (int)XOR_BIT32; }
            set{ _MaxHp = value ^ (int)XOR_BIT32; }
        }
        /// <summary>
        /// Held as a 32-bit int here, while RocPlayerSync keeps the same quantity as a ulong;
        /// ToInt32 in Parse throws when the incoming value is above int.MaxValue.
        /// </summary>
        private int _HealingHpDate;
        public int HealingHpDate
        {
            get{ return _HealingHpDate ^ (int)XOR_BIT32; }
            set{ _HealingHpDate = value ^ (int)XOR_BIT32; }
        }
        
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            NowHp = System.Convert.ToInt32(obj[1]);
            MaxHp = System.Convert.ToInt32(obj[2]);
            HealingHpDate = System.Convert.ToInt32(obj[3]);
        }
    }

}
