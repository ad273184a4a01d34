/*
 * Holds one card entry that Parse decodes from a 14-slot object array in which every slot is an
 * integer, converting slots 0 to 13 with Convert.ToInt32 in order. All fourteen properties are
 * Int32 values whose backing fields hold the value XORed with 0x7D7D7D7D, and each getter undoes
 * that XOR. With no arrays or nested records, an instance shares no references with its caller.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocHuntCard : IMsgPack
    {
        #region convert constant

        /// <summary>
        /// XOR_BIT8
        /// </summary>
        protected const byte XOR_BIT8 = 0xEF ^ 0x92;
        /// <summary>
        /// XOR_BIT16
        /// </summary>
        protected const UInt16 XOR_BIT16 = 0x7D7D;
        /// <summary>
        /// XOR_BIT32
        /// </summary>
        protected const UInt32 XOR_BIT32 = 0x7D7D7D7D;
        /// <summary>
        /// XOR_BIT64
        /// </summary>
        protected const UInt64 XOR_BIT64 = 0x7D7D7D7D7D7D7D7DUL;

        #endregion

        #region property

        /// <summary>
        /// Negative numbers round-trip too. Setting -1 stores 0xFFFFFFFF ^ 0x7D7D7D7D = 0x82828282,
        /// and the getter XORs again to return -1.
        /// </summary>
        private Int32 _ClassCode;
        /// <summary>
        /// ClassCode
        /// </summary>
        public Int32 ClassCode { get { return _ClassCode ^ unchecked((Int32)XOR_BIT32); } set { _ClassCode = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _CardTemplateId;
        /// <summary>
        /// CardTemplateId
        /// </summary>
        public Int32 CardTemplateId { get { return _CardTemplateId ^ unchecked((Int32)XOR_BIT32); } set { _CardTemplateId = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _HuntCardIndex;
        /// <summary>
        /// HuntCardIndex
        /// </summary>
        public Int32 HuntCardIndex { get { return _HuntCardIndex ^ unchecked((Int32)XOR_BIT32); } set { _HuntCardIndex = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _Personality;
        /// <summary>
        /// Personality
        /// </summary>
        public Int32 Personality { get { return _Personality ^ unchecked((Int32)XOR_BIT32); } set { _Personality = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// Until Parse or a set runs, the zeroed field reads back as 2105376125 rather than 0. This
        /// applies to every property here.
        /// </summary>
        private Int32 _Hp;
        /// <summary>
        /// Hp
        /// </summary>
        public Int32 Hp { get { return _Hp ^ unchecked((Int32)XOR_BIT32); } set { _Hp = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _Extend10sec;
        /// <summary>
        /// Extend10sec
        /// </summary>
        public Int32 Extend10sec { get { return _Extend10sec ^ unchecked((Int32)XOR_BIT32); } set { _Extend10sec = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _ExtendBreak;
        /// <summary>
        /// ExtendBreak
        /// </summary>
        public Int32 ExtendBreak { get { return _ExtendBreak ^ unchecked((Int32)XOR_BIT32); } set { _ExtendBreak = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _ExtendSilhouette;
        /// <summary>
        /// ExtendSilhouette
        /// </summary>
        public Int32 ExtendSilhouette { get { return _ExtendSilhouette ^ unchecked((Int32)XOR_BIT32); } set { _ExtendSilhouette = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _BreakSec;
        /// <summary>
        /// BreakSec
        /// </summary>
        public Int32 BreakSec { get { return _BreakSec ^ unchecked((Int32)XOR_BIT32); } set { _BreakSec = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _BreakInterval;
        /// <summary>
        /// BreakInterval
        /// </summary>
        public Int32 BreakInterval { get { return _BreakInterval ^ unchecked((Int32)XOR_BIT32); } set { _BreakInterval = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _Medaled;
        /// <summary>
        /// Medaled
        /// </summary>
        public Int32 Medaled { get { return _Medaled ^ unchecked((Int32)XOR_BIT32); } set { _Medaled = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _SupplyLotIndex;
        /// <summary>
        /// SupplyLotIndex
        /// </summary>
        public Int32 SupplyLotIndex { get { return _SupplyLotIndex ^ unchecked((Int32)XOR_BIT32); } set { _SupplyLotIndex = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _IsEquipped0;
        /// <summary>
        /// IsEquipped0
        /// </summary>
        public Int32 IsEquipped0 { get { return _IsEquipped0 ^ unchecked((Int32)XOR_BIT32); } set { _IsEquipped0 = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _IsEquipped0TemplateId;
        /// <summary>
        /// IsEquipped0TemplateId
        /// </summary>
        public Int32 IsEquipped0TemplateId { get { return _IsEquipped0TemplateId ^ unchecked((Int32)XOR_BIT32); } set { _IsEquipped0TemplateId = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        #endregion


        /// <summary>
        /// Every slot goes through Convert.ToInt32. A null slot becomes 0, a value beyond Int32
        /// range throws OverflowException, and a string slot is parsed as a number. A missing index
        /// throws IndexOutOfRangeException after the earlier properties have already been assigned.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            CardTemplateId = Convert.ToInt32(obj[1]);
            HuntCardIndex = Convert.ToInt32(obj[2]);
            Personality = Convert.ToInt32(obj[3]);
            Hp = Convert.ToInt32(obj[4]);
            Extend10sec = Convert.ToInt32(obj[5]);
            ExtendBreak = Convert.ToInt32(obj[6]);
            ExtendSilhouette = Convert.ToInt32(obj[7]);
            BreakSec = Convert.ToInt32(obj[8]);
            BreakInterval = Convert.ToInt32(obj[9]);
            Medaled = Convert.ToInt32(obj[10]);
            SupplyLotIndex = Convert.ToInt32(obj[11]);
            // Slots 12 and 13 are converted independently, with no check relating one to the
            // other.
            IsEquipped0 = Convert.ToInt32(obj[12]);
            IsEquipped0TemplateId = Convert.ToInt32(obj[13]);
        }
    }
}
