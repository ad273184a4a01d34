/// <summary>
/// Definitions of the first-play tutorial: its events in play order, the revisions (chapters)
/// the server counts in the player's tutorial_count, the scenes events play in, the footer
/// buttons, and the fixed numbers of the tutorial hunt and arena.
/// </summary>
public static class TutorialDefine
{
	/// <summary>
	/// Tutorial events in the order they are played; the value is the step number.
	/// </summary>
	public enum ETutorialEvent
	{
		// chapter 1: opening and first hunt
		eOpening1 = 0,
		eOpening2,
		eBeforePrologue,
		ePrologue1,
		ePrologue2,
		ePrologue3,
		eDescriptionHunt1,
		eHuntResult,
		// chapter 2: first card battle
		eCardbattle,
		// chapter 3: field deck
		eBeforeFieldDeck,
		eDeckFieldEdit,
		// chapter 4: second hunt
		Hunt2Prologue,
		Hunt2Start,
		eDescriptionHunt2,
		// chapter 5: first dungeon
		eBeforeMission,
		eStartMission,
		eTouchPanel,
		eFindDoor,
		// chapter 6: arena
		eSelectColiseum,
		eInColiseum,
		eDeckColEdit,
		eInLeaguePoint1,
		eInLeaguePoint2,
		eEndColiseum,
		// chapter 7: merge and cocktail
		eBeforeMerge,
		eMergeButton,
		eSacrificeSelect,
		eMergeExec,
		eBeforeCocktail,
		eCocktailButton,
		eCocktailExec,
		eCocktailEnd,
		eMax,
	}

	/// <summary>
	/// Tutorial revisions: the server's tutorial count once a chapter is complete. Up to 2 the
	/// deck tutorial is the field one, from 4 to 8 the arena one.
	/// </summary>
	public enum ETutorialRivision
	{
		eNone = 0,
		eHunt1Complete = 1,
		eVsOliverComplete = 2,
		eDeckFieldComplete = 3,
		eHunt2Complete = 4,
		eDungeonClear = 5,
		eAreanaComplete = 8,
		eBoostComplete = 9,
	}

	/// <summary>
	/// Scene an event plays in.
	/// </summary>
	public enum EEventScene
	{
		eHome,
		eHunt,
		eCardBattle,
		eMission,
		eColosseum,
		eMerge,
	}

	/// <summary>
	/// Footer buttons, in the footer's order.
	/// </summary>
	public enum EBtn
	{
		eHunt = 0,
		eHunter = eHunt,
		eColosseum,
		eQuest,
		eCard,
		eTeam,
		eAccess,
		eMultiHunt,
	}

	/// <summary>
	/// Hits each attack of the tutorial hunt takes to defeat its target, by attack.
	/// </summary>
	public static readonly int[] i_DamageCount = { 1, 1, 2, 2, 3 };

	/// <summary>
	/// League points each of the five tutorial arena rivals gives.
	/// </summary>
	public static readonly int[] i_RivalBonusPoint = { 100, 150, 200, 250, 300 };
}
