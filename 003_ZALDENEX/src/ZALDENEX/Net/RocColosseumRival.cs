/*
 * Holds a colosseum rival's profile and one of that rival's cards, each filled by Parse from an
 * array whose slots are read by fixed position. Every int property keeps its value in a private
 * backing field XORed with XOR_BIT32 and XORs it again on read, so callers see the plain number
 * while the field holds the masked one. The two strings are stored unmasked. Parse assigns through
 * the public setters, so the masking happens there, and the sender's field order must match the
 * slot numbers used here. Neither class has a constructor, so read properties only after Parse or
 * explicit sets.
 */
using System;
namespace ZALDENEX.Net
{
    /** ロッカ闘技場対戦相手Class */
    public class RocColosseumRival : IMsgPack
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
        /// <summary>
        /// Masked backing fields, one per int property below. A setter stores value ^ 0x7D7D7D7D
        /// and the getter applies the same XOR to undo it. For example, Rank = 5 stores 0x7D7D7D78,
        /// and reading gives 0x7D7D7D78 ^ 0x7D7D7D7D = 5.
        /// </summary>
        int _ClassCode;
        int _SessionIndex;
        int _PlayerId;
        int _Icon;
        int _IsColosseumLegend;
        int _Rank;
        int _Average;
        int _State;
        int _IsTemplate;
        int _Point;
        /// <summary>
        /// An unset int field is 0, so its property reads 0 ^ 0x7D7D7D7D = 2105376125, not 0, until
        /// a setter or Parse runs.
        /// </summary>
        int _ChatDisabled;
        /// <summary> クラスコード </summary>
        public int              ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set { _ClassCode = value ^ (int)XOR_BIT32; } }
        /// <summary> 同一セッション内のIndex </summary>
        public int              SessionIndex { get { return _SessionIndex ^ (int)XOR_BIT32; } set { _SessionIndex = value ^ (int)XOR_BIT32; } }
        /// <summary> プレイヤーID </summary>
        public int              PlayerId { get { return _PlayerId ^ (int)XOR_BIT32; } set { _PlayerId = value ^ (int)XOR_BIT32; } }
        /// <summary> プレイヤー名 </summary>
        public string           PlayerName { get; protected set; }
        /// <summary> OnlineId </summary>
        public string           OnlineId { get; protected set; }
        /// <summary> アイコンID </summary>
        public int              Icon { get { return _Icon ^ (int)XOR_BIT32; } set { _Icon = value ^ (int)XOR_BIT32; } }
        /// <summary> 闘技場伝説の敵か </summary>
        public int              IsColosseumLegend { get { return _IsColosseumLegend ^ (int)XOR_BIT32; } set { _IsColosseumLegend = value ^ (int)XOR_BIT32; } }
        /// <summary> ランク </summary>
        public int              Rank { get { return _Rank ^ (int)XOR_BIT32; } set { _Rank = value ^ (int)XOR_BIT32; } }
        /// <summary> 代表カード基礎値平均 </summary>
        public int              Average { get { return _Average ^ (int)XOR_BIT32; } set { _Average = value ^ (int)XOR_BIT32; } }
        /// <summary> ステータス </summary>
        public int              State { get { return _State ^ (int)XOR_BIT32; } set { _State = value ^ (int)XOR_BIT32; } }
        /// <summary> テンプレートユーザーか </summary>
        public int              IsTemplate { get { return _IsTemplate ^ (int)XOR_BIT32; } set { _IsTemplate = value ^ (int)XOR_BIT32; } }
        /// <summary> ポイント </summary>
        public int              Point { get { return _Point ^ (int)XOR_BIT32; } set { _Point = value ^ (int)XOR_BIT32; } }
        /// <summary> チャット禁止フラグ </summary>
        public int              ChatDisabled { get { return _ChatDisabled ^ (int)XOR_BIT32; } set { _ChatDisabled = value ^ (int)XOR_BIT32; } }
        #endregion [PROPPERY]

        /// <summary> int32型XORセット </summary>
        public void Parse(object[] obj)
        {
            // Slots 0 to 12 are read by fixed index, so obj needs at least 13 elements. A shorter
            // array throws IndexOutOfRangeException partway, leaving the earlier properties
            // already set. Convert.ToInt32 returns 0 for a null slot and throws OverflowException
            // for a number outside the int range.
            ClassCode           = Convert.ToInt32(obj[0]);
            SessionIndex        = Convert.ToInt32(obj[1]);
            PlayerId            = Convert.ToInt32(obj[2]);
            // Slots 3 and 4 must hold byte arrays. The as-cast turns anything else into null, and
            // Encoding.GetString throws ArgumentNullException on null. The decoded strings are
            // kept as they are, with no XOR.
            PlayerName          = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
            OnlineId            = System.Text.Encoding.UTF8.GetString(obj[4] as byte[]);
            Icon                = Convert.ToInt32(obj[5]);
            // Flag-like values such as this one, IsTemplate and ChatDisabled are kept as ints
            // exactly as received. Nothing here limits them to 0 or 1.
            IsColosseumLegend   = Convert.ToInt32(obj[6]);
            Rank                = Convert.ToInt32(obj[7]);
            Average             = Convert.ToInt32(obj[8]);
            State               = Convert.ToInt32(obj[9]);
            IsTemplate          = Convert.ToInt32(obj[10]);
            Point               = Convert.ToInt32(obj[11]);
            // Parse does not check obj.Length, so any elements past index 12 are ignored.
            ChatDisabled        = Convert.ToInt32(obj[12]);
        }

    }
    /** ロッカ闘技場対戦相手カードClass */
    public class RocColosseumRivalCard : IMsgPack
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
        /// <summary>
        /// Same masking scheme as the rival fields: each setter XORs with 0x7D7D7D7D and each
        /// getter XORs back. A Level of 10 is held as 0x7D7D7D77, because 0x0A ^ 0x7D = 0x77.
        /// </summary>
        int _ClassCode;
        int _Id;
        int _Personality;
        int _Level;
        int _ExtHp;
        int _ExtMp;
        int _ExtAtk;
        int _ExtDef;
        int _ExtSpd;
        int _ExtInt;
        int _Ability0;
        int _Ability1;
        int _Ability2;
        int _Equip0;
        /// <summary>
        /// The card has a single equipment slot and its level, both masked like the other fields.
        /// </summary>
        int _Equip0Level;
        /// <summary> クラスコード </summary>
        public int              ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set { _ClassCode = value ^ (int)XOR_BIT32; } }
        /// <summary> ID </summary>
        public int              Id { get { return _Id ^ (int)XOR_BIT32; } set { _Id = value ^ (int)XOR_BIT32; } }
        /// <summary> 性格、パーソナリティ </summary>
        public int              Personality { get { return _Personality ^ (int)XOR_BIT32; } set { _Personality = value ^ (int)XOR_BIT32; } }
        /// <summary> レベル </summary>
        public int              Level { get { return _Level ^ (int)XOR_BIT32; } set { _Level = value ^ (int)XOR_BIT32; } }
        /// <summary> 体力拡張 </summary>
        public int              ExtHp { get { return _ExtHp ^ (int)XOR_BIT32; } set { _ExtHp = value ^ (int)XOR_BIT32; } }
        /// <summary> 精神力拡張 </summary>
        public int              ExtMp { get { return _ExtMp ^ (int)XOR_BIT32; } set { _ExtMp = value ^ (int)XOR_BIT32; } }
        /// <summary> 攻撃力拡張 </summary>
        public int              ExtAtk { get { return _ExtAtk ^ (int)XOR_BIT32; } set { _ExtAtk = value ^ (int)XOR_BIT32; } }
        /// <summary> 防御力拡張 </summary>
        public int              ExtDef { get { return _ExtDef ^ (int)XOR_BIT32; } set { _ExtDef = value ^ (int)XOR_BIT32; } }
        /// <summary> 素早さ拡張 </summary>
        public int              ExtSpd { get { return _ExtSpd ^ (int)XOR_BIT32; } set { _ExtSpd = value ^ (int)XOR_BIT32; } }
        /// <summary> 魔力拡張 </summary>
        public int              ExtInt { get { return _ExtInt ^ (int)XOR_BIT32; } set { _ExtInt = value ^ (int)XOR_BIT32; } }
        /// <summary> 固有能力0 </summary>
        public int              Ability0 { get { return _Ability0 ^ (int)XOR_BIT32; } set { _Ability0 = value ^ (int)XOR_BIT32; } }
        /// <summary> 固有能力1 </summary>
        public int              Ability1 { get { return _Ability1 ^ (int)XOR_BIT32; } set { _Ability1 = value ^ (int)XOR_BIT32; } }
        /// <summary> 固有能力2 </summary>
        public int              Ability2 { get { return _Ability2 ^ (int)XOR_BIT32; } set { _Ability2 = value ^ (int)XOR_BIT32; } }
        /// <summary> 装備品情報 </summary>
        public int              Equip0 { get { return _Equip0 ^ (int)XOR_BIT32; } set { _Equip0 = value ^ (int)XOR_BIT32; } }
        /// <summary> 装備レベル </summary>
        public int              Equip0Level { get { return _Equip0Level ^ (int)XOR_BIT32; } set { _Equip0Level = value ^ (int)XOR_BIT32; } }
        #endregion [PROPPERY]

        /// <summary> int32型XORセット </summary>
        public void Parse(object[] obj)
        {
            // Card slots 0 to 14 are all integers read by fixed index, so obj needs at least 15
            // elements. The order here must match the sender's field order, because a shifted slot
            // silently lands in the wrong property.
            ClassCode       = Convert.ToInt32(obj[0]);
            Id              = Convert.ToInt32(obj[1]);
            Personality     = Convert.ToInt32(obj[2]);
            Level           = Convert.ToInt32(obj[3]);
            ExtHp           = Convert.ToInt32(obj[4]);
            ExtMp           = Convert.ToInt32(obj[5]);
            ExtAtk          = Convert.ToInt32(obj[6]);
            ExtDef          = Convert.ToInt32(obj[7]);
            ExtSpd          = Convert.ToInt32(obj[8]);
            ExtInt          = Convert.ToInt32(obj[9]);
            // Slots 10 to 12 fill the three ability fields in order.
            Ability0        = Convert.ToInt32(obj[10]);
            Ability1        = Convert.ToInt32(obj[11]);
            Ability2        = Convert.ToInt32(obj[12]);
            Equip0          = Convert.ToInt32(obj[13]);
            // The last slot read is 14; any further elements are ignored.
            Equip0Level     = Convert.ToInt32(obj[14]);
        }

    }
}
