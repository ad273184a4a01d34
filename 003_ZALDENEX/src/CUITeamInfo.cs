using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Team panel of a team campaign quest: the team's name and a row a member (the member's name and
/// count in the quest, as the last team read sent them); a tap on a row opens that member's profile
/// (SceneCampaign.SetTeamPlayerInfo). Closing it goes back to the quest list and gives the
/// information bar's buttons back.
/// </summary>
public class CUITeamInfo : CUIBase
{
	private const float ROW_HEIGHT = 80f;

	private CUIMng m_UIMng;
	private UIInfobar m_InfoBar;
	private CampaignTeamMemberInfo[] m_Members;
	private List<GameObject> m_Rows = new List<GameObject>();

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
		view.transform.FindChild( "Label_TeamName" ).GetComponent<UILabel>().text = GameMng.Inst.PlayerInfo.Campaign.GetTeamName();
		UtilBtn.AttachBtnMes( view.transform.FindChild( "Button_X" ).gameObject, view.gameObject, "BtnClose" );
		view.BuildRows();
		return view;
	}

	/// <summary>A row a member under Grid: its name and its count in the quest.</summary>
	private void BuildRows()
	{
		Transform grid = transform.FindChild( "Grid" );
		m_Members = GameMng.Inst.PlayerInfo.Campaign.GetTeamMemberList();
		for( int i = 0; i < m_Members.Length; i++ )
		{
			GameObject row = new GameObject( "member_" + i.ToString( "00" ) );
			row.transform.parent		= grid;
			row.transform.localScale	= Vector3.one;
			row.transform.localPosition	= new Vector3( 0f, -ROW_HEIGHT * i, 0f );
			row.AddComponent<UILabel>().text = m_Members[i].PlayerName;
			GameObject progress = new GameObject( "Label_Progress" );
			progress.transform.parent = row.transform;
			progress.AddComponent<UILabel>().text = m_Members[i].SetProgressNum( QuestInfo );
			row.AddComponent<BoxCollider>();
			UtilBtn.AttachBtnMes( row, gameObject, "OnMember" );
			m_Rows.Add( row );
		}
	}

	/// <summary>NGUI click on a member's row (the message comes with the row object).</summary>
	private void OnMember( GameObject row )
	{
		int index = m_Rows.IndexOf( row );
		if( index >= 0 )
		{
			GameMng.Inst.ThisScene<SceneCampaign>().SetTeamPlayerInfo( m_Members[index] );
		}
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
