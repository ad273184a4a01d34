/*
 * Builds one section of a multiplayer hunt reward list. The two-argument Init resets the section,
 * hides every reward slot and the info box, and records the title anchors' original positions. The
 * longer Init calls it first, then stacks an optional large title, an optional small title and the
 * reward items downward; it takes a running vertical offset and returns it grown by each shown
 * title's size. Each shown MultiHuntRewardItem receives DisplInfomation and DispOffInfomation as
 * callbacks, which show or hide a text box describing a reward. Update hides that box while the
 * reward window scrolls.
 */
using UnityEngine;
using System;


/// <summary>
/// マルチ狩り の報酬リスト要素
/// </summary>
public class MultiHuntListReward : MonoBehaviour
{
	/// <summary> タイトルの大 </summary>
	[SerializeField]
	private int					LargeLabelSize;
	/// <summary> タイトルの小 </summary>
	[SerializeField]
	private int					LittleLabelSize;

	/// <summary> 大タイトルラベル </summary>
	[SerializeField]
	private UILabel				m_LargeLabel;
	/// <summary> 小タイトルラベル </summary>
	[SerializeField]
	private UILabel				m_LittleLabel;
	/// <summary> クリアを展達させるオブジェクト </summary>
	[SerializeField]
	private UILabel				m_LabelCleared;
	/// <summary> クリアを展達させるオブジェクト </summary>
	[SerializeField]
	private GameObject			m_ObjectCleared;
	
	/// <summary> 大タイトルテクスチャ </summary>
	[SerializeField]
	private GameObject			m_ObjectLargeTitle0;
	/// <summary>
	/// Large title images 1 to 3, each turned on only when LargeTitleCode has that value.
	/// </summary>
	[SerializeField]
	private GameObject			m_ObjectLargeTitle1;
	[SerializeField]
	private GameObject			m_ObjectLargeTitle2;
	[SerializeField]
	private GameObject			m_ObjectLargeTitle3;

	/// <summary> 筆協線 </summary>
	[SerializeField]
	private GameObject			m_ObjectLine;

	/// <summary> 小タイトルテクスチャ </summary>
	[SerializeField]
	private GameObject			m_ObjectLittleTitle0;
	/// <summary>
	/// Small title image turned on only when LittleTitleCode is 1.
	/// </summary>
	[SerializeField]
	private GameObject			m_ObjectLittleTitle1;
	
	/// <summary> タイトルの位置だけ動かす </summary>
	[SerializeField]
	private GameObject			m_ObjectLabelLargePosition;
	[SerializeField]
	private GameObject			m_ObjectLabelLittlePosition;

	/// <summary>
	/// Parent of the reward item slots, moved down below the titles.
	/// </summary>
	[SerializeField]
	private GameObject			m_ObjectItemRoot;

	/// <summary>
	/// Info box shown by DisplInfomation and hidden by DispOffInfomation.
	/// </summary>
	[SerializeField]
	private GameObject			m_ObjectInfomation;
	[SerializeField]
	private UILabel				m_LabelInfomation;
	
	/// <summary> リワード欄 </summary>
	[SerializeField]
	private MultiHuntRewardItem[]	m_Item;


	/// <summary>
	/// Set only by the full Init; while it is null, Update and DisplInfomation ignore scrolling.
	/// </summary>
	private MultiHuntRewardWindow	m_rewardWindow;

	/// <summary> オリジナルの場所 </summary>
	private Vector3				m_LabelLargePositionOrigin;
	private Vector3				m_LabelLittlePositionOrigin;

	// インデックス
	private int					m_Index = -1;


	/// <summary>
	/// リワードの数
	/// </summary>
	public int ItemNum
	{
		// Counts the slots, not the rewards shown; rewards past this count are never displayed.
		get { return m_Item.Length; }
	}


	/// <summary>
	/// 初期化
	/// 仮設定
	/// </summary>
	public void Init( int Idx, GameObject parent )
	{
		// 先にオートレイアウトを外す
		UIPanel l_panel = this.transform.GetComponent<UIPanel>();
		
		if ( l_panel != null )
		{
			Destroy( l_panel );
		}
		
		m_Index		= Idx;
		
		m_LargeLabel.text		= string.Empty;
		m_LittleLabel.text		= string.Empty;

		m_LabelCleared.gameObject.SetActive( false );



		// タイトルラベルの座標を記憶しておく
		m_LabelLargePositionOrigin			= m_ObjectLabelLargePosition.transform.localPosition;
		// Only the x and z of these origins are reused later; y is replaced by the running offset.
		m_LabelLittlePositionOrigin			= m_ObjectLabelLittlePosition.transform.localPosition;

		// とりあえず非アクティブにしておく
		for ( int i = 0; i < m_Item.Length; ++i )
		{
			m_Item[ i ].gameObject.SetActive( false );
		}
		
		m_ObjectInfomation.SetActive( false );

		// 名前の再設定
		this.gameObject.name = "Reward" + m_Index.ToString( "0000" );

		// 親オブジェクトの場所指定
		this.gameObject.transform.parent		= parent.transform;
		this.gameObject.transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
		this.gameObject.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );

		// ラベルの場所自体を仮で非アクティブに
		m_ObjectLabelLargePosition.SetActive( false );
		// Both title anchors start hidden and are shown only for title codes other than -1.
		m_ObjectLabelLittlePosition.SetActive( false );
	}


	/// <summary>
	/// 初期化
	/// 審査
	/// </summary>
	public float Init( int	Idx,
	                   float ShiftPosition,
					   GameObject parent,
	                   int LargeTitleCode,
	                   int LittleTitleCode,
					   MultiPlayResultReward[] info,
					   bool cleared,
					   ItemIconAtlas	m_Atlas,
					   MultiHuntRewardWindow rewardWindow )
	{
		// Resets the section first, so titles, items and the info box all start hidden.
		Init( Idx, parent );

		m_rewardWindow = rewardWindow;


		// 調査ラベルの有無設定 -1なら表示しない
		if ( LargeTitleCode != -1 )
		{
			m_ObjectLabelLargePosition.SetActive( true );
			// Example: with ShiftPosition 100, the large title sits at y -100. After it, the
			// offset becomes 100 plus LargeLabelSize, e.g. 140 for a size of 40.
			m_ObjectLabelLargePosition.transform.localPosition = new Vector3( m_LabelLargePositionOrigin.x, -ShiftPosition, m_LabelLargePositionOrigin.z );

			// とりあえず、全部オフ
			m_ObjectLargeTitle0.SetActive( false );
			m_ObjectLargeTitle1.SetActive( false );
			m_ObjectLargeTitle2.SetActive( false );
			m_ObjectLargeTitle3.SetActive( false );

			// The line is shown with any large title code other than -1, including codes outside 0
			// to 3. For those codes, no title image is turned on but the offset still grows.
			m_ObjectLine.SetActive( true );

			// 号数に併せてオンにする
			switch( LargeTitleCode )
			{
			case 0:
				{
					m_ObjectLargeTitle0.SetActive( true );
					break;
				}

			case 1:
				{
					m_ObjectLargeTitle1.SetActive( true );
					break;
				}

			case 2:
				{
					m_ObjectLargeTitle2.SetActive( true );
					break;
				}

			case 3:
				{
					m_ObjectLargeTitle3.SetActive( true );
					break;
				}
			}

			ShiftPosition += LargeLabelSize;
		}

		
		// 調査証印の有無設定 -1なら表示しない
		if ( LittleTitleCode != -1 )
		{
			m_ObjectLabelLittlePosition.SetActive( true );
			// Continuing the example, with LittleLabelSize 30 the small title sits at y -140 and
			// the offset becomes 170.
			m_ObjectLabelLittlePosition.transform.localPosition = new Vector3( m_LabelLittlePositionOrigin.x, -ShiftPosition, m_LabelLittlePositionOrigin.z );

			// とりあえず、全部オフ
			m_ObjectLittleTitle0.SetActive( false );
			m_ObjectLittleTitle1.SetActive( false );
			
			// 号数に併せてオンにする
			switch( LittleTitleCode )
			{
			case 0:
				{
					m_ObjectLittleTitle0.SetActive( true );
					break;
				}
				
			case 1:
				{
					m_ObjectLittleTitle1.SetActive( true );
					break;
				}
			}
			
			ShiftPosition += LittleLabelSize;
		}


		// クリアマーク
		m_ObjectCleared.SetActive( cleared );


		// ここから先はRewardの設定
		if ( info == null )
		{
			// With no rewards, the item root is not moved and all slots stay hidden; the returned
			// offset covers only the titles.
			return ShiftPosition;
		}

		if ( info.Length == 0 )
		{
			return ShiftPosition;
		}

		// Items start below the titles, at y -170 in the example. The returned value does not
		// include the items' own height.
		m_ObjectItemRoot.transform.localPosition = new Vector3( 0.0f, -ShiftPosition, 0.0f );

		for ( int i = 0; i < info.Length; ++i )
		{
			if ( i >= m_Item.Length )
			{
				// Rewards beyond the number of slots are dropped.
				break;
			}

			m_Item[ i ].gameObject.SetActive( true );
			m_Item[ i ].Init( info[ i ], m_Atlas, DisplInfomation, DispOffInfomation );
		}
	
		return ShiftPosition;
	}



	private void Update()
	{
		// スクロール中は強制オフ
		if ( m_rewardWindow != null &&
		     m_rewardWindow.IsScroll )
		{
			// Hides the info box on every frame of a scroll, so a box opened before scrolling does
			// not stay up.
			DispOffInfomation();
		}

		return;
	}



	/// <summary>
	/// 説明文を表示
	/// </summary>
	private void DisplInfomation( MultiPlayResultReward info )
	{
		// スクロール中は無効に
		if ( m_rewardWindow != null &&
		     m_rewardWindow.IsScroll != false )   
		{
			// Requests made while the window is scrolling are ignored.
			return;
		}
		 
		m_ObjectInfomation.SetActive( true );

		// カードとQuestの場合は特殊な表記方法になる
		if ( info.Type == CommonPresent.CardItem ||
		     info.Type == CommonPresent.QuestItem )
		{
			string l_strName = PresentName.GetName( info.Type, info.TemplateId );

			if ( info.Type == CommonPresent.CardItem )
			{
				// Cards show their name followed by the personality for info.Value in parentheses.
				// Quest items instead show a localized text formatted with info.Value in
				// parentheses.
				l_strName = l_strName + "(" + CardDefine.GetPersonality( info.Value ) + ")";
			}

			if ( info.Type == CommonPresent.QuestItem )
			{
				l_strName = l_strName + "(" + string.Format( Localization.Localize( "MULTIPLAY_REWARD_INFOMATION_001" ), info.Value ) + ")";
			}

			m_LabelInfomation.SetLavelWithScaling(  l_strName );
		}
		else
		{
			int	l_value = info.Value;
			string l_strName = PresentName.GetName( info.Type, info.TemplateId );

			// All other rewards show their name, then a localized separator, then the count from
			// info.Value.
			m_LabelInfomation.SetLavelWithScaling( l_strName + Localization.Localize( "MULTIPLAY_REWARD_INFOMATION_000" ) + l_value.ToString() );
		}
	}



	/// <summary>
	/// 説明文を非表示
	/// </summary>
	private void DispOffInfomation()
	{
		m_ObjectInfomation.SetActive( false );

		return;
	}

	

	/// <summary>
	/// OnDestry
	/// </summary>
	private void	OnDestroy()
	{
	}
}
