/*
 * Decodes a masked class code from obj[0] and a nested array from obj[1];
 * MsgPackHelper.ParseArrayList turns the nested array into a RocPlayerSearch array.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerSearchList : IMsgPack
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
        /// <summary>
        /// Not masked; the array is kept exactly as the helper returns it.
        /// </summary>
        public RocPlayerSearch[] PlayerList { get; protected set; }
        
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            PlayerList = MsgPackHelper.ParseArrayList<RocPlayerSearch>(obj[1] as object[]);
        }
    }

}
