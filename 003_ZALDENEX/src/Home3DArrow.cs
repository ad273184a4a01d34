/*
 * Turns a child icon over a home-map building into a tappable quest or campaign arrow. Init
 * attaches it under the given parent and adds an invisible NGUI button whose click sends Btn to
 * this object. It then sets the icon's look from the building state, and SetState later activates
 * the building for a matching mission in progress. The comparison methods let callers detect icons
 * for the same quest, the same spot, or a higher building state. Btn passes the building to
 * SceneHome.StartMission.
 */
using UnityEngine;

//-----------------------------------------------
// Homeシーンの建物に表示されるアイコン.
//-----------------------------------------------
public class Home3DArrow : MonoBehaviour
{
	private SceneHome m_SceneHome;
	private QuestBuildingInfo m_BuildingInfo;
	private BoxCollider m_Collider;
	/// <summary>
	/// アイコンの初期化.
	/// </summary>
	public void Init( SceneHome sceneHome, GameObject parent, QuestBuildingInfo buildingInfo, Vector3 pos )
	{
		// 親座標にくっつける.
		m_SceneHome		= sceneHome;
		m_BuildingInfo	= buildingInfo;

 		m_BuildingInfo.InitState();
		ParentChild.MakeParentChild( parent, this.gameObject, pos );

		// UIボタンスクリプト.
		UISprite uiSprite = gameObject.AddComponent<UISprite>();
		uiSprite.enabled	= false;

		// The collider starts disabled and only SetBuildingMode enables it, for an active
		// building, so the button reacts only once the building is active.
		m_Collider = gameObject.AddComponent<BoxCollider>();
		m_Collider.size		= new Vector3( 20f, 20f, 20f );
		m_Collider.isTrigger= true;
		m_Collider.enabled	= false;
		UIButton btn = gameObject.AddComponent<UIButton>();
		btn.enabled			= true;
		UIButtonMessage msg = gameObject.AddComponent<UIButtonMessage>();
		msg.target			= gameObject;
		msg.functionName	= "Btn";

		// スケールも追加してみる.
		UIButtonScale scale =  gameObject.AddComponent<UIButtonScale>();
		scale.hover			= Vector3.one;
		// Grows the icon to 110% while it is pressed.
		scale.pressed		= new Vector3( 1.1f, 1.1f, 1.1f ); 
		scale.tweenTarget	= transform;


		SetBuildingMode(m_BuildingInfo);
    }

	/// <summary>
	/// 受注状況に応じて状態を更新する.
	/// </summary>
	public bool SetState(QuestInfo info)
	{
		// Returns true only when this call activates the building: the quest must be a mission
		// whose dungeon ID equals this building's ID, the building must not already be active, and
		// the quest state must be eExec or eTimerOver; any other case leaves the icon untouched
		// and returns false.
		if(info.Type != QuestDefine.EType.eMission)
		{
			return false;
		}
		if(info.Mission_DumgeonID != m_BuildingInfo.ID )
		{
			return false;
		}

		// 消えていたら復活しないようにする.
		if ( m_BuildingInfo.State == QuestDefine.EBuildingState.eActive )
		{
			return false;
		}
		// States ordered at or before eOrder count as not yet accepted.
		if( info.QuestState <= QuestDefine.EState.eOrder )
		{
			// 受注前.
			return false;
		}

		if( info.QuestState == QuestDefine.EState.eExec || info.QuestState == QuestDefine.EState.eTimerOver )
		{
			// 受注後.
			m_BuildingInfo.Active( info );
		}
		else
		{
			// 完了はクエストリストから除外するのでここには来ない想定.
			return false;
		}
		SetBuildingMode(m_BuildingInfo);

		return true;
	}

	/// <summary>
	/// 同じものかの判定.
	/// </summary>
	public bool IsSame( QuestInfo other )
	{
		// A match needs equal campaign flags and equal IDs, so a campaign quest and a normal quest
		// with the same ID differ.
		if( other == null || m_BuildingInfo == null || m_BuildingInfo.QstInfo == null)
		{
			return false;
		}
		// IDを調べる.
		if( other.IsCampaign != m_BuildingInfo.QstInfo.IsCampaign )
		{
			return false;
		}
		return (other.ID == m_BuildingInfo.QstInfo.ID);
	}

	/// <summary>
	/// 開かれているかどうか.
	/// </summary>
	public bool IsActive()
	{
		return (m_BuildingInfo.State == QuestDefine.EBuildingState.eActive);
	}

	/// <summary>
	/// キャンペーンのものかどうか.
	/// </summary>
	public bool IsCampaign()
	{
		return m_BuildingInfo.QstInfo.IsCampaign;
	}

	/// <summary>
	/// クエストのIDを返す.
	/// </summary>
	public int QuestID()
	{
		return m_BuildingInfo.QstInfo.SeanarioID;
	}

	/// <summary>
	/// 重複判定.
	/// </summary>
	public bool IsDuplicatePoint( QuestBuildingInfo otherInfo )
	{
		// Two icons clash only when they are for different quests, or either has no quest, and
		// they share both the city ID and the building ID.
		if( m_BuildingInfo == null || otherInfo == null )
		{
			return false;
		}

		// 同じクエストならfalse.
		if( m_BuildingInfo.QstInfo != null && otherInfo.QstInfo != null )
		{
			if( m_BuildingInfo.QstInfo.ID == otherInfo.QstInfo.ID )
			{
				return false;
			}
		}

		// 同一の地域の時、同一IDなら重複判定する.
		if( m_BuildingInfo.CityID != otherInfo.CityID )
		{
			return false;
		}
		if( m_BuildingInfo.ID != otherInfo.ID )
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 上書き判定.
	/// </summary>
	public bool IsOverride( QuestBuildingInfo otherInfo )
	{
		// Apart from the same quest, the other building overrides this one when its state enum
		// value is higher.
		if( m_BuildingInfo == null || otherInfo == null )
		{
			return false;
		}

		// 同じクエストならfalse.
		if( m_BuildingInfo.QstInfo != null && otherInfo.QstInfo != null )
		{
			if( m_BuildingInfo.QstInfo.ID == otherInfo.QstInfo.ID )
			{
				return false;
			}
		}
		return (m_BuildingInfo.State < otherInfo.State );
	}

	private void SetBuildingMode( QuestBuildingInfo info )
	{
		// eNoApp hides the icon and returns before the arrows are touched; eNoActive hides it but
		// still picks the grayed-out animation, since the collider is off; eActive shows it and
		// enables the collider, which selects the active animation. The children "quest_arrow" and
		// "champaign_arrow" must exist.
		switch( info.State )
		{
		case QuestDefine.EBuildingState.eNoApp:
			this.gameObject.SetActive(false);
			return;
		case QuestDefine.EBuildingState.eNoActive:
			this.gameObject.SetActive(false);
			break;
		case QuestDefine.EBuildingState.eActive:
			this.gameObject.SetActive(true);
			m_Collider.enabled = true;
			break;
		}

		var questArrow	= transform.FindChild("quest_arrow").gameObject;
		var champeinSign= transform.FindChild("champaign_arrow").gameObject;

		if( info.QstInfo != null && info.QstInfo.IsCampaign )
		{
			// キャンペーン.
			questArrow.SetActive(false);
			champeinSign.SetActive(true);
			SetAnim( champeinSign, m_Collider.enabled ? "Champaign_arrow_anim_active" : "Champaign_arrow_anim_gryout" );
		}
		else
		{
			// クエスト.
			champeinSign.SetActive(false);
			questArrow.SetActive(true);
			SetAnim( questArrow, m_Collider.enabled ? "Quest_arrow_anim_active" : "Quest_arrow_anim_grayout" );
		}
	}
	private void SetAnim( GameObject obj, string animName ) 
	{
		Animation an = obj.GetComponent<Animation>();

		// StopAll stops any other clip on this Animation first, so the active and grayed-out clips
		// never play together.
		an.Play( animName, PlayMode.StopAll );
	}

	/*********************************************************************/

	public void Btn()
	{
		// Called by name from the UIButtonMessage added in Init when the icon is clicked.
		m_SceneHome.StartMission( m_BuildingInfo );
	}
}
