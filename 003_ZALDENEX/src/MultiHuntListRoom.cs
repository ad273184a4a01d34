using UnityEngine;
using System;



/// <summary>
/// マルチ狩り のルームリスト要素
/// </summary>
public class MultiHuntListRoom : MonoBehaviour
{
	/// <summary> プレイヤー名表示ラベル </summary>
	[SerializeField]
	private UILabel				m_LabelPlayerName;

	/// <summary> 傾向表示ラベル </summary>
	[SerializeField]
	private UILabel				m_LabelTrend;

	/// <summary> 部屋のメンバー </summary>
	[SerializeField]
	private UILabel				m_LabelMemberNum;

	/// <summary> プレイヤーアイコン </summary>
	[SerializeField]
	private CharaIconLoadApply	m_CILACharaIcon;

	// フレンド部屋専用画像
	[SerializeField]
	private GameObject			m_ObjIconFriend;

	// パス用アイコン
	[SerializeField]
	private GameObject			m_ObjIcon_Pass;
	
	/// <summary> 生死によるBG </summary>
	[SerializeField]
	private GameObject			m_ObjDeathBG;

	/// <summary> マーキング </summary>
	[SerializeField]
	private GameObject			m_SelectedMarker;

	/// <summary> 表示調整用スプライト </summary>
	[SerializeField]
	private UISprite[]			m_Sprite;

	/// <summary> 表示調整用ラベル </summary>
	[SerializeField]
	private UILabel[]			m_Label;

	// 引数:メンバーのインデックス
	private Action<int>			m_didClick;

	// インデックス
	private int					m_Index = -1;


	/// <summary>
	/// 初期化
	/// 仮設定
	/// </summary>
	public void Init( int				Idx,
	                  GameObject		parent,
	                  MultiPlaySearchRoomInfo	info,
	                  Action<int>	didClick )
	{
		// 先にオートレイアウトを外す
		UIPanel l_panel = this.transform.GetComponent<UIPanel>();
	
		if ( l_panel != null )
		{
			// Destroy is deferred to the end of the frame, so the panel is gone only from later
			// frames.
			Destroy( l_panel );
		}

		m_Index		= Idx;
		m_didClick	= didClick;

		// 名前の再設定
		this.gameObject.name = "Room" + m_Index.ToString( "0000" );

		// 親オブジェクトの場所指定
		this.gameObject.transform.parent		= parent.transform;
		// Setting transform.parent keeps the world transform, so scale and position are reset to
		// sit at the parent's origin.
		this.gameObject.transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
		this.gameObject.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );


		// プレイヤー名
		m_LabelPlayerName.SetLavelWithScaling( info.LeaderPlayerName );
		
		// 傾向
		m_LabelTrend.SetLavelWithScaling( Localization.Localize( "MULTIPLAY_POPUP_TREND_LIST_00" + info.Trend.ToString() ) );

		// 部屋メンバー
		m_LabelMemberNum.SetLavelWithScaling( info.PartyPlayerCount.ToString() + "/4" );

		// フレンド部屋専用
		m_ObjIconFriend.SetActive( info.Target == CommonRoom.ForFriend );

		// パス用部屋
		if ( info.NeedPassword == false )
		{
			m_ObjIcon_Pass.SetActive( false );
		}
		else
		{
			// The padlock icon follows NeedPassword. The friend icon and the death background
			// follow their own flags independently.
			m_ObjIcon_Pass.SetActive( true );
		}

		// 自分の立場用カーソルを無効に
		m_SelectedMarker.SetActive( false );

		// 生死背景
		m_ObjDeathBG.SetActive( info.IsDeathLank );
	
		// リーダーの写真
		info.SetLeaderCharaIcon( m_CILACharaIcon );

		return;
	}



	/// <summary>
	/// ルーム情報の表示アルファを変更
	/// </summary>
	public void MultiHuntListRoomUpdate( float alpha )
	{
		// スプライト
		for ( int i = 0; i < m_Sprite.Length; ++i )
		{
			m_Sprite[ i ].alpha = alpha;
		}

		// ラベル
		for ( int i = 0; i < m_Label.Length; ++i )
		{
			m_Label[ i ].alpha = alpha;
		}
	}



	/// <summary>
	/// 部屋選択時に弄ってもらう
	/// </summary>
	public void SelectedMarkerChangeDisp( bool disp )
	{
		// Init always hides the marker, so the parent must call this to show which room is
		// selected.
		m_SelectedMarker.SetActive( disp );
	}



	/// <summary>
	/// OnClick
	/// </summary>
	private void onClick()
	{
		if ( m_didClick != null )
		{
			// Reports the list position given to Init.
			m_didClick( m_Index );
		}
	}
	


	/// <summary>
	/// OnDestry
	/// </summary>
	private void	OnDestroy()
	{
		m_didClick		= null;
	}
}
