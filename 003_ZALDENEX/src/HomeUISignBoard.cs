/*
 * Rotates the player's sign-board banners, switching at most every five seconds. Start builds one
 * billboard per list entry, or none during the tutorial, and resumes from the last shown index.
 * Update picks the next banner whose texture has loaded, plays m_TpIn for the first banner and
 * m_TpSlide afterwards, and reveals the incoming banner from the right during a slide.
 * onFinishedPositioning settles the new banner at full size.
 */
using UnityEngine;

public class HomeUISignBoard : MCView 
{
	private const float CHANGE_TIME = 5f;

	[SerializeField] TweenPosition	m_TpIn;
	[SerializeField] TweenPosition	m_TpSlide;

	System.Collections.Generic.List<LoadEventBillbord>	m_SignBoard = new System.Collections.Generic.List<LoadEventBillbord>();

	bool	firstIn;
	float	startTime;
	float	m_ChangedTime = -999.0f;
	int 	nowDispBoardNo = -1;

	public static int	BANNER_SIZE_X = 380;
	public static int	BANNER_SIZE_Y = 110;

	public void Start()
	{
		nowDispBoardNo = GameMng.Inst.PlayerInfo.DispSignBoard;

		int length = GameMng.Inst.PlayerInfo.SignBoardList.Length;
		if(!TutorialMng.Inst.IsEnd)
		{
			//tutorial中は処理しない
			length = 0;
		}
		for( int i = 0; i < length; i++ )
		{
			// Boards are parented to m_TpSlide's object, so that tween carries them all.
			LoadEventBillbord boardObject = LoadEventBillbord.Create( m_TpSlide.gameObject, GameMng.Inst.PlayerInfo.SignBoardList[i] );
			m_SignBoard.Add( boardObject );
		}

		// Integer division gives 190, so the first banner moves from x = -190 to 190.
		m_TpIn.from.x	= -BANNER_SIZE_X / 2;
		m_TpIn.to.x		=  BANNER_SIZE_X / 2;
		m_TpIn.enabled	= false;

		m_TpSlide.from.x	= 0f;
		m_TpSlide.to.x	= -BANNER_SIZE_X;
		m_TpSlide.enabled	= false;
		firstIn = false;

		startTime = Time.time;
	}

	public void Update()
	{
		if( m_SignBoard.Count == 0 )
		{
			return;
		}

		if( m_TpIn.enabled == false )
		{
			// For five seconds after Start, nothing switches until the saved banner's texture has
			// loaded, with the index clamped to 0 when out of range.
			if(Time.time < startTime + CHANGE_TIME)
			{
				//一順目はテクスチャが読み込まれていたら切り替える(他がなかった時に非表示になるから)
				int no = nowDispBoardNo;
				if( no >= m_SignBoard.Count )
				{
					no = 0;
				}
				if( no < 0 )
				{
					no = 0;
				}

				if( !m_SignBoard[no].isTextureSetted )
				{
					return;
				}
			}

			// m_ChangedTime starts at -999, so the first check passes at once. It only moves when
			// a switch happens.
			if(Time.time > m_ChangedTime + CHANGE_TIME)   
			{
				int prebanner = nowDispBoardNo;

				//初回は１回飛ばすと見栄えがよいので１回分処理を飛ばす
				if(!firstIn)
				{
					// Cancels the loop's first increment, so the first pass lands on the saved
					// index. Example: a saved 2 of 3 boards becomes 1, then 2, while -1 becomes
					// -2, then -1, clamped to 0.
					prebanner = -1;
					nowDispBoardNo --;
				}

				//変わるものがあるか確認する(変わるものがなかったら終了する)
				for( int i = 0 ; i < m_SignBoard.Count; i++ )
				{
					nowDispBoardNo ++;
					//範囲をチェックする
					if( nowDispBoardNo >= m_SignBoard.Count )
					{
						nowDispBoardNo = 0;
					}
					if( nowDispBoardNo < 0 )
					{
						nowDispBoardNo = 0;
					}	

					if( m_SignBoard[nowDispBoardNo].isTextureSetted )
					{
						break;
					}				
				} 

				//切り替えパターンの設定

				//切り替え先が同じ場合は切り替えない
				if( prebanner != nowDispBoardNo )
				{
					//ユーザ情報に現在表示しているバナーを覚えておく
					GameMng.Inst.PlayerInfo.DispSignBoard = nowDispBoardNo;

					//動作に関係のない画像を全部非表示にしておく
					for( int i = 0; i < m_SignBoard.Count; i++ )
					{
						if( i == nowDispBoardNo ||
							i == prebanner )
						{
							m_SignBoard[i].Texture.enabled = true;
						}
						else
						{
							m_SignBoard[i].Texture.enabled = false;
						}
					}

					//切り替えしていく
					if(!firstIn)
					{
						//初回は切り替えるものがないから1つでOK
						if( (nowDispBoardNo >= 0) && (nowDispBoardNo < m_SignBoard.Count) )	//ちゃんとした切り替え先かをチェック
						{
							m_SignBoard[nowDispBoardNo].transform.localPosition = new Vector3(0, 0, 0);
						}
						m_TpIn.enabled			= true;
						m_TpIn.Reset();
						m_TpIn.Play( true );
						m_TpIn.eventReceiver	= this.gameObject;
						m_TpIn.callWhenFinished	= "onFinishedPositioning";
					}
					else
					{
						if( (prebanner >= 0) && (prebanner < m_SignBoard.Count ) )	//ちゃんとした切り替え先かをチェック
						{
							m_SignBoard[prebanner].transform.localPosition       = new Vector3(0, 0, 0);
							m_SignBoard[prebanner].Texture.transform.localScale  = new Vector3(BANNER_SIZE_X,BANNER_SIZE_Y ,1);
							m_SignBoard[prebanner].Texture.uvRect				 = new Rect(0,0, 1, 1);
						}

						if( (nowDispBoardNo >= 0) && (nowDispBoardNo < m_SignBoard.Count) )
						{
							// The incoming banner starts at the right edge with zero width and an
							// empty UV rect, inactive until the slide moves.
							m_SignBoard[nowDispBoardNo].transform.localPosition       = new Vector3(BANNER_SIZE_X, 0, 0);
							m_SignBoard[nowDispBoardNo].Texture.transform.localScale  = new Vector3(0,BANNER_SIZE_Y ,1);
							m_SignBoard[nowDispBoardNo].Texture.uvRect				  = new Rect(0,0, 0, 1);
							m_SignBoard[nowDispBoardNo].Texture.gameObject.SetActive( false );
						}
						m_TpSlide.enabled		= true;
						m_TpSlide.Reset();
						m_TpSlide.Play( true );
						m_TpSlide.eventReceiver	= this.gameObject;
						m_TpSlide.callWhenFinished	= "onFinishedPositioning";
					}

					m_ChangedTime = Time.time;

					//初回処理回避用
					firstIn = true;
				}
			}
		}

		//スライドの場合は更新処理を行う
		if(m_TpSlide.enabled == true)
		{
			for ( int i = 0; i < m_SignBoard.Count ; i++ )
			{
				if( ( m_SignBoard[i].transform.localPosition.x != 0) )
				{
					float		fLocalPosx = m_TpSlide.transform.localPosition.x;		//移動領域量
					// Example: with the parent at x = -190, v is 0.5 and the banner is 190 wide at
					// 285, showing half the image unstretched.
					float		v = -( fLocalPosx / BANNER_SIZE_X );				//正規化pt

					//UVの設定
					m_SignBoard[i].Texture.uvRect		= new Rect ( 0, 0, v, 1 );

					//サイズの設定
					m_SignBoard[i].Texture.transform.localScale	= new Vector3( -fLocalPosx, BANNER_SIZE_Y, 1 );

					//切り替え後の位置や表示を設定
					m_SignBoard[i].transform.localPosition		= new Vector3( BANNER_SIZE_X / 2 - ( fLocalPosx / 2 ), 0, 0 );

					if( fLocalPosx != 0.0f )
					{
						m_SignBoard[i].Texture.gameObject.SetActive( true );
					}
				}
			}
		}
	}

	public void onFinishedPositioning()
	{
		for( int i = 0; i < m_SignBoard.Count; i++ )
		{
			if( i == nowDispBoardNo )
			{
				m_SignBoard[i].Texture.enabled  = true;

				//切り替え後の位置や表示を設定
				m_SignBoard[i].Texture.uvRect				 = new Rect(0,0, 1, 1);				//UVの設定
				m_SignBoard[i].Texture.transform.localScale  = new Vector3(BANNER_SIZE_X,BANNER_SIZE_Y ,1);	//サイズの設定
				m_SignBoard[i].transform.localPosition       = new Vector3(BANNER_SIZE_X, 0, 0);		//切り替え先の位置
				// A banner at 380 inside a parent at -380 sits at 0, the slide's end.
				m_TpSlide.transform.localPosition = new Vector3(-BANNER_SIZE_X,0, 0);					//表示素残量（１回しかコールされない為これでOK）
			}
			else
			{
				m_SignBoard[i].Texture.enabled = false;
			}
		}
	}
}
