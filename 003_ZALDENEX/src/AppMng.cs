/*
 * Bootstraps the persistent root object and drives scene changes. BootInit finds the object named
 * "App", makes its AppMng the static Inst, creates the graphics, sound, game and input managers,
 * adds further components and starts the network module. A transition request raises m_NextFlg,
 * may fetch the target scene's data, and starts a fade-out. Update then waits for the fade and the
 * data, loads the scene directly or through the SwitchSceneAsync coroutine, and fades in unless
 * the new scene handles its own fade-in.
 */
using UnityEngine;
using System.Collections;

public class AppMng : MonoBehaviour
{
	//---------------------------------------------------------------------
	// アプリケーション処理
	//---------------------------------------------------------------------
	private AppTime		m_AppTime = new AppTime();
	//
	public		static		string				m_filePath					= "";

	//BGMとフェードの検証時に使用する、Application.LoadLevelAdditive待ちの手 2014/04/16
	private	bool	m_isLoadLevelAdditive = false;
	public	bool isLoadingLevel { get { return m_isLoadLevelAdditive; } }

	public static AppMng Inst { get; private set; }
	/// <summary>
	/// Both read through Inst, so they work only after BootInit has set it and before RebootDispose
	/// clears it.
	/// </summary>
	public static float DeltaTime { get { return Inst.m_AppTime.DeltaTime; } }
	public static float RealTime { get { return Inst.m_AppTime.RealTime; } }
	public static ButtonControl ButtonControl { get; private set; }
	public static DialogControl DialogControl { get; private set; }

	/// <summary>
	/// Needs a scene object named "App" that carries an AppMng and has a child named "Net".
	/// ButtonControl and DialogControl are looked up rather than added, so they must already be on
	/// that object. After the rename, a later search for "App" no longer finds this object.
	/// </summary>
	public static void BootInit()
	{
		// SmartBeat初期化
		SmartBeat.SmartBeatBehaviour.Init();

		//ルートを取得
		GameObject root = GameObject.Find( "App" );
		Inst = root.GetComponent<AppMng>();
		Inst.Init();

		// Appオブジェクトの名前をAppMngに戻す
		root.name		= "AppMng";

		//ルートから機能子オブジェクトコンポーネントを生成
		root.AddComponent<ZALDENEXApp>();
		root.AddComponent<Localization>();
		root.AddComponent<MCUIManager>();		// UIマネージャ

		//通信モジュール
		NetMng.BootInit( root.transform.FindChild( "Net" ).gameObject );

		ButtonControl = root.GetComponent<ButtonControl>();
		DialogControl = root.GetComponent<DialogControl>();

		// 広告表示管理を初期化。広告管理を持つ広告全削除のタイミングがIAPマネージャでの削除があったため、ここでInit()呼ぶのに変更。
		AdXCtrl.BootInit();

		SmartBeat.SmartBeatBehaviour.leaveBreadclumb("[AppMng] Initialized.");

	}

	/// <summary>
	/// Destroy takes effect at end of frame, and its OnDestroy then disposes ZALDENEXApp.SharedInstance
	/// too.
	/// </summary>
	public static void RebootDispose()
	{
		if(Inst != null)
		{
			// Inst is cleared at once rather than when the deferred Destroy runs, so a following
			// BootInit can install a fresh instance.
			Inst.Dispose();
			Destroy(Inst.gameObject);
			Inst = null;
		}
	}

	void Start()
	{
		m_AppTime.Start();
	}
	//
	void OnDestroy()
	{
		//ゲーム全体の終了はUGCAppから取り出して一つにわける 2015/6/4
		if(ZALDENEXApp.SharedInstance != null)
		{
			ZALDENEXApp.SharedInstance.Dispose();	
		}

		//ローカル変数削除
		m_AppTime = null;
	}

	/// <summary>
	/// Marks a transition in flight. Both request methods ignore new calls while it is set, and
	/// Update clears it only once the new scene is running.
	/// </summary>
	private bool		m_NextFlg				= false;
	/// <summary>
	/// Set once the target's data is ready and the fade-out has started. Update waits for it, so a
	/// failed fetch never loads the scene.
	/// </summary>
	private bool		m_NextInitEnd			= false;
	/// <summary>
	/// Forces a reload when the requested scene equals NowScene. The switch itself clears it again.
	/// </summary>
	private bool		m_SameScene				= false;
	/// <summary>
	/// Set by a successful PreConnectNextScene and consumed by the next SetNextScene, which then
	/// skips its own fetch. It does not record which scene was fetched.
	/// </summary>
	private bool		m_PreSceneConnected		= false;
	public GraphicsMng	GraphicsMng				{ get; private set; }
	public SoundMng		SoundMng				{ get; private set; }
	public GameMng		GameMng					{ get; private set; }
	public InputMng		InputMng				{ get; private set; }
	public Define.EScene PreScene				{ get; private set; }
	public Define.EScene NowScene				{ get; private set; }
	public Define.EScene NextScene				{ get { return m_NextScene; } }
	public bool IsTitle							{ get { return Application.loadedLevelName.Equals( Define.SCENE_NAME[1] ); } }
	/// <summary>
	/// When set, the next CheckScene skips both its Home/Mission redirect and its quest
	/// bookkeeping, then resets the flag.
	/// </summary>
	public	bool		CheckSceneInvalidOnce	{ private get; set; }
	/// <summary>
	/// Releases the managers in the reverse of the order Init created them.
	/// </summary>
	private	void Dispose()
	{
		InputMng.Dispose();
		InputMng = null;
		//
		GameMng.Dispose();
		GameMng = null;
		//
		SoundMng.Dispose();
		SoundMng = null;
		//
		GraphicsMng.Dispose();
		GraphicsMng = null;
	}
	//
	public	int		KeepedRadLeftFileNum { get { return m_KeepedRadLeftFileNum; } set { m_KeepedRadLeftFileNum = value; } }
	private	int		m_KeepedRadLeftFileNum	= -1;


	//検証時に使用する、Application.LoadLevelAdditive待ちの手 2014/04/16
	public System.Collections.IEnumerator LoadLevelAdditiveAsync(string scene)
	{
        //シーンの追加読み込み開始。これで直ぐにはシーンに追加される訳ではない
		m_isLoadLevelAdditive = true;
		AsyncOperation async = Application.LoadLevelAdditiveAsync( scene );
		async.priority = 100;//シーン読込にデバイスの帯域幅を最優先で使わせる
        //読み込み終了までここで待機（コルーチン）
        yield return async;
        m_isLoadLevelAdditive = false;
	}

	/// <summary>
	/// CheckScene may redirect the target: a request for eHome while a mission is executing becomes
	/// eMission. m_NextScene is finally set to the scene actually loaded (eMission here). That
	/// makes Update's NowScene != m_NextScene test false, so it moves to the fade-in branch instead
	/// of loading again.
	/// </summary>
	private void SwitchScene()
	{
		Define.EScene tNextScene = m_NextScene;
								   CheckScene( ref tNextScene );
		SmartBeat.SmartBeatBehaviour.leaveBreadclumb( "NextScene:" + tNextScene );
		//
		PreScene			= NowScene;
		NowScene			= tNextScene;
		m_SameScene = false;
		Application.LoadLevel( Define.SCENE_NAME[(int)tNextScene] );
		SmartBeat.SmartBeatBehaviour.AddExtraData( SmartBeat.SmartBeatBehaviour.ExtraDataType.ExtraMessage, tNextScene.ToString() );
		Inst.GraphicsMng.CameraEffect.TargetCamera	= null;
		GameMng.Inst.SetPause( false );
		//HUNT系だけはGCを呼び出さないように変更 2014/06/17
		if(tNextScene != Define.EScene.eHunt)
			SysGCCollect();
		m_NextScene = NowScene;
	}

	private	bool	m_bNowSceneLoading = false;
	/// <summary>
	/// Repeats SwitchScene's steps across frames. It waits 0.1 s, shows the long-loading display
	/// for eHunt and eCollection, and yields a frame before the blocking LoadLevel.
	/// m_bNowSceneLoading, raised by Update, is lowered only at the very end.
	/// </summary>
	private System.Collections.IEnumerator SwitchSceneAsync()
	{
		Define.EScene scene = m_NextScene;
		CheckScene( ref scene );
		yield return new WaitForSeconds(0.1f);
		DispPSP2Loading(scene);
		yield return null;
		SmartBeat.SmartBeatBehaviour.leaveBreadclumb( "NextScene(async):" + scene );
		//
		PreScene			= NowScene;
		NowScene			= scene;
		m_SameScene = false;
		Application.LoadLevel( Define.SCENE_NAME[(int)scene] );
		SmartBeat.SmartBeatBehaviour.AddExtraData( SmartBeat.SmartBeatBehaviour.ExtraDataType.ExtraMessage, scene.ToString() );
		Inst.GraphicsMng.CameraEffect.TargetCamera	= null;
		GameMng.Inst.SetPause( false );
		//HUNT系だけはGCを呼び出さないように変更 2014/06/17
		if( scene != Define.EScene.eHunt )
		{
			SysGCCollect();
		}
		m_NextScene = NowScene;
		m_bNowSceneLoading = false;
	}

	private static void	SysGCCollect()
	// RealeseAllResources()でも使われている処理を共有化2012/11/14
	{
		Memory.GCCollect();
		System.GC.WaitForPendingFinalizers();
		Memory.GCCollect();
	}

	public void SetNextSceneEx (Define.EScene scene, System.Action<bool> didEnd, float fadeOutTime = 0.3f, float fadeInWait = 0.1f, float fadeInTime = 0.3f) {
		SetNextScene(scene, fadeOutTime, fadeInWait, fadeInTime, didEnd);
	}

	/// <summary>
	/// シーン遷移リクエスト
	/// </summary>
	/// <param name="scene"></param>
	public void SetNextScene(Define.EScene scene, float fadeOutTime = 0.3f, float fadeInWait = 0.1f, float fadeInTime = 0.3f
                             , System.Action<bool> didEnd = null, bool sameScene = false) {
		// 多重呼び出し防止
		if(m_NextFlg)
			return;
		// 同シーンへの遷移か
		m_SameScene = sameScene;

		// m_PreScene keeps the previous target so that a failed fetch can restore m_NextScene.
		m_NextFlg			= true;
		//
		m_PreScene			= m_NextScene;
		m_NextScene			= scene;
		//
		if( scene == Define.EScene.eHome )
		{
			// Fade-in timings are stored only for eHome. Other targets reuse the values stored by
			// the last eHome or SetNextSceneHome request (0.1 s wait and 0.3 s fade at start).
			m_FadeInWait	= fadeInWait;
			m_FadeInTime	= fadeInTime;
		}

		if( m_PreSceneConnected == false ) {
			// 直接シーン遷移
			DataConnectNextScene (scene, (bool success) => {
				if (success == true) {  // 通信成功
					m_NextInitEnd = true;
  					GraphicsMng.Inst.Fade.Out(fadeOutTime);
				} else {                // 通信失敗
					// On failure m_NextFlg is lowered so a retry is accepted. m_NextInitEnd stays
					// false, so Update never loads the scene.
					m_NextFlg = false;
					m_NextScene = m_PreScene;
				}

				if (didEnd != null) {
					didEnd.Invoke(success);
				}
			} );
		} else {
            // 事前接続済み
			m_PreSceneConnected = false;
			m_NextInitEnd = true;
			GraphicsMng.Inst.Fade.Out(fadeOutTime);

			if (didEnd != null) {
				didEnd.Invoke(true);
			}
		}

	}

	/// <summary>
	/// 次のシーンの通信を事前に行う（SetNextSceneでシーン遷移する時は不要）
    /// didEndの第一引数はシーン遷移で使う必要があるため、ここの処理としては不要
	/// </summary>
	/// <param name="scene"></param>
	public void PreConnectNextScene (Define.EScene scene, System.Action<bool> didEnd = null) {
		DataConnectNextScene (scene, (bool success) => {
			if (success == true) {  // 通信成功
				m_PreSceneConnected = true;
			}

			if (didEnd != null) {
				didEnd.Invoke(success);
			}
		} );
	}

	/// <summary>
	/// 次のシーンで必要になるデータの事前通信
	/// </summary>
	/// <param name="didEnd">引数に成功/失敗の情報</param>
	private static void DataConnectNextScene (Define.EScene scene, System.Action<bool> didEnd) {
		// Each fetching case locks UI input for the request and unlocks it in the callback after
		// didEnd runs. The default case reports success synchronously, so the fade-out then starts
		// inside SetNextScene.
		switch(scene)
		{
		// ホーム、ミッションの場合
		case Define.EScene.eHome:
		case Define.EScene.eMission:				
			MCUIManager.SharedInstance.LockInput = true;
			SceneHomeBase.GoToHome( (bool success) => {
				if (didEnd != null) {
					didEnd.Invoke(success);
				}

				MCUIManager.SharedInstance.LockInput = false;
			} );
			break;
		// コロッセオ
		case Define.EScene.eColosseum :
			MCUIManager.SharedInstance.LockInput = true;

			// バナー情報の取得
			ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer(BannerAssetManager.EBanner.eColosseum , (bool success) => {
				if (didEnd != null) {
					didEnd.Invoke(success);
				}

				MCUIManager.SharedInstance.LockInput = false;

			} , null , true);
			break;

		// キャンペーン
		case Define.EScene.eCampaign :
			MCUIManager.SharedInstance.LockInput = true;

			// バナー情報の取得
			ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer(BannerAssetManager.EBanner.eCampaign , (bool success) => {
				if (didEnd != null) {
					didEnd.Invoke(success);
				}

				MCUIManager.SharedInstance.LockInput = false;

			} , null , true);
			break;
			case Define.EScene.ePay:
				// 背景画像を取得
				m_filePath = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemEventImgURL;

				if(m_filePath != "") {
					MCUIManager.SharedInstance.LockInput = true;
					ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer(BannerAssetManager.EBanner.eEventBillbord , (bool success) => {
						if (didEnd != null) {
							// didEnd receives true whatever the download result, so the transition
							// always proceeds.
							didEnd.Invoke (true);
						}
						MCUIManager.SharedInstance.LockInput = false;

					} , m_filePath , false);
				} else {
					if (didEnd != null) {
                        didEnd.Invoke(true);	//2015.08.10 通信失敗したときにミッション出れない不具合修正
					}
				}

				break;
		default:
			if (didEnd != null) {
				didEnd.Invoke(true);
			}
			break;
		}
	}


	//	進化記録獲得を出した次のシーンはホームでしかありえないことと、ホームシーンに遷移する処理が
	//	3通りもあり、ホーム以外のシーンには遷移できないようになっていることを踏まえて、
	//	ここで処理を追加する 2012/11/12

	/// <summary>
	/// 次のシーンをホーム画面にするシーン遷移リクエスト
	/// </summary>
	/// <param name="scene"></param>
	public void SetNextSceneHome( Define.EScene scene , float fadeOutTime = 0.3f , float fadeInWait = 0.1f , float fadeInTime = 0.3f )
	{
		// Unlike SetNextScene, this fetches no data before the transition.
		if( !m_NextFlg )
		{
			//
			m_NextScene			= scene;
			// Unlike SetNextScene, this marks the data as ready at once, always stores the fade-in
			// timings, and leaves m_PreScene and m_SameScene untouched.
			m_NextFlg			= true;
			m_NextInitEnd		= true;
			//
			m_FadeInWait		= fadeInWait;
			m_FadeInTime		= fadeInTime;
			//
			GraphicsMng.Inst.Fade.Out( fadeOutTime );
		}
	}

	//メンテメッセージを取得
	public	string		GetMainteMes()
	{
		// Returns the decoded text of the last notice passed to UpdateFrom, or an empty string if
		// none was received.
		if(m_RocMaintenance != null)
		{
			return ZALDENEXNetAPI.UTF8Base64ToString(m_RocMaintenance.Text);
		}
		else
		{
			return "";
		}
	}
	//
	private	ZALDENEX.Net.RocMaintenance	m_RocMaintenance;

	//緊急メンテナンス中かをサーバーから取りにいく
	public	void		CheckMaintenanceEmergency(System.Action didOK = null)
	{
		//期間中
		if(CheckDispMaintenanceEmergencyDialog())
		{
			//ダイアログ表示
			Dialog_SystemOk dialog = Dialog_SystemOk.Open(ZALDENEXNetAPI.UTF8Base64ToString(m_RocMaintenanceEmergency.Text), true, true, true);
			// didOK is held back until the player confirms, and the dialog is disposed before it
			// runs. Outside the maintenance window didOK runs at once.
			dialog.DidOk += () => {
				dialog.Dispose();

				if (didOK != null) {
					didOK.Invoke();
				}
			};
		}
		else
		{
			if (didOK != null) {
				didOK.Invoke();
			}
		}
	}

	public	void		UpdateFrom(ZALDENEX.Net.RocMaintenance rocMaintenance)
	{
		m_RocMaintenance = rocMaintenance;
	}

	public	void		UpdateFrom(ZALDENEX.Net.RocMaintenanceEmergency rocMaintenanceEmergency)
	{
		m_RocMaintenanceEmergency = rocMaintenanceEmergency;
	}

	private	ZALDENEX.Net.RocMaintenanceEmergency	m_RocMaintenanceEmergency;

	void Update()
	{
		m_AppTime.Update();
		//
		if( m_NextFlg && GraphicsMng.Inst.Fade.End && m_NextInitEnd )
		{
			// The first pass loads the scene. Once a switch has made m_NextScene equal NowScene
			// and cleared m_SameScene, later frames take the else branch. That branch waits for
			// the UI icon assets to finish loading, then enables the scene and arranges the
			// fade-in.
			if( (NowScene != m_NextScene) || m_SameScene )
			{
				if(IsSwitchScenAsync(m_NextScene))
				{
					if(!m_bNowSceneLoading)
					{
						// m_bNowSceneLoading stops the coroutine from being restarted each frame
						// while it runs. Any copy started by name is stopped first.
						StopCoroutine( "SwitchSceneAsync" );
						StartCoroutine( "SwitchSceneAsync" );
						m_bNowSceneLoading = true;
					}
				}
				else
				{
					SwitchScene();
				}
			}
			else if( !ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets.isLoad )
			{
				if( GameMng.Inst.Scene != null )
				{
					GameMng.Inst.Scene.enabled = true;
				}
				//
				if( !CheckManualFadeIn() )
				{
					// Scenes accepted by CheckManualFadeIn get no automatic fade-in here.
					StartCoroutine( "AutoFadeInWait" );
				}
				m_NextFlg		= false;
				m_NextInitEnd	= false;
			}
		}
	}

	//
	private IEnumerator AutoFadeInWait()
	{
		yield return new WaitForSeconds( m_FadeInWait );
		GraphicsMng.Inst.Fade.In( m_FadeInTime );
	}
	//
	private float	m_FadeInWait	= 0.1f;
	private float	m_FadeInTime	= 0.3f;

	//
	private Define.EScene	m_NextScene	= Define.EScene.eHome;
	private Define.EScene	m_PreScene	= Define.EScene.eHome;
	//
	private void Init()
	{
		// DontDestroyOnLoad keeps this object and its managers alive across LoadLevel. SoundMng
		// must already exist as a child, while the other three managers are created here.
		DontDestroyOnLoad( gameObject );
		//
		GraphicsMng = gameObject.AddComponent<GraphicsMng>();
		GraphicsMng.Init();
		//
		SoundMng = gameObject.GetComponentInChildren<SoundMng>();
		SoundMng.Init();
		//
		GameMng = gameObject.AddComponent<GameMng>();
		GameMng.Init();
		//
		InputMng = gameObject.AddComponent<InputMng>();
		InputMng.Init();
	}
	//
	private void CheckScene( ref Define.EScene scene )
	{
		if( CheckSceneInvalidOnce )
		{
			CheckSceneInvalidOnce	= false;
		}
		else
		{
			if( scene == Define.EScene.eHome )
			{
				if( GameMng.Inst.MissionInfo.ExecMission )
				{
					scene	= Define.EScene.eMission;
				}
			}
			else if( scene == Define.EScene.eMission )
			{
				if( !GameMng.Inst.MissionInfo.ExecMission )
				{
					scene	= Define.EScene.eHome;
				}
			}
			//SD戦闘からの復帰でミッションを二つ表示して、結果ミッションを選ばないと（パスワード画面へ遷徙できないと）戦えないようになっていた　バグチェックしていて気がつき修正（ミッションシーンへ遷徙するときに値を設定していたのをやめた）
			if( NowScene == Define.EScene.eMission )
			{
				if( GameMng.Inst.MissionInfo.QuestInfo != null )
				{
					GameMng.Inst.MissionInfo.IsCampaignQuest		= GameMng.Inst.MissionInfo.QuestInfo.IsCampaign;
					GameMng.Inst.MissionInfo.ExecedQuestID			= GameMng.Inst.MissionInfo.QuestInfo.ID;
					GameMng.Inst.MissionInfo.ExecedQuestStartDate	= GameMng.Inst.MissionInfo.QuestInfo.StartDate;
				}
			}
		}
	}

	/// <summary>
	/// 緊急メンテナンスのダイアログを表示するか
	/// </summary>
	private bool CheckDispMaintenanceEmergencyDialog()
	{
		//チュートリアル中はダメ
		if(TutorialMng.Inst.IsExec())
		{
			return false;
		}

		//データがないならダメ
		if(m_RocMaintenanceEmergency == null)
		{
			return false;
		}

		//UnixTimeをDateTimeに
		System.DateTime startDateTime = ZALDENEX.UnixTimeHelper.GetDateTimeJST(m_RocMaintenanceEmergency.StartDatetime);
		System.DateTime endDateTime = ZALDENEX.UnixTimeHelper.GetDateTimeJST(m_RocMaintenanceEmergency.EndDatetime);
		System.DateTime nowDateTime = ZALDENEX.UnixTimeHelper.GetDateTimeJST(ZALDENEXNetManager.SharedInstance.ServerTime);

		//メンテナンスがまだ開始してないならダメ
		if(nowDateTime < startDateTime)
		{
			return false;
		}

		//メンテナンスが終了してるならダメ
		if(nowDateTime > endDateTime)
		{
			return false;
		}

		return true;
	}

	// マニュアルフェードイン
	public FadeCtrl ManualFadeInAndLoadingS()
	{
		FadeCtrl fade	= GraphicsMng.Inst.Fade;
		fade.In( 0.3f );
		return fade;
	}

	// マニュアルフェードインのローディング扱い
	public FadeCtrl ManualFadeInAndLoadingL()
	{
		// For eHunt and eCollection, whose switch showed the long-loading display, this returns
		// null without fading until that display has ended. Other scenes fade in at once.
		switch(NowScene)
		{
			case Define.EScene.eHunt:
			case Define.EScene.eCollection:
				if( !PSP2LongLoading.EndDisplay() )
				{
					return null;
				}
				break;
			default:break;
		}

		FadeCtrl fade	= GraphicsMng.Inst.Fade;
		fade.In( 0.3f );
		return fade;
	}

	/// <summary>
	/// Scenes listed here switch through SwitchSceneAsync and also count as manually faded in.
	/// eCardBattle qualifies only when the battle is not skipped.
	/// </summary>
	private bool	IsSwitchScenAsync(Define.EScene scene)
	{
		switch(scene)
		{
		case Define.EScene.eHome:
		case Define.EScene.eHunt:
		case Define.EScene.eHunt_AssetGrave:
		case Define.EScene.eHunt_AssetCasino:
		case Define.EScene.eHunt_AssetCarrier:
		case Define.EScene.eHunt_AssetBallPark:
		case Define.EScene.eHunt_AssetPrison:
		case Define.EScene.eHunt_AssetMetroEx:
		case Define.EScene.eZombieMergeEmpower:
		case Define.EScene.eQuest:
		case Define.EScene.eColosseum:
		case Define.EScene.eCharSelect:
		case Define.EScene.eDeckEdit:
		case Define.EScene.eMission:
		case Define.EScene.eAzito:
		case Define.EScene.eCollection:
		case Define.EScene.eMultiPlay:
			return true;
		case Define.EScene.eCardBattle:
			if(!GameMng.Inst.MissionInfo.isBattleSkip)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	private	bool	CheckManualFadeIn()
	{
		//明示的フェードインを利用するのが判っているものはここで処理する。それ以外は待たずにデフォルトフェードインコードを走らせる。2014/06/26
		if(IsSwitchScenAsync(NowScene))
		{
			return true;
		}

		switch(NowScene)
		{
			case Define.EScene.eHuntResult:
			case Define.EScene.eZombieSelect:
			case Define.EScene.eZombieMergeResult:
			case Define.EScene.eInterlude:
			case Define.EScene.eHuntSelect:
			case Define.EScene.eDeckEdit:
			case Define.EScene.eMedalExchange:
			case Define.EScene.eMultiPlay:
				return true;
			default:
				return false;
		}
	}

	private void	DispPSP2Loading(Define.EScene nextScene)
	{
			switch(nextScene)
			{
				case Define.EScene.eHunt:
				case Define.EScene.eCollection:
					PSP2LongLoading.StartDisplay();
					break;
				default:break;

			}
	}
}
