/*
 * Three record classes hold a campaign team member, a card and a card list, each filled by Parse
 * from a positional object array where each index fixes which property gets which value.
 * RocCardList.Parse hands its nested card array to MsgPackHelper.ParseArrayList to build RocCard
 * records, and each RocCard builds its RocCardDeckInfo array from its own last element, so parsing
 * runs top-down through nested arrays. Every numeric property keeps its backing field XORed with a
 * class constant and XORs it again on read. Callers therefore see the plain value while the field
 * holds a masked one.
 */
namespace ZALDENEX.Net {



	/// <summary>
	/// Roc кампания команда член.
	/// </summary>
	 	public  class  RocCampaignTeamMember : IMsgPack {
			/// <summary>
			/// The int properties XOR their backing fields with XOR_BIT32. The cast to int keeps
			/// the same bits because the constant is below int.MaxValue, so masking and unmasking
			/// use the identical pattern.
			/// </summary>
			protected const byte XOR_BIT8 = 125;
			protected const ushort XOR_BIT16 = 32125;
			protected const uint XOR_BIT32 = 2105376125;
			protected const ulong XOR_BIT64 = 9042521604759584125;

			/// <summary>
			/// Holds ClassCode XORed with the mask, not the plain value. With mask M, setting 5
			/// stores 5 ^ M and the getter returns (5 ^ M) ^ M = 5. A new instance's field is 0, so
			/// until Parse or the setter runs, the getter yields M itself rather than zero.
			/// </summary>
			private int _ClassCode;
			/// <summary>
			/// クラス識別 Int
			/// </summary>
			public int ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set{_ClassCode =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			/// As with every masked field here, read and write only through the property. Touching
			/// _PlayerId directly would skip one side of the XOR and give a wrong value.
			/// </summary>
			private int _PlayerId;
			/// <summary>
			/// 人プレイヤ号 Int
			/// </summary>
			public int PlayerId { get { return _PlayerId ^ (int)XOR_BIT32; } set{_PlayerId =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			/// 人プレイヤネーム Utf8
			/// </summary>
			public string PlayerName { get; protected  set; }

			private int _PlayerIcon;
			/// <summary>
			/// 人アイコン番号 Int
			/// </summary>
			public int PlayerIcon { get { return _PlayerIcon ^ (int)XOR_BIT32; } set{_PlayerIcon =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			/// 人オンラインＩＤ Utf8
			/// </summary>
			public string OnlineId { get; protected  set; }

			/// <summary>
			/// Level and the counters below all follow the same masked int pattern. Any int value,
			/// negative included, round-trips unchanged because XOR is its own inverse.
			/// </summary>
			private int _Level;
			/// <summary>
			/// 自レベル Int
			/// </summary>
			public int Level { get { return _Level ^ (int)XOR_BIT32; } set{_Level =  value ^ (int)XOR_BIT32;}}

			private int _HuntZombieCount;
			/// <summary>
			/// ゾンビ討伐数 Int
			/// </summary>
			public int HuntZombieCount { get { return _HuntZombieCount ^ (int)XOR_BIT32; } set{_HuntZombieCount =  value ^ (int)XOR_BIT32;}}

			private int _HuntGimmickCount;
			/// <summary>
			/// ギミック解除数 Int
			/// </summary>
			public int HuntGimmickCount { get { return _HuntGimmickCount ^ (int)XOR_BIT32; } set{_HuntGimmickCount =  value ^ (int)XOR_BIT32;}}

			private int _HuntSilhouette0Count;
			/// <summary>
			/// 攻撃極討伐数 Int
			/// </summary>
			public int HuntSilhouette0Count { get { return _HuntSilhouette0Count ^ (int)XOR_BIT32; } set{_HuntSilhouette0Count =  value ^ (int)XOR_BIT32;}}

			private int _HuntSilhouette1Count;
			/// <summary>
			/// 耐久極討伐数 Int
			/// </summary>
			public int HuntSilhouette1Count { get { return _HuntSilhouette1Count ^ (int)XOR_BIT32; } set{_HuntSilhouette1Count =  value ^ (int)XOR_BIT32;}}

			private int _HuntSilhouette2Count;
			/// <summary>
			/// 防衛極討伐数 Int
			/// </summary>
			public int HuntSilhouette2Count { get { return _HuntSilhouette2Count ^ (int)XOR_BIT32; } set{_HuntSilhouette2Count =  value ^ (int)XOR_BIT32;}}

			private int _HuntCardCount;
			/// <summary>
			/// カード討伐数 Int
			/// </summary>
			public int HuntCardCount { get { return _HuntCardCount ^ (int)XOR_BIT32; } set{_HuntCardCount =  value ^ (int)XOR_BIT32;}}

			private int _HuntRarityCount;
			/// <summary>
			/// レア度討伐数 Int
			/// </summary>
			public int HuntRarityCount { get { return _HuntRarityCount ^ (int)XOR_BIT32; } set{_HuntRarityCount =  value ^ (int)XOR_BIT32;}}

			private int _HuntAttributeCount;
			/// <summary>
			/// 属性討伐数 Int
			/// </summary>
			public int HuntAttributeCount { get { return _HuntAttributeCount ^ (int)XOR_BIT32; } set{_HuntAttributeCount =  value ^ (int)XOR_BIT32;}}

			private int _MissionEventCount;
			/// <summary>
			/// ミッション実行回数(イベント) Int
			/// </summary>
			public int MissionEventCount { get { return _MissionEventCount ^ (int)XOR_BIT32; } set{_MissionEventCount =  value ^ (int)XOR_BIT32;}}

			private int _MissionEnemyCount;
			/// <summary>
			/// ミッション実行回数(メイン) Int
			/// </summary>
			public int MissionEnemyCount { get { return _MissionEnemyCount ^ (int)XOR_BIT32; } set{_MissionEnemyCount =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			/// The summary gives 1 or 0 for this flag, but the property accepts any int and stores
			/// it masked like the counters.
			/// </summary>
			private int _ChatDisabled;
			/// <summary>
			/// Appチャットの受信よりクエストチャットの
			///受信を優先した場合:１
			///それ以外：０ Int
			/// </summary>
			public int ChatDisabled { get { return _ChatDisabled ^ (int)XOR_BIT32; } set{_ChatDisabled =  value ^ (int)XOR_BIT32;}}


			/// <summary>
			/// Needs an array of at least 17 elements whose order matches the assignments below.
			/// Convert.ToInt32 turns a null element into 0 and throws on values outside int or on
			/// types it cannot convert.
			/// </summary>
			public void Parse(object[] obj) {
				ClassCode = System.Convert.ToInt32(obj[0]);
				PlayerId = System.Convert.ToInt32(obj[1]);
				// obj[2] must be a byte array. The as cast gives null for any other type, and
				// Encoding.GetString then throws ArgumentNullException. An empty array gives an
				// empty string.
				PlayerName = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
				PlayerIcon = System.Convert.ToInt32(obj[3]);
				// Same byte-array rule as PlayerName, applied to index 4.
				OnlineId = System.Text.Encoding.UTF8.GetString(obj[4] as byte[]);
				Level = System.Convert.ToInt32(obj[5]);
				HuntZombieCount = System.Convert.ToInt32(obj[6]);
				HuntGimmickCount = System.Convert.ToInt32(obj[7]);
				HuntSilhouette0Count = System.Convert.ToInt32(obj[8]);
				HuntSilhouette1Count = System.Convert.ToInt32(obj[9]);
				HuntSilhouette2Count = System.Convert.ToInt32(obj[10]);
				HuntCardCount = System.Convert.ToInt32(obj[11]);
				HuntRarityCount = System.Convert.ToInt32(obj[12]);
				HuntAttributeCount = System.Convert.ToInt32(obj[13]);
				MissionEventCount = System.Convert.ToInt32(obj[14]);
				MissionEnemyCount = System.Convert.ToInt32(obj[15]);
				// This is the last index read. A shorter array throws IndexOutOfRangeException
				// here or earlier, after the earlier properties have already been overwritten, so
				// a failed Parse leaves the object partly updated.
				ChatDisabled = System.Convert.ToInt32(obj[16]);
			}

		}



	/// <summary>
	/// Rocカード.
	/// </summary>
	 	public  class  RocCard : IMsgPack {
			/// <summary>
			/// These carry the same mask values as the other two classes. Here the int properties
			/// use XOR_BIT32 and RegisterDate uses XOR_BIT64.
			/// </summary>
			protected const byte XOR_BIT8 = 125;
			protected const ushort XOR_BIT16 = 32125;
			protected const uint XOR_BIT32 = 2105376125;
			protected const ulong XOR_BIT64 = 9042521604759584125;

			private int _ClassCode;
			/// <summary>
			/// クラス識別 Int
			/// </summary>
			public int ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set{_ClassCode =  value ^ (int)XOR_BIT32;}}

			private int _Id;
			/// <summary>
			/// カードＩＤ Int
			/// </summary>
			public int Id { get { return _Id ^ (int)XOR_BIT32; } set{_Id =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			/// Both Parse and SetIndex write Index, and both go through this masking setter, so the
			/// field stays masked whichever one ran last.
			/// </summary>
			private int _Index;
			/// <summary>
			/// インデックス(ポート) Int
			/// </summary>
			public int Index { get { return _Index ^ (int)XOR_BIT32; } set{_Index =  value ^ (int)XOR_BIT32;}}

			private int _Personality;
			/// <summary>
			/// 性格 Int
			/// </summary>
			public int Personality { get { return _Personality ^ (int)XOR_BIT32; } set{_Personality =  value ^ (int)XOR_BIT32;}}

			private int _ReincarnateCount;
			/// <summary>
			/// 転生回数 Int
			/// </summary>
			public int ReincarnateCount { get { return _ReincarnateCount ^ (int)XOR_BIT32; } set{_ReincarnateCount =  value ^ (int)XOR_BIT32;}}

			private int _ReincarnatePoint;
			/// <summary>
			/// 転生ポイント Int
			/// </summary>
			public int ReincarnatePoint { get { return _ReincarnatePoint ^ (int)XOR_BIT32; } set{_ReincarnatePoint =  value ^ (int)XOR_BIT32;}}

			private int _LevelMax;
			/// <summary>
			/// 最大レベル Int
			/// </summary>
			public int LevelMax { get { return _LevelMax ^ (int)XOR_BIT32; } set{_LevelMax =  value ^ (int)XOR_BIT32;}}

			private int _Level;
			/// <summary>
			/// レベル Int
			/// </summary>
			public int Level { get { return _Level ^ (int)XOR_BIT32; } set{_Level =  value ^ (int)XOR_BIT32;}}

			private int _Exp;
			/// <summary>
			/// 経験値 Int
			/// </summary>
			public int Exp { get { return _Exp ^ (int)XOR_BIT32; } set{_Exp =  value ^ (int)XOR_BIT32;}}

			private int _ExtHp;
			/// <summary>
			/// エクステンションポイント_HP Int
			/// </summary>
			public int ExtHp { get { return _ExtHp ^ (int)XOR_BIT32; } set{_ExtHp =  value ^ (int)XOR_BIT32;}}

			private int _ExtMp;
			/// <summary>
			/// エクステンションポイント_MP Int
			/// </summary>
			public int ExtMp { get { return _ExtMp ^ (int)XOR_BIT32; } set{_ExtMp =  value ^ (int)XOR_BIT32;}}

			private int _ExtAtk;
			/// <summary>
			/// エクステンションポイント_ATK Int
			/// </summary>
			public int ExtAtk { get { return _ExtAtk ^ (int)XOR_BIT32; } set{_ExtAtk =  value ^ (int)XOR_BIT32;}}

			private int _ExtDef;
			/// <summary>
			/// エクステンションポイント_DEF Int
			/// </summary>
			public int ExtDef { get { return _ExtDef ^ (int)XOR_BIT32; } set{_ExtDef =  value ^ (int)XOR_BIT32;}}

			private int _ExtSpd;
			/// <summary>
			/// エクステンションポイント_SPD Int
			/// </summary>
			public int ExtSpd { get { return _ExtSpd ^ (int)XOR_BIT32; } set{_ExtSpd =  value ^ (int)XOR_BIT32;}}

			private int _ExtInt;
			/// <summary>
			/// エクステンションポイント_INT Int
			/// </summary>
			public int ExtInt { get { return _ExtInt ^ (int)XOR_BIT32; } set{_ExtInt =  value ^ (int)XOR_BIT32;}}

			private int _Ability0;
			/// <summary>
			/// 能力値0 Int
			/// </summary>
			public int Ability0 { get { return _Ability0 ^ (int)XOR_BIT32; } set{_Ability0 =  value ^ (int)XOR_BIT32;}}

			private int _Ability1;
			/// <summary>
			/// 能力値1 Int
			/// </summary>
			public int Ability1 { get { return _Ability1 ^ (int)XOR_BIT32; } set{_Ability1 =  value ^ (int)XOR_BIT32;}}

			private int _Ability2;
			/// <summary>
			/// 能力値2 Int
			/// </summary>
			public int Ability2 { get { return _Ability2 ^ (int)XOR_BIT32; } set{_Ability2 =  value ^ (int)XOR_BIT32;}}

			private int _UsedColosseum;
			/// <summary>
			/// 使用境界線 Int
			/// </summary>
			public int UsedColosseum { get { return _UsedColosseum ^ (int)XOR_BIT32; } set{_UsedColosseum =  value ^ (int)XOR_BIT32;}}

			private int _Reused;
			/// <summary>
			/// リユース G Int
			/// </summary>
			public int Reused { get { return _Reused ^ (int)XOR_BIT32; } set{_Reused =  value ^ (int)XOR_BIT32;}}

			private int _IsNew;
			/// <summary>
			/// Ｎｅｗマーク表示フラグ:０以外の場合表示。 Int
			/// </summary>
			public int IsNew { get { return _IsNew ^ (int)XOR_BIT32; } set{_IsNew =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			/// Masked with the 64-bit constant, so the full ulong range round-trips unchanged
			/// through the property.
			/// </summary>
			private ulong _RegisterDate;
			/// <summary>
			/// 登録日 Ulong
			/// </summary>
			public ulong RegisterDate { get { return _RegisterDate ^ (ulong)XOR_BIT64; } set{_RegisterDate =  value ^ (ulong)XOR_BIT64;}}

			/// <summary>
			/// IsEquipped0 is a flag and IsEquipped0Index the slot within that formation. Parse
			/// fills them from adjacent indices 22 and 23.
			/// </summary>
			private int _IsEquipped0;
			/// <summary>
			/// 戦闘用部隊編成０に装備されているかのフラグ Int
			/// </summary>
			public int IsEquipped0 { get { return _IsEquipped0 ^ (int)XOR_BIT32; } set{_IsEquipped0 =  value ^ (int)XOR_BIT32;}}

			private int _IsEquipped0Index;
			/// <summary>
			/// 戦闘用部隊編成０に装備されている場合の装備位置 Int
			/// </summary>
			public int IsEquipped0Index { get { return _IsEquipped0Index ^ (int)XOR_BIT32; } set{_IsEquipped0Index =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			///カードデッキ情報
			/// Array<ZALDENEX.Net.RocCardDeckInfo>
			/// </summary>
			public RocCardDeckInfo[] CardDeckInfoList { get; protected  set; }


			/// <summary>
			/// Needs at least 25 elements. Indices 0 to 23 are scalars read in declaration order,
			/// and index 24 is a nested array holding deck-info entries.
			/// </summary>
			public void Parse(object[] obj) {
				ClassCode = System.Convert.ToInt32(obj[0]);
				Id = System.Convert.ToInt32(obj[1]);
				Index = System.Convert.ToInt32(obj[2]);
				Personality = System.Convert.ToInt32(obj[3]);
				ReincarnateCount = System.Convert.ToInt32(obj[4]);
				ReincarnatePoint = System.Convert.ToInt32(obj[5]);
				LevelMax = System.Convert.ToInt32(obj[6]);
				Level = System.Convert.ToInt32(obj[7]);
				Exp = System.Convert.ToInt32(obj[8]);
				ExtHp = System.Convert.ToInt32(obj[9]);
				ExtMp = System.Convert.ToInt32(obj[10]);
				ExtAtk = System.Convert.ToInt32(obj[11]);
				ExtDef = System.Convert.ToInt32(obj[12]);
				ExtSpd = System.Convert.ToInt32(obj[13]);
				ExtInt = System.Convert.ToInt32(obj[14]);
				Ability0 = System.Convert.ToInt32(obj[15]);
				Ability1 = System.Convert.ToInt32(obj[16]);
				Ability2 = System.Convert.ToInt32(obj[17]);
				UsedColosseum = System.Convert.ToInt32(obj[18]);
				Reused = System.Convert.ToInt32(obj[19]);
				IsNew = System.Convert.ToInt32(obj[20]);
				// This is the only ulong read in the class. Convert.ToUInt64 throws
				// OverflowException on a negative number instead of wrapping it.
				RegisterDate = System.Convert.ToUInt64(obj[21]);
				IsEquipped0 = System.Convert.ToInt32(obj[22]);
				IsEquipped0Index = System.Convert.ToInt32(obj[23]);
				// obj[24] is cast with as, so a non-array element reaches
				// MsgPackHelper.ParseArrayList as null. The helper's result becomes the
				// RocCardDeckInfo array.
				CardDeckInfoList = MsgPackHelper.ParseArrayList<RocCardDeckInfo>(obj[24] as object[]);
			}

			/// <summary>
			/// Set用部隊編成情報に保持される位置を指定する
			/// </summary>
			public void SetIndex(int idx){
				// Goes through the Index setter, so a position set here is stored masked exactly
				// like a parsed one and reads back unchanged.
				Index = idx;
			}

		}



	/// <summary>
	/// Rocカードリスト.
	/// </summary>
	 	public  class  RocCardList : IMsgPack {
			/// <summary>
			/// These are the same XOR constants again. ClassCode and both deck indices in this
			/// class are masked with XOR_BIT32.
			/// </summary>
			protected const byte XOR_BIT8 = 125;
			protected const ushort XOR_BIT16 = 32125;
			protected const uint XOR_BIT32 = 2105376125;
			protected const ulong XOR_BIT64 = 9042521604759584125;

			private int _ClassCode;
			/// <summary>
			/// クラス識別 Int
			/// </summary>
			public int ClassCode { get { return _ClassCode ^ (int)XOR_BIT32; } set{_ClassCode =  value ^ (int)XOR_BIT32;}}

			/// <summary>
			///カードリスト
			/// </summary>
			public RocCard[] CardList { get; protected  set; }

			/// <summary>
			/// Deck selection index for the field formation, stored masked like the other ints and
			/// filled from index 2.
			/// </summary>
			private int _DeckIndexFiled;
			/// <summary>
			///フィールド用部隊編成
			/// </summary>
			public int DeckIndexFiled { get { return _DeckIndexFiled ^ (int)XOR_BIT32; } set{_DeckIndexFiled =  value ^ (int)XOR_BIT32;}}

			private int _DeckIndexColosseum;
			/// <summary>
			///対戦部隊用部隊編成
			/// </summary>
			public int DeckIndexColosseum { get { return _DeckIndexColosseum ^ (int)XOR_BIT32; } set{_DeckIndexColosseum =  value ^ (int)XOR_BIT32;}}


			/// <summary>
			/// Reads exactly four elements in fixed order: class code, nested card array, then the
			/// two deck indices. Fewer than four throws IndexOutOfRangeException partway through.
			/// </summary>
			public void Parse(object[] obj) {
				ClassCode = System.Convert.ToInt32(obj[0]);
				// A non-array element at index 1 becomes null through as before
				// MsgPackHelper.ParseArrayList sees it. Otherwise each inner entry is turned into
				// a RocCard record in the returned array.
				CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[1] as object[]);
				DeckIndexFiled = System.Convert.ToInt32(obj[2]);
				// DeckIndexColosseum is read last and masked the same way, so it is unaffected by
				// how many cards the list holds.
				DeckIndexColosseum = System.Convert.ToInt32(obj[3]);
			}

		}


}
