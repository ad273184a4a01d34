using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The result of a multi hunt: record flag, first clear, the rewards by group and the other
/// players with what they allow (friend requests, one-time matching). Player stays null until
/// the result reply arrives.
/// </summary>
public class MultiPlayResultInfo
{
	public MultiPlayResultInfo()
	{
		m_Reward = new List<MultiPlayResultReward>[(int)MultiPlayInfo.EMultiPacketRewardType.eEnd];
		for (int i = 0; i < m_Reward.Length; i++)
		{
			m_Reward[i] = new List<MultiPlayResultReward>();
		}
	}

	private List<MultiPlayResultReward>[] m_Reward;
	private MultiPlayResultPlayer[] m_Player;
	private bool m_IsClearTimeNewRecord;
	private bool m_FirstClear;
	private bool m_IsMyFriendMax;
	private int m_FriendRequestLastCount;

	/// <summary>Rewards won, by group (MultiPlayInfo.EMultiPacketRewardType).</summary>
	public List<MultiPlayResultReward>[] Reward { get { return m_Reward; } }
	/// <summary>The other players of the party; null until the result arrives.</summary>
	public MultiPlayResultPlayer[] Player { get { return m_Player; } }
	public bool IsClearTimeNewRecord { get { return m_IsClearTimeNewRecord; } }
	public bool FirstClear { get { return m_FirstClear; } }
	/// <summary>True when the local player's friend list is full.</summary>
	public bool IsMyFriendMax { get { return m_IsMyFriendMax; } }
	/// <summary>How many friend requests may still be sent from this result.</summary>
	public int FriendRequestLastCount { get { return m_FriendRequestLastCount; } }

	/// <summary>True when some other player may be sent a friend request.</summary>
	public bool FriendRequestDialgViewOk
	{
		get
		{
			if (m_FriendRequestLastCount <= 0)
			{
				return false;
			}
			foreach (MultiPlayResultPlayer player in m_Player)
			{
				if (player.FriendState == 0 && player.FriendLimit != 1)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>Number of players the one-time matching succeeded with.</summary>
	public int OneTimematchuserCount
	{
		get
		{
			int count = 0;
			foreach (MultiPlayResultPlayer player in m_Player)
			{
				if (player.IsOnetimeMatch)
				{
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>Number of those matchings that also gave the bonus.</summary>
	public int OnetimeMatchBonus
	{
		get
		{
			int count = 0;
			foreach (MultiPlayResultPlayer player in m_Player)
			{
				if (player.IsOnetimeMatchBonus)
				{
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>
	/// Takes the result reply: rewards into their groups, the local player's own entry only for its
	/// friend limit, the others into Player.
	/// </summary>
	public void SetMultiplayResult(RocMultiplayResult roc)
	{
		m_IsClearTimeNewRecord = (roc.ClearTimeRecordFlg == 1);
		m_FirstClear = (roc.MultiplayResultFirstClearFlg == 1);
		m_FriendRequestLastCount = roc.MultiplayResultFriendLimitCnt;

		foreach (List<MultiPlayResultReward> list in m_Reward)
		{
			list.Clear();
		}
		if (roc.MultiplayResultRewardList != null)
		{
			foreach (RocMultiplayResultReward reward in roc.MultiplayResultRewardList)
			{
				m_Reward[reward.RewardType].Add(new MultiPlayResultReward(reward));
			}
		}

		m_IsMyFriendMax = false;
		List<MultiPlayResultPlayer> players = new List<MultiPlayResultPlayer>();
		if (roc.MultiplayResultPlayerList != null)
		{
			foreach (RocMultiplayResultPlayer rocPlayer in roc.MultiplayResultPlayerList)
			{
				MultiPlayResultPlayer player = new MultiPlayResultPlayer(rocPlayer);
				if (player.IsMyPlayer)
				{
					m_IsMyFriendMax = (player.FriendLimit == 1);
					continue;
				}
				players.Add(player);
			}
		}
		m_Player = players.ToArray();
	}
}
