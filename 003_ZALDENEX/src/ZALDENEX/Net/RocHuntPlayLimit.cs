/*
 * Decodes a three-element positional array into a class code, a play count and a play maximum,
 * each stored XORed with the fixed 32-bit mask. The setters apply the mask and the getters apply
 * the same XOR again to return the plain value. No check here relates the count to the maximum.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocHuntPlayLimit : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125u;
        /// <summary>
        /// Masked storage: an unset field reads back as the mask rather than 0.
        /// </summary>
        private int _ClassCode;
        private int _PlayCount;
        private int _PlayMax;
        public int ClassCode
        {
            get
            {
                return this._ClassCode ^ (int)2105376125u;
            }
            set
            {
                this._ClassCode = (value ^ (int)2105376125u);
            }
        }
        public int PlayCount
        {
            get
            {
                return this._PlayCount ^ (int)2105376125u;
            }
            set
            {
                this._PlayCount = (value ^ (int)2105376125u);
            }
        }
        public int PlayMax
        {
            get
            {
                return this._PlayMax ^ (int)2105376125u;
            }
            set
            {
                this._PlayMax = (value ^ (int)2105376125u);
            }
        }
        /// <summary>
        /// Positions are fixed: class code, play count, play max; a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.PlayCount = Convert.ToInt32(obj[1]);
            this.PlayMax = Convert.ToInt32(obj[2]);
        }
    }
}
