/*
 * Runs one hunt session as a per-frame step machine. Start loads the map prefab asynchronously,
 * and its callback places the map under MAP_BASE and starts the InitOthers coroutine; that
 * coroutine sets up bullets, gimmicks, enemies and quest tracking, then sets m_Init so Update
 * begins dispatching on m_Step. Public methods such as SetCardGet, Attack and SetGimmick are the
 * entry points for other objects; Awake publishes the instance through SharedInstance. CheckEnd
 * moves play into the result step, which sends the kept cards to the server. On success, ExecEnd
 * stores the cards and loads the result scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SceneHunt : SceneBase
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this scene wakes and after it is
	/// destroyed.
	/// </summary>
	static public SceneHunt			SharedInstance;
	public GameObject[] 			FLAME_GIMMICK;
	const float						CONTROLL_VALID_RANGE = 230f;	// ポイントの可操作範囲
	const float						CARD_GET_DISP_TIME	= 3f;		// カード取得時に画面に表示する時間
	const float						RESULT_TIME = 5.0f;				// ゲーム終了し、リザルトに移行するまでの時間
	/// <summary>
	/// Shake passes each SHAKE group to HuntInputCtrl.SetShake as scale, term and weakening rate. A
	/// shot uses term 0.5 × 120 = 60 with scale 3 along -x; both damage kinds use term 5 with scale
	/// 50 or 100 along +x.
	/// </summary>
	const float						SHAKE_TERM_SHOOT = 0.5f * 120f;
	const float						SHAKE_SCALE_SHOOT = 3f;
	const float						SHAKE_WEEK_RATE_SHOOT = 0.5f;
	const float						SHAKE_TERM_DAMAGE_S = 0.5f * 10f;
	const float						SHAKE_SCALE_DAMAGE_S = 50f;
	const float						SHAKE_WEEK_RATE_DAMAGE_S = 0.9f;
	const float						SHAKE_TERM_DAMAGE_L = 0.5f * 10f;
	const float						SHAKE_SCALE_DAMAGE_L = 100f;
	const float						SHAKE_WEEK_RATE_DAMAGE_L = 0.9f;
	/// <summary>
	/// SetResult uses this as the delay before the result presentation, and ExecResult waits it
	/// again after HuntResult finishes.
	/// </summary>
	const float						RESULT_WAIT_TIME = 1.5f;

	/// <summary>
	/// Attack hands these to m_Input.SetInvalid, so a large hit locks shooting three times as long
	/// as a small one.
	/// </summary>
	const float						ATTACKED_STIFF_TIME_S = 1.0f;
	const float						ATTACKED_STIFF_TIME_L = 3.0f;
	/// <summary>
	/// Attack maps only eDamageS and eDamageL to a stiffness; eStop and eShoot give a stiffness of
	/// 0.
	/// </summary>
	public enum EShake {
		eStop,
		eShoot,
		eDamageS,
		eDamageL,
	}

	/// <summary>
	/// eWait does nothing per frame; the scene parks here while a tutorial dialog, a server request
	/// or a scene change is pending.
	/// </summary>
	private enum EStep {
		eWait,
		eTutorialWait,				// チュートリアル表示待ち
		eStart,						// ゲーム開始演出中
		eGame,						// ゲーム中
		eCardGet,					// カード獲得
		eBossDirection,				// ボス出現演出
		eGimmick,					// ギミック中
		eResult,					// 結果
		eEnd,						// 終了
	};

	/// <summary>
	/// Stored in m_SubStep as an int while m_Step is eBossDirection.
	/// </summary>
	private enum ESubStepBossDirection {
		eFadeOut,
		eFade,
		eFadeIn,
	};

	[SerializeField]
	private		UIMng					m_UIMng;				// UI管理
	[SerializeField]
	private		Camera					m_MainCamera;			// カメラ
	[SerializeField]
	private		Camera					m_UiCamera;				// UIのカメラ
	[SerializeField]
	private		HEnemyEmitter			m_EnemyEmitter;			// 敵の発生管理
	[SerializeField]
	private		GimmickEmitter			m_GimmickEmitter;		// ギミック管理
	[SerializeField]
	private		UIGimmickMng			m_UIGimmickMng;			// ギミックＵＩ管理

	// 入力状態
	private		HuntInputCtrl			m_Input = new HuntInputCtrl();
	// 画面中心点
	private		Vector2					m_ScreenCentor = new Vector2(0f, 0f);
	// 弾管理
	private		BulletMng				m_BulletMng = new BulletMng();
	// ギミック管理
	private		GimmickMng				m_GimmickMng = new GimmickMng();
	// 巨大ボスの方向表示
	private		UIDirCursorMng			m_UIDirCursorMng = new UIDirCursorMng();

	/// <summary>
	/// Stays false until InitOthers completes, so Update ignores every step until the map and all
	/// managers exist.
	/// </summary>
	private		bool					m_Init;
	/// <summary>
	/// Set only by SetResult; once true, SetCardGet, CheckEnd and the button handlers return early.
	/// </summary>
	private		bool					m_EndHunt;				// ゲームが終了しているか
	/// <summary>
	/// Decides the eMemCache response in RequestHuntEnd: false reboots at once, true shows a dialog
	/// first and parks the step.
	/// </summary>
	private		bool					m_IsRetry;				// リトライ中
	private		bool					m_IsDebugBullet;
	/// <summary>
	/// Overwritten by InitOthers before Update first dispatches.
	/// </summary>
	private		EStep					m_Step = EStep.eStart;
	// ギミックアイコン
	private		GimmickIcon				m_GimmickIcon;
	// 取得したカード情報
	private		ArrayList				m_TackHuntCardInfoList = new ArrayList();
	// ボーナス取得フラグ
	private		ArrayList				m_BonusList = new ArrayList();
	// 獲得カード（終了時に保存する）
	private		ArrayList				m_GetHuntCardInfoList = new ArrayList();
	// ステージサウンド情報
	private		int						m_Stage;
	/// <summary>
	/// Selects gimmick behaviour: SetGimmick checks 1 and 100, ExecCardGet checks 2 and 6, and
	/// SetCardGet casts it to HuntDefine.EStage.
	/// </summary>
	private		int						m_StageGimmick;
	// 汎用時間
	private		float					m_Time;
	// サブステップ
	private		int						m_SubStep;
	/// <summary>
	/// Set by BtnPanelTouch, cleared when GameStart enables the touch panel, and read in GameStart
	/// sub-step 1.
	/// </summary>
	private		bool					m_PanelTouch;
	// ボスが出現したかどうか
	private		bool					m_Boss;

	// ギミック獲得回数
	private		int						m_GimmickGetCount;
	// ギミックフラグ
	private		bool					m_GimmickGet;

	// ヒットフラグ
	private		bool					m_IsHit;

	/// <summary>
	/// True until the eHunt1Complete tutorial is done. Each card then stops the emitter and routes
	/// to eTutorialWait, the tutorial rather than the timer ends the hunt, and no server request is
	/// made.
	/// </summary>
	private		bool					m_isFixedGame;

	/// <summary>
	/// Start is set when the fever effect opens and End by its completion callback; while Start is
	/// set, GameStart waits for End instead of a panel touch.
	/// </summary>
	private		bool					m_HuntFeverEffectStart;
	private		bool					m_HuntFeverEffectEnd;



	/// <summary>
	/// When DEBUG_FLAME_POP_FLAG is on, IsGimmickAppear compares Random.value with this ratio
	/// directly, so 1 passes on nearly every roll.
	/// </summary>
	[SerializeField]
	private float                       DEBUG_FLAME_POP_RATIO = 1f;
	[SerializeField]
	private bool         				DEBUG_FLAME_POP_FLAG  = false;

	/// <summary>
	/// Counts cards moved to the kept list when shown, not those still queued for display.
	/// </summary>
	public int                          GetCardNum	{ get { return m_GetHuntCardInfoList.Count; } }
	public BulletMng					BulletMng	{ get { return m_BulletMng; } }
	public UITarget 					Target 		{ get { return m_UIMng.Target; } }
	public bool 						IsGameStart { get { return (m_Step == EStep.eStart) ? true : false; } }
	public bool 						IsCardGet 	{ get { return (m_Step == EStep.eCardGet) ? true : false; } }
	public bool 						IsHit		{ get { return m_IsHit; } set { m_IsHit = value; } }
	/// <summary>
	/// Reflects the input-invalid state that Attack starts for the stiffness duration.
	/// </summary>
	public bool							IsDamage{ get { return m_Input.isInvalid; } }
	public		UIMng					UIManager	{ get { return m_UIMng; } }
	public		HEnemyEmitter			EnemyEmitter	{ get { return m_EnemyEmitter; } }

	// デバッグ用に描画を外す
	public void onDebugStop()
	{
	}

	// デバッグ用に自動取得を外す
	public void onDebugBullet()
	{
	}

	/// <summary>
	/// A new icon spawns only while no icon reference is held, and only under the per-stage gimmick
	/// rules below.
	/// </summary>
	public void SetGimmick(Vector3 vecPos, float posY )
	{
		if( m_GimmickIcon != null ) {
			return;
		}
		
		int getMax = GameMng.Inst.HuntInfo.GetGimmickCount( 0 );
		
		switch (m_StageGimmick) {
		case 1:
			// The && chain short-circuits, so the random roll runs only when no gimmick is active
			// and the count is below getMax. With getMax 2, a third attempt is refused even after
			// two icons are gone.
			if (m_GimmickGet == false && m_GimmickGetCount < getMax && IsGimmickAppear()) {
				m_GimmickGetCount++;
				m_GimmickIcon = GimmickIcon.Create(this, vecPos, posY);
			}
			break;
		case 100:
			// Gimmick type 100 also needs stage 7 or higher and event gimmick flag 1 before the
			// same checks run.
			if (m_Stage < 7) {
				return;
			}
			if (GameMng.Inst.HuntInfo.IsEventStageGimmick(1) == false) {
				return;
			}
			if (m_GimmickGet == false && m_GimmickGetCount < getMax && IsGimmickAppear()) {
				m_GimmickGetCount++;
				m_GimmickIcon = GimmickIcon.Create(this, vecPos, posY);
			}
			break;
		}		
	}

	/// <summary>
	/// Pauses the timer and shooting and enters eGimmick, where ExecGimmick plays the UI animation.
	/// While m_GimmickGet is true, Shoot does nothing and ExecGame runs GimmickMng.Exec.
	/// </summary>
	public void GetGimmick() {
		m_UIMng.Timer.Stop();
		m_UIMng.Red.CardGetInvisible();
		m_UIMng.BulletMng.Button.SetShootBullet(false, false);
		m_BulletMng.SetReloadingDisp( false );
		m_GimmickGet = true;
		m_Step = EStep.eGimmick;
		m_SubStep = 0;
	}
	/// <summary>
	/// Refills the bullets to the maximum as the gimmick UI replaces the bullet display.
	/// </summary>
	public void StartGimmick() {
		m_UIMng.BulletMng.SetDispBullet(false);
		m_UIGimmickMng.SetDisp(true, false);

		m_BulletMng.ChargeBulletMax();
	}

	/// <summary>
	/// Restarts the timer, releases any held shoot switch and returns to play.
	/// </summary>
	public void ResumeGame() {
		m_UIMng.Timer.Resume();
		m_Input.SetShootSwitch(false);
		m_Step = EStep.eGame;
	}

	/// <summary>
	/// Clears m_GimmickGet so Shoot works again and restores the bullet UI; BossDirection also
	/// calls this if a gimmick is active when the boss appears.
	/// </summary>
	public void EndGimmick() {
		m_GimmickGet = false;
		m_UIGimmickMng.SetDisp(false, false);
		m_UIMng.BulletMng.SetDispBullet(true);
		m_UIMng.BulletMng.Button.SetShootBullet(true, true);
		m_GimmickMng.EndGimmick();
		m_Input.SetShootSwitch(false);
	}

	/// <summary>
	/// Queues a defeated enemy's card and switches to eCardGet. Kills in the same frame append to
	/// the queue, each resetting m_Time and m_SubStep to 0, and ExecCardGet later shows them one at
	/// a time.
	/// </summary>
	public void SetCardGet(HuntCardGetInfo cardGetInfo, bool isBonus, bool isBreak, Vector3 deadPos )
	{
		// Runs before the m_EndHunt check, so it also happens for kills reported after the hunt
		// ended.
		m_GimmickMng.SetSE(false, false);

		if (m_EndHunt) {
			return;
		}

		// In the fixed hunt, spawning stays stopped until ExecTutorialWait resumes the emitter.
		if (m_isFixedGame) {
			m_EnemyEmitter.Stop();
		}			

		// Cardを生成しておいて、Stepをカード獲得へ

		m_UIMng.Timer.Stop();
		m_UIMng.Red.CardGetInvisible();
		m_UIMng.BulletMng.Button.SetShootBullet( false, true );
		m_UIMng.EnemyCount.SetUpdate(false);

		m_BulletMng.SetReloadingDisp(false);

		// 倒した時点のハントタイムに戻して保存
		cardGetInfo.AddHuntTime( m_UIMng.Timer.GetHuntTime());

		// Both lists are appended here and removed together at index 0 in ExecCardGet, so
		// m_BonusList[i] belongs to m_TackHuntCardInfoList[i].
		m_TackHuntCardInfoList.Add(cardGetInfo);
		m_BonusList.Add(isBonus);

		if(m_Input.isInvalid) {
			m_Input.CleanState();
		}
		m_UIGimmickMng.ExecGimmick((HuntDefine.EStage)m_StageGimmick, cardGetInfo.HuntCardInfo );
		
		// ExecCardGet sub-step 0 counts up from 0 to 0.5 before showing the card.
		m_Time = 0;
		m_Step = EStep.eCardGet;
		m_SubStep = 0;

		// クエスト管理に渡す(ハンター)
		GameMng.Inst.QuestMng.HuntQuestMng.Add_Killed( (int)cardGetInfo.HuntCardInfo.Silhouette );
		// クエスト管理に渡す（ボーナスカード）
		GameMng.Inst.QuestMng.HuntQuestMng.Add_Bonus( isBonus, (int)cardGetInfo.HuntCardInfo.Silhouette  );
		// クエスト管理に渡す（クリティカルカード）
		GameMng.Inst.QuestMng.HuntQuestMng.Add_Break( isBreak, (int)cardGetInfo.HuntCardInfo.Silhouette );
	}

	// 攻撃を受けた
	public void Attack( EShake shake) {
		// Hits outside eGame are ignored, so card display, gimmick animation and the start
		// presentation cause no stiffness.
		if (m_Step != EStep.eGame) {
			return;
		}

		float stiffTime = 0f;
		switch (shake) {
		case EShake.eDamageS:
			stiffTime = ATTACKED_STIFF_TIME_S;
			break;
		case EShake.eDamageL:
			stiffTime = ATTACKED_STIFF_TIME_L;
			break;
		}
		// The callback undoes the locks applied just below. It re-enables shooting only when
		// BulletMng is not loading and hides the red damage overlay.
		m_Input.SetInvalid(stiffTime, () => {
			m_UIMng.BulletMng.Button.SetLockShoot(false);
			m_UIMng.BulletMng.Button.SetShootBullet(!m_BulletMng.IsLoading(), true);
			m_UIGimmickMng.SetEnableButton(true, false);
			m_UIMng.Red.Invisible();
		});
		m_UIMng.BulletMng.Button.SetShootBullet(false, true);
		m_UIMng.BulletMng.Button.SetLockShoot(true);
		m_UIGimmickMng.SetEnableButton(false, true);
		m_UIMng.Red.Visible();
		m_Input.SetShootSwitch(false);
		Shake( shake );

		// クエスト管理に渡す
		GameMng.Inst.QuestMng.HuntQuestMng.Add_Damage();
	}

	// 当たったかUI
	public void HitUI(bool isHit)
	{
		// Only misses are counted for quests; the result is kept in m_IsHit for the IsHit
		// property.
		if(isHit) {
			m_UIMng.Hit.Play(UIHit.EDisp.eHit);
		} else {
			m_UIMng.Hit.Play(UIHit.EDisp.eMiss);
			// クエスト管理に渡す
			GameMng.Inst.QuestMng.HuntQuestMng.Add_MissShot();
		}

		m_IsHit = isHit;
	}

	// 揺れをセット
	public void Shake( EShake shake )
	{
		// While the UI is locked no shake is set, not even eStop.
		if (m_UIMng.Locked) {
			return;
		}
		switch (shake) {
		case EShake.eStop:
			m_Input.SetShake( new Vector3( 0, 0, 0 ), 0, 0, 0 );
			break;
		case EShake.eShoot:
			m_Input.SetShake( new Vector3( -1, 0, 0 ), SHAKE_SCALE_SHOOT, SHAKE_TERM_SHOOT, SHAKE_WEEK_RATE_SHOOT );
			break;
		case EShake.eDamageS:
			m_Input.SetShake( new Vector3( 1, 0, 0 ), SHAKE_SCALE_DAMAGE_S, SHAKE_TERM_DAMAGE_S, SHAKE_WEEK_RATE_DAMAGE_S );
			break;
		case EShake.eDamageL:
			m_Input.SetShake( new Vector3( 1, 0, 0 ), SHAKE_SCALE_DAMAGE_L, SHAKE_TERM_DAMAGE_L, SHAKE_WEEK_RATE_DAMAGE_L );
			break;
		}
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		SharedInstance = this;
	}

   // Use this for initialization
	private void Start () 
	{
		// A tutorial-driven fixed hunt applies until the first-hunt tutorial is recorded as
		// complete.
		m_isFixedGame = !GameMng.Inst.TutorialMng.IsDone(TutorialDefine.ETutorialRivision.eHunt1Complete);

		m_Stage = GameMng.Inst.HuntInfo.Stage;
		m_StageGimmick = GameMng.Inst.HuntInfo.StageGimmick;
		m_UIMng.Init();

		// タイマー停止
		m_UIMng.Timer.Stop();

		View_NowLoading.SharedInstance .SetOffset(new Vector3( 0, 0, 0 ));
		InputMng.Inst.SetMultiTouch( true );	
        
        //取得したカードをクリアする
		GameMng.Inst.HuntInfo.IsNotGetCard = false;
		SoundMng.Inst.BGM.Play(SoundDefine.BGM.Hunt);
		
		// カメラ情報初期化
		m_MainCamera.fieldOfView = 45;
		m_MainCamera.nearClipPlane = 0.1f;

		// Rigidbody.freezeRotation stops physics from rotating the camera when the camera carries
		// a rigidbody.
		if (m_MainCamera.GetComponent<Rigidbody> ()) {
			Debug.Log ("m_MainCamera.rigidbody.freezeRotation = true");
			m_MainCamera.GetComponent<Rigidbody> ().freezeRotation = true;
		}

		m_Input.Init(m_MainCamera, m_UIMng.UICamera);

		string MapModelname = GameMng.Inst.HuntInfo.GetHuntMapModelName();
		// Nothing else is initialised until this callback runs, so Update stays idle while the map
		// loads.
		ZALDENEXApp.SharedInstance.MapAssets.LoadMapPrefab( MapModelname, (GameObject mapObj) => {

			// On a failed load the screen is faded in and a fatal error is set; InitOthers never
			// starts.
			if (mapObj == null) {
				AppMng.Inst.ManualFadeInAndLoadingL();
				ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.Fatal );
				return;
			}

			GameObject createdMapObj = (GameObject)Instantiate(mapObj);

			GameObject mapBase = GameObject.Find("MAP_BASE");
			ParentChild.MakeParentChild(mapBase, createdMapObj);

			createdMapObj.transform.localPosition = Vector3.zero;

			ReApplyShaders.ShaderReattachForEditor(createdMapObj);

			HuntMapMng mapMng = mapBase.AddComponent<HuntMapMng>();

			mapMng.Init(m_Stage, createdMapObj);

			// Drops the local reference to the source prefab before InitOthers calls
			// Resources.UnloadUnusedAssets.
			mapObj = null;

			StartCoroutine(InitOthers());
		});

	}

	/// <summary>
	/// Frees memory first, then initialises managers in dependency order, chooses the tutorial or
	/// start step, and sets m_Init last so Update never sees a half-initialised scene.
	/// </summary>
	IEnumerator InitOthers()
	{
		// メモリ解放処理
		yield return Resources.UnloadUnusedAssets();
		// Runs after the unload has finished, because the yield waits for that operation.
		System.GC.Collect();


		// 弾管理初期化
		m_BulletMng.UIBulletMng = m_UIMng.BulletMng;
		// BulletMng receives its UI manager before Init; GimmickMng below likewise receives the
		// initialised m_UIGimmickMng.
		m_BulletMng.Init();
		// ギミック管理初期化
		m_UIGimmickMng.Init(m_StageGimmick, m_UIMng);
		m_GimmickMng.Init(m_StageGimmick, m_UIGimmickMng, m_GimmickEmitter );
		// ギミックアイコン初期化
		m_UIDirCursorMng.Init(m_StageGimmick);

		// 敵を発生させる（１Wave目だけは同期的に行う
		m_EnemyEmitter.Init(m_Stage, m_StageGimmick, m_MainCamera.gameObject );

		// For a 1920×1080 screen, this gives a centre of (960, 540).
		m_ScreenCentor.x = Screen.width * 0.5f;
		m_ScreenCentor.y = Screen.height * 0.5f;

		m_Input.ResetInputScroll();

		// This is the delay GameStart sub-step 0 counts down before enabling the touch panel.
		m_Time = 1f;
		m_IsHit = false;
		m_UIMng.DispGameStart( false );

		// クエスト管理を初期化
		GameMng.Inst.QuestMng.HuntQuestMng.HuntInit();

		// While the tutorial is unfinished, the scene parks in eWait behind the tutorial dialog;
		// its ProgressTutorial callback later moves to eStart.
		if (!TutorialMng.Inst.IsEnd) {
			m_Step = EStep.eWait;
			// ハント１完了用
			TutorialMng.Inst.Hunt.Init();
			// ほかのチュートリアルがチュートリアル会話をするとスキップする
			EventStage.Create( GameObject.Find("UIHunt/UICamera/Anchor/Panel" ));
			StartTutorial();
		} else {
			m_Step = EStep.eStart;
		}

		//COM-180 ハントはハードキー（バックキー）で操作しない
		this.gameObject.AddComponent<AndroidHardButton>();

		m_Init = true;
		yield break;
	}

	private static System.Action bts;

    // Update is called once per frame
    private void Update() 
	{
		// No step runs before initialisation or while the UI is locked.
		if (!m_Init) {
			return;
		}

		if (m_UIMng.Locked) {
			return;
		}

		// Once enemies and gimmick UI are ready, a still-closed fade is opened; the IsClose check
		// keeps later frames from repeating it.
		if (m_EnemyEmitter.IsInitEnd && m_UIGimmickMng.IsInitEnd) {
			if (GraphicsMng.Inst.Fade.IsClose) {
				AppMng.Inst.ManualFadeInAndLoadingL();
			}
		}

		PSP2KeyInputSetCurrentLayerID(0);

		switch( m_Step ) {
		case EStep.eWait:
			break;
		case EStep.eTutorialWait:
			ExecTutorialWait();
			break;
		case EStep.eStart:
			GameStart();
			break;
		case EStep.eGame:
			ExecGame();
			break;
		case EStep.eCardGet:
			ExecCardGet();
			break;
		case EStep.eBossDirection:
			BossDirection();
			break;
		case EStep.eGimmick:
			ExecGimmick();
			break;
		case EStep.eResult:
			ExecResult();
			break;
		case EStep.eEnd:
			ExecEnd();
			break;
		}

		// ロック中はどこかのUIでゲーム終了処理中なので、判定はしない
		if (!m_UIMng.LockEndJudge) {
			// ゲーム終了予定になるかどうか判定
			if(m_Step != EStep.eCardGet) {
				// Skipped during eCardGet so the timer running out cannot cut a card presentation
				// short.
				CheckEnd();
			}
		}
	}

	/// <summary>
	/// Clears the static instance; exceptions from the cache clear are swallowed so teardown
	/// continues.
	/// </summary>
	void OnDestroy ()
	{
		SharedInstance = null;
		try
		{
			ZALDENEXApp.SharedInstance.ModelAssets.ClearMemCache();
		}
		catch (System.Exception) {}
	}

	/// <summary>
	/// Reached after each card in the fixed hunt. Unless the tutorial card count equals
	/// ATTACKER_INDEX, spawning resumes and play continues; otherwise the tutorial dialog is shown
	/// and the step parks.
	/// </summary>
	void ExecTutorialWait() {
		if( TutorialMng.Inst.Hunt.CardGetCount != HuntTutorialMng.ATTACKER_INDEX ) {
			m_EnemyEmitter.Resume();
			m_Step = EStep.eGame;
		} else {
			StartTutorial();
			m_Step = EStep.eWait;
		}
	}

	/// <summary>
	/// Callback for the tutorial dialog. If the start presentation already finished, it goes
	/// straight to play with enemies and timer running; otherwise it runs the presentation in
	/// eStart.
	/// </summary>
	void ProgressTutorial() {
		m_UIMng.Tutorial.Done();

		if(m_UIMng.Tutorial.GetEndGameStart()) {
			m_Step = EStep.eGame;
			// 敵を動かす
			m_EnemyEmitter.Resume();
			// タイマーを動かす
		   m_UIMng.Timer.Resume();
		} else {
			m_Step = EStep.eStart;
		}
		// 射撃ボタンは有効にする
		m_UIMng.BulletMng.Button.SetShootBullet(true, true);

		// 非表示
		m_UIMng.Tutorial.Display(false, null);
	}

	//ゲーム開始演出を行う
	void GameStart() {
		// Sub-step 0 counts down m_Time and enables the touch panel. Sub-step 1 waits for a touch
		// or the fever effect's end, then plays the start animation. Sub-step 2 waits for that
		// animation, narrows the camera and enters play or the tutorial.
		m_Time -= AppMng.DeltaTime;
		switch (m_SubStep) {
			case 0:
				m_Time -= AppMng.DeltaTime;
				if (m_Time <= 0) {
					m_UIMng.PanelTouch.Valid( true );
					m_PanelTouch = false;
					if (GameMng.Inst.HuntInfo.IsURinFirstThree) {
						StartHuntFeverEffect();
					}
					m_SubStep ++;
				}
				break;
			case 1:
				PSP2KeyInputSetCurrentLayerID(10);
				// && binds tighter than ||. Without a fever effect a panel touch proceeds; with
				// one, only the effect's end does, so touches during it are ignored.
				if (!m_HuntFeverEffectStart && m_PanelTouch || m_HuntFeverEffectStart && m_HuntFeverEffectEnd) {
					GameMng.Inst.SetPause( false );
					m_UIMng.BulletMng.Button.SetShootBullet(false, true);
					m_UIMng.GameStart.Play();
					m_UIMng.PanelTouch.Valid( false );
					System.GC.Collect();
					m_SubStep ++;
				}
				break;
			case 2:
				if (m_UIMng.GameStart.IsPlaying() == false) {
					m_MainCamera.fieldOfView = 15;
					m_MainCamera.nearClipPlane = 0.3f;
					
					m_UIMng.DispGameStart( true );
					m_UIGimmickMng.SetDisp(true, true);
					m_UIDirCursorMng.Invalid();
					SoundMng.Inst.SE.Play(SoundDefine.SE.SND2000, false, false);
					// Marks the start presentation as done, so the next ProgressTutorial goes
					// straight to eGame instead of repeating eStart.
					if (TutorialMng.Inst.IsEnd == false) {
						m_UIMng.Tutorial.SetEndGameStart();
						StartTutorial();
						// カードを倒して表示するまで待つ
						m_Step = EStep.eWait;
						m_SubStep = 0;
					}else {
						m_UIMng.BulletMng.Button.SetShootBullet(true, true);
						m_Step = EStep.eGame;
						m_SubStep = 0;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Stops the timer and shooting; ProgressTutorial is handed to the dialog as its completion
	/// callback.
	/// </summary>
	void StartTutorial() {
		m_UIMng.Timer.Stop();
		m_UIMng.BulletMng.Button.SetShootBullet(false, true);
		m_UIMng.Tutorial.Display(true, ProgressTutorial);
	}
	void StartHuntFeverEffect() {
		m_HuntFeverEffectStart = true;
		m_HuntFeverEffectEnd = false;
		HuntFeverEffect effect = HuntFeverEffect.Open(m_UiCamera);
		effect.setDidEnd(() => {
			m_HuntFeverEffectEnd = true;
		});
	}
	//ゲーム中の演出を行う
	void ExecGame() {
		// 操作制御
		m_Input.UpdateScroll();
		// 弾管理
		m_UIMng.BulletMng.Exec();
		// Scroll input is processed before bullets, and m_Input.LateUpdate runs last to record the
		// pointer for the next frame.
		m_BulletMng.Exec();
		// ギミック獲得した時
		if( m_GimmickGet ) {
			// GimmickMng runs only between GetGimmick and EndGimmick.
			m_GimmickMng.Exec();
		}
		// 巨大ボスの方向指示
		m_UIDirCursorMng.Exec();


		// マウス位置更新
		m_Input.LateUpdate();
	}

	//カード獲得時の演出を行う
	void ExecCardGet() {
		// Sub-step 0 shows the front queued card after 0.5 of DeltaTime. Sub-step 1 waits for the
		// display to end, applies the bonus and pops the queue. Sub-step 2 waits for the card UI
		// and any MetroEx effect before showing the next card.
		switch( m_SubStep ) {
		case 0:	// カード獲得表示
			m_Time += AppMng.DeltaTime;
			if( m_Time >= 0.5f ) {
				// A card joins the kept list when its display starts, so only cards that reach
				// this sub-step are sent to the server and stored.
				m_GetHuntCardInfoList.Add(m_TackHuntCardInfoList[0]);
				HuntCardInfo huntCardInfo = ((HuntCardGetInfo)m_TackHuntCardInfoList[0]).HuntCardInfo;
				bool isNewCard = GameMng.Inst.HuntInfo.CheckNewCard( huntCardInfo.CardTemplateID );
				bool isEquipped = huntCardInfo.IsEquipped;
				m_UIMng.CardGet.Play( huntCardInfo.BaseCardID, (int)huntCardInfo.Rank, isNewCard, isEquipped );
				m_SubStep = 1;
			}
			break;
		case 1:
			PSP2KeyInputSetCurrentLayerID(10);
			// カード獲得表示終了を確認 or タッチされた
			if (m_UIMng.CardGet.IsEnd()) {
				// 処理しているリソースを消す
				System.GC.Collect(2);

				// ボス出現判定
				if( m_Boss ) {
					SetResult();
				} else {
					// ボーナスついたか確認
					if (((bool)m_BonusList[0])) {
						// A bonus card adds 10 to the timer and clears the time-up state.
						m_UIMng.Timer.Add( 10f );
						m_UIMng.TimeIsUp( false );
						m_UIMng.Hit.Play( UIHit.EDisp.e10SecUp );
					}
					// ギミック表示のためここで参照
					HuntCardInfo huntCard = ((HuntCardGetInfo)m_TackHuntCardInfoList[0]).HuntCardInfo;

					// リストから削除
					m_TackHuntCardInfoList.RemoveAt(0);
					m_BonusList.RemoveAt(0);
					Shake( EShake.eStop );
					// 次が無かったらStepをゲームに戻す
					if (m_TackHuntCardInfoList.Count > 0) {
						if (m_UIMng.CardGet.IsWait()) {
							m_SubStep = 0;
						} else {
							// 複数同時取得の場合、２枚目以降の風船がうまく飛ばない対策
							m_SubStep = 2;
						}
						m_Step = EStep.eCardGet;
					} else {
						m_UIMng.Timer.Resume();
						m_UIMng.EnemyCount.SetUpdate(true);
						m_UIMng.BulletMng.Button.SetShootBullet(!m_BulletMng.IsLoading(), true);
						m_Step = EStep.eGame;
						m_SubStep = 0;
						// 獲得終了後、発生停止する
						if (m_isFixedGame) {
							TutorialMng.Inst.Hunt.AddHuntCount();
							m_Step = EStep.eTutorialWait;
							m_SubStep = 0;
						}

						if (m_StageGimmick == 2) {
							m_UIGimmickMng.Casino.Play(huntCard);
						}

						GameMng.Inst.SetPause( false );
					}

					// Sits outside the queue check, so gimmick type 6 plays for every popped card.
					if (m_StageGimmick == 6) {
						m_UIGimmickMng.MetroEx.Play(huntCard);
						m_UIGimmickMng.MetroEx.Button.SetGrenadeButton(true, false);
					}
				}
			}
			break;
		case 2:
			if (m_UIGimmickMng.MetroEx != null) {
				if (m_UIGimmickMng.MetroEx.IsPlayEffect) {
					// 地下鉄エリアのギミックがパパーってやってるため、セット
					break;
				}
			}
			if (m_UIMng.CardGet.IsWait()) {
				m_Step = EStep.eCardGet;
				m_SubStep = 0;
			}
			break;
		}
	}

	/// <summary>
	/// SetBossDirection starts a fade-out. The enemies, gimmick and icon are then cleared, and
	/// after m_Time of Time.deltaTime the boss is created at the origin and the timer reset. Play
	/// resumes after the fade-in.
	/// </summary>
	private void BossDirection() {
		switch( m_SubStep ) {
		case (int)ESubStepBossDirection.eFadeOut:
			if(!m_UIMng.Black.IsFade()) {
				m_EnemyEmitter.Stop();
				m_EnemyEmitter.DeleteEnemyAll();
				m_GimmickMng.EndGimmick();
				DeleteGimmickIcon();
				m_Time = 1f;
				m_SubStep = (int)ESubStepBossDirection.eFade;
			}
		break;
		case (int)ESubStepBossDirection.eFade:
				m_Time -= Time.deltaTime;
				if (m_Time < 0 ) {
					Vector3 bossPos = Vector3.zero;
					m_EnemyEmitter.CreateBoss( HuntDefine.EBoss.eCreature, bossPos);
					m_Input.LockAt( bossPos );
					if(m_GimmickGet) {
						// The shoot button is re-enabled before EndGimmick clears the gimmick
						// state.
						m_UIMng.BulletMng.Button.SetShootBullet(true, true);
						EndGimmick();
					}					
					m_UIMng.Timer.Reset();
					m_UIMng.Black.FadeIn();
					m_SubStep = (int)ESubStepBossDirection.eFadeIn;
				}
			break;
		case (int)ESubStepBossDirection.eFadeIn:
			if(!m_UIMng.Black.IsFade()) {
				m_BulletMng.SetReloadingDisp(true);
				m_UIMng.Timer.Resume();
				m_UIMng.BossAppTxt.Disp();
				m_Step = EStep.eGame;
			}
			break;
		}
	}

	// ギミック中のUI演出
	private void ExecGimmick() {
		// Sub-step 0 starts the gimmick animation once; sub-step 1 returns to play when it stops,
		// without resuming the timer.
		switch(m_SubStep ) {
		case 0:
			m_UIGimmickMng.PlayAnim();
			m_SubStep++;
		break;
		case 1:
			// ギミック終了したか
			if( m_UIGimmickMng.IsPlaying() == false ) {
				m_UIMng.EnemyCount.SetUpdate(true);
				m_Step = EStep.eGame;
				m_SubStep = 0;
			}
		break;
		}
	}

	// リザルト
	void ExecResult() {
		// Counts down RESULT_WAIT_TIME from SetResult, tears down the hunt and plays the result,
		// waits for it, waits another RESULT_WAIT_TIME, then finishes or sends the result.
		switch(m_SubStep ) {
		case 0:
			m_Time -= AppMng.DeltaTime;
			if( m_Time <= 0 ) {
				m_PanelTouch = false;
				m_EnemyEmitter.DeleteEnemyAll();
				m_EnemyEmitter.Stop();
				// Lifts the pause that SetResult applied, before the result animation plays.
				GameMng.Inst.SetPause( false );
				m_UIMng.TimeIsUp( false );
				m_UIMng.Black.Disp(false);
				m_UIDirCursorMng.Invalid();
				m_UIGimmickMng.InVisible();
				m_UIGimmickMng.SetDisp(false, false);
				m_GimmickMng.EndGimmick();
				m_UIMng.DispGameEnd();
				m_MainCamera.fieldOfView = 45;
				m_MainCamera.transform.localPosition = Vector3.zero;
				m_MainCamera.transform.localEulerAngles = Vector3.zero;

				m_UIMng.HuntResult.Play();

				// しばらく待つ
				m_SubStep ++;
			}
		break;
		case 1:
			if( m_UIMng.HuntResult.IsPlaying() == false ) {
				m_Time = RESULT_WAIT_TIME;
				m_SubStep++;
			}
		break;
		case 2:
			m_Time -= AppMng.DeltaTime;
			if( m_Time <= 0 ) {
				// フェードアウト
				m_SubStep++;
			}
		break;
		case 3:
			if (m_isFixedGame) {
				ZALDENEXApp.SharedInstance.ModelAssets.ClearAll();
				m_Step = EStep.eEnd;
			}else {
				// 0匹だったら 基地のみ
				if(m_GetHuntCardInfoList.Count == 0 ) {
					GameMng.Inst.HuntInfo.IsNotGetCard = true;
					HuntCardInfo addHuntCardInfo = GameMng.Inst.HuntInfo.GetCharityHuntCardInfo();
					m_GetHuntCardInfoList.Add(new HuntCardGetInfo( addHuntCardInfo, HuntDefine.EResType.eCharity, 1));
				}
				// サーバーに送る
				RequestHuntEnd();
			}
		break;
		}
	}

	// ゲーム終了（汎用になった後は非表示だが残しておく）
	void ExecEnd() {
		// Hands the kept cards to HuntInfo unless this is the fixed hunt, then loads the result
		// background and changes scene from its callback. Parking in eWait keeps this from running
		// again.
		if(!m_isFixedGame) {
			GetNewCard();
		}

		InputMng.Inst.SetMultiTouch( false );
		SaveAtlasLoader(PrefabRoot.UIHuntResultBG, () => {
			AppMng.Inst.SetNextScene( Define.EScene.eHuntResult, 0.3f, 0.1f, 0.3f, null, false );
		});



		View_NowLoading.SharedInstance.ResetOffset();
		m_Step = EStep.eWait;
	}

	// 射撃
	private void Shoot() {
		// Shooting is blocked while a gimmick is acquired, and nothing happens when UseBullet
		// refuses. A targeted collider gets its own HitCalc; a ball throw plays a different sound.
		if (m_GimmickGet == false) {
			// 弾が撃てる場合のみ
			if(m_BulletMng.UseBullet(m_IsDebugBullet)) {

				bool isShake = true;
				ThrowBase.EType shootThrowType = ThrowBase.EType.eThrow;
				if( m_UIMng.Target.IsTarget ) {
					switch (m_UIMng.Target.HitColi) {
					case HuntDefine.EHitColi.eEnemy:
						HEnemyColi coli = m_UIMng.Target.HitInfo.collider.GetComponent<HEnemyColi>();
						if (coli != null) {
							coli.HitCalc(coli.GetComponent<Collider>(), m_UIMng.Target.HitInfo.point);
							
						}
						break;
					case HuntDefine.EHitColi.eGimmick:
						GimmickBase gimmick = m_UIMng.Target.HitInfo.collider.GetComponent<GimmickBase>();
						if (gimmick  != null) {
							gimmick.HitCalc();
							// A gimmick can turn off the shot's shake and reload action.
							isShake = gimmick.IsShake;
						}
						break;
					case HuntDefine.EHitColi.eThrow:
						ThrowBase Throw = m_UIMng.Target.HitInfo.collider.GetComponent<ThrowBase>();
						if (Throw != null) {
							Throw.HitCalc(m_UIMng.Target.HitInfo.point);
							shootThrowType = Throw.Type;
						} 
						break;
					}
				}
				else {
					// ターゲットしていなかったら３Ｄ的に何も無い所に打っている
					m_BulletMng.CreateBullet();
					HitUI(false);
				}
				
				if (isShake) {
					Shake( EShake.eShoot );
					// リロード演出
					m_BulletMng.ReloadAction();
				}

				if(shootThrowType == ThrowBase.EType.eBall ) {
					SoundMng.Inst.SE.Play(SoundDefine.SE.SND2024);
				}else {
					SoundMng.Inst.SE.Play(SoundDefine.SE.SND2001);
				}
			}
		}
			
	}

	/// <summary>
	/// The flame button does something only while a gimmick is acquired.
	/// </summary>
	private void ShootFlame() {
		if( m_GimmickGet ) {
			m_GimmickMng.StartGimmick();
		}	
	}

	/// <summary>
	/// Sets NewCardNum and passes the full get-info list to HuntInfo. The list is then replaced
	/// with an empty one, so a second call would pass nothing.
	/// </summary>
	private void GetNewCard() {
		
		GameMng.Inst.HuntInfo.NewCardNum = GameMng.Inst.HuntInfo.GetAddCardNum();

		// 獲得したカードリストを作る
		ArrayList cardList = new ArrayList();
		for (int i = 0; i < m_GetHuntCardInfoList.Count; i++) {
			cardList.Add(((HuntCardGetInfo)m_GetHuntCardInfoList[i]).HuntCardInfo);
		}
		// 上記カードリストからユーザーデータ更新
		GameMng.Inst.HuntInfo.HoldGainHuntCardInfoList(m_GetHuntCardInfoList);
		
		// 念のため初期化(多分いらない)
		m_GetHuntCardInfoList = new ArrayList();
		cardList = new ArrayList();
	}

	/// <summary>
	/// The fixed hunt ends when the tutorial reports it, with the timer showing zeros; otherwise it
	/// ends when the timer does.
	/// </summary>
	private void CheckEnd() {
		if (m_EndHunt) {
			return;
		}

		if (m_isFixedGame) {
			// ハント１終了か
			if (TutorialMng.Inst.Hunt.IsEndHunt) {
				TutorialMng.Inst.Hunt.Init();
				m_UIMng.EnemyCount.SetUpdate(true);
				m_UIMng.Timer.Display("00", "000" );
				m_UIMng.Tutorial.Display(false, null);
				m_UIMng.Tutorial.Invalid();
				SetResult();
			}
		}
		else {
			if (m_UIMng.Timer.IsEnd(m_Step == EStep.eCardGet)) {
				// タイマーなくなったら
				SetResult();
			}
		}
	}

	// 時間切れ→リザルト
	void SetResult() {
		// Set first so SetCardGet, CheckEnd and the buttons stop acting immediately.
		m_EndHunt = true;
		SoundMng.Inst.SE.StopAll();
		SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0003);

		// ゲームを止める
		GameMng.Inst.SetPause ( true );
		m_UIMng.TimeIsUp( true );
		m_UIMng.Red.Invalid();
		m_UIMng.Black.Disp (true);
		// The touch panel is enabled to block input during the result.
		m_UIMng.PanelTouch.Valid( true );		// タッチ防止
		m_UIMng.EnemyCount.SetUpdate(false);

		m_Time = RESULT_WAIT_TIME;
		m_SubStep = 0;
		m_Step = EStep.eResult;
	}


	/// <summary>
	/// Stops the timer, starts the black fade-out and enters the boss step at eFadeOut.
	/// </summary>
	void SetBossDirection() {
		m_BulletMng.SetReloadingDisp( true );
		m_UIMng.Red.Invisible();
		m_UIMng.Timer.Stop();
		m_UIMng.Black.FadeOut();
		m_SubStep = (int)ESubStepBossDirection.eFadeOut;
		m_Step = EStep.eBossDirection;
	}

	/// <summary>
	/// For example, a gimmick param of 30 gives 0.3, so Random.value &lt; 0.3 passes about 30% of
	/// the time.
	/// </summary>
	private bool IsGimmickAppear() {
		if (DEBUG_FLAME_POP_FLAG) {
			// フラグがたっていたらデバッグ出現率を参照
			if (Random.value < DEBUG_FLAME_POP_RATIO) {
				return true;
			}
		}else {
			float percent = GameMng.Inst.HuntInfo.GetGimmickParam( 0 ) / 100f;
			if (Random.value < percent) {
				return true;
			}
		}
		return false;
	}

	void DeleteGimmickIcon() {
		if (m_GimmickIcon.gameObject != null) {
			Destroy(m_GimmickIcon.gameObject);
		}
	}

	/// <summary>
	/// Sends the stage, kept cards, quest data and hunt time, then parks in eWait. The callback
	/// sets eEnd on success or reboots or retries on failure.
	/// </summary>
	void RequestHuntEnd() {
		
		SendHuntInfo cardInfo = GameMng.Inst.QuestMng.HuntQuestMng.GetSendInfo();
		int[] casinoDrumList = GameMng.Inst.QuestMng.HuntQuestMng.GetCasinoDrumIndexList();
		int huntTime = m_UIMng.Timer.GetHuntTime();
		int[] lotList = GameMng.Inst.QuestMng.HuntQuestMng.GetLotIndexList();

		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntEnd(
			m_Stage, m_GetHuntCardInfoList, cardInfo,
			casinoDrumList, huntTime, lotList,
			(bool success, ZALDENEXNetAPIHunt.EErrType type) => {
				switch (type) {
				case ZALDENEXNetAPIHunt.EErrType.eAppUpdate:
					// Hands the same payload to HuntControl before the reboot.
					HuntControl.Create(true, m_Stage, m_GetHuntCardInfoList, cardInfo, casinoDrumList, huntTime, lotList);
					ZALDENEXApp.SharedInstance.Reboot();
					break;
				case ZALDENEXNetAPIHunt.EErrType.eMemCache:
					if (!m_IsRetry) {
						ZALDENEXApp.SharedInstance.Reboot();
					} else {
						Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEM_SAVE_BACK", true, true, true);
						dialog.DidOk += () => {
							dialog.Dispose();
							ZALDENEXApp.SharedInstance.Reboot();
						};
						// これ以上、ネットワークはしないため進まないように
						m_Step = EStep.eWait;
					}
					break;
				default:
					if (success) {
						m_Step = EStep.eEnd;
					} else {
						// After the user confirms the retry, RequestHuntEnd runs again and
						// re-reads the quest data and timer with the same card list.
						ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2) => {
							if (success2) {
								// メモリキャッシュの容量削除なら１回だけ
								if (type == ZALDENEXNetAPIHunt.EErrType.eMemCache && !m_IsRetry) {
									m_IsRetry = true;
								}
								RequestHuntEnd();
							}
						});
					}
					break;
				}
			}
			);
		
		m_Step = EStep.eWait;
	}

	private void PSP2KeyInputSetCurrentLayerID(int layerID)
	{
	}

	/// <summary>
	/// Pressing holds the shoot switch; the shot fires on release in BtnShootMouseOut.
	/// </summary>
	private void BtnShootMouseOver() {
		m_Input.SetShootSwitch(true);
	}

	private void BtnShootMouseOut() {
		if (m_EndHunt) {
			return;
		}
		
		// While BallPark extra innings or its effect plays, release neither fires nor clears the
		// shoot switch.
		if( m_UIGimmickMng.BallPark != null ) {
			if( m_UIGimmickMng.BallPark.IsPlayExtraInnings() || m_UIGimmickMng.BallPark.IsPlayEffect() ) {
				return;
			}
		}
		
		m_Input.SetShootSwitch(false);

		Shoot();
	}

	/// <summary>
	/// The flame button acts on press, unlike shooting, which fires on release.
	/// </summary>
	private void BtnFlameMouseOver() {
		if (m_EndHunt) {
			return;
		}
		m_Input.SetShootSwitch(true);
		ShootFlame();
	}

	private void BtnFlameMouseOut() {
		m_Input.SetShootSwitch(false);
	}

	/// <summary>
	/// Consumed by GameStart sub-step 1 to leave the start screen.
	/// </summary>
	public void BtnPanelTouch() {
		m_PanelTouch = true;
	}
}
