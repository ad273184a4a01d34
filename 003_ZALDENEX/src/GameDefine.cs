/// <summary>
/// Game-wide definitions: card attributes, the player value kinds the server reports (numbered
/// as its VALUE_INFO codes), the settings choices and hunt modes, and the coin cap.
/// </summary>
public static class GameDefine
{
	/// <summary>
	/// Highest coin count the client shows and keeps.
	/// </summary>
	public const int MAX_COIN = 999999;

	/// <summary>
	/// Card attributes, numbered as in the card master data (CARD_PARAM_ATTR_nn).
	/// </summary>
	public enum EAttr
	{
		eFire = 0,
		eWater,
		eSoil,
		eThunder,
		eWind,
		ePoison,
		eUndead,
		eMachine,
		eLight,
		eMax,
	}

	/// <summary>
	/// Player values, numbered as the server's VALUE_INFO types of RocValueInfo.
	/// </summary>
	public enum EValue
	{
		eItem = 0,
		eCard = 1,
		eColosseumTicket = 2,
		eFreeHuntTicket = 3,
		eHuntTicket = 4,
		eSpecialHuntTicket = 5,
		eGP = 6,
		eCoin = 7,
		eCheerPoint = 8,
		eIcon = 9,
		ePurchaceMonth = 10,
		eMaxCard = 11,
		eMedal = 12,
		eCoinPresented = 13,
		eCoinPurchased = 14,
		eEquip = 15,
		eHuntFever = 16,
		eMAX,
	}

	/// <summary>
	/// Side the hunt controls are on.
	/// </summary>
	public enum EConfigPos
	{
		eLeft,
		eRight,
	}

	/// <summary>
	/// Aiming scope setting of the hunt.
	/// </summary>
	public enum EConfigScope
	{
		eNormal,
		eRare,
		eReverse,
	}

	/// <summary>
	/// Whether hunt results sell unwanted cards automatically.
	/// </summary>
	public enum EConfigAutoSell
	{
		eNotSet,
		eNone,
		eOff,
		eOn,
	}

	/// <summary>
	/// Kind of hunt field.
	/// </summary>
	public enum HuntMode
	{
		Usual,
		Extra,
	}

	/// <summary>
	/// Hunt fever state at the end of a hunt.
	/// </summary>
	public enum HuntFeverStatusType
	{
		None,
		ReachedNone,
		Reached,
	}
}
