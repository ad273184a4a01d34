/*
 * Message types for quest rewards and quest lists, each filled by Parse from a positional object
 * array. Every Int32 property keeps its value in a private field XOR-ed with 0x7D7D7D7D, and the
 * getter XORs again, so the two steps cancel. RocQuestGainBonus.DisposeList applies the same mask
 * to each element. Nested lists are turned into RocPresentInfo and RocQuest arrays by
 * MsgPackHelper.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// 報酬受取
    /// </summary>
    public class RocQuestGainBonus : IMsgPack
    {
        /// <summary>
        /// Each constant repeats the byte 0x7D (125) across its width. The properties in this file
        /// XOR with a literal of the same value as XOR_BIT32.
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
        /// Setting 5 stores 0x7D7D7D78, and reading XORs it back to 5. Before Parse the field is 0,
        /// so the property reads 0x7D7D7D7D (2105376125), not 0.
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

        /// <summary>
        /// Filled from element 1. The element is cast with as, so a value that is not an object
        /// array reaches MsgPackHelper as null.
        /// </summary>
        public ZALDENEX.Net.RocPresentInfo[] BonusList {get; protected set; }

        public ZALDENEX.Net.RocPresentInfo[] LotBonusList {get; protected set; }

        private System.Int32 _LotBonusIndex;

        /// <summary>
        /// Filled from element 3 and masked the same way as ClassCode, so the index reads back as
        /// the number sent.
        /// </summary>
        public System.Int32 LotBonusIndex
        {
            get
            {
                return ( this._LotBonusIndex ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._LotBonusIndex = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 残クエストリスト（デイリーは差分を送ってきます）
        /// </summary>
        
        public ZALDENEX.Net.RocQuest[] Quest {get; protected set; }

        /// <summary>
        /// OldExp, NowExp, OldLevel and NowLevel come from elements 5 to 8 and are stored
        /// separately; nothing here checks one against another.
        /// </summary>
        private System.Int32 _OldExp;

        public System.Int32 OldExp
        {
            get
            {
                return ( this._OldExp ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._OldExp = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _NowExp;

        public System.Int32 NowExp
        {
            get
            {
                return ( this._NowExp ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._NowExp = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _OldLevel;

        public System.Int32 OldLevel
        {
            get
            {
                return ( this._OldLevel ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._OldLevel = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _NowLevel;

        public System.Int32 NowLevel
        {
            get
            {
                return ( this._NowLevel ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._NowLevel = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32[] _DisposeList;

        /// <summary>
        /// The getter builds a new unmasked array on every call, so changing its elements does not
        /// change the stored values. It throws if Parse has not set the list yet.
        /// </summary>
        public System.Int32[] DisposeList
        {
            get
            {
                System.Int32[] _Array = new System.Int32[this._DisposeList.Length];

                for ( int i = 0; i < this._DisposeList.Length; i++ )
                {
                    _Array[ i ] = this._DisposeList[ i ] ^(System.Int32)(0x7D7D7D7D);
                }
            
                return _Array;
            }
            // The setter keeps the array it is given and masks its elements in place, so that
            // array holds masked values afterwards. A null value throws at value.Length.
            set
            {
                this._DisposeList = value;

                for ( int i = 0; i < value.Length; i++ )
                {
                    this._DisposeList[ i ] = this._DisposeList[ i ] ^(System.Int32)(0x7D7D7D7D);
                }
            }
        }
            
        /// <summary>
        /// Elements are read by fixed position 0 to 9, so the incoming array must keep this order.
        /// A shorter array throws IndexOutOfRangeException. Convert.ToInt32 of null yields 0, and a
        /// number outside Int32 range throws OverflowException.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.BonusList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocPresentInfo >( obj[ 1 ] as object[] );
                            this.LotBonusList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocPresentInfo >( obj[ 2 ] as object[] );
                            this.LotBonusIndex = Convert.ToInt32( obj[ 3 ] );
                            this.Quest = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocQuest >( obj[ 4 ] as object[] );
                            this.OldExp = Convert.ToInt32( obj[ 5 ] );
                            this.NowExp = Convert.ToInt32( obj[ 6 ] );
                            this.OldLevel = Convert.ToInt32( obj[ 7 ] );
                            this.NowLevel = Convert.ToInt32( obj[ 8 ] );
                            // The primitive array from MsgPackHelper passes through the
                            // DisposeList setter, which masks it element by element.
                            this.DisposeList = MsgPackHelper.ParseToPrimitiveArray< System.Int32 >( obj[ 9 ] as object[] );
                            
        }
    }
    
    
    /// <summary>
    /// 自分のクエスト一覧を取得する
    /// </summary>
    public class RocQuestList : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const System.UInt16 XOR_BIT16 = 0x7D7D;
        protected const System.UInt32 XOR_BIT32 = (System.UInt32)0x7D7D7D7D;
        protected const System.UInt64 XOR_BIT64 = (System.UInt64)0x7D7D7D7D7D7D7D7D;
    
        /// <summary>
        /// Message-specific data
        /// </summary>
        
        private System.Int32 _ClassCode;

        /// <summary>
        /// Same masking as the other class: a class code of 2 is stored as 0x7D7D7D7F and read back
        /// as 2.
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

        /// <summary>
        /// 残クエストリスト（デイリーは差分を送ってきます）
        /// </summary>
        
        public ZALDENEX.Net.RocQuest[] QuestList {get; protected set; }

        /// <summary>
        /// 廃止クエストリスト
        /// </summary>
        
        public ZALDENEX.Net.RocQuest[] DisposedList {get; protected set; }
            
        /// <summary>
        /// Same positional pattern with three elements: the class code at 0, the remaining quests
        /// at 1 and the disposed quests at 2.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.QuestList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocQuest >( obj[ 1 ] as object[] );
                            this.DisposedList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocQuest >( obj[ 2 ] as object[] );
                            
        }
    }
    
}
