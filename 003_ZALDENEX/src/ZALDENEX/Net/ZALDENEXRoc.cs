/*
 * Defines the payload classes that rebuild themselves from positional object arrays through Parse,
 * one class per kind of record. Scalar slots pass through Convert into properties whose setters
 * XOR the value with a class constant before storing it and whose getters XOR it again to return
 * the plain value. Slots holding nested arrays go to MsgPackHelper.ParseArrayList or
 * ParseToPrimitiveArray, and the arrays that come back are stored without masking. Every slot
 * index is fixed in code, so Parse depends entirely on the sender's element order. Each private
 * field is read and written only by its own property's getter and setter.
 */
using System;

// 共闘クエストリスト情報
// ※重複コメントは省略
namespace ZALDENEX.Net
{
	// 共闘クエスト情報
	public class RocCampaignQuest : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		/// <summary>
		/// Mask used by every int property of this class after a cast to int; the value is below
		/// int.MaxValue, so the cast leaves it unchanged.
		/// </summary>
		protected const uint  XOR_BIT32  = 2105376125;
		/// <summary>
		/// Mask used, with no cast, by the two ulong date properties.
		/// </summary>
		protected const ulong XOR_BIT64  = 9042521604759584125;
		/// <summary>
		/// Fields hold the masked form of their value. Because fields start at zero, a property
		/// that has never been set reads back as the mask itself and not as 0.
		/// </summary>
		private int _ClassCode;					// データの種類(RocClassCodeクラス参照)
		private int _CampaignQuestId;			// 共闘クエストＩＤ
		/// <summary>
		/// A State of -1 is stored as ~XOR_BIT32 (every bit flipped), and the getter's second XOR
		/// turns it back into -1. XOR with the same mask undoes itself for any int, negatives
		/// included.
		/// </summary>
		private int _State;						// クリア状態(-1:未クリア , 0:クリア)
		private int _IsNew;						// 新着状態(0:未読 , 1:既読)
		private int _StartCount;				// 開始パーティ数
		private int _HuntZombieCountTotal;		// ゾンビ討伐数（全体）
		private int _HuntGimmickCountTotal;		// ギミック討伐数（全体）
		private int _HuntSilhouette0CountTotal;	// シルエット討伐：タイプ０のカード（全体)
		private int _HuntSilhouette1CountTotal;	// シルエット討伐：タイプ１のカード（全体)
		private int _HuntSilhouette2CountTotal;	// シルエット討伐：タイプ２のカード（全体)
		private int _HuntCardCountTotal;		// 個人討伐：カードを倒す(全体)
		private int _HuntRarityCountTotal;		// 個人討伐：レアリティ指定(全体)
		private int _HuntAttributeCountTotal;	// 個人討伐：属性指定(全体)
		private int _MissionEventCountTotal;	// ミッション回数（全体）
		private int _MissionEnemyCountTotal;	// ミッション戦闘回数（全体）
		private int _HuntZombieCount;			// ゾンビ討伐数
		private int _HuntGimmickCount;			// ギミック討伐数
		private int _HuntSilhouette0Count;		// シルエット討伐：タイプ０のカード
		private int _HuntSilhouette1Count;		// シルエット討伐：タイプ１のカード
		private int _HuntSilhouette2Count;		// シルエット討伐：タイプ２のカード
		private int _HuntCardCount;				// 個人討伐：カードを倒す
		private int _HuntRarityCount;			// 個人討伐：レアリティ指定
		private int _HuntAttributeCount;		// 個人討伐：属性指定
		private int _MissionEventCount;			// ミッション回数
		private int _MissionEnemyCount;			// ミッション戦闘回数
		/// <summary>
		/// Both dates use the 64-bit mask, so they are stored and restored the same way as the int
		/// fields but over the full ulong width.
		/// </summary>
		private ulong _StartDatetime;			// 開始日時（UmEpoch秒）
		private ulong _EndDatetime;				// 終了日時（UmEpoch秒）
		
		/// <summary>
		/// Each getter and setter apply the same mask, so a set followed by a get returns the
		/// original value. Changing the constant on one side only would corrupt every read from
		/// then on.
		/// </summary>
		public int           ClassCode                    { get { return _ClassCode                     ^ (int)XOR_BIT32; } set{ _ClassCode                     = value ^ (int)XOR_BIT32; } }
		public int           CampaignQuestId              { get { return _CampaignQuestId               ^ (int)XOR_BIT32; } set{ _CampaignQuestId               = value ^ (int)XOR_BIT32; } }
		public int           State                        { get { return _State                         ^ (int)XOR_BIT32; } set{ _State                         = value ^ (int)XOR_BIT32; } }
		public int           IsNew                        { get { return _IsNew                         ^ (int)XOR_BIT32; } set{ _IsNew                         = value ^ (int)XOR_BIT32; } }
		public int           StartCount                   { get { return _StartCount                    ^ (int)XOR_BIT32; } set{ _StartCount                    = value ^ (int)XOR_BIT32; } }
		public int           HuntZombieCountTotal         { get { return _HuntZombieCountTotal          ^ (int)XOR_BIT32; } set{ _HuntZombieCountTotal          = value ^ (int)XOR_BIT32; } }
		public int           HuntGimmickCountTotal        { get { return _HuntGimmickCountTotal         ^ (int)XOR_BIT32; } set{ _HuntGimmickCountTotal         = value ^ (int)XOR_BIT32; } }
		public int           HuntSilhouette0CountTotal    { get { return _HuntSilhouette0CountTotal     ^ (int)XOR_BIT32; } set{ _HuntSilhouette0CountTotal     = value ^ (int)XOR_BIT32; } }
		public int           HuntSilhouette1CountTotal    { get { return _HuntSilhouette1CountTotal     ^ (int)XOR_BIT32; } set{ _HuntSilhouette1CountTotal     = value ^ (int)XOR_BIT32; } }
		public int           HuntSilhouette2CountTotal    { get { return _HuntSilhouette2CountTotal     ^ (int)XOR_BIT32; } set{ _HuntSilhouette2CountTotal     = value ^ (int)XOR_BIT32; } }
		public int           HuntCardCountTotal           { get { return _HuntCardCountTotal            ^ (int)XOR_BIT32; } set{ _HuntCardCountTotal            = value ^ (int)XOR_BIT32; } }
		public int           HuntRarityCountTotal         { get { return _HuntRarityCountTotal          ^ (int)XOR_BIT32; } set{ _HuntRarityCountTotal          = value ^ (int)XOR_BIT32; } }
		public int           HuntAttributeCountTotal      { get { return _HuntAttributeCountTotal       ^ (int)XOR_BIT32; } set{ _HuntAttributeCountTotal       = value ^ (int)XOR_BIT32; } }
		public int           MissionEventCountTotal       { get { return _MissionEventCountTotal        ^ (int)XOR_BIT32; } set{ _MissionEventCountTotal        = value ^ (int)XOR_BIT32; } }
		public int           MissionEnemyCountTotal       { get { return _MissionEnemyCountTotal        ^ (int)XOR_BIT32; } set{ _MissionEnemyCountTotal        = value ^ (int)XOR_BIT32; } }
		public int           HuntZombieCount              { get { return _HuntZombieCount               ^ (int)XOR_BIT32; } set{ _HuntZombieCount               = value ^ (int)XOR_BIT32; } }
		public int           HuntGimmickCount             { get { return _HuntGimmickCount              ^ (int)XOR_BIT32; } set{ _HuntGimmickCount              = value ^ (int)XOR_BIT32; } }
		public int           HuntSilhouette0Count         { get { return _HuntSilhouette0Count          ^ (int)XOR_BIT32; } set{ _HuntSilhouette0Count          = value ^ (int)XOR_BIT32; } }
		public int           HuntSilhouette1Count         { get { return _HuntSilhouette1Count          ^ (int)XOR_BIT32; } set{ _HuntSilhouette1Count          = value ^ (int)XOR_BIT32; } }
		public int           HuntSilhouette2Count         { get { return _HuntSilhouette2Count          ^ (int)XOR_BIT32; } set{ _HuntSilhouette2Count          = value ^ (int)XOR_BIT32; } }
		public int           HuntCardCount                { get { return _HuntCardCount                 ^ (int)XOR_BIT32; } set{ _HuntCardCount                 = value ^ (int)XOR_BIT32; } }
		public int           HuntRarityCount              { get { return _HuntRarityCount               ^ (int)XOR_BIT32; } set{ _HuntRarityCount               = value ^ (int)XOR_BIT32; } }
		public int           HuntAttributeCount           { get { return _HuntAttributeCount            ^ (int)XOR_BIT32; } set{ _HuntAttributeCount            = value ^ (int)XOR_BIT32; } }
		public int           MissionEventCount            { get { return _MissionEventCount             ^ (int)XOR_BIT32; } set{ _MissionEventCount             = value ^ (int)XOR_BIT32; } }
		public int           MissionEnemyCount            { get { return _MissionEnemyCount             ^ (int)XOR_BIT32; } set{ _MissionEnemyCount             = value ^ (int)XOR_BIT32; } }
		/// <summary>
		/// These properties are unsigned, so a negative number in slot 25 or 26 makes
		/// Convert.ToUInt64 throw OverflowException instead of wrapping around.
		/// </summary>
		public ulong		 StartDatetime				  { get { return _StartDatetime				   ^ XOR_BIT64; } set{ _StartDatetime				   = value ^ XOR_BIT64; } }
		public ulong		 EndDatetime				  { get { return _EndDatetime				   ^ XOR_BIT64; } set{ _EndDatetime				   = value ^ XOR_BIT64; } }

		/// <summary>
		/// Reads slots 0 through 26, 27 in all, and writes each one through its property so masking
		/// happens on assignment. An array shorter than 27 throws IndexOutOfRangeException partway
		/// through, and the properties assigned before that keep their new values.
		/// </summary>
		public void Parse(object[] obj)
		{
			// Convert.ToInt32 gives 0 for a null slot and throws OverflowException for a number
			// outside int range. Nothing checks names or types, so the slot position alone decides
			// the field.
			ClassCode                     = Convert.ToInt32(obj[0]);
			CampaignQuestId               = Convert.ToInt32(obj[1]);
			State                         = Convert.ToInt32(obj[2]);
			IsNew                         = Convert.ToInt32(obj[3]);
			StartCount                    = Convert.ToInt32(obj[4]);
			HuntZombieCountTotal          = Convert.ToInt32(obj[5]);
			HuntGimmickCountTotal         = Convert.ToInt32(obj[6]);
			HuntSilhouette0CountTotal     = Convert.ToInt32(obj[7]);
			HuntSilhouette1CountTotal     = Convert.ToInt32(obj[8]);
			HuntSilhouette2CountTotal     = Convert.ToInt32(obj[9]);
			HuntCardCountTotal            = Convert.ToInt32(obj[10]);
			HuntRarityCountTotal          = Convert.ToInt32(obj[11]);
			HuntAttributeCountTotal       = Convert.ToInt32(obj[12]);
			MissionEventCountTotal        = Convert.ToInt32(obj[13]);
			MissionEnemyCountTotal        = Convert.ToInt32(obj[14]);
			// The per-party counts in slots 15 to 24 follow the same order as the totals in slots
			// 5 to 14, so each count sits ten slots after its total. For example,
			// HuntCardCountTotal is slot 10 and HuntCardCount is slot 20.
			HuntZombieCount               = Convert.ToInt32(obj[15]);
			HuntGimmickCount              = Convert.ToInt32(obj[16]);
			HuntSilhouette0Count          = Convert.ToInt32(obj[17]);
			HuntSilhouette1Count          = Convert.ToInt32(obj[18]);
			HuntSilhouette2Count          = Convert.ToInt32(obj[19]);
			HuntCardCount                 = Convert.ToInt32(obj[20]);
			HuntRarityCount               = Convert.ToInt32(obj[21]);
			HuntAttributeCount            = Convert.ToInt32(obj[22]);
			MissionEventCount             = Convert.ToInt32(obj[23]);
			MissionEnemyCount             = Convert.ToInt32(obj[24]);
			// Both dates come last, in slots 25 and 26, after all the int counters.
			StartDatetime				  = Convert.ToUInt64(obj[25]);
			EndDatetime				  	  = Convert.ToUInt64(obj[26]);
		}
	}
}

namespace ZALDENEX.Net
{
	// 共闘クエストリスト
	public class RocCampaignQuestList : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		/// <summary>
		/// Only XOR_BIT32 is applied in this class, to its three int properties.
		/// </summary>
		protected const uint  XOR_BIT32  = 2105376125;
		protected const ulong XOR_BIT64  = 9042521604759584125;
		private int _ClassCode;					// データの種類(RocClassCodeクラス参照)
		private int _IsComplete;				// 取得データ無し(0:完了 , 1:限定データ有り)
		private int _IsCompleteRead;			// 既読確認(0:未読 , 1:既読)

		public int                 ClassCode         { get { return _ClassCode        ^ (int)XOR_BIT32; } set{ _ClassCode        = value ^ (int)XOR_BIT32; } }
		/// <summary>
		/// The parsed quest array is not masked. The protected setter limits assignment to this
		/// class and subclasses, which in practice means Parse.
		/// </summary>
		public RocCampaignQuest[]  CampaignQuestList { get; protected set; }
		public int                 IsComplete        { get { return _IsComplete       ^ (int)XOR_BIT32; } set{ _IsComplete       = value ^ (int)XOR_BIT32; } }
		public int                 IsCompleteRead    { get { return _IsCompleteRead   ^ (int)XOR_BIT32; } set{ _IsCompleteRead   = value ^ (int)XOR_BIT32; } }

		/// <summary>
		/// Slot 1 must itself be an object[] of per-quest arrays. The 'as' cast gives null for
		/// anything else, and that null is passed straight to ParseArrayList.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode         = Convert.ToInt32(obj[0]);
			CampaignQuestList = MsgPackHelper.ParseArrayList<RocCampaignQuest>(obj[1] as object[]);
			// The two flag slots come after the list, so the list is slot 1 and not the last slot
			// as it is in RocCampaignTeam.
			IsComplete        = Convert.ToInt32(obj[2]);
			IsCompleteRead    = Convert.ToInt32(obj[3]);
		}
	}
}

namespace ZALDENEX.Net
{
	// 共闘クエスト用チーム情報
	public class RocCampaignTeam : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint  XOR_BIT32  = 2105376125;
		protected const ulong XOR_BIT64  = 9042521604759584125;
		private int _ClassCode;					// データの種類(RocClassCodeクラス参照)
		private int _CampaignQuestId;			// 共闘クエストＩＤ
		private int _TeamIndex;					// チームインデックス

		public int					ClassCode		{ get { return _ClassCode			^ (int)XOR_BIT32; } set{ _ClassCode		= value ^ (int)XOR_BIT32; } }
		public int					CampaignQuestId	{ get { return _CampaignQuestId		^ (int)XOR_BIT32; } set{ _CampaignQuestId= value ^ (int)XOR_BIT32; } }
		public int					TeamIndex		{ get { return _TeamIndex			^ (int)XOR_BIT32; } set{ _TeamIndex		= value ^ (int)XOR_BIT32; } }
		/// <summary>
		/// Member array from slot 3, kept unmasked like the other parsed arrays.
		/// </summary>
		public RocCampaignTeamMember[]	MemberList	{ get; protected set; }

		/// <summary>
		/// Three masked ints in slots 0 to 2, then the member list in slot 3. Each class keeps its
		/// own slot order, so this one cannot be read with RocCampaignQuestList's layout.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode			= Convert.ToInt32(obj[0]);
			CampaignQuestId		= Convert.ToInt32(obj[1]);
			TeamIndex			= Convert.ToInt32(obj[2]);
			MemberList			= MsgPackHelper.ParseArrayList<RocCampaignTeamMember>(obj[3] as object[]);
		}
	}
}

namespace ZALDENEX.Net 
{
	/// <summary>
	/// Payload of one masked class code plus two unmasked arrays that Parse fills from slots 1 and
	/// 2.
	/// </summary>
	public class RocCardAbilityReset : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint  XOR_BIT32  = 2105376125;
		protected const ulong XOR_BIT64  = 9042521604759584125;
		private int _ClassCode;					// データの種類(RocClassCodeクラス参照)
		public int ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set{ _ClassCode = value ^ (int)XOR_BIT32; } }
		public RocCard[] BaseCard { get; protected set; }
		public RocValueInfo[] UseValue { get; protected set; }

		/// <summary>
		/// Slot 0 goes through the masking setter, while slots 1 and 2 are object[] values turned
		/// into typed arrays by ParseArrayList with the type given as the generic argument.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode	= Convert.ToInt32(obj[0]);
			BaseCard	= MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
			UseValue	= MsgPackHelper.ParseArrayList<RocValueInfo>(obj[2] as object[]);
		}
	}
}

namespace ZALDENEX.Net 
{
	// デッキカード情報
	// ※重複コメントは省略
	public class RocCardDeckInfo : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint  XOR_BIT32  = 2105376125;
		protected const ulong XOR_BIT64  = 9042521604759584125;
		
		private int _ClassCode;						// データの種類(RocClassCodeクラス参照)
		private int _CardIndex;						// カードインデックス
		private int _DeckIndex;						// 更新するデッキの番号(※1～)
		private int _DeckFlg;						// デッキに入れた・外した(1:デッキに入れた , 0:デッキから外した)
		private int _DeckPosition;					// デッキへの配置(※カードを外した場合は-1)
		
		public int ClassCode				{ get { return _ClassCode			 ^ (int)XOR_BIT32; } set{ _ClassCode				 = value ^ (int)XOR_BIT32; } }
		public int CardIndex				{ get { return _CardIndex			 ^ (int)XOR_BIT32; } set{ _CardIndex				 = value ^ (int)XOR_BIT32; } }
		public int DeckIndex				{ get { return _DeckIndex			 ^ (int)XOR_BIT32; } set{ _DeckIndex				 = value ^ (int)XOR_BIT32; } }
		public int DeckFlg					{ get { return _DeckFlg				 ^ (int)XOR_BIT32; } set{ _DeckFlg				 = value ^ (int)XOR_BIT32; } }
		/// <summary>
		/// Like State above, the -1 stored here for a removed card is kept as ~XOR_BIT32 and read
		/// back as -1.
		/// </summary>
		public int DeckPosition				{ get { return _DeckPosition		 ^ (int)XOR_BIT32; } set{ _DeckPosition			 = value ^ (int)XOR_BIT32; } }
		
		/// <summary>
		/// All five slots are ints and all are masked. The read order is class code, card, deck
		/// number, flag, then position.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode				= Convert.ToInt32(obj[0]);
			CardIndex				= Convert.ToInt32(obj[1]);
			DeckIndex				= Convert.ToInt32(obj[2]);
			DeckFlg					= Convert.ToInt32(obj[3]);
			DeckPosition			= Convert.ToInt32(obj[4]);
		}
	}
}

namespace ZALDENEX.Net 
{
	// 装備の着脱
	public class RocCardEquip : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint  XOR_BIT32  = 2105376125;
		protected const ulong XOR_BIT64  = 9042521604759584125;
		private int _ClassCode;					// データの種類(RocClassCodeクラス参照)
		
		// 変更によって影響を受けたカード
		public int ClassCode	{ get { return _ClassCode ^ (int)XOR_BIT32; } set{ _ClassCode = value ^ (int)XOR_BIT32; } }
		/// <summary>
		/// The card and equip arrays alternate. Slots 1 and 2 fill CardList and EquipList, and
		/// slots 3 and 4 fill AnotherCardList and AnotherEquipList.
		/// </summary>
		public RocCard[] CardList { get; protected set; }
		public RocEquip[] EquipList { get; protected set; }
		public RocCard[] AnotherCardList { get; protected set; }
		public RocEquip[] AnotherEquipList { get; protected set; }
		
		/// <summary>
		/// Only the class code is masked. The four arrays are stored exactly as ParseArrayList
		/// returns them.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
			EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[2] as object[]);
			AnotherCardList = MsgPackHelper.ParseArrayList<RocCard>(obj[3] as object[]);
			AnotherEquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[4] as object[]);
		}
	}
}

namespace ZALDENEX.Net 
{
    // カード融合実行
    // ※重複コメントは省略
    public class RocCardFusion : IMsgPack
    {
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint  XOR_BIT32  = 2105376125;
        protected const ulong XOR_BIT64  = 9042521604759584125;
        
        private int _ClassCode;						// データの種類(RocClassCodeクラス参照)
        /// <summary>
        /// Unlike the scalar fields, this array masks each element one by one, and the array object
        /// itself is not masked.
        /// </summary>
        private int[] _SacrificeCardIndexList;      // 生贄にするカードのインデックスリスト
        private int _NowCard;                       // 現在ののカード数
        private int _NowGp;                         // 現在保持しているGP

        public int ClassCode	            { get { return _ClassCode                           ^ (int)XOR_BIT32; } set { _ClassCode                           = value ^ (int)XOR_BIT32; } }
        public RocCard[] BaseCard           { get; protected set; }
        public int[] SacrificeCardIndexList {
            // Builds a new array on every read and unmasks each element into it. Changes made to
            // the returned array therefore never reach the stored one.
            get
            {
                int[] result = new int[_SacrificeCardIndexList.Length];
                for(int i=0; i<_SacrificeCardIndexList.Length; i++) {
                    // For example, a stored element of ~XOR_BIT32 comes back as -1, and a stored
                    // XOR_BIT32 comes back as 0.
                    result[i] = _SacrificeCardIndexList[i] ^ (int)XOR_BIT32;
                }
                return result;
            }
            set
            {
                // Keeps the given array as the backing store without copying it, then masks its
                // elements in place, so that same array object holds masked values afterwards.
                _SacrificeCardIndexList = value;
                for(int i=0; i<value.Length; i++) {
                    _SacrificeCardIndexList[i] = _SacrificeCardIndexList[i] ^ (int)XOR_BIT32;
                }
            }
        }
        public int NowCard                  { get { return _NowCard                             ^ (int)XOR_BIT32; } set { _NowCard                             = value ^ (int)XOR_BIT32; } }
        public int NowGp                    { get { return _NowGp                               ^ (int)XOR_BIT32; } set { _NowGp                               = value ^ (int)XOR_BIT32; } }

        /// <summary>
        /// Slots 0, 3 and 4 are masked ints, slot 1 is the base card array, and slot 2 is the index
        /// list.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            BaseCard = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
            // ParseToPrimitiveArray<int> turns slot 2 into an int[], which the setter then masks
            // element by element.
            SacrificeCardIndexList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[2] as object[]);
            NowCard = Convert.ToInt32(obj[3]);
            NowGp = Convert.ToInt32(obj[4]);
        }
    }
}

namespace ZALDENEX.Net
{
	// カードの整理
	// ※重複コメントは省略
	public class RocCardScrap : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint  XOR_BIT32  = 2105376125;
		protected const ulong XOR_BIT64  = 9042521604759584125;
		
		private int _ClassCode;					// データの種類(RocClassCodeクラス参照)

		public int ClassCode		{ get { return _ClassCode			^ (int)XOR_BIT32; } set{ _ClassCode		= value ^ (int)XOR_BIT32; } }

		public RocCard[] CardList { get; protected set; }
		public RocValueInfo[] ItemList { get; protected set; }
		public RocEquip[] EquipList { get; protected set; }
		public RocValueInfo[] ValueList { get; protected set; }
		/// <summary>
		/// The HP array from slot 5 is the last slot read by this class.
		/// </summary>
		public RocPlayerHp[] HpList { get; protected set; }
		
		/// <summary>
		/// Reads five arrays from slots 1 to 5 after the masked class code. ItemList and ValueList
		/// both parse as RocValueInfo but come from different slots, 2 and 4, so swapping those
		/// slots would go unnoticed by the types.
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode			= Convert.ToInt32(obj[0]);
			CardList			= MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
			ItemList			= MsgPackHelper.ParseArrayList<RocValueInfo>(obj[2] as object[]);
			EquipList			= MsgPackHelper.ParseArrayList<RocEquip>(obj[3] as object[]);
			ValueList			= MsgPackHelper.ParseArrayList<RocValueInfo>(obj[4] as object[]);
			HpList				= MsgPackHelper.ParseArrayList<RocPlayerHp>(obj[5] as object[]);
		}
	}
}
