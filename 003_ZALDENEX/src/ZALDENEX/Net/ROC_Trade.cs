/*
 * Message types for player trades, each filled by Parse from a positional object array.
 * RocTradeList holds RocTrade summaries. RocTradeInfo holds one trade's dates and state plus four
 * RocTradeEntry lists for what each side sends and requests. RocTradeResult holds a result with
 * RocPresentInfo and RocValueInfo lists. Numeric properties keep a private field XOR-ed with a
 * mask of repeated 0x7D bytes and XOR again on read, so callers see the value they set.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{
    /// <summary>
    /// トレード一覧
    /// </summary>
    public class RocTrade : IMsgPack
    {
        /// <summary>
        /// Each mask repeats the byte 0x7D across its width. The Int32 properties below XOR with a
        /// literal equal to XOR_BIT32, and the Int64 dates XOR with a literal equal in value to
        /// XOR_BIT64.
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
        /// The private field holds the value XOR 0x7D7D7D7D, and the getter applies the same XOR,
        /// which undoes it: a class code of 3 is stored as 0x7D7D7D7E and read as 3. Before Parse
        /// the field is 0, so the getter returns 0x7D7D7D7D rather than 0.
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
        /// This and the later Int32 properties follow the same store-masked, read-unmasked pattern.
        /// A new field added here needs the XOR in both accessors, or it will read back changed.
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

        private System.Int32 _TargetPlayerIcon;

        /// <summary>
        /// Filled from element 2, between the player id and the name.
        /// </summary>
        public System.Int32 TargetPlayerIcon
        {
            get
            {
                return ( this._TargetPlayerIcon ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._TargetPlayerIcon = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// Names and online IDs are plain strings with no mask; Parse decodes them from UTF-8
        /// bytes.
        /// </summary>
        public System.String TargetPlayerName {get; protected set; }

        public System.String TargetOnlineId {get; protected set; }

        private System.Int64 _RegisterDate;

        /// <summary>
        /// Int64 fields use a 64-bit mask so the upper half is masked too: a date of 0 is stored as
        /// 0x7D7D7D7D7D7D7D7D and read as 0.
        /// </summary>
        public System.Int64 RegisterDate
        {
            get
            {
                return ( this._RegisterDate ^(System.Int64)(0x7D7D7D7D7D7D7D7D));
            }
            set
            {
                this._RegisterDate = value ^ (System.Int64)(0x7D7D7D7D7D7D7D7D);
            }
        }

        private System.Int64 _DeleteDate;

        /// <summary>
        /// Filled from element 6, right after RegisterDate; both go through Convert.ToInt64.
        /// </summary>
        public System.Int64 DeleteDate
        {
            get
            {
                return ( this._DeleteDate ^(System.Int64)(0x7D7D7D7D7D7D7D7D));
            }
            set
            {
                this._DeleteDate = value ^ (System.Int64)(0x7D7D7D7D7D7D7D7D);
            }
        }

        private System.Int32 _State;

        public System.Int32 State
        {
            get
            {
                return ( this._State ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._State = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _IsNew;

        /// <summary>
        /// An Int32 rather than a bool. Parse stores whatever integer arrives, so callers compare
        /// it with a number.
        /// </summary>
        public System.Int32 IsNew
        {
            get
            {
                return ( this._IsNew ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._IsNew = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _TargetChatDisabled;

        /// <summary>
        /// Another Int32 flag, the last value Parse reads, from element 9.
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
        /// Reads ten elements by fixed position: class code, target id, icon, name, online id,
        /// register date, delete date, state, IsNew and TargetChatDisabled. A shorter array throws
        /// IndexOutOfRangeException. A name element that is not a byte array becomes null through
        /// the as cast, and Encoding.UTF8.GetString then throws ArgumentNullException.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.TargetPlayerId = Convert.ToInt32( obj[ 1 ] );
                            this.TargetPlayerIcon = Convert.ToInt32( obj[ 2 ] );
                            this.TargetPlayerName = System.Text.Encoding.UTF8.GetString( obj[ 3 ] as byte[] );
                            this.TargetOnlineId = System.Text.Encoding.UTF8.GetString( obj[ 4 ] as byte[] );
                            // Convert.ToInt64 widens whatever boxed integer type the element
                            // holds. It returns 0 for null and throws OverflowException for an
                            // unsigned value above Int64.MaxValue.
                            this.RegisterDate = Convert.ToInt64( obj[ 5 ] );
                            this.DeleteDate = Convert.ToInt64( obj[ 6 ] );
                            this.State = Convert.ToInt32( obj[ 7 ] );
                            this.IsNew = Convert.ToInt32( obj[ 8 ] );
                            this.TargetChatDisabled = Convert.ToInt32( obj[ 9 ] );
                            
        }
    }
    
    
    /// <summary>
    /// トレードエントリー
    /// </summary>
    public class RocTradeEntry : IMsgPack
    {
        /// <summary>
        /// RocTradeEntry describes one entry in a trade list, including its Card fields. It
        /// declares the same masks, and every Int32 property here XORs with the literal 0x7D7D7D7D.
        /// </summary>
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

        private System.Int32 _EntryIndex;

        /// <summary>
        /// Values from Parse pass through this setter, so the field never holds the number the
        /// message carried. Code that reads _EntryIndex directly gets the masked value.
        /// </summary>
        public System.Int32 EntryIndex
        {
            get
            {
                return ( this._EntryIndex ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._EntryIndex = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _Type;

        public System.Int32 Type
        {
            get
            {
                return ( this._Type ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._Type = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _TemplateId;

        /// <summary>
        /// TemplateId and Value come from elements 3 and 4, after Type at 2.
        /// </summary>
        public System.Int32 TemplateId
        {
            get
            {
                return ( this._TemplateId ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._TemplateId = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _Value;

        public System.Int32 Value
        {
            get
            {
                return ( this._Value ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._Value = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// レア度
        /// </summary>
        
        private System.Int32 _CardRarity;

        /// <summary>
        /// A rarity of 0 is stored as 0x7D7D7D7D. The round trip also holds for negative values,
        /// because XOR flips the same bits each way: -1 is stored as 0x82828282 and read as -1.
        /// </summary>
        public System.Int32 CardRarity
        {
            get
            {
                return ( this._CardRarity ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardRarity = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 性格
        /// </summary>
        
        private System.Int32 _CardPersonality;

        public System.Int32 CardPersonality
        {
            get
            {
                return ( this._CardPersonality ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardPersonality = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 再臨回数
        /// </summary>
        
        private System.Int32 _CardReincarnateCount;

        public System.Int32 CardReincarnateCount
        {
            get
            {
                return ( this._CardReincarnateCount ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardReincarnateCount = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 再臨ポイント
        /// </summary>
        
        private System.Int32 _CardReincarnatePoint;

        public System.Int32 CardReincarnatePoint
        {
            get
            {
                return ( this._CardReincarnatePoint ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardReincarnatePoint = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _CardLevelMax;

        public System.Int32 CardLevelMax
        {
            get
            {
                return ( this._CardLevelMax ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardLevelMax = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _CardLevel;

        /// <summary>
        /// CardLevel and CardLevelMax are stored independently, and nothing here keeps CardLevel at
        /// or below CardLevelMax.
        /// </summary>
        public System.Int32 CardLevel
        {
            get
            {
                return ( this._CardLevel ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardLevel = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 経験値
        /// </summary>
        
        private System.Int32 _CardExp;

        public System.Int32 CardExp
        {
            get
            {
                return ( this._CardExp ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExp = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 追加体力
        /// </summary>
        
        private System.Int32 _CardExtHp;

        /// <summary>
        /// The six CardExt fields come from elements 12 to 17, in the order Hp, Mp, Atk, Def, Spd,
        /// Int.
        /// </summary>
        public System.Int32 CardExtHp
        {
            get
            {
                return ( this._CardExtHp ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExtHp = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 追加念力
        /// </summary>
        
        private System.Int32 _CardExtMp;

        public System.Int32 CardExtMp
        {
            get
            {
                return ( this._CardExtMp ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExtMp = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 追加攻撃
        /// </summary>
        
        private System.Int32 _CardExtAtk;

        public System.Int32 CardExtAtk
        {
            get
            {
                return ( this._CardExtAtk ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExtAtk = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 追加防御
        /// </summary>
        
        private System.Int32 _CardExtDef;

        public System.Int32 CardExtDef
        {
            get
            {
                return ( this._CardExtDef ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExtDef = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 追加素早さ
        /// </summary>
        
        private System.Int32 _CardExtSpd;

        public System.Int32 CardExtSpd
        {
            get
            {
                return ( this._CardExtSpd ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExtSpd = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 追加賢さ
        /// </summary>
        
        private System.Int32 _CardExtInt;

        public System.Int32 CardExtInt
        {
            get
            {
                return ( this._CardExtInt ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardExtInt = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// カードの特性０
        /// </summary>
        
        private System.Int32 _CardAbility0;

        /// <summary>
        /// The three ability slots are separate fields, filled from elements 18, 19 and 20.
        /// </summary>
        public System.Int32 CardAbility0
        {
            get
            {
                return ( this._CardAbility0 ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardAbility0 = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// カードの特性１
        /// </summary>
        
        private System.Int32 _CardAbility1;

        public System.Int32 CardAbility1
        {
            get
            {
                return ( this._CardAbility1 ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardAbility1 = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// カードの特性２
        /// </summary>
        
        private System.Int32 _CardAbility2;

        public System.Int32 CardAbility2
        {
            get
            {
                return ( this._CardAbility2 ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._CardAbility2 = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _UsedColosseum;

        /// <summary>
        /// The last field Parse reads, from element 21.
        /// </summary>
        public System.Int32 UsedColosseum
        {
            get
            {
                return ( this._UsedColosseum ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._UsedColosseum = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }
            
        /// <summary>
        /// Reads 22 elements, indices 0 to 21, in property order. If the array's order shifts,
        /// every later value lands in the wrong property with no error, as long as the values stay
        /// numeric. Convert.ToInt32 throws OverflowException for values outside Int32 range.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.EntryIndex = Convert.ToInt32( obj[ 1 ] );
                            this.Type = Convert.ToInt32( obj[ 2 ] );
                            this.TemplateId = Convert.ToInt32( obj[ 3 ] );
                            this.Value = Convert.ToInt32( obj[ 4 ] );
                            this.CardRarity = Convert.ToInt32( obj[ 5 ] );
                            this.CardPersonality = Convert.ToInt32( obj[ 6 ] );
                            this.CardReincarnateCount = Convert.ToInt32( obj[ 7 ] );
                            this.CardReincarnatePoint = Convert.ToInt32( obj[ 8 ] );
                            this.CardLevelMax = Convert.ToInt32( obj[ 9 ] );
                            this.CardLevel = Convert.ToInt32( obj[ 10 ] );
                            this.CardExp = Convert.ToInt32( obj[ 11 ] );
                            this.CardExtHp = Convert.ToInt32( obj[ 12 ] );
                            this.CardExtMp = Convert.ToInt32( obj[ 13 ] );
                            this.CardExtAtk = Convert.ToInt32( obj[ 14 ] );
                            this.CardExtDef = Convert.ToInt32( obj[ 15 ] );
                            this.CardExtSpd = Convert.ToInt32( obj[ 16 ] );
                            this.CardExtInt = Convert.ToInt32( obj[ 17 ] );
                            this.CardAbility0 = Convert.ToInt32( obj[ 18 ] );
                            this.CardAbility1 = Convert.ToInt32( obj[ 19 ] );
                            this.CardAbility2 = Convert.ToInt32( obj[ 20 ] );
                            this.UsedColosseum = Convert.ToInt32( obj[ 21 ] );
                            
        }
    }
    
    
    /// <summary>
    /// トレード情報
    /// </summary>
    public class RocTradeInfo : IMsgPack
    {
        /// <summary>
        /// RocTradeInfo holds one trade's dates and state plus four RocTradeEntry arrays, two for
        /// the player and two for the target player.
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
        /// Masked like the other class codes: 4 is stored as 0x7D7D7D79 and read back as 4.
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

        private System.Int64 _RegisterDate;

        /// <summary>
        /// RegisterDate and DeleteDate are Int64 here, as in RocTrade, and are masked with the
        /// 64-bit value.
        /// </summary>
        public System.Int64 RegisterDate
        {
            get
            {
                return ( this._RegisterDate ^(System.Int64)(0x7D7D7D7D7D7D7D7D));
            }
            set
            {
                this._RegisterDate = value ^ (System.Int64)(0x7D7D7D7D7D7D7D7D);
            }
        }

        private System.Int64 _DeleteDate;

        public System.Int64 DeleteDate
        {
            get
            {
                return ( this._DeleteDate ^(System.Int64)(0x7D7D7D7D7D7D7D7D));
            }
            set
            {
                this._DeleteDate = value ^ (System.Int64)(0x7D7D7D7D7D7D7D7D);
            }
        }

        private System.Int32 _State;

        /// <summary>
        /// State and IsNew sit at elements 3 and 4 here, right after the dates, whereas RocTrade
        /// reads them from 7 and 8.
        /// </summary>
        public System.Int32 State
        {
            get
            {
                return ( this._State ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._State = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _IsNew;

        public System.Int32 IsNew
        {
            get
            {
                return ( this._IsNew ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._IsNew = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// プレイヤーのトレードが送るリスト
        /// </summary>
        
        public ZALDENEX.Net.RocTradeEntry[] PlayerSendList {get; protected set; }

        /// <summary>
        /// プレイヤーのトレードがもらうリスト
        /// </summary>
        
        public ZALDENEX.Net.RocTradeEntry[] PlayerRequestList {get; protected set; }

        /// <summary>
        /// 対象プレイヤーのトレードが送るリスト
        /// </summary>
        
        public ZALDENEX.Net.RocTradeEntry[] TargetPlayerSendList {get; protected set; }

        /// <summary>
        /// 対象プレイヤーのトレードがもらうリスト
        /// </summary>
        
        public ZALDENEX.Net.RocTradeEntry[] TargetPlayerRequestList {get; protected set; }
            
        /// <summary>
        /// Elements 0 to 4 are scalars and 5 to 8 are sub-arrays. Each sub-array is cast with as
        /// object[], so an element of another type reaches MsgPackHelper.ParseArrayList as null.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.RegisterDate = Convert.ToInt64( obj[ 1 ] );
                            this.DeleteDate = Convert.ToInt64( obj[ 2 ] );
                            this.State = Convert.ToInt32( obj[ 3 ] );
                            this.IsNew = Convert.ToInt32( obj[ 4 ] );
                            // The four lists are read in the order player send, player request,
                            // target send, target request, which matches the property order.
                            this.PlayerSendList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocTradeEntry >( obj[ 5 ] as object[] );
                            this.PlayerRequestList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocTradeEntry >( obj[ 6 ] as object[] );
                            this.TargetPlayerSendList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocTradeEntry >( obj[ 7 ] as object[] );
                            this.TargetPlayerRequestList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocTradeEntry >( obj[ 8 ] as object[] );
                            
        }
    }
    
    
    /// <summary>
    /// トレード一覧
    /// </summary>
    public class RocTradeList : IMsgPack
    {
        /// <summary>
        /// RocTradeList wraps the trade summaries: element 1 holds one sub-array per RocTrade.
        /// </summary>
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
        /// Set only by Parse; the protected setter keeps outside code from replacing the array.
        /// </summary>
        public ZALDENEX.Net.RocTrade[] TradeList {get; protected set; }
            
        /// <summary>
        /// Element 0 is the class code and element 1 is the RocTrade array; no other element is
        /// read.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.TradeList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocTrade >( obj[ 1 ] as object[] );
                            
        }
    }
    
    
    public class RocTradeResult : IMsgPack
    {
        /// <summary>
        /// RocTradeResult carries a trade result's target, dates, state and three lists, using the
        /// same mask constants.
        /// </summary>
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

        private System.Int32 _TargetPlayerId;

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
        /// Only the target's online ID string is carried here; there is no name or icon field.
        /// </summary>
        public System.String TargetOnlineId {get; protected set; }

        private System.Int32 _RegisterDate;

        /// <summary>
        /// Unlike the Int64 dates in RocTrade and RocTradeInfo, RegisterDate and DeleteDate here
        /// are Int32 and use the 32-bit mask. Parse reads them with Convert.ToInt32, which throws
        /// OverflowException for values beyond Int32 range.
        /// </summary>
        public System.Int32 RegisterDate
        {
            get
            {
                return ( this._RegisterDate ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._RegisterDate = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _DeleteDate;

        public System.Int32 DeleteDate
        {
            get
            {
                return ( this._DeleteDate ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._DeleteDate = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _State;

        public System.Int32 State
        {
            get
            {
                return ( this._State ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._State = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        /// <summary>
        /// PresentList and RepresentList share the RocPresentInfo type and come from elements 6 and
        /// 7.
        /// </summary>
        public ZALDENEX.Net.RocPresentInfo[] PresentList {get; protected set; }

        public ZALDENEX.Net.RocPresentInfo[] RepresentList {get; protected set; }

        public ZALDENEX.Net.RocValueInfo[] DisposeList {get; protected set; }
            
        /// <summary>
        /// Nine elements: scalars at 0 to 5 with the UTF-8 online ID at 2, then the present,
        /// represent and dispose lists at 6 to 8.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.TargetPlayerId = Convert.ToInt32( obj[ 1 ] );
                            this.TargetOnlineId = System.Text.Encoding.UTF8.GetString( obj[ 2 ] as byte[] );
                            this.RegisterDate = Convert.ToInt32( obj[ 3 ] );
                            this.DeleteDate = Convert.ToInt32( obj[ 4 ] );
                            this.State = Convert.ToInt32( obj[ 5 ] );
                            this.PresentList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocPresentInfo >( obj[ 6 ] as object[] );
                            this.RepresentList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocPresentInfo >( obj[ 7 ] as object[] );
                            // Here DisposeList holds RocValueInfo objects, not masked Int32 values
                            // as in RocQuestGainBonus.
                            this.DisposeList = MsgPackHelper.ParseArrayList< ZALDENEX.Net.RocValueInfo >( obj[ 8 ] as object[] );
                            
        }
    }
    
    
    /// <summary>
    /// RocValueInfo holds one item's type, template id, index and its now and old values. All of
    /// them are masked like the other numeric fields.
    /// </summary>
    public class RocValueInfo : IMsgPack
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
        /// Same round trip as elsewhere: a class code of 6 is stored as 0x7D7D7D7B and read as 6.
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

        private System.Int32 _Type;

        public System.Int32 Type
        {
            get
            {
                return ( this._Type ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._Type = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.UInt64 _ItemTemplateId;

        /// <summary>
        /// Unsigned 64-bit and masked with XOR_BIT64 itself. Parse uses Convert.ToUInt64, which
        /// throws OverflowException on a negative element.
        /// </summary>
        public System.UInt64 ItemTemplateId
        {
            get
            {
                return ( this._ItemTemplateId ^ XOR_BIT64);
            }
            set
            {
                this._ItemTemplateId = value ^ XOR_BIT64;
            }
        }

        private System.Int32 _ItemIndex;

        public System.Int32 ItemIndex
        {
            get
            {
                return ( this._ItemIndex ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._ItemIndex = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _NowValue;

        /// <summary>
        /// NowValue comes from element 4 and OldValue from element 5, so the newer value is read
        /// first.
        /// </summary>
        public System.Int32 NowValue
        {
            get
            {
                return ( this._NowValue ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._NowValue = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }

        private System.Int32 _OldValue;

        public System.Int32 OldValue
        {
            get
            {
                return ( this._OldValue ^(System.Int32)(0x7D7D7D7D));
            }
            set
            {
                this._OldValue = value ^ (System.Int32)(0x7D7D7D7D);
            }
        }
            
        /// <summary>
        /// Six elements in order: class code, type, item template id, item index, now value, old
        /// value. A shorter array throws IndexOutOfRangeException.
        /// </summary>
        public void Parse( object[] obj )
        {
            
                        this.ClassCode = Convert.ToInt32( obj[ 0 ] );
                            this.Type = Convert.ToInt32( obj[ 1 ] );
                            this.ItemTemplateId = Convert.ToUInt64( obj[ 2 ] );
                            this.ItemIndex = Convert.ToInt32( obj[ 3 ] );
                            this.NowValue = Convert.ToInt32( obj[ 4 ] );
                            this.OldValue = Convert.ToInt32( obj[ 5 ] );
                            
        }
    }
    
}
