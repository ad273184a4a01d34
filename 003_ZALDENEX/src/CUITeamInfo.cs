using UnityEngine;

/// <summary>
/// Team panel of a team campaign quest: the team's name and the quest; closing it goes back to
/// the quest list and gives the information bar's buttons back.
/// </summary>
public class CUITeamInfo : CUIBase
{
	private CUIMng m_UIMng;
	private UIInfobar m_InfoBar;

	public CampaignQuestInfo QuestInfo { get; private set; }

	public static CUITeamInfo Open( CUIMng uiMng, CampaignQuestInfo questInfo, UIInfobar infoBar )
	{
		CUITeamInfo view = PrefabView.Open<CUITeamInfo>( "Campaign/New/UI/Campaign_Team_Info" );
		ParentChild.MakeParentChild( uiMng.gameObject, view.gameObject );
		view.m_UIMng	= uiMng;
		view.m_InfoBar	= infoBar;
		view.QuestInfo	= questInfo;
		if( infoBar != null )
		{
			infoBar.BtnInvalid();
		}
		UILabel label = view.GetComponentInChildren<UILabel>();
		if( label != null )
		{
			label.text = GameMng.Inst.PlayerInfo.Campaign.GetTeamName();
		}
		return view;
	}

	public void BtnClose()
	{
		if( m_InfoBar != null )
		{
			m_InfoBar.BtnValid();
		}
		m_UIMng.SetNewQuestList();
	}
}
