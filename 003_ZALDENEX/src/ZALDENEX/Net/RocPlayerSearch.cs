/*
 * Decodes one search result from obj[0] to obj[4]: a masked class code and player id, two UTF-8
 * strings, and a masked 64-bit last-login value. RocPlayerSearchList holds an array of these.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerSearch : IMsgPack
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
        private int _PlayerId;
        public int PlayerId
        {
            get{ return _PlayerId ^ (int)XOR_BIT32; }
            set{ _PlayerId = value ^ (int)XOR_BIT32; }
        }
        public string Name { get; protected set; }
        public string OnlineId { get; protected set; }
        private ulong _LastLoginDate;
        public ulong LastLoginDate
        {
            get{ return _LastLoginDate ^ (ulong)XOR_BIT64; }
            set{ _LastLoginDate = value ^ (ulong)XOR_BIT64; }
        }
        
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            PlayerId = System.Convert.ToInt32(obj[1]);
            // Text slots arrive as raw bytes. The as cast yields null for anything but byte[], and
            // Encoding.GetString then throws ArgumentNullException, so a missing name aborts the
            // parse with ClassCode and PlayerId already set.
            Name = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            OnlineId = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
            LastLoginDate = System.Convert.ToUInt64(obj[4]);
        }
    }

}
