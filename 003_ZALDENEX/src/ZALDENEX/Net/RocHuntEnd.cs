/*
 * Holds the result record that Parse decodes from a 13-slot object array, filling properties in
 * slot order. Scalars go through Convert, the two Int32 lists through
 * MsgPackHelper.ParseToPrimitiveArray, and the three nested record lists through
 * MsgPackHelper.ParseArrayList. Scalars and Int32 list elements are kept XORed with 0x7D7D7D7D,
 * while the RocCard, RocEquip and RocHuntfeverStart arrays are stored as returned. The Int32 list
 * setters keep the array they receive and rewrite its elements in place.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocHuntEnd : IMsgPack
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

        private Int32 _ClassCode;
        /// <summary>
        /// ClassCode
        /// </summary>
        public Int32 ClassCode { get { return _ClassCode ^ unchecked((Int32)XOR_BIT32); } set { _ClassCode = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// CardList
        /// </summary>
        public RocCard[] CardList { get; protected set; }

        /// <summary>
        /// EquipList
        /// </summary>
        public RocEquip[] EquipList { get; protected set; }

        /// <summary>
        /// Passing [3, 4] leaves that same array holding [0x7D7D7D7E, 0x7D7D7D79], while each get
        /// returns a new decoded copy [3, 4]. Reading before any set throws NullReferenceException
        /// on the null field.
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

        private Int32 _Course;
        /// <summary>
        /// Course
        /// </summary>
        public Int32 Course { get { return _Course ^ unchecked((Int32)XOR_BIT32); } set { _Course = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _UrHuntMissedCount;
        /// <summary>
        /// UrHuntMissedCount
        /// </summary>
        public Int32 UrHuntMissedCount { get { return _UrHuntMissedCount ^ unchecked((Int32)XOR_BIT32); } set { _UrHuntMissedCount = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _HuntfeverStatus;
        /// <summary>
        /// HuntfeverStatus
        /// </summary>
        public Int32 HuntfeverStatus { get { return _HuntfeverStatus ^ unchecked((Int32)XOR_BIT32); } set { _HuntfeverStatus = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// HuntfeverGaugeBefore and HuntfeverGaugeAfter come from separate slots, and nothing here
        /// derives one from the other.
        /// </summary>
        private Int32 _HuntfeverGaugeBefore;
        /// <summary>
        /// HuntfeverGaugeBefore
        /// </summary>
        public Int32 HuntfeverGaugeBefore { get { return _HuntfeverGaugeBefore ^ unchecked((Int32)XOR_BIT32); } set { _HuntfeverGaugeBefore = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _HuntfeverGaugeAfter;
        /// <summary>
        /// HuntfeverGaugeAfter
        /// </summary>
        public Int32 HuntfeverGaugeAfter { get { return _HuntfeverGaugeAfter ^ unchecked((Int32)XOR_BIT32); } set { _HuntfeverGaugeAfter = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _HuntfeverGaugePointBase;
        /// <summary>
        /// HuntfeverGaugePointBase
        /// </summary>
        public Int32 HuntfeverGaugePointBase { get { return _HuntfeverGaugePointBase ^ unchecked((Int32)XOR_BIT32); } set { _HuntfeverGaugePointBase = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// Follows the same rule as CompleteCardIdList: the caller's array is masked in place, and
        /// a null array throws at value.Length.
        /// </summary>
        private Int32[] _HuntfeverGaugePointCardList;
        /// <summary>
        /// HuntfeverGaugePointCardList
        /// </summary>
        public Int32[] HuntfeverGaugePointCardList { get { Int32[] _ = new Int32[_HuntfeverGaugePointCardList.Length]; for (int i = 0; i < _HuntfeverGaugePointCardList.Length; i++) { _[i] = _HuntfeverGaugePointCardList[i] ^ unchecked((Int32)XOR_BIT32); } return _; } set { _HuntfeverGaugePointCardList = value; for (int i = 0; i < value.Length; i++) { _HuntfeverGaugePointCardList[i] = (Int32)(_HuntfeverGaugePointCardList[i] ^ unchecked((Int32)XOR_BIT32)); } } }

        /// <summary>
        /// RocHuntfeverStartList
        /// </summary>
        public RocHuntfeverStart[] RocHuntfeverStartList { get; protected set; }

        #endregion


        /// <summary>
        /// The slot indices are fixed. If a slot meant to hold a list is not an object[], the as
        /// cast hands null to the helper. Null scalar slots become 0, and a short array throws
        /// IndexOutOfRangeException after the earlier assignments.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            // CardList and EquipList are kept exactly as the helper returns them, with no masking.
            CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
            EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[2] as object[]);
            CompleteCardIdList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[3] as object[]);
            CompleteCardTotal = Convert.ToInt32(obj[4]);
            Course = Convert.ToInt32(obj[5]);
            UrHuntMissedCount = Convert.ToInt32(obj[6]);
            HuntfeverStatus = Convert.ToInt32(obj[7]);
            HuntfeverGaugeBefore = Convert.ToInt32(obj[8]);
            HuntfeverGaugeAfter = Convert.ToInt32(obj[9]);
            HuntfeverGaugePointBase = Convert.ToInt32(obj[10]);
            // Like slot 3, this passes through the masking setter, so the returned array's
            // elements are rewritten in place.
            HuntfeverGaugePointCardList = MsgPackHelper.ParseToPrimitiveArray<Int32>(obj[11] as object[]);
            // Slot 12 is the last one read, so any trailing slots are ignored.
            RocHuntfeverStartList = MsgPackHelper.ParseArrayList<RocHuntfeverStart>(obj[12] as object[]);
        }
    }
}
