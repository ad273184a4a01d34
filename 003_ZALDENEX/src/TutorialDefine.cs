/// <summary>
/// Definitions of the first-play tutorial: its events in play order, the revisions (chapters)
/// the server counts in the player's tutorial_count, the scenes events play in, the footer
/// buttons, and the fixed numbers of the tutorial hunt and arena.
/// </summary>
public static class TutorialDefine
{
	/// <summary>
	/// Tutorial events in the order they are played (the order of the home footer's button rules); the value is the
	/// step number. The comment before each chapter names what the server counts at its end (ETutorialRivision).
	/// </summary>
	public enum ETutorialEvent
	{
		// chapter 1: opening and the first hunt (counted when its result is left)
		eOpening1 = 0,
		eOpening2,
		eDescriptionHunt1,
		eHuntResult,
		// chapter 2: the second hunt (counted when it starts)
		Hunt2Prologue,
		Hunt2Start,
		eDescriptionHunt2,
		// chapter 3: field deck (counted when the deck is sent)
		eBeforeFieldDeck,
		eDeckFieldEdit,
		// chapter 4: practice card battle (counted when it ends)
		eCardbattle,
		// chapter 5: the mission quest (counted when it is accepted)
		eBeforeMission,
		eStartMission,
		// chapter 6: the first dungeon (counted at its tutorial door); chapter 7, the quest's reward, has no event
		eTouchPanel,
		eFindDoor,
		// chapter 8: arena and its deck (counted when the deck is sent)
		eInColiseum,
		eDeckColEdit,
		// chapter 9: arena league and battles (counted after the third battle; its last event plays after that)
		eSelectColiseum,
		eInLeaguePoint1,
		eInLeaguePoint2,
		eEndColiseum,
		// chapter 10: merge (counted when its result is left)
		eBeforeMerge,
		eMergeButton,
		eSacrificeSelect,
		eMergeExec,
		// chapter 11: cocktail and the prologue (counted when the quest board's talk ends; the tutorial ends)
		eBeforeCocktail,
		eCocktailButton,
		eCocktailExec,
		eCocktailEnd,
		eBeforePrologue,
		ePrologue1,
		ePrologue2,
		ePrologue3,
		eMax,
	}

	/// <summary>
	/// Tutorial revisions: the server's tutorial count once a chapter is complete. The deck tutorial is the field
	/// one up to 2, the arena one from 3 to 7 (UIDeckTopModel); after the field deck the count is 3, after the arena
	/// deck 8 (SceneDeckOrganizeModel). The chapters without a name: 5 the mission quest accepted, 7 its reward
	/// received, 8 the arena deck, 10 the merge.
	/// </summary>
	public enum ETutorialRivision
	{
		eNone = 0,
		eHunt1Complete = 1,
		eHunt2Complete = 2,
		eDeckFieldComplete = 3,
		eVsOliverComplete = 4,
		eDungeonClear = 6,
		eAreanaComplete = 9,
		eBoostComplete = 11,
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
