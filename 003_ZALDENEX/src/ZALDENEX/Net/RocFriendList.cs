/*
 * Decodes a five-element positional array into a class code, the total friend count, a list of
 * friend entries, a cheer point and a cheer count. The four integers are stored XORed with a fixed
 * 32-bit mask. Parse writes through the property setters, which apply the mask, and each getter
 * XORs with the same mask again, so callers see the plain numbers.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocFriendList : IMsgPack
    {
        /// <summary>
        /// Masks are declared for 8-, 16-, 32- and 64-bit widths, but this class uses only the
        /// 32-bit value, written out as a literal in each accessor.
        /// </summary>
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125u;
        /// <summary>
        /// Backing fields hold masked values; before Parse or a setter runs, a field is 0, so its
        /// getter returns the mask itself (0 ^ mask = mask) rather than 0.
        /// </summary>
        private int _ClassCode;
        private int _FriendTotalCount;
        private int _FriendCheerPoint;
        private int _FriendCheerCount;
        public int ClassCode
        {
            get
            {
                // XOR is its own inverse, so XORing the stored value with the mask the setter used
                // restores the original; the mask is below 2^31, so the int cast keeps it positive
                // and unchanged.
                return this._ClassCode ^ (int)2105376125u;
            }
            set
            {
                this._ClassCode = (value ^ (int)2105376125u);
            }
        }
        public int FriendTotalCount
        {
            get
            {
                return this._FriendTotalCount ^ (int)2105376125u;
            }
            set
            {
                this._FriendTotalCount = (value ^ (int)2105376125u);
            }
        }
        /// <summary>
        /// The friend array is stored as is, not masked.
        /// </summary>
        public RocFriend[] FriendList
        {
            get;
            protected set;
        }
        public int FriendCheerPoint
        {
            get
            {
                return this._FriendCheerPoint ^ (int)2105376125u;
            }
            set
            {
                this._FriendCheerPoint = (value ^ (int)2105376125u);
            }
        }
        public int FriendCheerCount
        {
            get
            {
                return this._FriendCheerCount ^ (int)2105376125u;
            }
            set
            {
                this._FriendCheerCount = (value ^ (int)2105376125u);
            }
        }

        /// <summary>
        /// Elements are read by fixed position, so the sender must keep this order; fewer than five
        /// elements throws IndexOutOfRangeException.
        /// </summary>
        public void Parse(object[] obj)
        {
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.FriendTotalCount = Convert.ToInt32(obj[1]);
            // If element 2 is not an object[], the `as` cast passes null to ParseArrayList instead
            // of throwing here.
            this.FriendList = MsgPackHelper.ParseArrayList<RocFriend>(obj[2] as object[]);
            this.FriendCheerPoint = Convert.ToInt32(obj[3]);
            this.FriendCheerCount = Convert.ToInt32(obj[4]);
        }
    }
}
