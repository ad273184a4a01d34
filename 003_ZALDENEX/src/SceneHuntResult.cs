/*
 * Runs the hunt-result screen. Start collects the newly gained cards, marks the new ones, counts
 * them per rank, and picks low-rank sell candidates. It passes all of this to the UI manager and
 * extracts the presentable rank-4 (gold) and rank-3 (silver) entries. After the quest-check notice
 * and a fade, SetStartStep chooses the first EStep, and Update dispatches on m_Step every frame.
 * NotCardGet and RareSlime reset m_Step to eWait so they run once, and dialog callbacks move it
 * on. Presents are given through RareSlime, OnPresent and FriendPresentHunt, taking gold entries
 * before silver ones. The return button can abandon presents, auto-sell cards, or move to the
 * hunt-select scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneHuntResult : SceneBase
{
	/// <summary>
	/// 使ったカード表示用
	/// </summary>
	public GameObject CARD;


	/// <summary>
	/// ページの段階
	/// </summary>
	enum EStep
	{
		eWait = 0,		// 汎用待機
		eNotGetCard,	// カードゲット失敗
		eRareSlime,		// レアスライム表示
		eFeverGauge,	// フィーバーゲージ
	};

	// 外部参照
	HRUIMng					m_UIMng;			// UI管理

	// プレゼントUI
	HRUIPresent				m_UIPresent;		// プレゼント

	// 内部使用
	EStep					m_Step;				// 現在の手順
	int						m_NewCardNum = 0;	// カード獲得数
	ArrayList				m_GoldSlimeAry = new ArrayList();	// 金スライム情報リスト
	ArrayList				m_SilverSlimeAry = new ArrayList();	// 銀スライム情報リスト
	/// <summary>
	/// eRankMax means no present rank is chosen. After Start it holds the rank of the last
	/// GetRareChick call that had a non-empty source.
	/// </summary>
	CardDefine.ERank		m_Rank = CardDefine.ERank.eRankMax;
	/// <summary>
	/// Number of presents already sent per rank. Used for the ordinal in the confirmation dialog.
	/// </summary>
	int						m_GoldSlimeCount = 0;		// 金スライムプレゼントカウント
	int						m_SilverSlimeCount = 0;		// 銀スライムプレゼントカウント
	/// <summary>
	/// Five counters, where index 0 to 4 count ranks 1 to 5.
	/// </summary>
	int[]					m_CardCount = null;		// 各レアリティカード獲得数

	List<CardInfo>			m_SellCard				= new List<CardInfo>();

	bool					m_IsNotGetCard			= false;
	bool					m_FeverGaugeInit		= false;

	bool					m_is1stHunt = false;

	/// <summary>
	/// フィーバーゲージ
	/// </summary>
	[SerializeField]
	private HRUIFeverGauge	m_FeverGauge = null;


	/// <summary>
	/// プレゼントする
	/// </summary>
	/// <param name="targetPlayerId">送りたい相手のプレイヤーID</param>
	public void FriendPresentHunt( int targetPlayerId )
	{
		// Requires the list that matches m_Rank to be non-empty. Its first entry is removed and
		// counted before the request is sent.
		int huntTemplateID = GameMng.Inst.HuntInfo.StartHuntTempleteID;
		int huntCardIndex = 0;
		string rareName = string.Empty;
		if ( m_Rank == CardDefine.ERank.eRank4 )
		{
			HuntCardInfo huntCardInfo = ( HuntCardInfo )m_GoldSlimeAry[0];
			huntCardIndex				= huntCardInfo.Index;
			rareName					= huntCardInfo.Card.BaseCard.Name;
			m_GoldSlimeAry.RemoveAt( 0 );
			++m_GoldSlimeCount;
		}
		else
		{
			HuntCardInfo huntCardInfo = ( HuntCardInfo )m_SilverSlimeAry[0];
			huntCardIndex				= huntCardInfo.Index;
			rareName					= huntCardInfo.Card.BaseCard.Name;
			m_SilverSlimeAry.RemoveAt( 0 );
			++m_SilverSlimeCount;
		}

		RequestFriendPresentHunt( rareName, targetPlayerId, huntTemplateID, huntCardIndex );

		// Waits here until the success dialog's OK callback sets eRareSlime again.
		m_Step = EStep.eWait;
	}

	// Use this for initialization
	void Start()
	{
		InputMng.IsButtonEnable = false;

		// UI管理生成
		m_UIMng = HRUIMng.Attach();

		//
		// カード取得
		//
		CardInfo [] cdinf = null;
		// The first hunt is the one before the tutorial's hunt-complete step is recorded.
		m_is1stHunt = !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete );
		if (m_is1stHunt)
		{
			EventStage.Create(m_UIMng.gameObject);

			//チュートリアル時の狩り結果から取得するカード数を取得しカード情報を取得する
			m_NewCardNum = GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum;
			m_CardCount = new int[5] { 0, 0, 0, 0, 0 };

			cdinf = new CardInfo[m_NewCardNum];

			//カード情報を取得する
			for ( int ii = 0; ii < m_NewCardNum; ii++ )
			{
				cdinf[ii] = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(ii);
			}
		}
		else
		{
			//今回の狩りから取得したカード数を引いて、取得したカード情報インデックスを取得
			m_NewCardNum = GameMng.Inst.HuntInfo.NewCardNum;
			m_IsNotGetCard = GameMng.Inst.HuntInfo.IsNotGetCard;
			m_CardCount = new int[5] { 0, 0, 0, 0, 0 };

			cdinf = new CardInfo[m_NewCardNum];

			// New cards are taken from the end of the card list. For example, with 50 cards and 3
			// new ones, indices 47, 48 and 49 are read.
			int idx = GameMng.Inst.PlayerInfo.Card.Num- m_NewCardNum ;

			// カード情報を取得する
			for ( int ii = 0; ii < m_NewCardNum; ii++ )
			{
				cdinf[ii] = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(idx);
				idx++;
			}
		}

		bool[] isNewCard = null;

		// NEWカードマーカーオンオフ
		isNewCard = new bool[m_NewCardNum];
		for ( int ii = 0; ii < m_NewCardNum; ii++ )
		{
			// 図鑑情報から判このカードのNEW判定
			isNewCard[ii] = GameMng.Inst.HuntInfo.CheckNewCard( cdinf[ii].ID );
		}

		// NEWマーク
		m_UIMng.SetNewCardMarker( isNewCard );

		foreach ( var item in cdinf )
		{
			// Only rank-none and rank-2 cards can be sold, and only when selling isn't disabled
			// and the param manager check returns false.
			if (item.BaseCard.Rank==CardDefine.ERank.eRankNone || item.BaseCard.Rank == CardDefine.ERank.eRank2)
			{
				if (item.BaseCard.DisableSell == false && ZALDENEXApp.SharedInstance.ParamManager.CheckTmQuestHuntCard(item.ID) == false)
				{
					m_SellCard.Add(item);
				}
			}
		}


		// カードリスト、カード表示数の計算
		SetGetCardList( cdinf );

		// UIマネージャー初期化
		m_UIMng.Init( this, cdinf );

		// 各レアリティ獲得数
		m_UIMng.HuntResult.SetGetCardCount( m_CardCount );

		// カードの絵を設定
		m_UIMng.CardGrid.SetCardTexture( cdinf );

		// カード全てにNEWマーク
		m_UIMng.CardGrid.SetNEWCardAll( isNewCard );

		m_UIMng.SetBoltNum(m_SellCard.ToArray());

		// 設置されている物からレアスライム情報入手
		m_GoldSlimeAry = GetRareChick(GameMng.Inst.HuntInfo.GetGainHuntCardInfoList(), CardDefine.ERank.eRank4) ?? new ArrayList();
		m_SilverSlimeAry = GetRareChick(GameMng.Inst.HuntInfo.GetGainHuntCardInfoList(), CardDefine.ERank.eRank3) ?? new ArrayList();

		AndroidHardButton button = this.gameObject.AddComponent<AndroidHardButton>();
		// The hardware back button triggers the same handler as the return button.
		button.DidBack += () =>
		{
			this.BtnReturn_OnClick();
		};
		button.Back_LinkObject = GameObject.Find("Button_Back");
		
		m_Step = EStep.eWait;

		InputMng.IsButtonEnable = true;

		// Once the quest notice completes, input is blocked while a 0.3-second fade-in runs (if
		// the fade isn't already open), and the start step follows.
		HRQuestCheck.Open().CompleteNotice(() =>
		{
			if (GraphicsMng.Inst.Fade.IsOpen == false)
			{
				InputMng.IsButtonEnable = false;

				GraphicsMng.Inst.Fade.In(0.3f);
				GraphicsMng.Inst.Fade.DidEnd += () =>
				{
					SetStartStep();
				};
			}
			else
			{
				SetStartStep();
			}
		});

		System.GC.Collect(1);
	}

	private void SetStartStep()
	{
		if (m_is1stHunt == true)
		{
			// On the first hunt the screen only shows the tutorial event and stays in eWait.
			m_Step = EStep.eWait;

			// スタート遅延
			InputMng.IsButtonEnable = true;

			UIEvent uiEvent = UIEvent.Open(GameMng.Inst.TutorialMng.GetTutorialEventId(0));
			uiEvent.DidClose += () =>
			{
				UITutorialReturnIcon.Create();
			};
			return;
		}

		// デフォルトで通常のステップへ
		if (m_IsNotGetCard == true)
		{
			m_Step = EStep.eNotGetCard;
		}
		else
		{
			// ２回目以降は即座に入力可能
			InputMng.IsButtonEnable = true;
			// The fever gauge step runs first. The rare-present event below can then switch the
			// step to eRareSlime when its dialog closes.
			m_Step = EStep.eFeverGauge;

			UITutorialReturnIcon.Create();

			// Non-normal hunts never offer rare presents.
			if (!GameMng.Inst.HuntInfo.IsNormalHunt)
			{
				return;
			}

			// 初期化の前にプレゼントしようとした場合は、処理を通らない
			if (m_GoldSlimeAry.Count == 0 && m_SilverSlimeAry.Count == 0)
			{
				return;
			}

			string textName = "HUNT_RESULT_EVENT_00";
			// A different event text is used when any rare candidate is equipped.
			if (this.CheckIsEquip(m_GoldSlimeAry) == true || this.CheckIsEquip(m_SilverSlimeAry) == true)
			{
				textName = "HUNT_RESULT_EVENT_03";
			}

			UIEvent uiEvent = UIEvent.Open(new EventSimpleInfo("ICON_NAME_0f000002", textName, string.Empty, true, 2, EventStageDefine.EPos.eLeft));
			uiEvent.DidClose += () =>
			{
				// Resets the key-input layer to 0 before the present flow starts.
				PSP2KeyInput.SetCurrentLayerID(0);
				m_Step = EStep.eRareSlime;
			};
		}
	}

	#region シーン内処理
	
	void Update()
	{
		// 内部処理
		switch ( m_Step )
		{
		case EStep.eWait:			break; // 通常待機
		case EStep.eNotGetCard:		NotCardGet();	break; // カードゲット失敗時の処理
		case EStep.eRareSlime:		RareSlime();	break; // レアスライムの処理
		case EStep.eFeverGauge:		FeverGauge();	break; // フィーバーゲージの処理
		}
	}

	/// <summary>
	/// カードゲット失敗処理
	/// </summary>
	void NotCardGet()
	{
		InputMng.IsButtonEnable = true;

		UIEvent uiEvent = UIEvent.Open(new EventSimpleInfo("ICON_NAME_0f000002", "HUNT_RESULT_EVENT_01", string.Empty, true, 2, EventStageDefine.EPos.eLeft));
		uiEvent.DidClose += () =>
		{
			UITutorialReturnIcon.Create();

			m_Step = EStep.eFeverGauge;
		};

		// Set right after opening the dialog so that it opens only once. Closing it moves on to
		// the fever gauge.
		m_Step = EStep.eWait;
	}

	/// <summary>
	/// レアスライム
	/// </summary>
	void RareSlime()
	{
		// ステップ変更
		m_Step = EStep.eWait;

		// レアスライムが存在しない場合は、プレゼント終了処理へ
		if ( m_SilverSlimeAry.Count == 0
			&& m_GoldSlimeAry.Count		== 0 )
		{
			// プレゼント終了
			if ( m_UIPresent != null )
			{
				m_UIPresent.Dispose();
			}
			return;
		}

		// レアリティがなし場合は、プレゼント終了処理へ
		if ( m_Rank == CardDefine.ERank.eRankMax )
		{
			// プレゼント終了
			if ( m_UIPresent != null )
			{
				m_UIPresent.Dispose();
			}
			return;
		}

		// プレゼント開始
		OnPresent();
	}

	/// <summary>
	/// フィーバーゲージ
	/// </summary>
	void FeverGauge()
	{
		// 通常は即終了
		if (GameMng.Inst.HuntInfo.IsNormalHunt ||
			GameMng.Inst.HuntInfo.HuntEndHuntfeverStatus == (int)GameDefine.HuntFeverStatusType.None ||
			GameMng.Inst.HuntInfo.HuntEndHuntfeverStatus == (int)GameDefine.HuntFeverStatusType.ReachedNone)
		{
			m_Step = EStep.eWait;
			return;
		}
		if ( !m_FeverGaugeInit )
		{
			HuntStageInfo info = GameMng.Inst.HuntInfo.StartHuntInfo;
			if ( info != null )
			{
				m_FeverGauge.Init( info, m_CardCount );
				m_FeverGauge.setDidEnd( () =>
				{
					m_Step = EStep.eWait;
				});
				m_FeverGaugeInit = true;
			}
		}
	}

	#endregion

	#region 内部使用メソッド

	/// <summary>
	/// カードのレアリティを元にリストを作成
	/// </summary>
	/// <param name="info">カード情報</param>
	void SetGetCardList( CardInfo[] info )
	{
		if ( info == null || info.Length == 0 )
		{
			return;
		}
		
		int ii = 0;
		// do-while runs once before testing the count, so an empty array is returned from above
		// before reaching info[0].
		do
		{
			// Ranks outside 1 to 5 are not counted. For example, ranks [1, 3, 3, None] give counts
			// {1, 0, 2, 0, 0}.
			switch( info[ii].BaseCard.Rank )
			{
			case CardDefine.ERank.eRank1:	m_CardCount[ 0 ]++; break;
			case CardDefine.ERank.eRank2:	m_CardCount[ 1 ]++; break;
			case CardDefine.ERank.eRank3:	m_CardCount[ 2 ]++; break;
			case CardDefine.ERank.eRank4:	m_CardCount[ 3 ]++; break;
			case CardDefine.ERank.eRank5:	m_CardCount[ 4 ]++; break;
			}

			ii++;
		}
		while( ii < m_NewCardNum );
	}

	/// <summary>
	/// リアリティからスライム情報をピックアップ
	/// </summary>
	/// <param name="source"></param>
	/// <param name="rank"></param>
	/// <returns></returns>
	ArrayList GetRareChick( ArrayList source, CardDefine.ERank rank )
	{
		// Returns null, not an empty list, and leaves m_Rank unchanged.
		if ( source == null
			|| source.Count == 0 )
		{
			return null;
		}

		// プレゼン可能スライム一覧作成
		ArrayList giveSrc = new ArrayList();
		// Entries that disable hunt presents or trading are left out.
		foreach ( HuntCardGetInfo node in source )
		{
			// プレゼント可能か確認
			if ( node.HuntCardInfo.Card.BaseCard.EnableHuntPresent == false
				|| node.HuntCardInfo.Card.BaseCard.DisableTrade == true )
			{
				continue;
			}

			giveSrc.Add( node.HuntCardInfo );
		}

		// 一番レアリティのあものを取り出す
		ArrayList result = new ArrayList();

		for (int i = 0; i < giveSrc.Count; i++)
		{
			HuntCardInfo node = (HuntCardInfo)giveSrc[i];

			if ( node.Card.BaseCard.Rank == rank )
			{
				result.Add(node);
			}
		}

		// m_Rank is set to the requested rank even when no entry matched.
		m_Rank = rank;
		return result;
	}

	/// <summary>
	/// 最高レアリティのカード名を取得
	/// </summary>
	/// <returns></returns>
	string GetRareChickName()
	{
		// Gold is checked before silver, matching the order in which presents are offered.
		if (m_GoldSlimeAry.Count > 0)
		{
			return LocalizeName.CardName(((HuntCardInfo)m_GoldSlimeAry[0]).CardTemplateID);
		}
		if (m_SilverSlimeAry.Count > 0)
		{
			return LocalizeName.CardName(((HuntCardInfo)m_SilverSlimeAry[0]).CardTemplateID);
		}
		return string.Empty;
	}

	/// <summary>
	/// プレゼント実行中
	/// </summary>
	void OnPresent()
	{
		// フレンドリスト更新
		GameMng.Inst.FriendMng.UpdateFriendList( ( bool success ) =>
		{
			// 呼び出し失敗
			if ( !success )
			{
				// ネットワークエラーダイアログ
				ZALDENEXApp.SharedInstance.ConnectRetryCheck(
					( bool success2 ) =>
					{
						// リトライ成功
						if ( success2 )
						{
							// 再帰式にリトライする
							this.OnPresent();
						}
					}
				);
				return;
			}
				
			// With no friends, only a message is shown. The step stays eWait, as set by RareSlime.
			if ( GameMng.Inst.FriendMng.FriendListNum == 0 )
			{
				UIEvent uiEvent = UIEvent.Open(new EventSimpleInfo("ICON_NAME_0f000002", "HUNT_RESULT_EVENT_02", string.Empty, true, 2, EventStageDefine.EPos.eLeft));
				uiEvent.DidClose += () =>
				{
					PSP2KeyInput.SetCurrentLayerID(0);
				};
				return;
			}

			if ( m_SilverSlimeAry.Count > 0 )
			{
				m_Rank = CardDefine.ERank.eRank3;
			}
			// Checked after silver, so gold wins when both lists have entries.
			if ( m_GoldSlimeAry.Count > 0 )
			{
				m_Rank = CardDefine.ERank.eRank4;
			}

			// プレゼントUIが存在しない場合生成
			if ( m_UIPresent == null )
			{
				// The first call opens the present UI. Later calls refresh it and confirm the next
				// present with ordinal presentCount + 1; for example, after one gold present it
				// shows 2.
				m_UIPresent = HRUIPresent.Open(m_Rank);
			}
			else
			{
				// １位以降は、ボタン表示してプレゼントリストを初期化
				m_UIPresent.UpdateList( m_Rank );
				m_UIPresent.EnableBtnMessage();

				// プレゼント確認のダイアログ表示
				int presentCount	= m_Rank == CardDefine.ERank.eRank4 ? m_GoldSlimeCount		: m_SilverSlimeCount;
				HuntCardInfo target = null;
				if ( m_Rank == CardDefine.ERank.eRank4 )
				{
					target = (HuntCardInfo)m_GoldSlimeAry[0];
				}
				else
				{
					target = (HuntCardInfo)m_SilverSlimeAry[0];
				}
				Dialog_SystemOk dialog = Dialog_SystemOk.Open( "SYSTEMPOP_HUNT_RESULT_00" );
				dialog.Format( ( presentCount + 1 ).ToString(), target.Card.BaseCard.Name );
				dialog.DidOk += () =>
				{
					dialog.Dispose();
				};
			}
		} );
	}

	/// <summary>
	/// フレンドプレゼント
	/// </summary>
	/// <param name="targetPlayerId">送信先のプレーヤーID</param>
	void RequestFriendPresentHunt( string rareName, int targetPlayerId, int huntTemplateID, int huntCardIndex )
	{
		// On failure, a confirmed retry repeats the request with the same arguments. On success,
		// the OK button returns to eRareSlime, which offers the next entry.
		GameMng.Inst.FriendMng.RequestFriendPresentHunt( targetPlayerId, huntTemplateID, huntCardIndex, ( bool success ) =>
		{
			if ( !success )
			{
				// ネットワークエラーダイアログ
				ZALDENEXApp.SharedInstance.ConnectRetryCheck(
					( bool success2 ) =>
					{
						// リトライ成功
						if ( success2 )
						{
							// 再帰式にリトライする
							this.RequestFriendPresentHunt( rareName, targetPlayerId, huntTemplateID, huntCardIndex );
						}
					}
				);
				return;
			}
			else
			{
				// ダイアログ生成
				Dialog_SystemOk dialog = Dialog_SystemOk.Open( "SYSTEMPOP_HUNT_RESULT_01" );
				dialog.Format( rareName );
				dialog.DidOk += () =>
				{
					dialog.Dispose();
					m_Step = EStep.eRareSlime;
				};
			}
		});
	}

	#endregion
	#region ボタンイベント
	/// <summary>
	/// 戻るボタン
	/// </summary>
	void BtnReturn_OnClick()
	{
		// フィバーゲージページでは操作不可能
		if ( m_Step == EStep.eFeverGauge )
		{
			return; 
		}


		// While the tutorial is unfinished, returning records the hunt-complete step and goes home
		// only if that request succeeds.
		if (!TutorialMng.Inst.IsEnd)
		{
			TutorialMng.Inst.RequestPlayerIncrementTutorial(TutorialDefine.ETutorialRivision.eHunt1Complete, (success) =>
			{
				if (success)
				{
					AppMng.Inst.SetNextScene(Define.EScene.eHome, 0.3f, 0.1f, 0.3f);
				}
			});
			return;
		}


		// プレゼント画面で遷移不可
		if ( m_UIPresent != null )
		{
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_RESULT_05");
			dialog.Format( GetRareChickName() );
			dialog.DidYes += () =>
			{
				if ( m_GoldSlimeAry.Count > 0 )
				{
					// 金スライムを全て消化
					m_GoldSlimeAry.Clear();
					// 次囲いに銀スライムのプレゼント
					m_Rank = CardDefine.ERank.eRank3;
					// プレゼントページを落とす
					m_UIPresent.Dispose();
					// もう一度プレゼントページでの処理を開始
					m_Step = EStep.eRareSlime;
					dialog.Dispose();
				}
				else if ( m_SilverSlimeAry.Count > 0 )
				{
					// 銀スライムを全て消化
					m_SilverSlimeAry.Clear();
					// リアリティを最高値に
					m_Rank = CardDefine.ERank.eRankMax;
					// プレゼントページを落とす
					m_UIPresent.Dispose();
					// もう一度プレゼントページでの処理を開始
					m_Step = EStep.eRareSlime;
					dialog.Dispose();
				}
			};
			dialog.DidNo += () =>
			{
				dialog.Dispose();
			};
			return;
		}
		

		//カード売却
		if (ZALDENEXApp.SharedInstance.LocalData.Config.AutoSell == GameDefine.EConfigAutoSell.eOn &&
			m_SellCard.Count > 0)
		{
			AutoCardSell();
		}
		else
		{
			// ハントセレクトシーンへ遷移
			GoHuntSelect();
		}
	}

	/// <summary>
	/// オートカード売却
	/// </summary>
	private void AutoCardSell()
	{
		int[] sellUniqueIDs = new int[m_SellCard.Count];

		// カード売却通信
		for (int i = 0; i < m_SellCard.Count; ++i)
		{
			sellUniqueIDs[i] = m_SellCard[i].UniqueCardID;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardSell(sellUniqueIDs, (success) =>
		{
			// Only a successful sale continues on to refresh the card list and leave the scene.
			if (success)
			{
				// カード情報更新
				RefleshCardArray();
			}

		});
	}

	/// <summary>
	/// カードリスト更新
	/// </summary>
	void RefleshCardArray()
	{
		// カードリスト更新
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardGetList((success) =>
		{
			if (success)
			{
				// 外囲いの要素作り直し
				GoHuntSelect();
			}
			else
			{
				// A failed card-list refresh is treated as a fatal error.
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
			}
		});
	}

	//ハントセレクトに戻る
	void GoHuntSelect()
	{
		// AtlasLoad runs as the callback. It loads the left and then the right hunt-select atlas
		// before switching scenes.
		SceneHuntSelect.GoHuntSelect(AtlasLoad);
	}
	void AtlasLoad()
	{
		SaveAtlasLoader(PrefabRoot.UIHuntSelectL, () => { SaveAtlasLoader(PrefabRoot.UIHuntSelectR, SetNextScene); });
	}
	void SetNextScene()
	{
		AppMng.Inst.SetNextScene(Define.EScene.eHuntSelect, 0.3f, 0.1f, 0.3f);
	}
	
	/// <summary>
	/// Returns true as soon as any entry is equipped, and false for a null or empty list.
	/// </summary>
	private bool CheckIsEquip( ArrayList source )
	{
		if ( source == null
			|| source.Count == 0 )
		{
			return false;
		}
		
		foreach ( HuntCardInfo node in source )
		{
			if ( node.IsEquipped == true )
			{
				return true;
			}
		}
		return false;
	}
	#endregion
}
