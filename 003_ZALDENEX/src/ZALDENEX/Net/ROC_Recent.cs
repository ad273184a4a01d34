/*
 * RocRecent holds one entry about another player, and RocRecentList holds an array of them built
 * by MsgPackHelper. Both are filled by Parse from a positional object array. Int32 properties keep
 * their value in a private field XOR-ed with 0x7D7D7D7D, while RegisterDate uses XOR_BIT64. A
 * value is masked when set and unmasked when read.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{
    public class RocRecent : IMsgPack
    {
        /// <summary>
        /// XOR_BIT64 is the mask RegisterDate uses. The Int32 properties use a literal equal to
        /// XOR_BIT32.
        /// </summary>
        protected const byte XOR_BIT8 = 125;
        protected const System.UInt16 XOR_BIT16 = 0x7D7D;
        protected const System.UInt32 XOR_BIT32 = (System.UInt32)0x7D7D7D7D;
        protected const System.UInt64 XOR_BIT64 = (System.UInt64)0x7D7D7D7D7D7D7D7D;
    
        /// <summary>
        /// Message-specific data
        /// </summary>
        
        private System.Int32 _ClassCode;

        /// <summary>
        /// Storing 1 keeps 0x7D7D7D7C in the field, and the getter XORs with the same mask to
        /// return 1. An unparsed instance reads 0x7D7D7D7D.
        /// </summary>
        public System.Int32 ClassCode
        {
            get
            {
                return ( this._ClassCode ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._ClassCode = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _TargetPlayerId;

        /// <summary>
        /// Filled from element 1. Code that reads _TargetPlayerId directly sees the masked number,
        /// not the id.
        /// </summary>
        public System.Int32 TargetPlayerId
        {
            get
            {
                return ( this._TargetPlayerId ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._TargetPlayerId = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// Names and online IDs are plain strings with no mask, decoded from UTF-8 bytes in Parse.
        /// </summary>
        public System.String TargetPlayerName {get; protected set; }

        public System.String TargetOnlineId {get; protected set; }

        private System.Int32 _RecentType;

        public System.Int32 RecentType
        {
            get
            {
                return ( this._RecentType ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._RecentType = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _RecentValue0;

        /// <summary>
        /// The three RecentValue slots come from elements 5, 6 and 7 and are kept as raw Int32
        /// values; this code does not interpret them.
        /// </summary>
        public System.Int32 RecentValue0
        {
            get
            {
                return ( this._RecentValue0 ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._RecentValue0 = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _RecentValue1;

        public System.Int32 RecentValue1
        {
            get
            {
                return ( this._RecentValue1 ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._RecentValue1 = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _RecentValue2;

        public System.Int32 RecentValue2
        {
            get
            {
                return ( this._RecentValue2 ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._RecentValue2 = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.UInt64 _RegisterDate;

        /// <summary>
        /// Unsigned 64-bit, so Convert.ToUInt64 in Parse throws OverflowException on a negative
        /// element. Zero is stored as 0x7D7D7D7D7D7D7D7D.
        /// </summary>
        public System.UInt64 RegisterDate
        {
            get
            {
                return ( this._RegisterDate ^ XOR_BIT64);
            }
            set
            {
                this._RegisterDate = value ^ XOR_BIT64;
            }
        }

        private System.Int32 _TargetChatDisabled;

        /// <summary>
        /// An Int32 rather than a bool; Parse stores whatever integer arrives at element 9.
        /// </summary>
        public System.Int32 TargetChatDisabled
        {
            get
            {
                return ( this._TargetChatDisabled ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._TargetChatDisabled = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }
            
        /// <summary>
        /// Reads elements 0 to 9 by position. The strings at 2 and 3 are cast with as byte[], so an
        /// element of any other type becomes null and Encoding.UTF8.GetString throws
        /// ArgumentNullException.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.TargetPlayerId = Convert.ToInt32( obj[ 1 ] );
                            this.TargetPlayerName = System.Text.Encoding.UTF8.GetString( obj[ 2 ] as byte[] );
                            this.TargetOnlineId = System.Text.Encoding.UTF8.GetString( obj[ 3 ] as byte[] );
                            this.RecentType = Convert.ToInt32( obj[ 4 ] );
                            this.RecentValue0 = Convert.ToInt32( obj[ 5 ] );
                            this.RecentValue1 = Convert.ToInt32( obj[ 6 ] );
                            this.RecentValue2 = Convert.ToInt32( obj[ 7 ] );
                            this.RegisterDate = Convert.ToUInt64( obj[ 8 ] );
                            this.TargetChatDisabled = Convert.ToInt32( obj[ 9 ] );
                            
        }
    }
    
    
    /// <summary>
    /// Wraps the recent entries that Parse takes from element 1 of its array.
    /// </summary>
    public class RocRecentList : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const System.UInt16 XOR_BIT16 = 0x7D7D;
        protected const System.UInt32 XOR_BIT32 = (System.UInt32)0x7D7D7D7D;
        protected const System.UInt64 XOR_BIT64 = (System.UInt64)0x7D7D7D7D7D7D7D7D;
    
        /// <summary>
        /// Message-specific data
        /// </summary>
        
        private System.Int32 _ClassCode;

        public System.Int32 ClassCode
        {
            get
            {
                return ( this._ClassCode ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._ClassCode = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// リストはソート済みで帰ってきます
        /// </summary>
        
        public ZALDENEX.Net.RocRecent[] RecentList {get; protected set; }
            
        /// <summary>
        /// Each sub-array inside element 1 becomes one RocRecent through MsgPackHelper. Because of
        /// the as cast, a non-array element reaches the helper as null.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.RecentList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocRecent >( obj[ 1 ] as object[] );
                            
        }
    }
    
}
