using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The campaign running now and the player's part in it: its period and state, the player's
/// entry and team, the campaign quests, and the team's activity.
/// </summary>
public class PlayerCampaignInfo
{
	/// <summary>
	/// The team's activity: the log shown in the news ticker and the team menu list.
	/// </summary>
	public class ActivityInfo
	{
		/// <summary>
		/// Log entries fetched at a time.
		/// </summary>
		public const int LOG_NUM = 10;

		readonly List<CampaignActivityInfo> m_Log = new List<CampaignActivityInfo>();
		readonly List<CampaignActivityInfo> m_List = new List<CampaignActivityInfo>();

		public int TotalLogCount { get; private set; }

		/// <summary>
		/// The i-th log entry, null past the end.
		/// </summary>
		public CampaignActivityInfo GetInfo(int i)
		{
			return (i >= 0 && i < m_Log.Count) ? m_Log[i] : null;
		}

		/// <summary>
		/// Fetches the newest log entries.
		/// </summary>
		public void RequestLog(Action<bool> didLoad)
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetActivityLog(0, LOG_NUM, didLoad);
		}

		public void UpdateFrom(bool isLog, RocCampaignActivityList o)
		{
			List<CampaignActivityInfo> list = isLog ? m_Log : m_List;
			list.Clear();
			if (isLog) TotalLogCount = o.TotalActivityCount;
			if (o.CampaignActivityList == null) return;
			foreach (RocCampaignActivity roc in o.CampaignActivityList)
			{
				list.Add(new CampaignActivityInfo(roc));
			}
		}

		public void Clear()
		{
			m_Log.Clear();
			m_List.Clear();
			TotalLogCount = 0;
		}
	}

	/// <summary>
	/// First story event ID of the campaign block; each campaign has an opening and an ending event.
	/// </summary>
	public const int CAMPAIGN_EVENT_ID_BASE = 0x8000;

	readonly List<CampaignQuestInfo> m_Quests = new List<CampaignQuestInfo>();
	readonly List<CampaignTeamMemberInfo> m_Members = new List<CampaignTeamMemberInfo>();
	RocCampaign m_Campaign = null;

	public ActivityInfo Activity { get; private set; }

	public bool IsExist { get { return m_Campaign != null && m_Campaign.CampaignTemplateId != 0; } }
	public int TemplateID { get { return m_Campaign != null ? m_Campaign.CampaignTemplateId : 0; } }
	public CampaignDefine.EState State { get { return m_Campaign != null ? (CampaignDefine.EState)m_Campaign.EventState : CampaignDefine.EState.eClose; } }
	public CampaignDefine.EPlayerState PlayerState { get { return m_Campaign != null ? (CampaignDefine.EPlayerState)m_Campaign.PlayerState : CampaignDefine.EPlayerState.eNone; } }
	public int TeamIndex { get; private set; }
	public bool IsStartRead { get { return m_Campaign != null && m_Campaign.IsStartRead != 0; } }
	public bool IsCloseRead { get { return m_Campaign != null && m_Campaign.IsCloseRead != 0; } }
	public ulong StartDateTime { get { return m_Campaign != null ? m_Campaign.StartDatetime : 0; } }
	public ulong EndDateTime { get { return m_Campaign != null ? m_Campaign.EndDatetime : 0; } }

	/// <summary>
	/// True for a one-player campaign, false for a team one.
	/// </summary>
	public bool IsSingle
	{
		get
		{
			Tm_campaign_list tm = IsExist ? ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignList(TemplateID) : null;
			return tm == null || tm.type == (int)CampaignDefine.ECampaignType.SINGLE;
		}
	}

	/// <summary>
	/// Story events played when the campaign opens and when it closes.
	/// </summary>
	public int EventID1 { get { return CAMPAIGN_EVENT_ID_BASE + TemplateID * 2; } }
	public int EventID2 { get { return CAMPAIGN_EVENT_ID_BASE + TemplateID * 2 + 1; } }

	public bool IsComplete { get; private set; }
	public bool IsCompleteRead { get; private set; }

	public void Init()
	{
		Activity = new ActivityInfo();
		Clear();
	}

	public void Dispose()
	{
		Clear();
	}

	/// <summary>
	/// Forgets the campaign, e.g. when none is running.
	/// </summary>
	public void Clear()
	{
		m_Campaign = null;
		m_Quests.Clear();
		m_Members.Clear();
		Activity.Clear();
		TeamIndex = 0;
		IsComplete = false;
		IsCompleteRead = false;
	}

	/// <summary>
	/// True once the player was put in a team.
	/// </summary>
	public bool IsTeamMaked()
	{
		return PlayerState == CampaignDefine.EPlayerState.eStart && TeamIndex > 0;
	}

	public string GetTeamName()
	{
		return Localization.Localize("CAMPAIGN_TEAM_NAME_" + TeamIndex.ToString("00"));
	}

	/// <summary>
	/// The team's members as the last team read (campaign_get_team) sent them, with their counts in
	/// its quest.
	/// </summary>
	public CampaignTeamMemberInfo[] GetTeamMemberList()
	{
		return m_Members.ToArray();
	}

	public CampaignQuestInfo[] GetQuestList()
	{
		return m_Quests.ToArray();
	}

	/// <summary>
	/// The campaign quests as a list the quest lists of home are merged into.
	/// </summary>
	public System.Collections.ArrayList GetAllQuestAry()
	{
		return new System.Collections.ArrayList(m_Quests);
	}

	public CampaignQuestInfo GetQuestInfo(int questId)
	{
		return m_Quests.Find(q => q.ID == questId);
	}

	public CampaignQuestInfo GetExecQuestByType(QuestDefine.EType type)
	{
		return m_Quests.Find(q => q.Type == type && q.QuestState == QuestDefine.EState.eExec);
	}

	/// <summary>
	/// The running quest of the type, else its cleared one.
	/// </summary>
	public CampaignQuestInfo GetRecievedQuestByType(QuestDefine.EType type)
	{
		CampaignQuestInfo exec = GetExecQuestByType(type);
		if (exec != null) return exec;
		return m_Quests.Find(q => q.Type == type && q.QuestState == QuestDefine.EState.eClear);
	}

	public CampaignQuestInfo GetActiveQuestByType(QuestDefine.EType type)
	{
		return m_Quests.Find(q => q.Type == type && q.isActive);
	}

	/// <summary>
	/// Fetches the team menu's activity list.
	/// </summary>
	public void RequestActivity(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetActivityList(didLoad);
	}

	public void UpdateFrom(RocCampaign o)
	{
		if (o == null) return;
		if (m_Campaign != null && m_Campaign.CampaignTemplateId != o.CampaignTemplateId)
		{
			m_Quests.Clear();
			Activity.Clear();
		}
		m_Campaign = o;
		TeamIndex = o.TeamIndex;
	}

	public void UpdateFrom(RocCampaignQuestList o)
	{
		if (o == null) return;
		IsComplete = o.IsComplete != 0;
		IsCompleteRead = o.IsCompleteRead != 0;
		if (o.CampaignQuestList == null) return;
		foreach (RocCampaignQuest quest in o.CampaignQuestList)
		{
			UpdateFrom(quest);
		}
	}

	public void UpdateFrom(RocCampaignQuest o)
	{
		if (o == null) return;
		CampaignQuestInfo info = GetQuestInfo(o.CampaignQuestId);
		if (info != null)
		{
			info.UpdateFrom(o);
		}
		else
		{
			m_Quests.Add(new CampaignQuestInfo(o));
		}
	}

	public void UpdateFrom(RocCampaignTeam o)
	{
		if (o == null) return;
		TeamIndex = o.TeamIndex;
		m_Members.Clear();
		if (o.MemberList == null) return;
		foreach (RocCampaignTeamMember roc in o.MemberList)
		{
			CampaignTeamMemberInfo member = new CampaignTeamMemberInfo();
			member.UpdateFrom(roc);
			m_Members.Add(member);
		}
	}

	public void UpdateFrom(bool isLog, RocCampaignActivityList o)
	{
		if (o == null) return;
		Activity.UpdateFrom(isLog, o);
	}
}
