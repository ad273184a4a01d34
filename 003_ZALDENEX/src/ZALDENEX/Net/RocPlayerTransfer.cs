/*
 * Decodes a two-slot array: a masked class code in obj[0] and a UTF-8 account id in obj[1]. Parse
 * throws ArgumentNullException when the second slot is not a byte array.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerTransfer : IMsgPack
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
        public string OriginalAccountId { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            OriginalAccountId = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
        }
    }
}
