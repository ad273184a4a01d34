/*
 * Decodes a four-element positional array into a class code, a name, a hunt template id and a card
 * template id. The three ints are stored XORed with the 32-bit mask through their setters, and
 * their getters undo the mask with the same XOR. The name is stored as plain text.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
    public class RocHuntHuntlog : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125u;
        /// <summary>
        /// Each field holds its value XOR the mask, so an unset field reads back as the mask, not
        /// 0.
        /// </summary>
        private int _ClassCode;
        private int _HuntTemplateId;
        private int _CardTemplateId;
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
        /// <summary>
        /// Not masked; it is set once from the UTF-8 bytes in element 1.
        /// </summary>
        public string Name
        {
            get;
            protected set;
        }
        public int HuntTemplateId
        {
            get
            {
                return this._HuntTemplateId ^ (int)2105376125u;
            }
            set
            {
                this._HuntTemplateId = (value ^ (int)2105376125u);
            }
        }
        public int CardTemplateId
        {
            get
            {
                return this._CardTemplateId ^ (int)2105376125u;
            }
            set
            {
                this._CardTemplateId = (value ^ (int)2105376125u);
            }
        }
        /// <summary>
        /// Element order is fixed: class code, name bytes, hunt template id, card template id.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            // A non-byte[] element becomes null through `as`, and GetString then throws
            // ArgumentNullException.
            this.Name = Encoding.UTF8.GetString(obj[1] as byte[]);
            this.HuntTemplateId = Convert.ToInt32(obj[2]);
            this.CardTemplateId = Convert.ToInt32(obj[3]);
        }
    }
}
