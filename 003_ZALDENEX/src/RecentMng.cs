using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// Recent news of the player's circle (cards friends got, cheers) for the news ticker, and which
/// arena and campaign are running now.
/// </summary>
public class RecentMng
{
	readonly List<RecentInfo> m_List = new List<RecentInfo>();

	/// <summary>
	/// The arena running now, 0 when none.
	/// </summary>
	public int ArenaId { get; private set; }

	/// <summary>
	/// The arena that ran last.
	/// </summary>
	public int LastArenaId { get; private set; }

	/// <summary>
	/// The campaign running now, 0 when none.
	/// </summary>
	public int CampaignId { get; private set; }

	public bool isArena { get { return ArenaId != 0; } }
	public bool isCampaign { get { return CampaignId != 0; } }

	public void Init()
	{
		Clear();
		ArenaId = 0;
		LastArenaId = 0;
		CampaignId = 0;
	}

	public void Dispose()
	{
		Clear();
	}

	void Clear()
	{
		foreach (RecentInfo info in m_List) info.Dispose();
		m_List.Clear();
	}

	/// <summary>
	/// The i-th news entry, null past the end.
	/// </summary>
	public RecentInfo GetRecentInfo(int i)
	{
		return (i >= 0 && i < m_List.Count) ? m_List[i] : null;
	}

	/// <summary>
	/// The newest cheer news, empty when there is none.
	/// </summary>
	public string GetCheerText()
	{
		RecentInfo cheer = m_List.Find(i => i.Type == RecentInfo.ERecent.eCheer);
		return cheer != null ? cheer.PerfectText : string.Empty;
	}

	public void RequestGetList(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Recent.RequestGetList(didLoad);
	}

	public void UpdateFrom(RocRecentList o)
	{
		if (o == null) return;
		Clear();
		if (o.RecentList == null) return;
		foreach (RocRecent roc in o.RecentList) m_List.Add(new RecentInfo(roc));
	}

	public void UpdateFrom(RocPlayerAsync o)
	{
		if (o == null) return;
		ArenaId = o.ColosseumTemplateId;
		LastArenaId = o.LastColosseumTemplateId;
		CampaignId = o.CampaignTemplateId;
	}
}
