using ZALDENEX.Net;

/// <summary>
/// One player of a finished multi hunt as the result reply gives it: who, level, friend state
/// and what the one-time matching brought.
/// </summary>
public class MultiPlayResultPlayer
{
	public MultiPlayResultPlayer(RocMultiplayResultPlayer roc)
	{
		m_PlayerId = roc.PlayerId;
		m_IconId = roc.IconId;
		m_PlayerName = ZALDENEXNetAPI.UTF8Base64ToString(roc.PlayerName);
		m_PlayerLevel = roc.PlayerLevel;
		m_FriendState = roc.FriendState;
		m_FriendLimit = roc.FriendLimitFlg;
		m_IsOnetimeMatch = (roc.OnetimeMatchFlg == 1);
		m_IsOnetimeMatchBonus = (roc.OnetimeMatchBonus == 1);
		m_IsDeathLank = (roc.IsColosseumLegend == 1);
	}

	private int m_PlayerId;
	private int m_IconId;
	private string m_PlayerName;
	private int m_PlayerLevel;
	private int m_FriendState;
	private int m_FriendLimit;
	private bool m_IsOnetimeMatch;
	private bool m_IsOnetimeMatchBonus;
	private bool m_IsDeathLank;

	public int PlayerId { get { return m_PlayerId; } }
	public int IconId { get { return m_IconId; } }
	public string PlayerName { get { return m_PlayerName; } }
	public int PlayerLevel { get { return m_PlayerLevel; } }
	/// <summary>0: not a friend, 1: request sent, 2: request received, 3: friend.</summary>
	public int FriendState { get { return m_FriendState; } }
	/// <summary>1 when this player's friend list is full (no request may be sent), else 0.</summary>
	public int FriendLimit { get { return m_FriendLimit; } }
	/// <summary>True when the one-time matching with this player succeeded.</summary>
	public bool IsOnetimeMatch { get { return m_IsOnetimeMatch; } }
	/// <summary>True when that matching also gave the bonus.</summary>
	public bool IsOnetimeMatchBonus { get { return m_IsOnetimeMatchBonus; } }
	public bool IsDeathLank { get { return m_IsDeathLank; } }
	public bool IsMyPlayer { get { return (m_PlayerId == GameMng.Inst.PlayerInfo.PlayerID); } }
}
