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
			() => GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList( ( bool success ) => { if( success ) SetNextScene( Define.EScene.eEquip ); } ),
			() => GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList( ( bool success ) => { if( success ) SetNextScene( Define.EScene.eScrap ); } ),
			() => ScenePay.GoToScenePay( null ),
			( QuestInfo quest ) => SetNextScene( Define.EScene.eQuest ) );
		m_View.StartMonitorQuest( () => SetNextScene( Define.EScene.eHome ) );
		AppMng.Inst.ManualFadeInAndLoadingS();
	}

	protected override void SetNextScene( Define.EScene scene )
	{
		AppMng.Inst.SetNextScene( scene, 0.3f, 0.1f, 0.3f, null, false );
	}

	private void OnReturn()
	{
		SceneHomeBase.GoToHome( ( bool success ) =>
		{
			if( success )
			{
				SetNextScene( Define.EScene.eHome );
			}
		});
	}

	/// <summary>
	/// The player confirmed a ground and course: hunt_start with the course's ticket, then the hunt.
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
			ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestStart( info.HuntID, courseType, itemIndex, ( bool success, ServerResultCode code ) =>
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
