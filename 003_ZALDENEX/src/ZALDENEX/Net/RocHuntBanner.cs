/*
 * Decodes a four-element positional array into a class code, a hunt id, an image URL and an end
 * date. The two ints are kept XORed with the 32-bit mask and the end date with the 64-bit mask,
 * while the URL string is stored as is. Parse assigns through the setters, so the masking is
 * applied there.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
    public class RocHuntBanner : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125u;
        private int _ClassCode;
        private int _HuntId;
        /// <summary>
        /// Masked with the 64-bit constant; while it is unset, EndDate reads back as that constant
        /// rather than 0.
        /// </summary>
        private ulong _EndDate;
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
        public int HuntId
        {
            get
            {
                return this._HuntId ^ (int)2105376125u;
            }
            set
            {
                this._HuntId = (value ^ (int)2105376125u);
            }
        }
        public string ImgUrl
        {
            get;
            protected set;
        }
        public ulong EndDate
        {
            get
            {
                // The same XOR with the 64-bit mask undoes the setter's XOR.
                return this._EndDate ^ 9042521604759584125uL;
            }
            set
            {
                this._EndDate = (value ^ 9042521604759584125uL);
            }
        }
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.HuntId = Convert.ToInt32(obj[1]);
            // The URL arrives as raw bytes and is decoded as UTF-8. If element 2 is not a byte[],
            // `as` yields null and GetString throws ArgumentNullException.
            this.ImgUrl = Encoding.UTF8.GetString(obj[2] as byte[]);
            // Convert.ToUInt64 throws OverflowException if the incoming number is negative.
            this.EndDate = Convert.ToUInt64(obj[3]);
        }
    }
}
