/*
 * Holds the hunt list response that Parse decodes from a 6-slot object array. It converts three
 * Int32 scalars and passes three nested arrays to MsgPackHelper.ParseArrayList, one of which
 * yields RocHunt records. The Int32 fields are kept XORed with 0x7D7D7D7D, and the array
 * properties are stored unmasked.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocHuntList : IMsgPack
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
        /// HuntList
        /// </summary>
        public RocHunt[] HuntList { get; protected set; }

        private Int32 _IsConsumedCoin;
        /// <summary>
        /// IsConsumedCoin
        /// </summary>
        public Int32 IsConsumedCoin { get { return _IsConsumedCoin ^ unchecked((Int32)XOR_BIT32); } set { _IsConsumedCoin = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _UrHuntMissedCount;
        /// <summary>
        /// UrHuntMissedCount
        /// </summary>
        public Int32 UrHuntMissedCount { get { return _UrHuntMissedCount ^ unchecked((Int32)XOR_BIT32); } set { _UrHuntMissedCount = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// HuntBannerList
        /// </summary>
        public RocHuntBanner[] HuntBannerList { get; protected set; }

        /// <summary>
        /// HuntHuntlogList
        /// </summary>
        public RocHuntHuntlog[] HuntHuntlogList { get; protected set; }

        #endregion


        /// <summary>
        /// A missing slot throws IndexOutOfRangeException after the earlier properties are
        /// assigned. A null scalar slot becomes 0 through Convert.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            // Slot 1 becomes the RocHunt[] list. If that slot is not an object[], it reaches the
            // helper as null.
            HuntList = MsgPackHelper.ParseArrayList<RocHunt>(obj[1] as object[]);
            IsConsumedCoin = Convert.ToInt32(obj[2]);
            UrHuntMissedCount = Convert.ToInt32(obj[3]);
            HuntBannerList = MsgPackHelper.ParseArrayList<RocHuntBanner>(obj[4] as object[]);
            HuntHuntlogList = MsgPackHelper.ParseArrayList<RocHuntHuntlog>(obj[5] as object[]);
        }
    }
}
