/*
 * Holds one deck, filled by Parse from a seven-slot positional array. Every int, and each element
 * of the two card-index lists, is stored XORed with XOR_BIT32. The array properties copy on both
 * get and set, so the masked arrays are never shared with callers. DeckName is kept unmasked.
 */
using System;
namespace ZALDENEX.Net
{
    /** ロッカデッキClass */
    public class RocDeck : IMsgPack
    {
        /** 8bit xor */
        protected const byte            XOR_BIT8  = 0x7D;       // xor: 125
        /** 16bit xor */
        protected const ushort          XOR_BIT16 = 0x7D7D;     // xor: 32125
        /** 32bit xor */
        protected const uint            XOR_BIT32 = 0x7D7D7D7D; // xor: 2105376125
        /** 64bit xor */
        protected const ulong           XOR_BIT64 = 0x7D7D7D7D7D7D7D7D; // xor: 9042521604759584125

        #region [PROPPERY]
        int _ClassCode;
        int _Index;
        int _DeckField;
        int _DeckColosseum;
        /// <summary>
        /// Each element is held masked; for example, index 2 is stored as 0x7D7D7D7F.
        /// </summary>
        int[] _CardIndexList;
        int[] _SupportCardIndexList;
        /// <summary> クラスコード </summary>
        public int              ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set { _ClassCode = value ^ (int)XOR_BIT32; } }
        /// <summary> Index </summary>
        public int              Index { get { return _Index ^ (int)XOR_BIT32; } set { _Index = value ^ (int)XOR_BIT32; } }
        /// <summary> デッキ名 </summary>
        public string           DeckName { get; protected set; }
        /// <summary> のっとり用 </summary>
        public int              DeckField { get { return _DeckField ^ (int)XOR_BIT32; } set { _DeckField = value ^ (int)XOR_BIT32; } }
        /// <summary> 闘技場用 </summary>
        public int              DeckColosseum { get { return _DeckColosseum ^ (int)XOR_BIT32; } set { _DeckColosseum = value ^ (int)XOR_BIT32; } }
        /// <summary> カードリスト </summary>
        public int[]            CardIndexList
        {
            get
            {
                // Builds a fresh unmasked copy on every read, so editing the returned array does
                // not change the deck. The field starts null, so this getter throws
                // NullReferenceException if the list was never set.
                int[] items = new int[_CardIndexList.Length];
                for (int idx = 0; idx < _CardIndexList.Length; idx++) 
                    items[idx] = _CardIndexList[idx] ^ (int)XOR_BIT32;
                return items;
            }
            set
            {
                // Copies value into a new masked array instead of keeping the caller's reference.
                // A null value throws NullReferenceException at value.Length.
                _CardIndexList = new int[value.Length];
                for (int idx = 0; idx < value.Length; idx++) 
                    _CardIndexList[idx] = value[idx] ^ (int)XOR_BIT32;
            }
        }
        /// <summary> サポートカードリスト </summary>
        public int[]            SupportCardIndexList
        {
            get
            {
                // Works like CardIndexList: each read returns a new unmasked copy and needs the
                // field set first.
                int[] items = new int[_SupportCardIndexList.Length];
                for (int idx = 0; idx < _SupportCardIndexList.Length; idx++) 
                    items[idx] = _SupportCardIndexList[idx] ^ (int)XOR_BIT32;
                return items;
            }
            set
            {
                _SupportCardIndexList = new int[value.Length];
                for (int idx = 0; idx < value.Length; idx++) 
                    _SupportCardIndexList[idx] = value[idx] ^ (int)XOR_BIT32;
            }
        }
        #endregion [PROPPERY]

        /// <summary> int32型XORセット </summary>
        public void Parse(object[] obj)
        {
            ClassCode          = Convert.ToInt32(obj[0]);
            Index              = Convert.ToInt32(obj[1]);
            // Slot 2 must be a byte array. Any other type becomes null through the as-cast, and
            // GetString then throws ArgumentNullException.
            DeckName           = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            DeckField          = Convert.ToInt32(obj[3]);
            DeckColosseum      = Convert.ToInt32(obj[4]);
            // Slots 5 and 6 are cast to object[] and converted by MsgPackHelper. The result goes
            // through the setter, which masks and copies it.
            CardIndexList      = MsgPackHelper.ParseToPrimitiveArray<int>(obj[5] as object[]);
            SupportCardIndexList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[6] as object[]);
        }

    }
}
