/*
 * Lays out a horizontal row of hunt-result cards and drives the left and right scroll hints. Init
 * must run first, and only once. It finds CardSample, its Grid child and the two scroll sprites,
 * sizes the card array to cardMax, and reads the card width from the scene's CARD object. It then
 * calls CreateCard, which instantiates one HRUICard per slot, parents it under Grid and places it
 * at index times width. Afterwards the setters hand per-card data out by array position. Each
 * frame, Update compares the root's current x with its base position and a computed minimum to
 * decide which scroll hints to show.
 */
using UnityEngine;

public class HRUICardGrid : MonoBehaviour
{
	/// <summary>
	/// シーンへの参照
	/// </summary>
	SceneHuntResult m_Scene;

	/// <summary>
	/// カードルート
	/// </summary>
	GameObject m_Card_Root;

	/// <summary>
	/// 初期化判定
	/// </summary>
	bool m_Init = false;

	/// <summary>
	/// 元位置
	/// </summary>
	Vector3 m_Card_Root_BasePos = Vector3.zero;

	/// <summary>
	/// 元位置
	/// </summary>
	Vector3 m_Card_Grid_BasePos = Vector3.zero;

	/// <summary>
	/// カードの最大数
	/// </summary>
	int m_cardMax;

	/// <summary>
	/// カード一覧
	/// </summary>
	HRUICard [] m_UICardAry;

	UISprite	m_UISprite_Scroll_L;
	UISprite	m_UISprite_Scroll_R;

	//カードサイズX
	float m_Card_SizeX = 0;


	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="scene">司令塔へのポインタ</param>
	/// <param name="cardMax">カードの最大数</param>
	public void Init( SceneHuntResult scene, int cardMax )
	{
		// A second Init would otherwise create a second set of cards on top of the first.
		if ( m_Init )
		{
			return;
		}

		m_Scene = scene;

		// オブジェクト
		m_Card_Root = GameObject.Find( "CardSample" );
		// These base positions are the reference points for the scroll-hint limits in Update.
		m_Card_Root_BasePos	= m_Card_Root.transform.localPosition;
		m_Card_Grid_BasePos = m_Card_Root.transform.FindChild("Grid").transform.localPosition;

		//スクロールフラグ外部参照
		m_UISprite_Scroll_L = GameObject.Find( "ScrollOK_L" ).gameObject.GetComponent<UISprite>();
		m_UISprite_Scroll_R = GameObject.Find( "ScrollOK_R" ).gameObject.GetComponent<UISprite>();
		m_UISprite_Scroll_L.enabled = false;
		m_UISprite_Scroll_R.enabled = false;

		m_UICardAry				= new HRUICard[cardMax];
		m_cardMax				= cardMax;

		// UIの絵の大きさからカードの横の長さを取得
		m_Card_SizeX = m_Scene.CARD.transform.FindChild("Sprite_card").transform.localScale.x;

		//カード
		this.CreateCard();

		// Set last, so Update does nothing until every reference above has been filled.
		m_Init = true;
	}

	/// <summary>
	/// スクロール表示設定
	/// </summary>
	/// <param name="left">左スクロール表示</param>
	/// <param name="right">右スクロール表示</param>
	public void SetScroll( bool left, bool right )
	{
		m_UISprite_Scroll_L.enabled = left;
		m_UISprite_Scroll_R.enabled = right;
	}

	/// <summary>
	/// カードの作成
	/// </summary>
	public void CreateCard()
	{
		//カードがなければ
		if ( m_cardMax == 0 )
		{
			// Without this guard, the do-while below would run once and index into an empty array.
			return;
		}

		//ルートを元に戻す
		m_Card_Root.transform.localPosition = m_Card_Root_BasePos;

		//子を作るためにオブジェクト情報の取得
		GameObject grid = m_Card_Root.transform.FindChild( "Grid" ).gameObject;

		int cnt = 0;
		do
		{
			//カードオブジェクトの作成
			m_UICardAry[cnt] = HRUICard.Create();
			// Appends a two-digit index to the instance name; for example, card 3 gets "03".
			m_UICardAry[cnt].name += cnt.ToString( "00" );
			ParentChild.MakeParentChild( grid, m_UICardAry[cnt].gameObject );

			//座標を設定
			SetCardPos( m_UICardAry[cnt].gameObject, cnt );
			
			cnt++;
		}
		while( cnt < m_cardMax );

		// The base position is taken again after the cards are added.
		m_Card_Root_BasePos = m_Card_Root.transform.localPosition;
	}

	/// <summary>
	/// NEWカードマーカー（リスト版）
	/// </summary>
	/// <param name="isNewCard">リスト</param>
	public void SetNEWCardAll( bool[] isNewCard )
	{
		// The array is indexed by card position, so isNewCard needs at least as many entries as
		// the grid has cards.
		for ( int ii = 0; ii < m_UICardAry.Length; ii++ )
		{
			m_UICardAry[ii].SetDisp( isNewCard[ii] );
		}
	}

	/// <summary>
	/// NEWカードマーカー
	/// </summary>
	/// <param name="disp">表示した場合 True</param>
	public void SetNEWCardAll( bool disp )
	{
		// Needed because the do-while below runs its body once before testing the count.
		if ( m_UICardAry.Length == 0 )
		{
			return;
		}

		int cnt = 0;
		do
		{
			m_UICardAry[cnt].SetDisp( disp );
			cnt++;
		}
		while( cnt < m_UICardAry.Length );
	}

	/// <summary>
	/// カードのテクスチャを設置
	/// </summary>
	/// <param name="cd">カード情報</param>
	public void SetCardTexture( CardInfo[] cd )
	{
		// cd is read by the same index as the grid, so card ii shows cd[ii].
		for ( int ii = 0; ii < m_UICardAry.Length; ii++ )
		{
			m_UICardAry[ii].SetCardTexture( cd[ii] );
		}
	}

	/// <summary>
	/// ギアアイコンを作った回数から座標を計算し、ギタアイコン自身に設定
	/// </summary>
	/// <param name="cardObj">ギアアイコンオブジェクト</param>
	/// <param name="cardNum">ギアアイコンを作った回数</param>
	void SetCardPos( GameObject cardObj, int cardNum )
	{
		float x = m_Card_SizeX;

		Vector3 pos = cardObj.transform.localPosition;
		// Only x is changed; y and z are kept from the prefab. For example, width 120 and cardNum
		// 3 give x = 360.
		pos.x = x * cardNum;
		cardObj.transform.localPosition = pos;
	}

	void Start()
	{
	}
	
	void Update()
	{
		//初期化が終わっていなければ
		if ( !m_Init )
		{
			return;
		}
		
		///
		/// パーツによっては使用されないスクロール機能 
		/// 
		
		switch( m_cardMax )
		{
		// Up to two cards need no scrolling, so both hints are hidden.
		case 0:
		case 1:
		case 2:
			SetScroll(false, false);
			return;
		default:
			break;
		}

		/// 引き継ぎ
		Vector3 CardGridPos = m_Card_Root.transform.localPosition;
		float temp = m_Card_SizeX - 4;

		float card_root = m_Card_Root_BasePos.x;
		// Lower scroll limit. For example, with width 120 the step is 116; with cardMax 5 and no
		// offset between grid and root this gives -(116 × 3) = -348.
		float card_grid_min = -( temp * ( m_cardMax - 2 ) + ( m_Card_Grid_BasePos.x - card_root ) );

		// At or to the right of the base position only the right hint shows. Past the minimum only
		// the left hint shows. In between, both show.
		if ( CardGridPos.x >= card_root )
		{
			SetScroll(false, true);
		}
		else if ( CardGridPos.x < card_grid_min )
		{
			SetScroll(true, false);
		}
		else
		{
			SetScroll(true, true);
		}
	}
}
