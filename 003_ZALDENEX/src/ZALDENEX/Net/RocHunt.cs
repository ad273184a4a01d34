/*
 * Holds one hunt record that Parse decodes from a 21-slot object array, sending slots 0 to 20
 * through setters in order. Scalar Int32 and UInt64 values are kept XORed with a repeated 0x7D
 * mask, and the three Int32 arrays are masked element by element. The two nested lists, TickerList
 * and PlayLimitList, are stored unmasked, exactly as MsgPackHelper.ParseArrayList returns them.
 * RocHuntList fills its HuntList with records of this type from its slot 1.
 */
using System;

namespace ZALDENEX.Net
{
    /// <summary>
    /// Getters and setters share XOR_BIT32 and XOR_BIT64, so callers only ever see decoded numbers,
    /// never the stored masked bits.
    /// </summary>
    public class RocHunt : IMsgPack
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
        /// An unset field is zero in memory, so the getter returns 0x7D7D7D7D (2105376125) until a
        /// value is assigned.
        /// </summary>
        private Int32 _ClassCode;
        /// <summary>
        /// ClassCode
        /// </summary>
        public Int32 ClassCode { get { return _ClassCode ^ unchecked((Int32)XOR_BIT32); } set { _ClassCode = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _HuntId;
        /// <summary>
        /// HuntId
        /// </summary>
        public Int32 HuntId { get { return _HuntId ^ unchecked((Int32)XOR_BIT32); } set { _HuntId = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// The setter keeps the caller's array object and XORs its elements in place, so [3, 4]
        /// becomes [0x7D7D7D7E, 0x7D7D7D79] in the caller's hands too. The getter builds a fresh
        /// decoded copy on every read, so editing the returned array never changes stored state. A
        /// null argument throws at value.Length, and reading before any assignment throws because
        /// the field is still null.
        /// </summary>
        private Int32[] _CompleteCardIdList;
        /// <summary>
        /// CompleteCardIdList
        /// </summary>
        public Int32[] CompleteCardIdList { get { Int32[] _ = new Int32[_CompleteCardIdList.Length]; for (int i = 0; i < _CompleteCardIdList.Length; i++) { _[i] = _CompleteCardIdList[i] ^ unchecked((Int32)XOR_BIT32); } return _; } set { _CompleteCardIdList = value; for (int i = 0; i < value.Length; i++) { _CompleteCardIdList[i] = (Int32)(_CompleteCardIdList[i] ^ unchecked((Int32)XOR_BIT32)); } } }

        private Int32 _CompleteCardTotal;
        /// <summary>
        /// CompleteCardTotal
        /// </summary>
        public Int32 CompleteCardTotal { get { return _CompleteCardTotal ^ unchecked((Int32)XOR_BIT32); } set { _CompleteCardTotal = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// Follows the same in-place masking and copy-on-read rules as CompleteCardIdList,
        /// including the null cases.
        /// </summary>
        private Int32[] _RareCardIdList;
        /// <summary>
        /// RareCardIdList
        /// </summary>
        public Int32[] RareCardIdList { get { Int32[] _ = new Int32[_RareCardIdList.Length]; for (int i = 0; i < _RareCardIdList.Length; i++) { _[i] = _RareCardIdList[i] ^ unchecked((Int32)XOR_BIT32); } return _; } set { _RareCardIdList = value; for (int i = 0; i < value.Length; i++) { _RareCardIdList[i] = (Int32)(_RareCardIdList[i] ^ unchecked((Int32)XOR_BIT32)); } } }

        private Int32[] _RareSpCardIdList;
        /// <summary>
        /// RareSpCardIdList
        /// </summary>
        public Int32[] RareSpCardIdList { get { Int32[] _ = new Int32[_RareSpCardIdList.Length]; for (int i = 0; i < _RareSpCardIdList.Length; i++) { _[i] = _RareSpCardIdList[i] ^ unchecked((Int32)XOR_BIT32); } return _; } set { _RareSpCardIdList = value; for (int i = 0; i < value.Length; i++) { _RareSpCardIdList[i] = (Int32)(_RareSpCardIdList[i] ^ unchecked((Int32)XOR_BIT32)); } } }

        /// <summary>
        /// UInt64 fields XOR with the 64-bit mask and need no cast. Setting 0 stores
        /// 0x7D7D7D7D7D7D7D7D, and reading it back yields 0 again.
        /// </summary>
        private UInt64 _DatetimeStart;
        /// <summary>
        /// DatetimeStart
        /// </summary>
        public UInt64 DatetimeStart { get { return _DatetimeStart ^ XOR_BIT64; } set { _DatetimeStart = (UInt64)(value ^ XOR_BIT64); } }

        private UInt64 _DatetimeEnd;
        /// <summary>
        /// DatetimeEnd
        /// </summary>
        public UInt64 DatetimeEnd { get { return _DatetimeEnd ^ XOR_BIT64; } set { _DatetimeEnd = (UInt64)(value ^ XOR_BIT64); } }

        /// <summary>
        /// TickerList
        /// </summary>
        public RocHuntTicker[] TickerList { get; protected set; }

        /// <summary>
        /// Before Parse or a set, this reads back as 2105376125 rather than 0, because the getter
        /// unmasks the zeroed field.
        /// </summary>
        private Int32 _IsSetMovie;
        /// <summary>
        /// IsSetMovie
        /// </summary>
        public Int32 IsSetMovie { get { return _IsSetMovie ^ unchecked((Int32)XOR_BIT32); } set { _IsSetMovie = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private UInt64 _MovieDatetimeStart;
        /// <summary>
        /// MovieDatetimeStart
        /// </summary>
        public UInt64 MovieDatetimeStart { get { return _MovieDatetimeStart ^ XOR_BIT64; } set { _MovieDatetimeStart = (UInt64)(value ^ XOR_BIT64); } }

        private UInt64 _MovieDatetimeEnd;
        /// <summary>
        /// MovieDatetimeEnd
        /// </summary>
        public UInt64 MovieDatetimeEnd { get { return _MovieDatetimeEnd ^ XOR_BIT64; } set { _MovieDatetimeEnd = (UInt64)(value ^ XOR_BIT64); } }

        private Int32 _MultiticketActive;
        /// <summary>
        /// MultiticketActive
        /// </summary>
        public Int32 MultiticketActive { get { return _MultiticketActive ^ unchecked((Int32)XOR_BIT32); } set { _MultiticketActive = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private UInt64 _MultiticketDatetimeStart;
        /// <summary>
        /// MultiticketDatetimeStart
        /// </summary>
        public UInt64 MultiticketDatetimeStart { get { return _MultiticketDatetimeStart ^ XOR_BIT64; } set { _MultiticketDatetimeStart = (UInt64)(value ^ XOR_BIT64); } }

        private UInt64 _MultiticketDatetimeEnd;
        /// <summary>
        /// MultiticketDatetimeEnd
        /// </summary>
        public UInt64 MultiticketDatetimeEnd { get { return _MultiticketDatetimeEnd ^ XOR_BIT64; } set { _MultiticketDatetimeEnd = (UInt64)(value ^ XOR_BIT64); } }

        private Int32 _MultiticketCardswapId;
        /// <summary>
        /// MultiticketCardswapId
        /// </summary>
        public Int32 MultiticketCardswapId { get { return _MultiticketCardswapId ^ unchecked((Int32)XOR_BIT32); } set { _MultiticketCardswapId = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private UInt64 _HuntfeverStartDatetime;
        /// <summary>
        /// HuntfeverStartDatetime
        /// </summary>
        public UInt64 HuntfeverStartDatetime { get { return _HuntfeverStartDatetime ^ XOR_BIT64; } set { _HuntfeverStartDatetime = (UInt64)(value ^ XOR_BIT64); } }

        private UInt64 _HuntfeverEndDatetime;
        /// <summary>
        /// HuntfeverEndDatetime
        /// </summary>
        public UInt64 HuntfeverEndDatetime { get { return _HuntfeverEndDatetime ^ XOR_BIT64; } set { _HuntfeverEndDatetime = (UInt64)(value ^ XOR_BIT64); } }

        private Int32 _HuntfeverEffectShowed;
        /// <summary>
        /// HuntfeverEffectShowed
        /// </summary>
        public Int32 HuntfeverEffectShowed { get { return _HuntfeverEffectShowed ^ unchecked((Int32)XOR_BIT32); } set { _HuntfeverEffectShowed = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _HuntfeverGauge;
        /// <summary>
        /// HuntfeverGauge
        /// </summary>
        public Int32 HuntfeverGauge { get { return _HuntfeverGauge ^ unchecked((Int32)XOR_BIT32); } set { _HuntfeverGauge = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// PlayLimitList
        /// </summary>
        public RocHuntPlayLimit[] PlayLimitList { get; protected set; }

        #endregion


        /// <summary>
        /// Each property's slot index is fixed, so the sender's layout must match exactly. A short
        /// array throws IndexOutOfRangeException partway, with earlier properties already replaced.
        /// Scalar slots that are null become 0, and numbers outside the target range throw
        /// OverflowException.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            HuntId = Convert.ToInt32(obj[1]);
            // If slot 2 is not an object[], the as cast passes null to ParseToPrimitiveArray.
            // Whatever array comes back is then masked in place by the setter.
            CompleteCardIdList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[2] as object[]);
            CompleteCardTotal = Convert.ToInt32(obj[3]);
            RareCardIdList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[4] as object[]);
            RareSpCardIdList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[5] as object[]);
            DatetimeStart = Convert.ToUInt64(obj[6]);
            DatetimeEnd = Convert.ToUInt64(obj[7]);
            // The nested records are kept exactly as ParseArrayList returns them, with no masking
            // on the array.
            TickerList = MsgPackHelper.ParseArrayList<RocHuntTicker>(obj[8] as object[]);
            IsSetMovie = Convert.ToInt32(obj[9]);
            MovieDatetimeStart = Convert.ToUInt64(obj[10]);
            MovieDatetimeEnd = Convert.ToUInt64(obj[11]);
            MultiticketActive = Convert.ToInt32(obj[12]);
            MultiticketDatetimeStart = Convert.ToUInt64(obj[13]);
            MultiticketDatetimeEnd = Convert.ToUInt64(obj[14]);
            MultiticketCardswapId = Convert.ToInt32(obj[15]);
            HuntfeverStartDatetime = Convert.ToUInt64(obj[16]);
            HuntfeverEndDatetime = Convert.ToUInt64(obj[17]);
            HuntfeverEffectShowed = Convert.ToInt32(obj[18]);
            HuntfeverGauge = Convert.ToInt32(obj[19]);
            // Slot 20 is the last one read, so any trailing slots are ignored.
            PlayLimitList = MsgPackHelper.ParseArrayList<RocHuntPlayLimit>(obj[20] as object[]);
        }
    }
}
