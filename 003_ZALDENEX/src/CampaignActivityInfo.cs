using ZALDENEX.Net;

/// <summary>
/// One entry of the campaign team's activity log: who did what for which quest, as a line for
/// the recent-news ticker.
/// </summary>
public class CampaignActivityInfo
{
	public int PlayerId { get; private set; }
	public string PlayerName { get; private set; }
	public int CampaignQuestId { get; private set; }
	public bool IsClear { get; private set; }
	public ulong RegisterDate { get; private set; }

	/// <summary>
	/// The ticker line.
	/// </summary>
	public string Text { get; private set; }

	public CampaignActivityInfo(RocCampaignActivity roc)
	{
		PlayerId = roc.TargetPlayerId;
		// The server sends the name as UTF-8 in Base64, as in the other players' records.
		PlayerName = ZALDENEXNetAPI.UTF8Base64ToString(roc.TargetPlayerName);
		CampaignQuestId = roc.CampaignQuestId;
		IsClear = roc.IsClear != 0;
		RegisterDate = roc.RegisterDate;
		Text = Localization.Localize(IsClear ? "CAMPAIGN_ACTIVITY_CLEAR" : "CAMPAIGN_ACTIVITY_PROGRESS", PlayerName);
	}
}
