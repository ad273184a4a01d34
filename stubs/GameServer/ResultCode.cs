// Game server stand-in: the wire result codes it answers with, as the client's ServerResultCodeHelper reads them.
namespace GameServer
{
	/// <summary>
	/// Wire result codes (ServerResultCodeHelper.HEX_CODE_TBL at the index of each ServerResultCode).
	/// </summary>
	public static class ResultCode
	{
		public const uint SUCCESS = 0x1000;
		public const uint FAILURE = 0x8000;
		public const uint ERROR_MAINTENANCE = 0x8102;
		public const uint ERROR_MEM_SESSION_ID = 0x8203;
		public const uint ERROR_SECRET_KEY = 0x8205;
		/// <summary>The account is banned.</summary>
		public const uint ERR_ACCOUNT_BAN = 0x8004;
		public const uint ERR_PLAYER_GET = 0x800b;
		/// <summary>The player exists already, so it cannot be created.</summary>
		public const uint ERR_PLAYER_00 = 0x800d;
		public const uint ERR_PLAYER_BADREQUEST = 0x8013;
		public const uint ERR_PLAYER_DUPLICATE_NAME = 0x8014;
		/// <summary>A card call named a card the player does not hold, or one the rules refuse (card menu, hunt result sale).</summary>
		public const uint ERR_CARD_BADREQUEST = 0x802d;
		/// <summary>Too little gp for a merge or re-death.</summary>
		public const uint ERR_CARD_INSUFFICIENT_GP = 0x8032;
		/// <summary>A gem or ticket the player does not hold, or one the card cannot take.</summary>
		public const uint ERR_ITEM_USE_ITEM = 0x8025;
		/// <summary>An equip call named an equip the player does not hold, or one the rules refuse.</summary>
		public const uint ERR_EQUIP_BADREQUEST = 0x809b;
		/// <summary>Too little gp for an equip mix.</summary>
		public const uint ERR_EQUIP_INSUFFICIENT_GP = 0x80a0;
		/// <summary>Too few gear kits for an equip mix.</summary>
		public const uint ERR_EQUIP_LEVELUP_KIT = 0x80a1;
		/// <summary>A deck call named a deck or card the player does not have.</summary>
		public const uint ERR_DECK_BADREQUEST = 0x8033;
		public const uint ERR_LOGINBONUS_BADREQUEST = 0x8035;
		/// <summary>hunt_end sent a card index that its hunt does not have.</summary>
		public const uint ERR_HUNT_END_INVALID_INDEX = 0x8037;
		public const uint ERR_HUNT_BADREQUEST = 0x803a;
		/// <summary>A quest call named a quest the player does not have in the state it needs.</summary>
		public const uint ERR_QUEST_BADREQUEST = 0x803e;
		/// <summary>The unfinished hunt may no longer be started again.</summary>
		public const uint ERR_HUNT_RETRY_TIME_OVER = 0x80a6;
		/// <summary>A campaign call the player cannot make now (a quest not in that state, a team not the player's).</summary>
		public const uint ERR_CAMPAIGN_BADREQUEST = 0x806f;
		/// <summary>No campaign runs (a "continue" code: the client forgets its campaign).</summary>
		public const uint ERR_CAMPAIGN_CLOSED = 0x8072;
		/// <summary>The campaign quest was cleared (a "continue" code: the client tells the player so and goes on).</summary>
		public const uint ERR_CAMPAIGN_CLEARED = 0x8073;
	}
}
