using System;

/// <summary>
/// The deck check made when home or a dungeon opens: with no card in the field deck the player
/// is told to make one before going on.
/// </summary>
public static class UIDeckCheck
{
	/// <summary>
	/// Checks the field deck; didEnd (may be null) runs once the player read the warning, or at
	/// once when the deck is fine.
	/// </summary>
	public static void OpenCheck(Action didEnd)
	{
		DeckInfo fieldDeck = GameMng.Inst.PlayerInfo.Deck.FieldDeck;
		if (fieldDeck != null && fieldDeck.DeckNum > 0)
		{
			if (didEnd != null) didEnd();
			return;
		}
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_DECK_CHECK_00", true, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			if (didEnd != null) didEnd();
		};
	}
}
