/*
 * Runs the deck edit scene as a small mode machine: three executors (top, edit, detail) live in
 * m_ExecTbl indexed by EExec, and one of them is current in m_Exec. Start builds the UI, the
 * shared DeckEditContext and all executors, then enters top mode; each Update asks the current
 * executor for a result that selects the next mode or ends the scene. Mode changes hand the
 * context from the outgoing executor to the incoming one. Leaving sends the edited decks to the
 * server, may advance the tutorial, then changes scene; any failure clears the exit flag and
 * re-runs Setup on the current executor.
 */
using System;
using UnityEngine;

/// <summary>
/// Scene Deck Edit
/// </summary>
public class SceneDeckEdit : SceneBase
{
	private enum EExec
	{
		eModeTop,
		eModeEdit,
		eModeDetail,

		/// <summary>
		/// Count of modes, used as the table size and loop bound, not a mode itself.
		/// </summary>
		eModeNum,
	}

	private IEditExecute[] m_ExecTbl = new IEditExecute[(int)EExec.eModeNum];
	private IEditExecute m_Exec = null;
	private DeckEditContext m_Context = null;

	[SerializeField] private AtlasLoader _AreanaAtlas;
	
    [SerializeField]
    private PhotoFrame m_PhotoFrame;
	//---------------------------------------------------------------

	private UIDeckTutorial m_UIDeckTutorial;

	public UIDeckEditMenu DeckEditMenu{get; private set;}

	private UIInfobar m_UIInfobar = null;
	private string PrefabRoot
	{
		get
		{
			// English loads prefabs from the Eng subfolder; every other language, Japanese
			// included, uses the base folder.
			if (Localization.instance.StartingLanguage == NCLanguage.Japanese)
			{
				return "DeckEdit/";
			}
			else if (Localization.instance.StartingLanguage == NCLanguage.English)
			{
				return "DeckEdit/Eng/";
			}
			else
			{
				return "DeckEdit/";
			}
		}
	}

	EventNoticer m_EventNotice = null;

	//---------------------------------------------------------------
	bool m_bExit = false;
	bool m_bExecEdit = false;

	/// <summary>
	/// 更新中か?
	/// </summary>
	public bool isUpdate
	{
		get
		{
			// True once Start has finished, which is also the flag that lets Update run.
			return m_Init;
		}
	}
	private DeckEditContext ExecContext
	{
		get { return m_Context; }
		set { m_Context = value; }
	}

	public bool IsExecEdit
	{
		get { return m_bExecEdit; }
		set { m_bExecEdit = value; }
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public void Return()
	{
		// Back handling in priority order: nothing while no mode is set, then closing an open
		// photo, and only then clearing the detail flag and passing the tap to the current mode.
		if (m_Exec == null)
		{
			return;
		}
        if (m_PhotoFrame.isDisp())
		{
            m_PhotoFrame.DispOffCard();
			return;
		}

        setDatailOpenFlag(false);

		m_Exec.TapReturn();


	}

	public void InvalidSortIcon()
	{
		m_UIDeckTutorial.SetDispSortIcon(false);
	}

	//-----------------------------------------------------
	bool m_Init = false;

    bool m_datailOpened = false;

    public void setDatailOpenFlag(bool flag)
    {
        m_datailOpened = flag;
    }

    public bool getDatailOpenFlag()
    {
        return m_datailOpened;
    }

	/// <summary>
	/// Assumes InitExecutor filled the top slot with an EditExecTop; it refreshes cards and replays
	/// start animations on it and the menu even when another mode is current.
	/// </summary>
	public void ReStartDeckTop()
	{
		((EditExecTop)m_ExecTbl[(int)EExec.eModeTop]).UpdateCard();
		((EditExecTop)m_ExecTbl[(int)EExec.eModeTop]).PlayStartAnim();
		DeckEditMenu.PlayStartAnim();
	}
	/// <summary>
	/// 開始.
	/// </summary>
	void Start()
	{
		// The button base is created from a language-dependent prefab and parented under this
		// root, with its scale reset to one.
		Transform Camera = GameObject.Find("MainUI/Camera/Anchor/Panel/root").transform;

		buttonBase = GameObject.Instantiate(MCSceneAssets.Load(this.PrefabRoot+"btn_base")) as GameObject;
		DeckEditMenu = buttonBase.GetComponent<UIDeckEditMenu>();
		DeckEditMenu.Init();

		buttonBase.transform.parent = Camera;
		buttonBase.transform.localScale = Vector3.one;
		buttonBase.gameObject.name = "btn_base";

		// ボタン
		UIButtonMessage[] btns = buttonBase.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage btn in btns)
		{
			btn.target = this.gameObject;
		}
		InitBtn();

		// The context must exist before SetNextExec, which passes it to the first executor.
		m_Context = new DeckEditContext();

		m_UIInfobar = UIInfobar.Attach(INFO_BAR, GameObject.Find("MainUI/Camera/Anchor/Panel").gameObject);
		m_UIInfobar.Init(true);
		m_UIInfobar.SetBntFunction(this.gameObject, "Return");

		InitExecutor();
		SetNextExec(EExec.eModeTop);
		
		UIButtonSound[] buttons = FindObjectsOfType(typeof(UIButtonSound)) as UIButtonSound[];
		for (int i = 0; i < buttons.Length; i++)
		{
			// 初期化時のボタン音を無効化
			buttons[i].enabled = false;			
		}

		// The notifier is added before m_Init is set, since Update hands it to the executor and
		// updates it every frame.
		m_EventNotice = this.gameObject.AddComponent<EventNoticer>();

		// During the tutorial the infobar button is disabled and the deck tutorial UI is shown.
		if (!TutorialMng.Inst.IsEnd)
		{
			m_UIInfobar.BtnInvalid();
			TutorialMng.Inst.Colosseum.Init();
	        m_UIDeckTutorial = UIDeckTutorial.Create();
	        m_UIDeckTutorial.Display(true);
		}

        var fatb = this.transform.gameObject.AddComponent<AndroidHardButton>();
        // The hardware back key goes through the same Return path as the infobar button.
        fatb.DidBack += () => { Return(); };
        fatb.Back_LinkObject = GameObject.Find("Button_Back");

        AppMng.Inst.ManualFadeInAndLoadingS();
        m_Init = true;

        // The atlas file name gets the starting language's integer enum value appended.
        _AreanaAtlas.Load(_AreanaAtlas.AtlasFileName + ((int)Localization.instance.StartingLanguage).ToString());
	}

	/// <summary>
	/// 更新.
	/// </summary>
	void Update()
	{
		if (m_Init == false)
		{
			return;
		}

		// Stays eRetEmpty when no executor is set, so no mode change happens.
		IEditExecute.EExecResult execRet = IEditExecute.EExecResult.eRetEmpty;

		// Once SetExit has run, nothing updates, not even the notifier, until a failure clears
		// m_bExit.
		if (m_bExit == true)
		{
			return;
		}

		if (m_Exec != null)
		{
			execRet = m_Exec.Update(m_EventNotice);
		}
		
		m_EventNotice.SceneUpdate();

		switch (execRet)
		{
		case IEditExecute.EExecResult.eRetExitScene:
			// The context is taken from the executor before the server request that SetExit
			// starts.
			ExecContext = m_Exec.ExecContext;
			SetExit();
			break;

		case IEditExecute.EExecResult.eRetModeTop:
			SetNextExec(EExec.eModeTop);
			break;

		case IEditExecute.EExecResult.eRetModeEdit:
			SetNextExec(EExec.eModeEdit);
			break;

		case IEditExecute.EExecResult.eRetModeDetail:
			SetNextExec(EExec.eModeDetail);
			break;

		case IEditExecute.EExecResult.eRetEmpty:
			break;
		}


	}

	/// <summary>
	/// 実行処理準備.
	/// </summary>
    private void InitExecutor()
	{
		// Every slot is created and initialized up front; a null from CreateExec is stored as is.
		IEditExecute exec = null;

		// リストのクリア.
		for (int i = 0; i < (int)EExec.eModeNum; ++i)
		{
			m_ExecTbl[i] = null;
		}

		// リストの作成.
		for (int i = 0; i < (int)EExec.eModeNum; ++i)
		{
			exec = CreateExec((EExec)i);

			if (exec != null)
			{
				exec.Init();
			}
			m_ExecTbl[i] = exec;
		}
	}
	/// <summary>
	/// 実行モード設定.
	/// </summary>
	private void SetNextExec(EExec nextType)
	{
		switch (nextType)
		{
		case EExec.eModeTop:
		case EExec.eModeEdit:
		case EExec.eModeDetail:
			break;

		default:
			return; // なければ何もしない.
		}

		// An empty slot is filled lazily here through CreateExec.
		if (m_ExecTbl[(int)nextType] == null)
		{
			m_ExecTbl[(int)nextType] = CreateExec(nextType);
		}

		IEditExecute exec = m_ExecTbl[(int)nextType];

		if (m_Exec != null)
		{
			// The outgoing executor sees the incoming one by reference before closing, and its
			// context becomes the shared one handed on. The incoming one then sees the previous
			// one, gets the context, and runs Setup then Start.
			m_Exec.SetNextExecMode(ref exec);
			
			m_Exec.Close();
			ExecContext = m_Exec.ExecContext;
		}

		if (exec != null)
		{
			exec.SetPrevExecMode(ref m_Exec);

			exec.ExecContext = ExecContext;
			
			exec.Setup();
			exec.Start();
		}

		// 表示
		if (nextType == EExec.eModeTop)
		{
			m_UIInfobar.SetInformation("RECENT_FIX_MESSAGE_010");
		}
		else if (nextType == EExec.eModeEdit)
		{
			m_UIInfobar.SetInformation("RECENT_FIX_MESSAGE_011");
			// The deck number shown is one-based, so DeckIdx 0 shows "1"; detail mode leaves the
			// infobar text unchanged.
			m_UIInfobar.FormatInfomation((((ExecContext.DeckIdx) + 1).ToString()));
		}

		// Assigned last so the steps above still see the previous executor in m_Exec.
		m_Exec = exec;


	}


	/// <summary>
	/// Execの生成.
	/// </summary>
	private IEditExecute CreateExec(EExec type)
	{
        // Forces a collection of generations 0 and 1 before each executor is built.
        System.GC.Collect( 1 );

		//-- Exec New --
		switch (type)
		{
		case EExec.eModeTop:
			return new EditExecTop(((EditExecTopUI)GameObject.FindObjectOfType(typeof(EditExecTopUI))).gameObject);
		case EExec.eModeEdit:
			return new EditExecEdit(((EditSelectUI)GameObject.FindObjectOfType(typeof(EditSelectUI))).gameObject);
		case EExec.eModeDetail:
			return new EditExecDetail(((CardDetail)GameObject.FindObjectOfType(typeof(CardDetail))).gameObject);
		}
		return null;
	}

	/// <summary>
	/// シーン終了を設定.
	/// </summary>
	private void SetExit()
	{
		// Blocks further Update work and keeps the loading view locked until a callback below
		// releases it.
		m_bExit = true;

		View_NowLoading.SharedInstance.IsVisibleLock = true;

		// デッキ変更したデータを送る

		ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdateAndGetList
		(
			( success ) =>
			{
				// On success during the tutorial, the tutorial is first advanced on the server;
				// outside the tutorial, the scene returns to the previous one directly.
				if( success == true )
				{
					// DB更新
					if( !TutorialMng.Inst.IsEnd )
					{
						// Tutorial進行
						ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial
						(
							( bSuccess ) =>
							{
								if( bSuccess )
								{
									// If the before-mission step is not done yet, the scene goes
									// home instead of back.
									if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eBeforeMission ) )
									{
										// TutorialAllEnd前にTutorial終了
										View_NowLoading.SharedInstance.ForceVisibleOff();
										//--- ここで直接Destroy( EventNoticer ) Exec()はしないように ---
										AppMng.Inst.SetNextSceneEx(Define.EScene.eHome,( bSuccessS ) =>
										{
											if( bSuccessS )
											{
												//--- ここでDestroyとExec = nullで終了 ---
												GameObject.Destroy( m_EventNotice );
												m_Exec = null;
											}
											else
											{
												m_bExit = false;	// 次シーンへの遷移フラグを戻す
													View_NowLoading.SharedInstance.IsVisibleLock = false;	// ローディングのアンサー待ち開放
												//--- エクセキュートの再開処理 ---
												m_Exec.Setup();
											}
										}
										, 0.3f, 0.1f, 0.3f );
									}
									else
									{
										// Tutorial終了
										ReturnPreScene();
									}
								}
								else
								{
									// エラー通知
									m_bExit = false;	// 次シーンへの遷移フラグを戻す
										View_NowLoading.SharedInstance.IsVisibleLock = false;	// ローディングのアンサー待ち開放
										//--- エクセキュートの再開処理 ---
										m_Exec.Setup();
								}
							}
						);
					}
					else
					{
						// Tutorial終了
						ReturnPreScene();
					}
				}
				else
				{
					// エラー通知
					m_bExit = false;	// 次シーンへの遷移フラグを戻す
					View_NowLoading.SharedInstance.IsVisibleLock = false;	// ローディングのアンサー待ち開放
					//--- エクセキュートの再開処理 ---
					m_Exec.Setup();
				}
			}
		);
	}

	/// <summary>
	/// Destroys the notifier and drops the executor only once the move is certain, so a failed
	/// colosseum fetch can still resume editing.
	/// </summary>
	private void ReturnPreScene()
	{
		if (AppMng.Inst.PreScene == Define.EScene.eColosseum)
		{
			// 現状のコロシアム情報最新を取得後、戻りシーンへ
			ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet
			(
				false/*各モードのランキングを呼ぶかどうか*/, ( success ) =>
				{
					if( success == true ) {
						//--- ここで直接Destroy( EventNoticer ) Exec()はしないように ---
						GameObject.Destroy( m_EventNotice );
						m_Exec = null;

						View_NowLoading.SharedInstance.ForceVisibleOff();
						// 自身のコロシアム順位を更新
						AppMng.Inst.SetNextScene(Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f);
					}
					else
					{
						m_bExit = false;	// 次シーンへの遷移フラグを戻す
						View_NowLoading.SharedInstance.IsVisibleLock = false;	// ローディングのアンサー待ち開放
						//--- エクセキュートの再開処理 ---
						m_Exec.Setup();
					}
				}
			);
		}
		else
		{
			//--- ここで直接Destroy( EventNoticer ) Exec()はしないように ---
			GameObject.Destroy( m_EventNotice );
			m_Exec = null;

			View_NowLoading.SharedInstance.ForceVisibleOff();
			AppMng.Inst.SetNextScene(AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f);
		}
	}

	//-----------------------------------------------------------------------
	GameObject buttonBase;

	/// <summary>
	/// ボタン初期化
	/// </summary>
	private void InitBtn()
	{
		// ボタン
		UIButtonMessage[] btns = buttonBase.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage btn in btns)
		{
			btn.target = this.gameObject;
		}
	}

	void onDeckField()
	{
        if (m_Exec == null)
		{
            return;
		}

        // Acts only while the top mode is current, comparing its Type as an int against eModeTop.
        if ((int)m_Exec.Type != (int)EExec.eModeTop)
        {
            return;
        }

        System.GC.Collect( 1 );

		((EditExecTop)m_Exec).onDeckField();
	}

	void onDeckColosseum()
	{
        if( m_Exec == null )
		{
            return;
		}

        if( (int)m_Exec.Type != (int)EExec.eModeTop )
        {
            return;
        }

        System.GC.Collect( 1 );

		((EditExecTop)m_Exec).onDeckColosseum();
	}

	public int GetDeckPage()
	{
		if( m_ExecTbl[(int)EExec.eModeTop] != null )
		{
			if( ((EditExecTop)m_ExecTbl[(int)EExec.eModeTop]).GetDeckType() == PlayerDeckInfo.EDeckType.eField ) { return (int)PlayerDeckInfo.EDeckType.eField; }
			if( ((EditExecTop)m_ExecTbl[ (int)EExec.eModeTop ]).GetDeckType() == PlayerDeckInfo.EDeckType.eArena ) { return (int)PlayerDeckInfo.EDeckType.eArena; }
		}

		// Returns -1 when the top executor is missing or reports a deck type other than field or
		// arena.
		return -1;
	}
}
