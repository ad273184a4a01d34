/*
 * Decodes a nine-element positional array into a class code and eight counters. Every integer goes
 * through a setter that stores it XORed with the fixed 32-bit mask, and through a getter that XORs
 * it with the same mask again. Parse fills all nine in one pass, and the result can only be read
 * correctly through the properties.
 */
using System;

namespace ZALDENEX.Net
{
    public class RocHuntQuest : IMsgPack
    {
        /// <summary>
        /// Of these masks, only the 32-bit one is used, as a literal in each accessor.
        /// </summary>
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125u;
        protected const ulong XOR_BIT64 = 9042521604759584125u;
        /// <summary>
        /// Each of the nine fields holds its value XOR the mask, never the plain number. Writing a
        /// field directly without the mask would make its getter return a wrong value.
        /// </summary>
        private int _ClassCode;
        private int _CountZombie;
        private int _CountGimmick;
        /// <summary>
        /// The three numbered counters are separate values read from positions 3, 4 and 5.
        /// </summary>
        private int _CountSilhouette0;
        private int _CountSilhouette1;
        private int _CountSilhouette2;
        private int _CountCard;
        private int _CountRarity;
        private int _CountAttribute;
        public int ClassCode
        {
            get
            {
                // XORing twice with the same mask restores the value: if the setter stored 7 ^
                // mask, the getter returns (7 ^ mask) ^ mask = 7.
                return this._ClassCode ^ (int)2105376125u;
            }
            set
            {
                this._ClassCode = (value ^ (int)2105376125u);
            }
        }
        public int CountZombie
        {
            get
            {
                // A counter that was never set reads back as the mask itself, because 0 ^ mask =
                // mask.
                return this._CountZombie ^ (int)2105376125u;
            }
            set
            {
                this._CountZombie = (value ^ (int)2105376125u);
            }
        }
        public int CountGimmick
        {
            get
            {
                return this._CountGimmick ^ (int)2105376125u;
            }
            set
            {
                this._CountGimmick = (value ^ (int)2105376125u);
            }
        }
        public int CountSilhouette0
        {
            get
            {
                return this._CountSilhouette0 ^ (int)2105376125u;
            }
            set
            {
                this._CountSilhouette0 = (value ^ (int)2105376125u);
            }
        }
        public int CountSilhouette1
        {
            get
            {
                return this._CountSilhouette1 ^ (int)2105376125u;
            }
            set
            {
                this._CountSilhouette1 = (value ^ (int)2105376125u);
            }
        }
        public int CountSilhouette2
        {
            get
            {
                return this._CountSilhouette2 ^ (int)2105376125u;
            }
            set
            {
                this._CountSilhouette2 = (value ^ (int)2105376125u);
            }
        }
        public int CountCard
        {
            get
            {
                return this._CountCard ^ (int)2105376125u;
            }
            set
            {
                this._CountCard = (value ^ (int)2105376125u);
            }
        }
        public int CountRarity
        {
            get
            {
                return this._CountRarity ^ (int)2105376125u;
            }
            set
            {
                this._CountRarity = (value ^ (int)2105376125u);
            }
        }
        public int CountAttribute
        {
            get
            {
                return this._CountAttribute ^ (int)2105376125u;
            }
            set
            {
                this._CountAttribute = (value ^ (int)2105376125u);
            }
        }
        /// <summary>
        /// The array must hold at least nine elements in this order; a shorter one throws
        /// IndexOutOfRangeException partway through and leaves the earlier properties already set.
        /// </summary>
        public void Parse(object[] obj)
        {
            // Convert.ToInt32 accepts any numeric type the decoder produced, returns 0 for a null
            // element and throws OverflowException for a value outside the int range.
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.CountZombie = Convert.ToInt32(obj[1]);
            this.CountGimmick = Convert.ToInt32(obj[2]);
            // Positions 3 to 5 map to the three numbered counters in order.
            this.CountSilhouette0 = Convert.ToInt32(obj[3]);
            this.CountSilhouette1 = Convert.ToInt32(obj[4]);
            this.CountSilhouette2 = Convert.ToInt32(obj[5]);
            // The last three positions hold the card, rarity and attribute counters.
            this.CountCard = Convert.ToInt32(obj[6]);
            this.CountRarity = Convert.ToInt32(obj[7]);
            this.CountAttribute = Convert.ToInt32(obj[8]);
        }
    }
}
