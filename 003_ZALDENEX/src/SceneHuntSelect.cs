using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Hunting-ground selection scene ("HuntSelectV2"): shows the grounds through SceneHuntSelectView
/// and starts the hunt of the chosen ground and course, or leaves for the screens that clear a
/// holding limit.
/// </summary>
public class SceneHuntSelect : SceneHomeBase
{
	[SerializeField]
	private SceneHuntSelectView m_View;

	private SceneHuntSelectModel m_Model;

	/// <summary>
	/// Fetches the grounds (hunt_get_list); didLoad runs once they are there.
	/// </summary>
	public static void GoHuntSelect( Action didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntGetList( ( bool success ) =>
		{
			if( success && didLoad != null )
			{
				didLoad();
			}
		});
	}

	private void Start()
	{
		if( m_View == null )
		{
			m_View = GetComponentInChildren<SceneHuntSelectView>();
		}
		m_Model = SceneHuntSelectModel.Instantiate();
		m_View.Init( m_Model, OnReturn, OnSelected );
		m_View.WelcomEvent(
			() => ScenePay.GoToScenePay( null ),
			() => SetNextScene( Define.EScene.eZombieSelect ),
			() => SetNextScene( Define.EScene.eZombieSelect ),
			() => GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList( ( bool success ) => { if( success ) { GameMng.Inst.isScrapScene = false; SetNextScene( Define.EScene.eEquip ); } } ),
			() => GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList( ( bool success ) => { if( success ) { GameMng.Inst.isEquipScrapScene = true; SetNextScene( Define.EScene.eEquip ); } } ),
			() => ScenePay.GoToScenePay( null ),
			( QuestInfo quest ) => SetNextScene( Define.EScene.eQuest ) );
		m_View.StartMonitorQuest( () => SetNextScene( Define.EScene.eHome ) );
		AppMng.Inst.ManualFadeInAndLoadingS();
	}

	/// <summary>
	/// The ground in focus is forgotten (the hunt select screen switched between usual and extra
	/// grounds).
	/// </summary>
	public static void ResetSelectedHuntAreaIndex()
	{
		SceneHuntSelectModel.ResetFocusHuntId();
	}

	/// <summary>
	/// A stage button (HSStageBtnOpen) was pressed: its ground is selected and its course window
	/// opens.
	/// </summary>
	public void PressStageBtn( int idx )
	{
		HuntStageInfo info = GameMng.Inst.HuntInfo.GetHuntStageInfo( idx );
		if( info != null )
		{
			m_View.callbackOnSelected( info.HuntID );
		}
	}

	/// <summary>
	/// The event stage button (HSStageBtnEvent) was pressed: the open event ground is selected.
	/// </summary>
	public void PressStageEventBtn()
	{
		HuntStageInfo info = GameMng.Inst.HuntInfo.GetActiveEventHuntStageInfo();
		if( info != null )
		{
			m_View.callbackOnSelected( info.HuntID );
		}
	}

	/// <summary>
	/// A course button (HSUICourseBtn, index of HSUICourseBtnMng.ETicket) was pressed for the ground
	/// in focus: the normal buttons take the normal course (on an event ground its event ticket), the
	/// special ones the upper course (on an event ground the one the player's coins allow).
	/// </summary>
	public void PressCourseBtn( int idx )
	{
		HuntStageInfo info = GameMng.Inst.HuntInfo.FindHuntStageInfo( m_Model.GetFocusHuntId() );
		if( info == null )
		{
			return;
		}
		ServerDefine courseType = info.isLimited ? ServerDefine.HUNT_USETYPE_EVENTTICKET : SceneHuntSelectModel.GetNCourseType();
		if( idx >= (int)HSUICourseBtnMng.ETicket.eSpecial )
		{
			courseType = info.isLimited ? info.GetSpecialCourseTypeInEvent( m_Model.Coin ) : SceneHuntSelectModel.GetSpCourseType();
		}
		OnSelected( info, courseType );
	}

	protected override void SetNextScene( Define.EScene scene )
	{
		AppMng.Inst.SetNextScene( scene, 0.3f, 0.1f, 0.3f, null, false );
	}

	private void OnReturn()
	{
		SetNextScene( Define.EScene.eHome );
	}

	/// <summary>
	/// The player confirmed a ground and course: the tutorial step, hunt_start with the course's ticket, then the hunt.
	/// </summary>
	private void OnSelected( HuntStageInfo info, ServerDefine courseType )
	{
		m_View.ConfirmEntry( info, courseType, () =>
		{
			int itemIndex = 0;
			Tm_hunt_ticket_list ticket = info.GetHuntTicket( courseType );
			if( ticket != null )
			{
				ItemInfo item = GameMng.Inst.PlayerInfo.Value.Item.FindItem( ticket.ticket_template_id );
				if( item != null )
				{
					itemIndex = item.ItemIndex;
				}
			}
			GameMng.Inst.HuntInfo.RequestHuntStart( info.HuntID, courseType, itemIndex, ( bool success, ServerResultCode code ) =>
			{
				if( !success )
				{
					if( code == ServerResultCode.ERR_HUNT_PLAY_LIMIT_OVER )
					{
						m_View.DisplayFailedEntry_PlayCount();
					}
					else
					{
						m_View.DisplayFailedEntry( info, courseType );
					}
					return;
				}
				HRQuestCheck.Open();
				GameMng.Inst.HuntInfo.SetCourse( courseType );
				GameMng.Inst.HuntInfo.HuntStart( info.HuntID );
				SaveAtlasLoader( PrefabRoot.UIHuntScoop, () =>
				{
					SaveAtlasLoader( PrefabRoot.UIHuntGimmickScoop, () =>
					{
						SetNextScene( Define.EScene.eHunt );
					});
				});
			});
		});
	}
}
