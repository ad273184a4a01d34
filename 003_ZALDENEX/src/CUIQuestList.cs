using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quest list of the campaign: the quests still open or running (new) or those finished, one
/// button each; a tap opens the quest's panel through the scene (SceneCampaign.SetQuestInfo, which
/// marks a new quest read first). Its tabs show the new and the finished quests again
/// (SceneCampaign.SetQuestList, SetQuestClose) and its team button opens the team panel
/// (SceneCampaign.SetTeamInfo).
/// </summary>
public class CUIQuestList : CUIBase
{
	public enum EMode
	{
		eNew,
		eFinish,
	}

	private const float ROW_HEIGHT = 80f;

	private List<GameObject> m_Rows = new List<GameObject>();

	public EMode Mode { get; private set; }

	public CampaignQuestInfo[] Quests { get; private set; }

	public static CUIQuestList Open( GameObject parent, EMode mode )
	{
		CUIQuestList list = PrefabView.Open<CUIQuestList>( "Campaign/New/UI/Campaign_Quest_List" );
		ParentChild.MakeParentChild( parent, list.gameObject );
		UtilBtn.AttachBtnMes( list.transform.FindChild( "Button_New" ).gameObject, list.gameObject, "BtnNew" );
		UtilBtn.AttachBtnMes( list.transform.FindChild( "Button_Finish" ).gameObject, list.gameObject, "BtnFinish" );
		UtilBtn.AttachBtnMes( list.transform.FindChild( "Button_Team" ).gameObject, list.gameObject, "BtnTeam" );
		list.SetMode( mode, true );
		return list;
	}

	/// <summary>Shows the quests of mode; isRefresh rebuilds the rows even for the same mode.</summary>
	public void SetMode( EMode mode, bool isRefresh )
	{
		if( mode == Mode && !isRefresh && Quests != null )
		{
			gameObject.SetActive( true );
			return;
		}
		Mode = mode;
		List<CampaignQuestInfo> quests = new List<CampaignQuestInfo>();
		foreach( CampaignQuestInfo quest in GameMng.Inst.PlayerInfo.Campaign.GetAllQuestAry() )
		{
			if( IsFinished( quest ) == ( mode == EMode.eFinish ) )
			{
				quests.Add( quest );
			}
		}
		Quests = quests.ToArray();
		BuildRows();
		gameObject.SetActive( true );
	}

	private static bool IsFinished( CampaignQuestInfo quest )
	{
		switch( quest.CampaignQuestState )
		{
		case CampaignDefine.EQuestState.eClear:
		case CampaignDefine.EQuestState.eArchive:
		case CampaignDefine.EQuestState.eTimeOut:
			return true;
		}
		return false;
	}

	private void BuildRows()
	{
		foreach( GameObject row in m_Rows )
		{
			Destroy( row );
		}
		m_Rows.Clear();
		for( int i = 0; i < Quests.Length; i++ )
		{
			CampaignQuestInfo quest = Quests[i];
			GameObject row = new GameObject( "quest_" + quest.ID.ToString( "000" ) );
			row.transform.parent		= transform;
			row.transform.localScale	= Vector3.one;
			row.transform.localPosition	= new Vector3( 0f, -ROW_HEIGHT * i, 0f );
			UILabel label = row.AddComponent<UILabel>();
			label.text = LocalizeName.CampaignQuestTitle( quest.ID );
			row.AddComponent<BoxCollider>();
			UIButtonMessage button = row.AddComponent<UIButtonMessage>();
			button.target		= gameObject;
			button.functionName	= "OnQuest";
			m_Rows.Add( row );
		}
	}

	/// <summary>Opens the panel of the quest at row index.</summary>
	public void Select( int index )
	{
		if( index >= 0 && index < Quests.Length )
		{
			GameMng.Inst.ThisScene<SceneCampaign>().SetQuestInfo( Quests[index] );
		}
	}

	private void BtnNew()
	{
		GameMng.Inst.ThisScene<SceneCampaign>().SetQuestList();
	}

	private void BtnFinish()
	{
		GameMng.Inst.ThisScene<SceneCampaign>().SetQuestClose();
	}

	private void BtnTeam()
	{
		GameMng.Inst.ThisScene<SceneCampaign>().SetTeamInfo();
	}

	/// <summary>NGUI click on a row (the message comes with the row object).</summary>
	private void OnQuest( GameObject row )
	{
		Select( m_Rows.IndexOf( row ) );
	}
}
