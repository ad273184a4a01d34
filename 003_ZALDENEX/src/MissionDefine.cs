/// <summary>
/// Definitions of the dungeon (mission): what a room's event is, and what a rubble pile gives.
/// </summary>
public static class MissionDefine
{
	/// <summary>
	/// Event of the room the player stands in, deciding the 3D buttons shown.
	/// </summary>
	public enum EMissionEvent
	{
		eNone,
		eDoor,
		eJunction,
		eLastFloor,
		eTutorial,
	}

	/// <summary>
	/// What searching a rubble pile gave.
	/// </summary>
	public enum ERubbleReward
	{
		eNone,
		eCard,
		eEquip,
		eMedicine,
		eItem,
		eColosseumTicket,
		eFreeHuntTicket,
		eNormalHuntTicket,
		eSpecialHuntTicket,
		eGP,
		eCoin,
		eMedal,
	}
}
