// Game server stand-in: the arena (colosseum) calls — the running colosseum, joining a league, the arena deck, the battles with the
// seed's rivals, the league ranking — and the character icons (icon_get_list, icon_set).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The arena (PlayerColosseum.cs, PlayerLeague.cs).
	///
	/// The colosseum is the seed's Tm_colosseum row; its date columns (start_datetime, end_datetime: the first half's end,
	/// interim_end_datetime: the half time's end, second_end_datetime) hold seconds counted from the server clock when the
	/// server first serves the table or answers a colosseum call, and are served as the client reads them (Japan time,
	/// yyyyMMddHHmmss read as hexadecimal digits; ServedTableRows). It runs from its start to its second end: the first half,
	/// the half time (no battles), the second half. Its leagues are the Tm_colosseum_league rows of its template.
	///
	/// Seed sections:
	///   colosseum          {"session_battles": battles a join starts, "win_point": points a win gains, "lose_point": points
	///                       a loss gains, "rival_points": [bonus points for beating the rival at each session index, ...],
	///                       "players": [{"PlayerId", "PlayerName" (Base64 of UTF-8), "PlayerIcon", "league", "point"}, ...]
	///                       the other contenders of the ranking}
	///   new_player_icons   [icon_template_id, ...] the Tm_icon icons a new player has unlocked
	///
	/// Calls:
	///   colosseum_get → RocPlayerStatus, RocColosseum (each league as the player stands in it); no RocColosseum while none runs.
	///   colosseum_join (colosseum_template_id, league_index): joining a league (one a colosseum; a league the player's level
	///       is outside of is closed) takes a ticket and starts a session: session_battles battles against the league's
	///       Tm_colosseum_rival rivals; joining again while the session has battles left takes no ticket
	///       → RocPlayerSync, RocColosseum, RocColosseumRivalList. Too few tickets: ERR_COLOSSEUM_INSUFFICIENT_TICKET; an arena
	///       deck the league's rules refuse: ERR_COLOSSEUM_BADREQUEST; no running colosseum: ERR_COLOSSEUM_CLOSED, half time:
	///       ERR_COLOSSEUM_PROCESS.
	///   colosseum_select_deck (colosseum_template_id, league_index, deck_index): a deck the player has made and the joined
	///       league's rules allow (card count, one card a template when card_same, card levels) becomes the arena deck
	///       → RocDeckList, RocCardList.
	///   colosseum_battle (colosseum_template_id, league_index, session_index): the arena deck (first side) fights the
	///       session's rival at session_index (its Tm_colosseum_rival_card cards) as BattleWriter writes it; a win gains win_point
	///       and the rival's bonus (rival_points), a loss lose_point; the session has a battle less → RocColosseumBattle, RocBattle
	///       (the log the client replays), and once the session's battles are fought RocColosseumSession (its points by bonus
	///       type, the league's points and the player's new rank). A rival fought already, no battles left or another league:
	///       ERR_COLOSSEUM_BADREQUEST.
	///   colosseum_ranking (colosseum_template_id, league_index, page_index): the league's contenders (the seed's players and
	///       the players who joined it) by points, 50 a page; league -1 is the player's league (else the last), page 0 the
	///       page with the player → RocColosseumRankingList.
	///   icon_get_list → RocIconList of the unlocked icons; icon_set (icon_template_id) makes an unlocked icon the player's
	///       (RocPlayerSync.PlayerIcon); a locked one is ERR_ICON_BADREQUEST.
	/// </summary>
	public partial class GameApi
	{
		private const uint ERR_COLOSSEUM_BADREQUEST = 0x8049;
		private const uint ERR_COLOSSEUM_CLOSED = 0x804b;
		private const uint ERR_COLOSSEUM_PROCESS = 0x804c;
		private const uint ERR_COLOSSEUM_INSUFFICIENT_TICKET = 0x804d;
		private const uint ERR_ICON_BADREQUEST = 0x807b;

		// The colosseum's state (RocColosseum.State, ColosseumDefine.EState).
		private const int COLOSSEUM_FIRST = 0;
		private const int COLOSSEUM_HALF_TIME = 1;
		private const int COLOSSEUM_SECOND = 2;
		private const int COLOSSEUM_CLOSE = 3;

		// A league as the player stands in it (RocColosseumLeague.State, ColosseumDefine.ELeagueState).
		private const int LEAGUE_ENTRY_DISABLE = 0;
		private const int LEAGUE_ENTRY_ENABLE = 1;
		private const int LEAGUE_JOIN_ENTRY_ENABLE = 3;

		// A session's rival (RocColosseumRival.State, ColosseumDefine.ERivalState).
		private const int RIVAL_NO_BATTLE = 0;
		private const int RIVAL_WIN = 1;
		private const int RIVAL_LOSE = 2;

		// A battle's result (RocColosseumBattle.Result, ColosseumDefine.EBattleResult).
		private const int BATTLE_RESULT_WIN = 1;
		private const int BATTLE_RESULT_LOSE = 2;

		// The bonus types of a session's points (RocColosseumPoint.Type, ServerDefine.COLOSSEUM_BONUSTYPE_*): the win/loss
		// points and the bonus for the rivals beaten.
		private const int BONUS_TYPE_WIN = 0;
		private const int BONUS_TYPE_RIVAL = 4;

		/// <summary>Rows of a ranking page (ColosseumDefine.RANKING_ITEM_NUM).</summary>
		private const int RANKING_PAGE_ROWS = 50;

		private static readonly string[] COLOSSEUM_DATE_COLUMNS = { "start_datetime", "end_datetime", "interim_end_datetime", "second_end_datetime" };

		/// <summary>The server clock (Unix seconds) the colosseum's dates count from; long.MinValue until first used.</summary>
		private long m_colosseumClockStart = long.MinValue;

		partial void RegisterColosseum()
		{
			m_handlers["colosseum_get"] = ColosseumGet;
			m_handlers["colosseum_join"] = ColosseumJoin;
			m_handlers["colosseum_select_deck"] = ColosseumSelectDeck;
			m_handlers["colosseum_battle"] = ColosseumBattle;
			m_handlers["colosseum_ranking"] = ColosseumRanking;
			m_handlers["icon_get_list"] = IconGetList;
			m_handlers["icon_set"] = IconSet;
		}

		/// <summary>
		/// The rows a master-data table is served with: Tm_colosseum's dates as the client reads them (see the summary); the
		/// seed's rows of any other table.
		/// </summary>
		public object ServedTableRows(string table, JsonElement rows)
		{
			if (table != "Tm_colosseum")
			{
				return rows;
			}
			List<object> served = new List<object>();
			foreach (JsonElement row in rows.EnumerateArray())
			{
				List<object> values = new List<object>();
				foreach (JsonElement value in row.EnumerateArray())
				{
					values.Add(value);
				}
				foreach (string column in COLOSSEUM_DATE_COLUMNS)
				{
					int at = m_seed.GetColumn(table, column);
					values[at] = ToDecimal20(ColosseumClockStart() + row[at].GetInt64());
				}
				served.Add(values);
			}
			return served;
		}

		/// <summary>Keeps the player's arena values (RocPlayerAsync, RocPlayerStatus) in line with the clock and the leagues.</summary>
		partial void RefreshColosseum(Player player)
		{
			JsonElement icons;
			if (player.Icons.Count == 0 && m_seed.TryGetSection("new_player_icons", out icons))
			{
				foreach (JsonElement icon in icons.EnumerateArray())
				{
					player.Icons.Add(icon.GetInt32());
				}
			}
			JsonElement colosseum;
			bool running = TryGetRunningColosseum(out colosseum);
			int templateId = running ? ColosseumInt(colosseum, "colosseum_template_id") : 0;
			player.Values["ColosseumTemplateId"] = templateId;
			int last = LastColosseumTemplateId();
			if (last != 0)
			{
				player.Values["LastColosseumTemplateId"] = last;
			}
			player.Values["ColosseumTotalWinCount"] = player.ColosseumTotalWin;
			PlayerLeague league = JoinedLeague(player, templateId);
			player.Values["ColosseumLeagueIndex"] = league != null ? league.Index : 0;
			player.Values["ColosseumRank"] = league != null ? LeagueRank(templateId, league.Index, player) : 0;
		}

		private ApiReply ColosseumGet(Player player, ApiRequest request)
		{
			JsonElement colosseum;
			if (!TryGetRunningColosseum(out colosseum))
			{
				// No colosseum runs: a success with no RocColosseum (the client's closed state).
				return Reply(player);
			}
			ApiReply reply = Reply(player, "RocPlayerStatus");
			reply.Add("RocColosseum", BuildColosseumRecord(player, colosseum));
			return reply;
		}

		private ApiReply ColosseumJoin(Player player, ApiRequest request)
		{
			JsonElement colosseum;
			uint refused = CheckColosseumOpen(player, request, out colosseum);
			if (refused != ResultCode.SUCCESS)
			{
				return new ApiReply(refused, player.PlayerId, player.SessionId);
			}
			int templateId = ColosseumInt(colosseum, "colosseum_template_id");
			int leagueIndex = (int)request.GetLong("league_index");
			JsonElement leagueRow;
			if (!TryGetLeagueRow(templateId, leagueIndex, out leagueRow) || LeagueState(player, templateId, leagueRow) == LEAGUE_ENTRY_DISABLE)
			{
				return new ApiReply(ERR_COLOSSEUM_BADREQUEST, player.PlayerId, player.SessionId);
			}

			PlayerLeague league = JoinedLeague(player, templateId);
			if (league == null || league.Least == 0)
			{
				// A new session: a ticket, and an arena deck the league allows.
				if (Convert.ToInt64(player.Get("ColosseumTicketCount")) <= 0)
				{
					return new ApiReply(ERR_COLOSSEUM_INSUFFICIENT_TICKET, player.PlayerId, player.SessionId);
				}
				if (!IsDeckAllowed(ColosseumDeckCards(player), leagueRow))
				{
					return new ApiReply(ERR_COLOSSEUM_BADREQUEST, player.PlayerId, player.SessionId);
				}
				player.Values["ColosseumTicketCount"] = Convert.ToInt64(player.Get("ColosseumTicketCount")) - 1;
				if (league == null)
				{
					player.ColosseumTemplateId = templateId;
					league = new PlayerLeague { Index = leagueIndex };
					player.League = league;
				}
				StartSession(league, templateId);
			}
			Refresh(player);

			ApiReply reply = Reply(player, "RocPlayerSync");
			reply.Add("RocColosseum", BuildColosseumRecord(player, colosseum));
			reply.Add("RocColosseumRivalList", BuildRivalListRecord(templateId, league));
			return reply;
		}

		private ApiReply ColosseumSelectDeck(Player player, ApiRequest request)
		{
			PlayerLeague league;
			uint refused = CheckJoinedLeague(player, request, out league);
			if (refused != ResultCode.SUCCESS)
			{
				return new ApiReply(refused, player.PlayerId, player.SessionId);
			}
			int deckIndex = (int)request.GetLong("deck_index");
			JsonElement leagueRow;
			if (!TryGetLeagueRow(player.ColosseumTemplateId, league.Index, out leagueRow) || !IsDeckAllowed(DeckCards(player, deckIndex), leagueRow))
			{
				return new ApiReply(ERR_COLOSSEUM_BADREQUEST, player.PlayerId, player.SessionId);
			}
			player.ColosseumDeckIndex = deckIndex;
			ApiReply reply = Reply(player);
			reply.Add("RocDeckList", BuildDeckListRecord(player));
			reply.Add("RocCardList", BuildCardListRecord(player));
			return reply;
		}

		private ApiReply ColosseumBattle(Player player, ApiRequest request)
		{
			PlayerLeague league;
			uint refused = CheckJoinedLeague(player, request, out league);
			if (refused != ResultCode.SUCCESS)
			{
				return new ApiReply(refused, player.PlayerId, player.SessionId);
			}
			int templateId = player.ColosseumTemplateId;
			int session = (int)request.GetLong("session_index");
			if (league.Least <= 0 || session < 0 || session >= league.Rivals.Count || league.RivalStates[session] != RIVAL_NO_BATTLE)
			{
				return new ApiReply(ERR_COLOSSEUM_BADREQUEST, player.PlayerId, player.SessionId);
			}

			List<BattleWriter.Fighter> deck = new List<BattleWriter.Fighter>();
			foreach (PlayerCard card in ColosseumDeckCards(player))
			{
				deck.Add(BattleWriter.CardFighter(m_seed, player, card));
			}
			int winner;
			List<object> battle = BattleWriter.Fight(m_seed, deck, RivalFighters(templateId, league.Index, league.Rivals[session]), out winner);
			bool won = winner == BattleWriter.SIDE_FIRST;
			if (won)
			{
				JsonElement bonus = ColosseumSection().GetProperty("rival_points");
				league.Win++;
				league.Chain++;
				player.ColosseumTotalWin++;
				AddSessionPoint(league, BONUS_TYPE_WIN, ColosseumSetting("win_point"), 1);
				AddSessionPoint(league, BONUS_TYPE_RIVAL, session < bonus.GetArrayLength() ? bonus[session].GetInt32() : 0, 1);
			}
			else
			{
				league.Lose++;
				league.Chain = 0;
				player.ColosseumTotalLose++;
				AddSessionPoint(league, BONUS_TYPE_WIN, ColosseumSetting("lose_point"), 0);
			}
			league.RivalStates[session] = won ? RIVAL_WIN : RIVAL_LOSE;
			league.Least--;
			Refresh(player);

			ApiReply reply = Reply(player);
			reply.Add("RocColosseumBattle", m_seed.BuildRecord("RocColosseumBattle", new Dictionary<string, object>
			{
				{ "Win", league.Win }, { "Lose", league.Lose }, { "Chain", league.Chain }, { "Least", league.Least },
				{ "Result", won ? BATTLE_RESULT_WIN : BATTLE_RESULT_LOSE },
				{ "TotalWinCount", player.ColosseumTotalWin }, { "TotalLoseCount", player.ColosseumTotalLose },
			}));
			if (league.Least == 0)
			{
				reply.Add("RocColosseumSession", BuildSessionRecord(player, templateId, league));
			}
			reply.Add("RocBattle", battle);
			return reply;
		}

		private ApiReply ColosseumRanking(Player player, ApiRequest request)
		{
			int templateId = (int)request.GetLong("colosseum_template_id");
			int leagueIndex = (int)request.GetLong("league_index");
			if (leagueIndex < 0)
			{
				PlayerLeague joined = JoinedLeague(player, templateId);
				leagueIndex = joined != null ? joined.Index : LastLeagueIndex(templateId);
			}
			List<Contender> contenders = LeagueContenders(templateId, leagueIndex);
			int playerRank = contenders.FindIndex(contender => contender.Player == player) + 1;
			int pageMax = Math.Max(1, (contenders.Count + RANKING_PAGE_ROWS - 1) / RANKING_PAGE_ROWS);
			int page = (int)request.GetLong("page_index");
			if (page == 0)
			{
				page = playerRank > 0 ? (playerRank - 1) / RANKING_PAGE_ROWS + 1 : 1;
			}
			page = Math.Max(1, Math.Min(page, pageMax));

			List<object> rows = new List<object>();
			for (int i = (page - 1) * RANKING_PAGE_ROWS; i < contenders.Count && i < page * RANKING_PAGE_ROWS; i++)
			{
				Contender contender = contenders[i];
				rows.Add(m_seed.BuildRecord("RocColosseumRanking", new Dictionary<string, object>
				{
					{ "Rank", i + 1 }, { "Point", contender.Point }, { "PlayerId", contender.PlayerId }, { "PlayerName", contender.Name },
					{ "Icon", contender.Icon },
				}));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocColosseumRankingList", m_seed.BuildRecord("RocColosseumRankingList", new Dictionary<string, object>
			{
				{ "LeagueIndex", leagueIndex }, { "PageIndex", page }, { "PageMax", pageMax }, { "PlayerRank", playerRank }, { "RankingList", rows },
			}));
			return reply;
		}

		private ApiReply IconGetList(Player player, ApiRequest request)
		{
			List<object> icons = new List<object>();
			foreach (int icon in player.Icons)
			{
				icons.Add(m_seed.BuildRecord("RocIcon", new Dictionary<string, object> { { "IconTemplateId", icon }, { "Count", 1 } }));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocIconList", m_seed.BuildRecord("RocIconList", new Dictionary<string, object> { { "IconList", icons } }));
			return reply;
		}

		private ApiReply IconSet(Player player, ApiRequest request)
		{
			int icon = (int)request.GetLong("icon_template_id");
			if (!player.Icons.Contains(icon))
			{
				return new ApiReply(ERR_ICON_BADREQUEST, player.PlayerId, player.SessionId);
			}
			player.Values["PlayerIcon"] = icon;
			return Reply(player, "RocPlayerSync", "RocPlayerStatus");
		}

		/// <summary>Adds a battle's points of a bonus type to the session (and the league), and value to the wins behind them.</summary>
		private static void AddSessionPoint(PlayerLeague league, int type, int point, int value)
		{
			int had;
			league.SessionPoints[type] = (league.SessionPoints.TryGetValue(type, out had) ? had : 0) + point;
			league.SessionValues[type] = (league.SessionValues.TryGetValue(type, out had) ? had : 0) + value;
			league.Point += point;
		}

		/// <summary>The RocColosseumSession of a session that is over: its points by bonus type, the league's points, the new rank.</summary>
		private List<object> BuildSessionRecord(Player player, int templateId, PlayerLeague league)
		{
			List<object> points = new List<object>();
			int gained = 0;
			foreach (KeyValuePair<int, int> point in league.SessionPoints)
			{
				gained += point.Value;
				points.Add(m_seed.BuildRecord("RocColosseumPoint", new Dictionary<string, object>
				{
					{ "Type", point.Key }, { "Value", league.SessionValues[point.Key] }, { "Point", point.Value },
				}));
			}
			return m_seed.BuildRecord("RocColosseumSession", new Dictionary<string, object>
			{
				{ "GainPoint", gained }, { "TotalGainPoint", league.Point }, { "PointList", points }, { "Rank", LeagueRank(templateId, league.Index, player) },
			});
		}

		/// <summary>
		/// SUCCESS while the request's colosseum runs and takes battles; ERR_COLOSSEUM_CLOSED when it does not run (or is
		/// another), ERR_COLOSSEUM_PROCESS at its half time.
		/// </summary>
		private uint CheckColosseumOpen(Player player, ApiRequest request, out JsonElement colosseum)
		{
			if (!TryGetRunningColosseum(out colosseum) || ColosseumInt(colosseum, "colosseum_template_id") != request.GetLong("colosseum_template_id"))
			{
				return ERR_COLOSSEUM_CLOSED;
			}
			return ColosseumState(colosseum) == COLOSSEUM_HALF_TIME ? ERR_COLOSSEUM_PROCESS : ResultCode.SUCCESS;
		}

		/// <summary>
		/// SUCCESS with the player's league when the request's colosseum takes battles (CheckColosseumOpen) and its
		/// league_index is the league the player has joined; else CheckColosseumOpen's refusal or ERR_COLOSSEUM_BADREQUEST.
		/// </summary>
		private uint CheckJoinedLeague(Player player, ApiRequest request, out PlayerLeague league)
		{
			JsonElement colosseum;
			uint refused = CheckColosseumOpen(player, request, out colosseum);
			league = refused == ResultCode.SUCCESS ? JoinedLeague(player, ColosseumInt(colosseum, "colosseum_template_id")) : null;
			if (refused == ResultCode.SUCCESS && (league == null || league.Index != request.GetLong("league_index")))
			{
				return ERR_COLOSSEUM_BADREQUEST;
			}
			return refused;
		}

		/// <summary>Starts a session of the league: its battles, the league's rivals in Tm_colosseum_rival order, no points yet.</summary>
		private void StartSession(PlayerLeague league, int templateId)
		{
			league.Least = ColosseumSetting("session_battles");
			league.Win = 0;
			league.Lose = 0;
			league.SessionPoints.Clear();
			league.SessionValues.Clear();
			league.Rivals.Clear();
			league.RivalStates.Clear();
			foreach (JsonElement rival in TableRows("Tm_colosseum_rival", "colosseum_template_id", templateId))
			{
				if (GetInt("Tm_colosseum_rival", rival, "league_index") == league.Index)
				{
					league.Rivals.Add(GetInt("Tm_colosseum_rival", rival, "rival_index"));
					league.RivalStates.Add(RIVAL_NO_BATTLE);
				}
			}
		}

		/// <summary>
		/// Whether a deck may fight in a league: a deck of card_count_min (0: 1) to card_count_max (0: 10) cards, one card a
		/// template when card_same, each card's level within card_level_start and card_level_end (0: no bound).
		/// </summary>
		private bool IsDeckAllowed(List<PlayerCard> cards, JsonElement leagueRow)
		{
			int min = LeagueInt(leagueRow, "card_count_min");
			int max = LeagueInt(leagueRow, "card_count_max");
			if (cards.Count < (min == 0 ? 1 : min) || cards.Count > (max == 0 ? 10 : max))
			{
				return false;
			}
			HashSet<int> templates = new HashSet<int>();
			int levelStart = LeagueInt(leagueRow, "card_level_start");
			int levelEnd = LeagueInt(leagueRow, "card_level_end");
			foreach (PlayerCard card in cards)
			{
				if ((LeagueInt(leagueRow, "card_same") > 0 && !templates.Add(card.TemplateId))
					|| (levelStart > 0 && card.Level < levelStart) || (levelEnd > 0 && card.Level > levelEnd))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The player's league of the colosseum; null when the player has joined none of it.</summary>
		private static PlayerLeague JoinedLeague(Player player, int templateId)
		{
			return player.ColosseumTemplateId == templateId ? player.League : null;
		}

		/// <summary>
		/// A league as the player stands in it: joined; closed while the player is in another league of the colosseum or the
		/// player's level is outside player_level_start and player_level_end (0: no bound); else open.
		/// </summary>
		private int LeagueState(Player player, int templateId, JsonElement leagueRow)
		{
			PlayerLeague joined = JoinedLeague(player, templateId);
			if (joined != null)
			{
				return joined.Index == LeagueInt(leagueRow, "league_index") ? LEAGUE_JOIN_ENTRY_ENABLE : LEAGUE_ENTRY_DISABLE;
			}
			long level = Convert.ToInt64(player.Get("Level"));
			int levelStart = LeagueInt(leagueRow, "player_level_start");
			int levelEnd = LeagueInt(leagueRow, "player_level_end");
			return (levelStart > 0 && level < levelStart) || (levelEnd > 0 && level > levelEnd) ? LEAGUE_ENTRY_DISABLE : LEAGUE_ENTRY_ENABLE;
		}

		/// <summary>The RocColosseum of the running colosseum, with each league (RocColosseumLeague) as the player stands in it.</summary>
		private List<object> BuildColosseumRecord(Player player, JsonElement colosseum)
		{
			int templateId = ColosseumInt(colosseum, "colosseum_template_id");
			PlayerLeague joined = JoinedLeague(player, templateId);
			List<object> leagues = new List<object>();
			foreach (JsonElement row in TableRows("Tm_colosseum_league", "colosseum_template_id", templateId))
			{
				int index = LeagueInt(row, "league_index");
				PlayerLeague league = joined != null && joined.Index == index ? joined : null;
				int rank = league != null ? LeagueRank(templateId, index, player) : 0;
				leagues.Add(m_seed.BuildRecord("RocColosseumLeague", new Dictionary<string, object>
				{
					{ "ColosseumTemplateId", templateId }, { "LeagueIndex", index }, { "State", LeagueState(player, templateId, row) },
					{ "Point", league != null ? league.Point : 0 }, { "Rank", rank }, { "InterimRank", rank },
					{ "Win", league != null ? league.Win : 0 }, { "Lose", league != null ? league.Lose : 0 },
					{ "Chain", league != null ? league.Chain : 0 }, { "Least", league != null ? league.Least : 0 },
					{ "PlayerCount", LeagueContenders(templateId, index).Count },
				}));
			}
			long end = ColosseumDate(colosseum, "second_end_datetime");
			return m_seed.BuildRecord("RocColosseum", new Dictionary<string, object>
			{
				{ "ColosseumTemplateId", templateId }, { "LeastDatetime", Math.Max(0, end - UnixNow()) }, { "LeagueList", leagues },
				{ "State", ColosseumState(colosseum) },
				{ "StartDatetime", ColosseumDate(colosseum, "start_datetime") }, { "EndDatetime", ColosseumDate(colosseum, "end_datetime") },
				{ "InterimStartDatetime", ColosseumDate(colosseum, "end_datetime") },
				{ "InterimEndDatetime", ColosseumDate(colosseum, "interim_end_datetime") },
				{ "SecondStartDatetime", ColosseumDate(colosseum, "interim_end_datetime") }, { "SecondEndDatetime", end },
				{ "TotalWinCount", player.ColosseumTotalWin }, { "TotalLoseCount", player.ColosseumTotalLose },
			});
		}

		/// <summary>The session's rivals (RocColosseumRival, template users: the client reads them from Tm_colosseum_rival).</summary>
		private List<object> BuildRivalListRecord(int templateId, PlayerLeague league)
		{
			List<object> rivals = new List<object>();
			JsonElement points = ColosseumSection().GetProperty("rival_points");
			for (int i = 0; i < league.Rivals.Count; i++)
			{
				rivals.Add(m_seed.BuildRecord("RocColosseumRival", new Dictionary<string, object>
				{
					{ "SessionIndex", i }, { "PlayerId", league.Rivals[i] }, { "Average", RivalAttackAverage(templateId, league.Index, league.Rivals[i]) },
					{ "State", league.RivalStates[i] }, { "IsTemplate", 1 }, { "Point", i < points.GetArrayLength() ? points[i].GetInt32() : 0 },
				}));
			}
			return m_seed.BuildRecord("RocColosseumRivalList", new Dictionary<string, object> { { "RivalList", rivals } });
		}

		/// <summary>The average attack of a rival's cards (RocColosseumRival.Average, shown beside the rival).</summary>
		private int RivalAttackAverage(int templateId, int leagueIndex, int rivalIndex)
		{
			List<BattleWriter.Fighter> cards = RivalFighters(templateId, leagueIndex, rivalIndex);
			int total = 0;
			foreach (BattleWriter.Fighter card in cards)
			{
				total += card.Atk;
			}
			return cards.Count > 0 ? total / cards.Count : 0;
		}

		/// <summary>The cards of a template rival as they fight (its Tm_colosseum_rival_card rows; the type column is the personality; BattleWriter.CardFighter).</summary>
		private List<BattleWriter.Fighter> RivalFighters(int templateId, int leagueIndex, int rivalIndex)
		{
			const string TABLE = "Tm_colosseum_rival_card";
			List<BattleWriter.Fighter> fighters = new List<BattleWriter.Fighter>();
			foreach (JsonElement row in TableRows(TABLE, "colosseum_template_id", templateId))
			{
				if (GetInt(TABLE, row, "league_index") == leagueIndex && GetInt(TABLE, row, "rival_index") == rivalIndex)
				{
					fighters.Add(BattleWriter.CardFighter(m_seed, GetInt(TABLE, row, "card_template_id"), GetInt(TABLE, row, "type"), GetInt(TABLE, row, "level"), new int[6],
						GetInt(TABLE, row, "ability_0"), GetInt(TABLE, row, "ability_1"), GetInt(TABLE, row, "ability_2")));
				}
			}
			return fighters;
		}

		/// <summary>One of the ranking's contenders: a seed player or a player of the server.</summary>
		private class Contender
		{
			public Player Player;
			public int PlayerId;
			public string Name;
			public int Icon;
			public int Point;
		}

		/// <summary>A league's contenders by points, most first (a seed player before a player of the server on equal points).</summary>
		private List<Contender> LeagueContenders(int templateId, int leagueIndex)
		{
			List<Contender> contenders = new List<Contender>();
			JsonElement players;
			if (ColosseumSection().TryGetProperty("players", out players))
			{
				foreach (JsonElement seed in players.EnumerateArray())
				{
					if (seed.GetProperty("league").GetInt32() == leagueIndex && templateId == LastColosseumTemplateId())
					{
						contenders.Add(new Contender
						{
							PlayerId = seed.GetProperty("PlayerId").GetInt32(), Name = seed.GetProperty("PlayerName").GetString(),
							Icon = seed.GetProperty("PlayerIcon").GetInt32(), Point = seed.GetProperty("point").GetInt32(),
						});
					}
				}
			}
			foreach (Player other in m_players.Values)
			{
				PlayerLeague league = JoinedLeague(other, templateId);
				if (league != null && league.Index == leagueIndex)
				{
					contenders.Add(new Contender
					{
						Player = other, PlayerId = other.PlayerId, Name = Base64Name(other.Name),
						Icon = Convert.ToInt32(other.Get("PlayerIcon")), Point = league.Point,
					});
				}
			}
			// A stable sort: equal points keep the order above.
			return contenders.OrderByDescending(contender => contender.Point).ToList();
		}

		/// <summary>The player's rank in a league (1 the most points); 0 when the player is not in it.</summary>
		private int LeagueRank(int templateId, int leagueIndex, Player player)
		{
			return LeagueContenders(templateId, leagueIndex).FindIndex(contender => contender.Player == player) + 1;
		}

		/// <summary>The highest league index of a colosseum (-1 when it has no leagues).</summary>
		private int LastLeagueIndex(int templateId)
		{
			int last = -1;
			foreach (JsonElement row in TableRows("Tm_colosseum_league", "colosseum_template_id", templateId))
			{
				last = Math.Max(last, LeagueInt(row, "league_index"));
			}
			return last;
		}

		/// <summary>The Tm_colosseum_league row of a league; false when the colosseum has no such league.</summary>
		private bool TryGetLeagueRow(int templateId, int leagueIndex, out JsonElement leagueRow)
		{
			foreach (JsonElement row in TableRows("Tm_colosseum_league", "colosseum_template_id", templateId))
			{
				if (LeagueInt(row, "league_index") == leagueIndex)
				{
					leagueRow = row;
					return true;
				}
			}
			leagueRow = default(JsonElement);
			return false;
		}

		/// <summary>The Tm_colosseum row that runs now (from its start to its second end); false when none does.</summary>
		private bool TryGetRunningColosseum(out JsonElement colosseum)
		{
			long now = UnixNow();
			JsonElement rows;
			if (m_seed.TryGetTable("Tm_colosseum", out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					if (ColosseumDate(row, "start_datetime") <= now && now < ColosseumDate(row, "second_end_datetime"))
					{
						colosseum = row;
						return true;
					}
				}
			}
			colosseum = default(JsonElement);
			return false;
		}

		/// <summary>The template of the colosseum that started last (running or over); 0 when none has started.</summary>
		private int LastColosseumTemplateId()
		{
			long now = UnixNow();
			long latest = long.MinValue;
			int templateId = 0;
			JsonElement rows;
			if (m_seed.TryGetTable("Tm_colosseum", out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					long start = ColosseumDate(row, "start_datetime");
					if (start <= now && start > latest)
					{
						latest = start;
						templateId = ColosseumInt(row, "colosseum_template_id");
					}
				}
			}
			return templateId;
		}

		/// <summary>The colosseum's state by the clock: first half, half time, second half.</summary>
		private int ColosseumState(JsonElement colosseum)
		{
			long now = UnixNow();
			if (now < ColosseumDate(colosseum, "end_datetime"))
			{
				return COLOSSEUM_FIRST;
			}
			if (now < ColosseumDate(colosseum, "interim_end_datetime"))
			{
				return COLOSSEUM_HALF_TIME;
			}
			return now < ColosseumDate(colosseum, "second_end_datetime") ? COLOSSEUM_SECOND : COLOSSEUM_CLOSE;
		}

		/// <summary>A date column of a Tm_colosseum row in Unix seconds.</summary>
		private long ColosseumDate(JsonElement colosseum, string column)
		{
			return ColosseumClockStart() + colosseum[m_seed.GetColumn("Tm_colosseum", column)].GetInt64();
		}

		/// <summary>The server clock the colosseum's dates count from: the clock when first asked.</summary>
		private long ColosseumClockStart()
		{
			lock (m_lock)
			{
				if (m_colosseumClockStart == long.MinValue)
				{
					m_colosseumClockStart = UnixNow();
				}
				return m_colosseumClockStart;
			}
		}

		/// <summary>A Unix time as the client's Tm_colosseum dates hold it: the Japan time's yyyyMMddHHmmss digits read as hexadecimal.</summary>
		private static ulong ToDecimal20(long unixSeconds)
		{
			string digits = DateTimeOffset.FromUnixTimeSeconds(unixSeconds + JST_OFFSET_SECONDS).UtcDateTime.ToString("yyyyMMddHHmmss");
			return Convert.ToUInt64(digits, 16);
		}

		private int ColosseumInt(JsonElement colosseum, string column)
		{
			return GetInt("Tm_colosseum", colosseum, column);
		}

		private int LeagueInt(JsonElement league, string column)
		{
			return GetInt("Tm_colosseum_league", league, column);
		}

		/// <summary>A number of the seed's colosseum section.</summary>
		private int ColosseumSetting(string name)
		{
			return ColosseumSection().GetProperty(name).GetInt32();
		}

		private JsonElement ColosseumSection()
		{
			JsonElement section;
			if (!m_seed.TryGetSection("colosseum", out section))
			{
				throw new System.IO.InvalidDataException("seed: no colosseum section");
			}
			return section;
		}
	}
}
