/*
 * Drives the home-map markers for one ordinary quest and one campaign quest. Init runs once and
 * does several things: it takes the active map arrows, sets up the two cursors and an added name
 * label, and deactivates the whole object when neither quest exists. Each Update then grades both
 * quests against the camera. A cursor is shown only when its quest is near but off screen, and the
 * shared name fades as the combined grade changes. The previous frame's grades are kept so that
 * work happens only on transitions.
 */
using UnityEngine;

public class HUIMissionMarkerMng : MonoBehaviour
{
	/// <summary>
	/// Order matters: DisplayName takes the larger ordinal of two grades, so eInCircle outranks
	/// eInCamera, which outranks both area grades.
	/// </summary>
	public enum EJudge
	{
		eOutArea = 0,
		eInArea,
		eInCamera,
		eInCircle,
	};

	private const int INVALID_ID = -1;

	private const float CIRCLE_RADIUS	= 213.0f;
	private const float MAKER_DISP_RANGE= 2000.0f;
	private const float VALID_ANGLE		= 45.0f;
	private const float INVALID_ANGLE	= 8.0f;

	[SerializeField] private HUIMissionCursor	QuestMarker;
	[SerializeField] private HUIMissionCursor	CampaignMarker;

	private int			m_MissonQuestID = -1;
	private int			m_CampaignQuestID = -1;
	private GameObject	m_MissonQuestObj;
	private GameObject	m_CampaignQuestObj;
	private HUIMissionName	m_MissionName;
	private HUIMissionCursor	m_MissionCursor;
	private HUIMissionCursor	m_CampaignCursor;
	private EJudge		m_JudgeQuest = EJudge.eOutArea;
	private EJudge		m_JudgeCampaign = EJudge.eOutArea;
	private Vector3		m_CameraCenterPos = Vector3.zero;
	bool	m_Init = false;
	bool	m_IsActive = false;

	public static HUIMissionMarkerMng Create()
	{
		GameObject	_obj = (GameObject)Instantiate( MCSceneAssets.Load( "Home/Mission_Marker" ) );
		HUIMissionMarkerMng	ret = _obj.GetComponent<HUIMissionMarkerMng>();

		ret.Init();

		return ret;
	}

	public void Init()
	{
		if ( m_Init )
		{
			return;
		}

		// True when at least one active arrow was found. It also gates the cursors, the name label
		// and Update.
		m_IsActive = SetQuestList();	//m_IsActiveの変数を使って表示非する。

		//名前用を追加
		GameObject	Anchor = GameObject.Find( "Camera/MissionMarker_Anchor" );

		m_MissionName = Anchor.transform.FindChild( "MissionMarker_Name" ).gameObject.AddComponent<HUIMissionName>();
		m_MissionName.Init( m_IsActive, m_MissonQuestID, m_CampaignQuestID );

		m_MissionCursor = QuestMarker;
		// A cursor is enabled only when its own quest exists, so one cursor can stay off while the
		// other works.
		m_MissionCursor.Init( m_IsActive && m_MissonQuestID != INVALID_ID, m_MissonQuestObj, "Text_m_quest" );

		m_CampaignCursor = CampaignMarker;
		m_CampaignCursor.Init( m_IsActive && m_CampaignQuestID != INVALID_ID, m_CampaignQuestObj, "Text_m_campaing" );

		//我々が見ているカメラの中心地点座標を取得し、そこを中心座標とする。
		m_CameraCenterPos = GameObject.Find( "Home_3DMap/MAP_BASE/CameraCenterPos" ).transform.position;

		//表示非変数は最後にやる。（上で使ってるのでね。）
		SetDisp( m_IsActive );

		m_Init = true;
	}

	public void SetDisp( bool disp )
	{
		gameObject.SetActive( disp );
	}

	void Start()
	{
		Init();
	}

	void Update()
	{
		if ( ! m_Init || ! m_IsActive )
		{
			return;
		}

		// The Display methods compare against m_JudgeQuest and m_JudgeCampaign, which still hold
		// last frame's grades here. Assigning them before these calls would hide every transition.
		EJudge eJudgeQuest = Judge( m_MissonQuestID, m_MissonQuestObj, m_MissionCursor );
		DisplayQuest( eJudgeQuest );

		EJudge eJudgeCampaign = Judge( m_CampaignQuestID, m_CampaignQuestObj, m_CampaignCursor );
		DisplayCampaign( eJudgeCampaign );

		DisplayName( eJudgeQuest, eJudgeCampaign );

		m_JudgeQuest	=	eJudgeQuest;
		m_JudgeCampaign	=	eJudgeCampaign;
	}

	private void DisplayQuest( EJudge judge )
	{
		if ( m_JudgeQuest == judge )
		{
			return;
		}

		switch( judge )
		{
		// Only eInArea shows the cursor: the quest is within range of the camera centre but off
		// screen. On screen or out of range, it is hidden.
		case EJudge.eOutArea:	m_MissionCursor.SetAlpha( false );	break;
		case EJudge.eInArea:	m_MissionCursor.SetAlpha( true );	break;
		case EJudge.eInCamera:	m_MissionCursor.SetAlpha( false );	break;
		case EJudge.eInCircle:	m_MissionCursor.SetAlpha( false );	break;
		}
	}

	private void DisplayCampaign( EJudge judge )
	{
		if ( m_JudgeCampaign == judge )
		{
			return;
		}

		switch( judge )
		{
		case EJudge.eOutArea:	m_CampaignCursor.SetAlpha( false );	break;
		case EJudge.eInArea:	m_CampaignCursor.SetAlpha( true );	break;
		case EJudge.eInCamera:	m_CampaignCursor.SetAlpha( false );	break;
		case EJudge.eInCircle:	m_CampaignCursor.SetAlpha( false );	break;
		}
	}

	private void DisplayName( EJudge judgeQuest, EJudge judgeCampaign )
	{
		// Example: quest eInArea (1) and campaign eInCircle (3) give eInCircle, so the name fades
		// in. If both later become eInCamera, it fades out, and area-only grades leave it
		// unchanged.
		EJudge	eJudge		= (EJudge)Mathf.Max( (int)judgeQuest, (int)judgeCampaign );
		EJudge	eLastJudge	= (EJudge)Mathf.Max( (int)m_JudgeQuest, (int)m_JudgeCampaign );

		// Runs every frame before the change test, so the label keeps following the chosen cursor
		// even when the fade is unchanged.
		SetDungeonName( judgeQuest, judgeCampaign );
		
		if ( eJudge == eLastJudge )
		{
			return;
		}

		switch( eJudge )
		{
		case EJudge.eInCircle:
			{
				m_MissionName.SetAlpha( true );
			}break;
		case EJudge.eInCamera:
			{
				m_MissionName.SetAlpha( false );
			}break;
		default:break;
		}
	}

	private bool SetDungeonName( EJudge judgeQuest, EJudge judgeCampaign )
	{
		// A quest outside the circle hands the label to the campaign, even when the campaign is
		// outside it too.
		if ( m_MissionCursor == null || judgeQuest != EJudge.eInCircle )
		{
			m_MissionName.SetDungeonName( true, m_CampaignCursor );
			return true;
		}
		if ( m_CampaignCursor == null || judgeCampaign != EJudge.eInCircle )
		{
			m_MissionName.SetDungeonName( false, m_MissionCursor );
			return false;
		}

		float fQuestCenterToPoint = m_MissionCursor.GetCenterToPointDistance();
		float fCampaignCenterToPoint = m_CampaignCursor.GetCenterToPointDistance();

		// When both are in the circle, the cursor nearer the centre wins and ties go to the
		// campaign. The return value is unused.
		if ( fQuestCenterToPoint >= fCampaignCenterToPoint )
		{
			m_MissionName.SetDungeonName( true, m_CampaignCursor );
			return true;
		}
		else
		{
			m_MissionName.SetDungeonName( false, m_MissionCursor );
			return false;
		}
	}

	private bool SetQuestList()
	{
		int			nQuestCount = 0;

		//mapベースを取ってくる。それに含まれるHome3DArrow全部だ。
		Home3DArrow[]	_map3DArrowTbl = ( MonoBehaviour.FindObjectsOfType( typeof( Home3DArrow ) ) as Home3DArrow[] );
		
		// With several active arrows of one kind, the last in the array overwrites the earlier
		// ones, yet each is counted.
		for ( int i = 0; i < _map3DArrowTbl.Length; ++i )
		{
			//アクティブなものなら
			if ( _map3DArrowTbl[i].IsActive() == true )
			{
				//キャンペーンなのかクエストなのか
				if ( _map3DArrowTbl[i].IsCampaign() == true )
				{
					//キャンペーンの場合
					m_CampaignQuestID	= _map3DArrowTbl[i].QuestID();
					m_CampaignQuestObj	= _map3DArrowTbl[i].gameObject;
					nQuestCount++;
				}
				else
				{
					//その他の場合
					m_MissonQuestID		= _map3DArrowTbl[i].QuestID();
					m_MissonQuestObj	= _map3DArrowTbl[i].gameObject;
					nQuestCount++;
				}
			}
		}

		return nQuestCount > 0;
	}

	private EJudge Judge( int questID, GameObject questObj, HUIMissionCursor corsor )
	{
		if ( questObj == null )
		{
			return EJudge.eOutArea;
		}

		EJudge	eJudge = EJudge.eOutArea;
		float	fCircleRadius = CIRCLE_RADIUS;

		//	取得処理
		Vector2	vScreenPos	= corsor.GetScreenPos();

		//ミッションユーゲットからカメラの中心位置までの距離を計算する。
		Vector3	questWorldPos = questObj.transform.position;
		float	fDist = Vector3.Distance( questWorldPos, m_CameraCenterPos );

		//指定した範囲内だったら
		if ( fDist < MAKER_DISP_RANGE )
		{
			eJudge = EJudge.eInArea;
		}

		//カメラ外の時の処理は不要だが一応取得しておく
		if ( vScreenPos.x >= -480 && vScreenPos.x <= 480 && vScreenPos.y >= -320 && vScreenPos.y <= 320 )
		{
			eJudge = EJudge.eInCamera;
		}

		// The circle test is a square of half-width 213 around the screen origin.
		if( vScreenPos.x >= -fCircleRadius && vScreenPos.x <= fCircleRadius && vScreenPos.y >= -fCircleRadius && vScreenPos.y <= fCircleRadius)
		{
			eJudge = EJudge.eInCircle;
		}

		return eJudge;
	}
}
