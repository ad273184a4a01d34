/*
 * Shows one dungeon-name label above a home-map cursor and holds both a quest name and a campaign
 * name, each resolved once in Init. HUIMissionMarkerMng calls SetDungeonName to choose the name
 * and the cursor to follow, and SetAlpha to fade the label, which starts transparent. Update then
 * moves the label along with the chosen cursor every frame.
 */
using UnityEngine;

public class HUIMissionName : MonoBehaviour
{
	private const int INVALID_ID = -1;
	private const float OFFSET_POS_Y = 80.0f;	//ダンジョン名が重なって見づらくなくならないようにオフセット値を設定しておく。

	private UILabel		m_UILabelName;
	private TweenAlpha	m_NameAlpha;
	private HUIMissionCursor	m_MissionCursor;
	private bool m_Init = false;
	private bool m_IsActive = false;
	private string m_MissionName = string.Empty;
	private string m_CampaignName = string.Empty;

	/// <summary>
	/// 初期化処理。
	/// </summary>
	public void Init( bool isActive, int missionID, int campaignID )
	{
		if ( m_Init )
		{
			return;
		}

		m_IsActive = isActive;
		// An ID of -1 or a missing table row yields an empty string, so no text shows for that
		// kind.
		m_MissionName = GetMissionName( missionID );
		m_CampaignName = GetCampaignName( campaignID );

		//ミッション名称
		m_UILabelName = gameObject.transform.FindChild( "Label_DungeonName" ).gameObject.GetComponent<UILabel>();
		m_UILabelName.text = m_MissionName;

		//アルファ用の制御を取ってきておく。
		m_NameAlpha = gameObject.AddComponent<TweenAlpha>();
		// Starts the label transparent and registers CallAlphaFinished, which disables the tween
		// when a fade ends.
		InitNameAlpha();

		m_Init = true;
	}

	/// <summary>
	/// [instance][public][alpha][set] アルファの値を変更(画面内ならアルファあり、画面外ならアルファなし)
	/// </summary>
	public void SetAlpha( bool isDisp )
	{
		// Only calls made before Init are dropped, because Init sets m_Init whatever isActive is.
		if ( ! m_Init && ! m_IsActive )
		{
			return;
		}
		if ( m_NameAlpha == null )
		{
			return;
		}

		if ( !isDisp )
		{
			// Starting from the current alpha lets a fade reverse midway without a jump. A fade
			// out takes 0.1 s and a fade in takes 0.5 s.
			m_NameAlpha.from = m_NameAlpha.alpha;
			m_NameAlpha.to = 0f;
			m_NameAlpha.duration = 0.1f;
		}
		else
		{
			m_NameAlpha.from = m_NameAlpha.alpha;
			m_NameAlpha.to = 1.0f;
			m_NameAlpha.duration = 0.5f;
		}

		m_NameAlpha.enabled = true;
		m_NameAlpha.Reset();
		m_NameAlpha.Play( true );
	}

	public void SetDungeonName( bool isCampaign, HUIMissionCursor cursor )
	{
		if ( isCampaign )
		{
			m_UILabelName.text = m_CampaignName;
		}
		else
		{
			m_UILabelName.text = m_MissionName;
		}

		m_MissionCursor = cursor;
	}
	/// <summary>
	/// 更新処理。
	/// </summary>
	void Update()
	{
		if( m_MissionCursor == null )
		{
			return;
		}

		Vector2	vInfoPos = m_MissionCursor.GetScreenPos();
		// A screen position of exactly (0, 0) leaves the label where it is.
		if( vInfoPos.x == 0 && vInfoPos.y == 0 )
		{
			return;
		}

		Vector3 vPos = transform.localPosition;
		// The label is raised 80 units above the cursor so the two don't overlap, and z is kept.
		transform.localPosition = new Vector3( vInfoPos.x, vInfoPos.y + OFFSET_POS_Y, vPos.z );
	}

	private void InitNameAlpha()
	{
		if ( m_NameAlpha == null )
		{
			return;
		}

		m_NameAlpha.alpha				= 0f;
		m_NameAlpha.from				= 0f;
		m_NameAlpha.to					= 0f;
		m_NameAlpha.duration			= 0.3f;
		m_NameAlpha.method				= UITweener.Method.EaseInOut;
		m_NameAlpha.eventReceiver		= this.gameObject;
		m_NameAlpha.callWhenFinished	= "CallAlphaFinished";
		m_NameAlpha.Reset();
		m_NameAlpha.enabled				= false;
	}

	private void CallAlphaFinished()
	{
		m_NameAlpha.enabled	= false;
	}

	private string GetMissionName( int missionID )
	{
		if ( missionID == INVALID_ID )
		{
			return string.Empty;
		}

		//ミッション名称
		ZALDENEX.Net.Tm_mission_name_list	missionNameInfo = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionNameList( missionID );
		if ( missionNameInfo == null )
		{
			return string.Empty;
		}

		return Localization.Localize( missionNameInfo.name );
	}

	private string GetCampaignName( int campaignMissionID )
	{
		if ( campaignMissionID == INVALID_ID )
		{
			return string.Empty;
		}

		ZALDENEX.Net.Tm_campaign_mission_name_list	campaignMissionNameInfo = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionNameList( campaignMissionID );
		if ( campaignMissionNameInfo == null )
		{
			return string.Empty;
		}

		return Localization.Localize( campaignMissionNameInfo.name );
	}
}
