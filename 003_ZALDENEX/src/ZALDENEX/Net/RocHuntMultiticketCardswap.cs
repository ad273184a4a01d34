/*
 * Decodes a four-element positional array into a class code, a before card template id, an after
 * card template id and a rate. Each of the four ints is stored XORed with the fixed 32-bit mask.
 * The setters apply the mask and the getters remove it with the same XOR, so Parse and readers
 * work only with plain numbers.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocHuntMultiticketCardswap : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125u;
        /// <summary>
        /// All four fields hold masked values; a field that was never set reads back as the mask
        /// rather than 0.
        /// </summary>
        private int _ClassCode;
        private int _BeforeCardTemplateId;
        private int _AfterCardTemplateId;
        private int _Rate;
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
        public int BeforeCardTemplateId
        {
            get
            {
                return this._BeforeCardTemplateId ^ (int)2105376125u;
            }
            set
            {
                this._BeforeCardTemplateId = (value ^ (int)2105376125u);
            }
        }
        public int AfterCardTemplateId
        {
            get
            {
                return this._AfterCardTemplateId ^ (int)2105376125u;
            }
            set
            {
                this._AfterCardTemplateId = (value ^ (int)2105376125u);
            }
        }
        public int Rate
        {
            get
            {
                // The rate is decoded like the other ints, so a stored value of mask ^ 5 reads
                // back as 5.
                return this._Rate ^ (int)2105376125u;
            }
            set
            {
                this._Rate = (value ^ (int)2105376125u);
            }
        }
        /// <summary>
        /// Reads positions 0 to 3 in order; Convert.ToInt32 throws OverflowException for a number
        /// outside the int range and returns 0 for a null element.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.BeforeCardTemplateId = Convert.ToInt32(obj[1]);
            this.AfterCardTemplateId = Convert.ToInt32(obj[2]);
            this.Rate = Convert.ToInt32(obj[3]);
        }
    }
}
