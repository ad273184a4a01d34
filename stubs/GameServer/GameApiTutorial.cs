// Game server stand-in: the first-play tutorial's call (player_increment_tutorial) and the starter decks of a player who
// starts in the tutorial.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The tutorial. A player starts in it when the seed's new_player has IsTutorialEnd 0 (seed-tutorial.json, named on
	/// the server's command line, puts TutorialCount 0 and IsTutorialEnd 0 over seed.json's new player). Seed sections:
	///   tutorial_end_count       the tutorial count at which player_increment_tutorial ends the tutorial
	///   new_player_decks         the decks a new player starts with, by deck index (0 the field deck, 1 the arena deck):
	///                            the places in new_player_cards of their cards; none (seed.json): the player starts with
	///                            no deck
	/// player_increment_tutorial counts a chapter of the tutorial played through (TutorialCount) and ends the tutorial
	/// (IsTutorialEnd) at tutorial_end_count → RocPlayerTutorial.
	/// </summary>
	public partial class GameApi
	{
		partial void RegisterTutorial()
		{
			m_handlers["player_increment_tutorial"] = (player, request) => PlayerIncrementTutorial(player);
		}

		partial void NewPlayerTutorial(Player player)
		{
			JsonElement decks;
			if (!m_seed.TryGetSection("new_player_decks", out decks))
			{
				return;
			}
			List<int> cards = new List<int>(player.Cards.Keys);
			int index = 0;
			foreach (JsonElement places in decks.EnumerateArray())
			{
				PlayerDeck deck = GetOrAddDeck(player, index++);
				foreach (JsonElement place in places.EnumerateArray())
				{
					deck.CardIndexes.Add(cards[place.GetInt32()]);
				}
			}
		}

		private ApiReply PlayerIncrementTutorial(Player player)
		{
			long count = Convert.ToInt64(player.Get("TutorialCount")) + 1;
			player.Values["TutorialCount"] = count;
			player.Values["IsTutorialEnd"] = count >= m_seed.TutorialEndCount ? 1 : 0;
			return Reply(player, "RocPlayerTutorial");
		}
	}
}
