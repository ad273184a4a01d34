/*
 * Holds one friend result record that Parse decodes from a 7-slot object array, in fixed slot
 * order. Each Int32 and UInt64 property keeps its backing field XORed with a repeated 0x7D mask:
 * the setter applies the mask and the getter removes it. The string property is stored as given.
 * Run Parse before reading, because an unset masked field reads back as the mask itself, not zero.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
    public class RocFriendResult : IMsgPack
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
        /// Setting ClassCode to 5 stores 5 ^ 0x7D7D7D7D = 0x7D7D7D78 here, and the getter XORs
        /// again to return 5. The unchecked cast turns the UInt32 mask into an Int32, so both
        /// operands share a type.
        /// </summary>
        private Int32 _ClassCode;
        /// <summary>
        /// ClassCode
        /// </summary>
        public Int32 ClassCode { get { return _ClassCode ^ unchecked((Int32)XOR_BIT32); } set { _ClassCode = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _TargetPlayerId;
        /// <summary>
        /// TargetPlayerId
        /// </summary>
        public Int32 TargetPlayerId { get { return _TargetPlayerId ^ unchecked((Int32)XOR_BIT32); } set { _TargetPlayerId = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        /// <summary>
        /// TargetOnlineId
        /// </summary>
        public String TargetOnlineId { get; protected set; }

        private Int32 _IsNew;
        /// <summary>
        /// IsNew
        /// </summary>
        public Int32 IsNew { get { return _IsNew ^ unchecked((Int32)XOR_BIT32); } set { _IsNew = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private Int32 _State;
        /// <summary>
        /// State
        /// </summary>
        public Int32 State { get { return _State ^ unchecked((Int32)XOR_BIT32); } set { _State = (Int32)(value ^ unchecked((Int32)XOR_BIT32)); } }

        private UInt64 _RegisterDate;
        /// <summary>
        /// RegisterDate
        /// </summary>
        public UInt64 RegisterDate { get { return _RegisterDate ^ XOR_BIT64; } set { _RegisterDate = (UInt64)(value ^ XOR_BIT64); } }

        private UInt64 _CompletionDate;
        /// <summary>
        /// CompletionDate
        /// </summary>
        public UInt64 CompletionDate { get { return _CompletionDate ^ XOR_BIT64; } set { _CompletionDate = (UInt64)(value ^ XOR_BIT64); } }

        #endregion


        /// <summary>
        /// Slots map to properties by index. A shorter array throws IndexOutOfRangeException
        /// partway, after the earlier properties are already overwritten. Convert turns a null slot
        /// into 0.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            TargetPlayerId = Convert.ToInt32(obj[1]);
            // The online id arrives as raw UTF-8 bytes. If slot 2 is not a byte[], the as cast
            // gives null and GetString throws ArgumentNullException.
            TargetOnlineId = Encoding.UTF8.GetString(obj[2] as byte[]);
            IsNew = Convert.ToInt32(obj[3]);
            State = Convert.ToInt32(obj[4]);
            RegisterDate = Convert.ToUInt64(obj[5]);
            CompletionDate = Convert.ToUInt64(obj[6]);
        }
    }
}
