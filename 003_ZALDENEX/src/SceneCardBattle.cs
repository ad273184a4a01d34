/*
 * Plays back a recorded card battle log as animations, HP/MP bar changes, effects and battle-log
 * text, using a step machine that runs once per frame. Start picks the log, builds both decks and
 * the enemy profile, and creates a BattleConductor that walks the log. Update then dispatches on
 * m_Step through the intro, the load wait, card entry, result and effect waits, and finally the
 * win/lose display. Timing is shared through m_TimeCounter and m_TxtWaitTime, which SetStep,
 * ResetWaitTime and the fast button adjust. isSkip cuts playback short, and BattleEnd or
 * PreConnectBattleEnd chooses the next scene from the tutorial and colosseum flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity drives this scene controller through Awake, the Start coroutine and Update. Start also
/// points every UIButtonMessage in the scene at this object, so button messages are delivered to
/// its handlers.
/// </summary>
public class SceneCardBattle : SceneBase
{

	private const float DAMAGE_VALUE_MIN = 1f;

	/// <summary>
	/// Text wait at normal speed. ReleaseFastBtn puts m_TxtWaitTime back to this value once no fast
	/// input is still held.
	/// </summary>
	private const float TXT_WAIT_TIME_NORMAL = 0.5f;
	private const float TXT_WAIT_TIME_FAST = 0f; // 速い場合0
	/// <summary>
	/// Only the per-frame path of BattleResult uses this. It adds frame time to m_TimeCounter until
	/// the counter reaches this value.
	/// </summary>
	private const float TXT_WAIT_TIME_RESULT = 0.5f; // リザルトの待ち時間はこれを使う

	private enum EDeck
	{
		eMyDeck = 0,
		eEnemyDeck,
	}

	/// <summary>
	/// Update calls one handler per step each frame. eBattleEnd and eDirectionWait have no handler:
	/// eDirectionWait is left when changeBattleStart's BattleStart sets eCardOut, and eBattleEnd is
	/// the last step of playback.
	/// </summary>
	private enum EStep
	{
		eBeforeEffect = 0,	// APUからのメッセージを待つ
		eWaitLoad,            // 全効果終わり&ロード終わり待ち
		eCardOut,			// カードが飛び出すアクション
		eWaitResult,       // 「結果を見る」タップ待ち
		eWaitEffect,			// エフェクト終了まで待つ
		eBattleResult,              // 最後の読みきり
		eBattleEnd,           // シーン終了待ち
		eDirectionWait,        // ムービーという演出再生中の待機
	};

	/// <summary>
	/// Per-side battle state (Card array, Fighter, AttackIndex). Result handlers use m_MyDeck when
	/// the log names ePlayer1 and m_EnemyDeck for any other player index.
	/// </summary>
	private BattleDeckInfo m_MyDeck = new BattleDeckInfo();
	private BattleDeckInfo m_EnemyDeck = new BattleDeckInfo();
	/// <summary>
	/// Seconds a step waits before it checks animations. ResetWaitTime, PressFastBtn and
	/// ReleaseFastBtn change it, and CardOut, WaitResult and WaitEffect compare m_TimeCounter
	/// against it.
	/// </summary>
	private float m_TxtWaitTime = TXT_WAIT_TIME_NORMAL;
	/// <summary>
	/// Frame-time accumulator shared by every waiting step. SetStep resets it to 0 or pushes it
	/// past m_TxtWaitTime, and BattleResult and SetLastBeat also reuse it.
	/// </summary>
	private float m_TimeCounter;
	/// <summary>
	/// Current playback state, read by Update and OnSkip. Start, FinishBeforeEffect and WaitLoad
	/// write it directly; everywhere else it is written through SetStep.
	/// </summary>
	private EStep m_Step;

	/// <summary>
	/// These three are plain objects, not components. After the step handler runs, Update calls
	/// Update on each of them itself.
	/// </summary>
	private CBUIBattleLog m_UIBattleLog = new CBUIBattleLog();
	private CBUIAtkCard m_MyUIAtkCard = new CBUIAtkCard();
	private CBUIAtkCard m_EnemyUIAtkCard = new CBUIAtkCard();

	/// <summary>
	/// Effect director, initialised in Start with the scene's BattleEffectMng. The result and
	/// ability handlers send most of their 2D and 3D effects through it.
	/// </summary>
	private BattleDirectionMng m_BtlDirection = new BattleDirectionMng();
	
	/// <summary>
	/// Read-only alias of m_isFastBtnPress. Most animation calls receive it, so effects play in
	/// their quick form while fast-forward is held.
	/// </summary>
	private bool isQuick
	{
		get { return m_isFastBtnPress; }
	}

	/// <summary>
	/// Skip mode. Start sets it from the mission's skip setting, and it is always false in
	/// colosseum battles; OnSkip can also set it. When it is true, SetStepByLog ends playback
	/// instead of reading more log entries.
	/// </summary>
	private bool isSkip { get; set; }
	/// <summary>
	/// Backing flag for both isQuick and IsFastBtnPress. Write it through IsFastBtnPress so the
	/// source flags and the fast indicator stay in step.
	/// </summary>
	private bool m_isFastBtnPress = false;
	private bool m_bPushFastFromTap = false; // タップで押しているか
	private bool m_bPushFastFromPSP2Button = false; // PSP2の△ボタンで押しているか
	[SerializeField]
	private GameObject m_uiFast;

	/// <summary>
	/// Latch for BattleBefore, so CardBattleBegin.Init runs only once, on the first frame the fade
	/// reports open.
	/// </summary>
	private bool m_IsBeforeInit;
	/// <summary>
	/// True while the current event is an attack that finishes with its effect. WaitEffect then
	/// skips both its text wait and its card-animation wait, and clears the flag when it advances.
	/// </summary>
	private bool m_isAtk = false;
	[SerializeField]
	private CBUIDeckRoot m_MyDeckUI = null;
	[SerializeField]
	private CBUIDeckRoot m_EnemyDeckUI = null;
	/// <summary>
	/// Enemy profile, built in Start from one of four sources. BattleBefore, the Face_R frames and
	/// BattleResult read it.
	/// </summary>
	private VirtualPlayerInfo m_EnemyPlaeyrInfo;
	private BattleEffectMng m_EffectMng;
	private BattleConductor m_Conductor;
	[SerializeField]
	private CardBattleBegin m_CardBattleBegin;
	[SerializeField]
	private CBUIBattleSkipButton m_CBUIBattleSkipButton;

	/// <summary>
	/// Setting it false clears both the tap and PSP2 source flags, so a later press starts fresh.
	/// Every set also shows or hides the m_uiFast indicator when one is assigned.
	/// </summary>
	private bool IsFastBtnPress {
		get { return m_isFastBtnPress; }
		set {
			m_isFastBtnPress = value;
			if (!m_isFastBtnPress)
			{
				m_bPushFastFromTap = m_bPushFastFromPSP2Button = false;
			}
			if (m_uiFast != null) {
				m_uiFast.SetActive(value);
			}
		}
	}

	/// <summary>
	/// Stays null until Start reaches the enemy branches, and stays null for good when the player
	/// has no cards.
	/// </summary>
	public VirtualPlayerInfo EnemyPlaeyrInfo { 
		get { return m_EnemyPlaeyrInfo; } 
	}

	private bool m_IsSkipBeforeBattle;
	/// <summary>
	/// Moves playback from the intro to eWaitLoad. Start calls it with true on the skip path, and
	/// that flag later makes WaitLoad skip the battle-start or replay window.
	/// </summary>
	public void FinishBeforeEffect(bool IsSkipBeforeBattle)
	{
		m_Step = EStep.eWaitLoad;
		m_IsSkipBeforeBattle = IsSkipBeforeBattle;
	}

	public void OnBattleSkip()
	{
	}

	// Event
	public void OnSkip()
	{
		// Skip is refused during the intro and load wait, while the start window is showing
		// (eDirectionWait), and once the result or end steps are reached. Only eCardOut,
		// eWaitResult and eWaitEffect accept it.
		switch(m_Step)
		{
		case EStep.eBeforeEffect:
		case EStep.eWaitLoad:
		case EStep.eBattleResult:
		case EStep.eBattleEnd:
		case EStep.eDirectionWait:
			return;
		}

		// スキップ済みの式
		if(isSkip) return;
		// isSkip is set first, so the next SetStepByLog call from whichever waiting step is active
		// goes straight to eBattleEnd instead of playing more log entries.
		isSkip = true;

		// isSkip is true here, so BattleResult runs one-shot: it shows the outcome at once and
		// leaves m_Step for SetStepByLog to end.
		BattleResult(isSkip);
	}

	/// <summary>
	/// Runs SceneBase's Awake first, then starts with fast-forward off and its indicator hidden.
	/// </summary>
	override protected void Awake() 
	{
		base.Awake();
		this.IsFastBtnPress = false;
		// OnDestroy turns this back off, so the setting lasts only as long as this scene.
		PSP2KeyInput.EnableTouchAndKey = true;
	}

	private void OnDestroy() 
	{
		PSP2KeyInput.EnableTouchAndKey = false;
	}

	/// <summary>
	/// Coroutine that prepares the whole battle before the intro. It picks the log, builds both
	/// decks and the enemy profile, preloads textures and wires up the UI. On the skip path it also
	/// waits for textures and jumps straight to eWaitLoad; the final fade-in runs on both paths.
	/// </summary>
	IEnumerator Start()
	{
		GraphicsMng.Inst.ClearIncrementLoadedCounter();

		// カードが0枚だったらすぐに終了させる.
		if (GameMng.Inst.PlayerInfo.Card.Num <= 0) {
			// With no cards there is no battle to play. The scene fades in and Update's
			// eBattleResult handler shows the outcome after its usual delay; the log, decks and
			// effects are never set up.
			AppMng.Inst.ManualFadeInAndLoadingL();
			this.SetStep(EStep.eBattleResult);
			yield break;
		}

		// The intro starts with a zero text wait; later ResetWaitTime calls replace it.
		m_Step = EStep.eBeforeEffect;
		m_TimeCounter = 0f;
		m_TxtWaitTime = TXT_WAIT_TIME_FAST;
		{
			// Colosseum battles are always played out; other battles use the skip choice stored on
			// the mission.
			if (GameMng.Inst.isColosseumBattle) 
			{
				isSkip = false;
			} 
			else 
			{
				isSkip = GameMng.Inst.MissionInfo.isBattleSkip;
			}
		}

		// スキップ済みではない場合はアセットをバトル用へ切替えます。
		if (!this.isSkip)
		{
			// The battle asset scene is loaded additively only when the battle will be shown; a
			// skipped battle never loads it.
			yield return StartCoroutine(AppMng.Inst.LoadLevelAdditiveAsync(Define.SCENE_NAME[(int)Define.EScene.eCardBattle_Asset]));
		}

		BattleLogAnalyzer btlLog = new BattleLogAnalyzer();
		// An unfinished tutorial reads its log from the tutorial's own battle manager in colosseum
		// or practice battles. Every other case reads the log from GameMng's BattleMng.
		if (TutorialMng.Inst.IsEnd == false && GameMng.Inst.isColosseumBattle)
		{
			btlLog.Init(TutorialMng.Inst.Colosseum.BattleMng.BattleLog);
		}
		else if(TutorialMng.Inst.IsEnd == false && TutorialMng.Inst.Colosseum.GetPracticeBattle())
		{
			btlLog.Init(TutorialMng.Inst.Colosseum.BattleMng.BattleLog);
		}
		else
		{
			btlLog.Init(GameMng.Inst.BattleMng.BattleLog);
		}

		// The conductor walks this analysed log. Every later step asks it for the current event,
		// the result data and the previous ability.
		m_Conductor = new BattleConductor(btlLog);

		// Looked up on both paths, and m_BtlDirection receives it either way. Only its Init
		// depends on isSkip, and WaitLoad waits for isInit only when the battle is shown.
		m_EffectMng = FindObjectOfType<BattleEffectMng>();

		// スキップ済みの場合はエフェクト周りの描画処理を全て実行しません。
		if (!this.isSkip)
		{
			m_EffectMng.Init();
		}

		m_BtlDirection.Init(m_EffectMng);

		int deckNum = 0;
		CardInfo[] myCardAry = null;

		// The player's cards come from the arena deck in colosseum battles and from the field deck
		// otherwise, copied from index 0 to DeckNum-1.
		if (GameMng.Inst.isColosseumBattle)
		{
			deckNum = GameMng.Inst.PlayerInfo.Deck.ArenaDeck.DeckNum;
			myCardAry = new CardInfo[deckNum];
			for (int i = 0; i < deckNum; i++)
			{
				// 戦闘に参加するカードが存在しないので、ユーザーデータから取得する
				myCardAry[i] = GameMng.Inst.PlayerInfo.Deck.ArenaDeck.GetCardByIdx(i);
			}
		}
		else
		{
			deckNum = GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum;
			myCardAry = new CardInfo[deckNum];
			for (int i = 0; i < deckNum; i++)
			{
				// 戦闘に参加するカードが存在しないので、ユーザーデータから取得する
				myCardAry[i] = GameMng.Inst.PlayerInfo.Deck.FieldDeck.GetCardByIdx(i);
			}
		}

		m_MyDeck.Init(myCardAry);
		// Every IconFrameApply under Face_L switches its display on the player's IsDeathRank.
		// Face_R does the same below with the enemy's value.
		var skinMngMy = GameObject.Find("Face_L");
		var ApplyFrameMyIconFace = skinMngMy.GetComponentsInChildren<IconFrameApply>();
		foreach(IconFrameApply itm in ApplyFrameMyIconFace){
			itm.SwitchDisp(GameMng.Inst.PlayerInfo.IsDeathRank);
		}

		// 敵データ
		if (TutorialMng.Inst.IsEnd == false && GameMng.Inst.isColosseumBattle)
		{
			// Enemy sources, checked in this order: tutorial colosseum (rival name and icon),
			// tutorial practice (localized enemy name and avatar number), live colosseum (the
			// manager's battle player info), and mission (virtual enemy picked by BattleDeckID).
			CardInfo[] emCardAry = TutorialMng.Inst.Colosseum.GetCardList();
			m_EnemyDeck.Init(emCardAry);
			ColosseumRivalInfo crInfo = GameMng.Inst.ColosseumMng.GetBattleRivalInfo();
			m_EnemyPlaeyrInfo = new VirtualPlayerInfo(crInfo.Name, 0, emCardAry, crInfo.Icon, false);
			// Both tutorial branches add CBUIBackTutorial; the colosseum and mission branches add
			// CBUIBack.
			this.gameObject.AddComponent<CBUIBackTutorial>();
		}
		else if (TutorialMng.Inst.IsEnd == false && TutorialMng.Inst.Colosseum.GetPracticeBattle())
		{
			CardInfo[] emCardAry = TutorialMng.Inst.Colosseum.GetPracticeCardList();
			m_EnemyDeck.Init(emCardAry);
			ZALDENEX.Net.TutorialBattleDeck_list emInfo = TutorialMng.Inst.Colosseum.GetPracticeDeckInfo();
			string customString = Localization.Localize(emInfo.enemy_name);
			// The practice enemy's avatar number is looked up from its character ID through
			// AvatarInfo.
			int avatarNo = AvatarInfo.GetInfoByID(emInfo.enemy_chara_id).No;
			m_EnemyPlaeyrInfo = new VirtualPlayerInfo(customString, 0, emCardAry, avatarNo, false);
			this.gameObject.AddComponent<CBUIBackTutorial>();
		}
		else if (GameMng.Inst.isColosseumBattle)
		{
			m_EnemyPlaeyrInfo = GameMng.Inst.ColosseumMng.GetBattlPlayerInfo();
			m_EnemyDeck.Init(m_EnemyPlaeyrInfo.CardAry);
			// Only the live colosseum branch sets m_IsOfficial, which BattleBefore passes to
			// CardBattleBegin. The other branches leave it false.
			m_IsOfficial = m_EnemyPlaeyrInfo.IsOfficial;
			this.gameObject.AddComponent<CBUIBack>();

			m_EnemyPlaeyrInfo.FaceNoToID();	// 相手プレイヤーのアバターIDを対応させる
		}
		else
		{
			int deckID = GameMng.Inst.MissionInfo.BattleDeckID;
			m_EnemyPlaeyrInfo = GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo(deckID);
			m_EnemyDeck.Init(m_EnemyPlaeyrInfo.CardAry);
			// SetWeak is applied only to mission enemies, using the floor of the last battle.
			m_EnemyDeck.SetWeak(GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor);
			this.gameObject.AddComponent<CBUIBack>();
		}

		var skinMngEm = GameObject.Find("Face_R");
		var ApplyFrameEmIconFace = skinMngEm.GetComponentsInChildren<IconFrameApply>();
		foreach(IconFrameApply itm in ApplyFrameEmIconFace){
			itm.SwitchDisp(m_EnemyPlaeyrInfo.IsDeathRank);
		}

		// テクスチャ事前読み込み
		ZALDENEXApp.SharedInstance.CardAssets.PreLoadCardBattle(m_MyDeck, m_EnemyDeck, this.isSkip);
		ZALDENEXApp.SharedInstance.ItemIconAssets.PreLoadCardBattle(m_MyDeck, m_EnemyDeck, this.isSkip);

		m_UIBattleLog.Init();

		// Player 1 always uses the left attack card bound to Card_L00, and the enemy uses the
		// right one bound to Card_R00.
		m_MyUIAtkCard.Init(CBUIAtkCard.EPos.eLeft, "Card_L00");
		m_EnemyUIAtkCard.Init(CBUIAtkCard.EPos.eRight, "Card_R00");

		// 所持カード
		m_MyDeckUI.Init(m_MyDeck.Card, !this.isSkip);
		// Both deck UIs receive !isSkip as their second argument, so it is false on the skip path.
		m_EnemyDeckUI.Init(m_EnemyDeck.Card, !this.isSkip);

		//ボタンSE禁止
		UIButtonSound[] btnSnd = FindObjectsOfType(typeof(UIButtonSound)) as UIButtonSound[];
		// Every UIButtonSound found in the scene is disabled for the battle.
		for(int i=0;i<btnSnd.Length;i++)
		{
			btnSnd[i].enabled = false;
		}

		base.transform.gameObject.AddComponent<AndroidHardButton>();

		// ボタンの送信先をこのシーンに設定する
		UIButtonMessage[] btns = FindObjectsOfType(typeof(UIButtonMessage)) as UIButtonMessage[];
		// Every UIButtonMessage is retargeted to this object, so the messages they send arrive
		// here, where handlers such as OnSkip and FastBtn_OnPress live.
		foreach(UIButtonMessage btn in btns){
			btn.target = this.gameObject;
		}

		m_CBUIBattleSkipButton.Init();

		// スキップ済みの場合はテクスチャ読み込み完了を待ってから開始
		if (isSkip) {
			// On the skip path the coroutine waits one frame at a time until card textures finish
			// loading. It then forces a full GC and waits for unused assets to unload.
			while (GraphicsMng.Inst.isEndedCardTexLoad() == false) {
				yield return 0;
			}

			// オブジェクトデータの解放
			System.GC.Collect(2);
			yield return Resources.UnloadUnusedAssets();
			// Skips the eBeforeEffect intro. Without this call the scene would stay in
			// eBeforeEffect, whose handler only initialises CardBattleBegin.
			this.FinishBeforeEffect(true);
		}

		// Runs on both paths. On the normal path BattleBefore does nothing until the fade reports
		// open.
		AppMng.Inst.ManualFadeInAndLoadingL();
	}

	private bool m_IsOfficial = false;
	
	/// <summary>
	/// Public list that Unity serializes. It is passed unchanged to CBUIAtkCard.Pressure when a
	/// Pressure ability plays.
	/// </summary>
	public List<float> Timing_animTime_WaitTime_CardSize_StartTime_StartTimeQuick;
	/// <summary>
	/// Runs at most one step handler per frame. It then always ticks the battle log and both attack
	/// cards, so their animations keep running in every step, including the idle ones.
	/// </summary>
	private void Update()
	{
		switch (m_Step)
		{
		case EStep.eBeforeEffect: BattleBefore(); break;
		case EStep.eWaitLoad: WaitLoad(); break;
		case EStep.eCardOut: CardOut(); break;
		case EStep.eWaitResult: WaitResult(); break;
		case EStep.eWaitEffect: WaitEffect(); break;
		case EStep.eBattleResult: BattleResult(); break;
		case EStep.eBattleEnd: break;
		case EStep.eDirectionWait: break;
		}
		m_UIBattleLog.Update();
		m_MyUIAtkCard.Update();
		m_EnemyUIAtkCard.Update();
	}

	/// <summary>
	/// Runs once per entry to eWaitLoad. It waits for effect initialisation when not skipping, then
	/// hides the intro UI, shows both decks and switches to eDirectionWait before opening any
	/// window, so Update never calls it again.
	/// </summary>
	private void WaitLoad()
	{
		// A skipped battle never ran m_EffectMng.Init, so isInit is awaited only when the battle
		// is shown.
		if (!this.isSkip && !m_EffectMng.isInit)
		{
			return;
		}

		GameObject uiBefore = GameObject.Find("UI BeforeEffect");
		if (uiBefore)
		{
			uiBefore.SetActive(false);
		}

		m_MyDeckUI.isDraw = true;
		m_EnemyDeckUI.isDraw = true;

		// Switched before any window opens, so the window's DidEnd callback, not Update, drives
		// the next step.
		m_Step = EStep.eDirectionWait;

		AppMng.Inst.GraphicsMng.Fade.In(0.3f);
		if (!this.isSkip)
		{
			SoundMng.Inst.JINGLE.Stop(false, 0.875f);
		}

		// The gauge root's MainCamera hosts the start or replay window here and the result text
		// later.
		CBUIGageRoot gageRoot = GameObject.FindObjectOfType<CBUIGageRoot>();
		gageRoot.Set();

		// A replay opens UI_BattleReplay and a normal battle opens UI_BattleStart; either calls
		// changeBattleStart when its DidEnd fires. When the intro was skipped, changeBattleStart
		// runs directly.
		if (!this.m_IsSkipBeforeBattle)
		{
			if (GameMng.Inst.isReplayBattle)
			{
				UI_BattleReplay battleReplay = UI_BattleReplay.Open(gageRoot.MainCamera);
				battleReplay.DidEnd = () => { changeBattleStart (); };
			}
			else
			{
				UI_BattleStart battleStart = UI_BattleStart.Open (gageRoot.MainCamera);
				battleStart.DidEnd = () => { changeBattleStart (); };
			}
		}
		else
		{
			changeBattleStart();
		}
	}

	/// <summary>
	/// Shared continuation after the start window. It sets up the card UI if one exists and plays
	/// the first card entries, and in skip mode it shows the result one-shot straight away.
	/// </summary>
	private void changeBattleStart(){

		CBUICard cbuiCard = GameObject.FindObjectOfType<CBUICard>();
		if (cbuiCard != null)
		{
			cbuiCard.Set();
		}

		this.BattleStart();
		this.SetDebugSkipBtn();
		System.GC.Collect(2);

		// In skip mode BattleStart has just set eCardOut. The first CardOut pass then reaches
		// SetStepByLog, which sees isSkip and moves to eBattleEnd, so the result shown here is the
		// only one.
		if (this.isSkip)
		{
			this.BattleResult(true);
		}
	}

	/// <summary>
	/// Intro handler. It waits for the fade to open, then passes both names, both card lists and
	/// the official flag to CardBattleBegin once.
	/// </summary>
	private void BattleBefore()
	{
		if (!m_IsBeforeInit) {
			if (AppMng.Inst.GraphicsMng.Fade.IsOpen) {
				CardBattleBegin command = GameObject.FindObjectOfType<CardBattleBegin>();
				command.Init(GameMng.Inst.PlayerInfo.Name, m_MyDeck.Card, m_EnemyPlaeyrInfo.Name, m_EnemyDeck.Card, m_IsOfficial );
				m_IsBeforeInit = true;
			}
		}
	}

	/// <summary>
	/// Consumes consecutive entry logs. Each pass plays one EntreeCard and advances the conductor,
	/// and the loop stops at the first log whose event is not eCardIn, so back-to-back entries for
	/// both sides enter in the same frame.
	/// </summary>
	private void BattleStart()
	{
		do
		{
			EntreeCard(m_Conductor.GetLogInfo<BattleLogInfoEntree>());
			m_Conductor.SetNextLog();
		} while(m_Conductor.GetBattleEvent() == BattleDefine.EBattleEvent.eCardIn);

		CBUITutorial.Create();
		// SetStep is called with a wait, so CardOut gives the entry animations m_TxtWaitTime
		// before it checks them.
		this.SetStep(EStep.eCardOut);
	}

	// 登場処理
	private bool EntreeCard(BattleLogInfoEntree entree)
	{
		// A log that is not a real entrance is dumped and ignored. BattleStart discards the return
		// value and advances past the log anyway.
		if(entree.isEntree == false) 
		{
			entree.Dump();
			return false;
		}

		// プレイヤー
		if(entree.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
		{
			// カード演出
			m_MyUIAtkCard.SetCard(m_MyDeck.Card[entree.CardIdx], isQuick);
			m_MyUIAtkCard.CngAnim(this.isQuick);

			// Every deck slot below the entering index gets Beat; entering card 3 beats slots 0 to
			// 2.
			for(int i = 0; i < entree.CardIdx;++i)
			{
				m_MyDeckUI.Beat(i);
			}
			// The previous fighter is beaten separately when it sits above the new index. With
			// AttackIndex 4 and a new CardIdx of 2, the loop beats 0 and 1 and this call beats 4.
			// A CardIdx of 0 beats nothing at all.
			if(entree.CardIdx > 0 && m_MyDeck.AttackIndex != entree.CardIdx)
			{
				m_MyDeckUI.Beat(m_MyDeck.AttackIndex);	// 前の攻撃済み指定
			}

			// Kept for the next entry. The buff handlers also use it to find the card array
			// element to rewrite.
			m_MyDeck.AttackIndex = entree.CardIdx;
		}
		else
		{
			// カード演出
			m_EnemyUIAtkCard.SetCard(m_EnemyDeck.Card[entree.CardIdx], isQuick);
			m_EnemyUIAtkCard.CngAnim(this.isQuick);

			for(int i = 0; i < entree.CardIdx;++i)
			{
				m_EnemyDeckUI.Beat(i);
			}
			if(entree.CardIdx > 0 && m_EnemyDeck.AttackIndex != entree.CardIdx)
			{
				m_EnemyDeckUI.Beat(m_EnemyDeck.AttackIndex);	// 前の攻撃済み指定
			}

			m_EnemyDeck.AttackIndex = entree.CardIdx;
		}
		return true;
	}

	// ここまでで左右から新しいカード入場
	// 次に、最初の攻撃前
	/**
	 * カード出現アニメまち。
	 * */
	private void CardOut()
	{
		// Waits until more than m_TxtWaitTime has passed and both attack cards have finished
		// animating. It then picks the event wait and dispatches the current log entry.
		if (m_TimeCounter > m_TxtWaitTime)
		{
			if (m_MyUIAtkCard.IsAnimEnd()
				&& m_EnemyUIAtkCard.IsAnimEnd())
			{
				ResetWaitTime();
				SetStepByLog();
			}
		}
		else
		{
			m_TimeCounter += Time.deltaTime;
		}
	}

	/// <summary>
	/// Chooses the next text wait: 0.5 s for ordinary events (0 when fast), or 1 s after a card
	/// entry (0.1875 s when fast).
	/// </summary>
	private void ResetWaitTime(bool isCardIn = false)
	{
		if (isCardIn == false) 
		{
			m_TxtWaitTime = isQuick ? TXT_WAIT_TIME_FAST : 0.5f;
		} 
		else
		{
			m_TxtWaitTime = isQuick ? 0.1875f : 1f;
		}
	}


	/// <summary>
	/// Result handler. Both cards' effect markers end as soon as the effect manager stops
	/// animating. The step advances only after the text wait (skipped when fast), effects and both
	/// card animations are all done; a death then detours through eWaitEffect, and otherwise
	/// SetNextStep reads the next log.
	/// </summary>
	private void WaitResult()
	{
		if (m_EffectMng.isAnim == false) {
			m_MyUIAtkCard.SetEffectEnd();
			m_EnemyUIAtkCard.SetEffectEnd();
		}

		// テロップの裏に演出が入る場合は、演出終了を待たない
		if (isQuick == false && m_TimeCounter <= m_TxtWaitTime)
		{
			m_TimeCounter += Time.deltaTime;
			return;
		}

		// 演出終了待ち
		if (m_EffectMng.isAnim == true)
		{
			return;
		}

		// 左右コンボボックスのアニメ終了待ち
		if (m_MyUIAtkCard.IsAnimEnd() == false ||
			m_EnemyUIAtkCard.IsAnimEnd() == false)
		{
			return;
		}

		// 死亡持ち
		if (this.IsDead())
		{
			// 死亡演出はエフェクト演出の最終シーンも待つ
			// プレイヤーキルの場合はウィンドウで止める
			this.SetStep(EStep.eWaitEffect, this.IsWaittingDead());
		}
		else
		{
			// 次のステップに行く
			this.SetNextStep();
		}
	}

	/// <summary>
	/// Supplies isWait for the eWaitEffect step after a death. It returns false when fast and true
	/// when there is no next ability log. With a next ability log it returns false for the
	/// PRESENT_TYPE_HUNTFEVER type and true otherwise.
	/// </summary>
	private bool IsWaittingDead()
	{
		if (isQuick)
		{
			return false;
		}

		var log = m_Conductor.GetNextLog(BattleDefine.EBattleEvent.eAbility) as BattleLogInfoAbility;
		//　アビリティではない死亡には演出で待たない。
		if (log == null)
		{
			return true;
		}

		// ハントフィーバー時は死亡待ちウィンドウが不要のため
		if (log.IsAbilityType(ZALDENEX.Net.ServerDefine.PRESENT_TYPE_HUNTFEVER))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Effect handler. Every frame both cards receive the current reaction switches, and player 1
	/// counts as the target when the conductor's last target is player 1. It then waits for the
	/// text time (non-attacks only), the effect manager, and both card animations (non-attacks
	/// only) before moving on.
	/// </summary>
	private void WaitEffect()
	{
		m_MyUIAtkCard.SetEffectSwitch(m_Conductor.isLastTargetPlayer1, m_EffectMng.ReactionFlg, m_EffectMng.LastFXConfig);
		m_EnemyUIAtkCard.SetEffectSwitch(!m_Conductor.isLastTargetPlayer1, m_EffectMng.ReactionFlg, m_EffectMng.LastFXConfig);

		// 攻撃の場合はエフェクトの再生から開始
		if (m_isAtk)
		{
		}
		else
		{
			// After SetStep(..., false) the counter already sits above m_TxtWaitTime, so this wait
			// passes at once.
			if (m_TimeCounter <= m_TxtWaitTime)
			{
				m_TimeCounter += Time.deltaTime;
				return;
			}
		}

		// 演出終了待ち
		if (m_EffectMng.isAnim == true)
		{
			return;
		}

		m_MyUIAtkCard.SetEffectEnd();
		m_EnemyUIAtkCard.SetEffectEnd();

		if (m_isAtk)
		{
		}
		else
		{
			if (m_MyUIAtkCard.IsAnimEnd() == false ||
			    m_EnemyUIAtkCard.IsAnimEnd() == false)
			{
				return;
			}
		}

		// Cleared before SetNextStep, so the next event counts as a non-attack unless SetAttack or
		// SetAbility sets the flag again.
		m_isAtk = false;
		this.SetNextStep();
	}

	/// <summary>
	/// Reaction logs come first. If the current log is a reaction and the conductor can move to its
	/// reaction log, that log is played. Otherwise the conductor advances one log and the new event
	/// is dispatched.
	/// </summary>
	private void SetNextStep()
	{
		if(CheckInterrupt())
		{
			SetStepByLog();
		}
		else
		{
			SetStepByLogResult();
		}
	}

	// 割り込み系かどうか
	private bool CheckInterrupt()
	{
		// 割り込みじゃない
		if (m_Conductor.IsReaction() == false) { return false; }
		
		// リアクションがある
		if ( true == this.m_Conductor.SetNextReactionLog() )
		{
			// When SetNextReactionLog returns true it has already moved the conductor, which is
			// why SetNextStep skips SetNextLog in that case.
			return true;
		}

		return false;
	}

	// エフェクト終わり
	private void SetStepByLogResult()
	{
		// Advances first and then dispatches, so SetStepByLog sees the log after the one that just
		// finished.
		m_Conductor.SetNextLog();
		SetStepByLog();
	}

	//ステップセット
	private void SetStepByEventResult()
	{
		// 結果演出
		switch(m_Conductor.GetEventResultType())
		{
		// Applies one result log to deck state and UI, then picks the step. Most types enter
		// eWaitResult with a fresh timer. Damage, Repeat and SacrificeAttack skip the wait when
		// IsFaseWaitSkip is true; Save and QuickAvoid wait only if their handler succeeded; Avoid
		// and Blink change step only when handled, and None leaves m_Step unchanged.
		case BattleLogInfoResult.EType.Damage:		// ダメージ
		case BattleLogInfoResult.EType.Repeat:			// リピート
		case BattleLogInfoResult.EType.SacrificeAttack:	// 自爆攻撃
			this.SetResultDamage();
			// When IsFaseWaitSkip is true, isWait is false, so WaitResult's text wait is already
			// used up.
			this.SetStep(EStep.eWaitResult, m_Conductor.IsFaseWaitSkip() == false );
			break;
		case BattleLogInfoResult.EType.Reraise:	// 耐久
			this.SetResultReraise();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Status:		// ステータス変化
			this.SetResultBuf();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Healing:	// 回復
			this.SetResultHeal();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Drain:		// 吸収
			this.SetResultDrain();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Death:		// 死亡
			this.SetResultDeath();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Save:
			// The handler's result becomes isWait: a handled save waits the text time and an
			// unhandled one does not.
			var ret = this.SetResultSave();
			this.SetStep(EStep.eWaitResult,ret);
			break;
		case BattleLogInfoResult.EType.Avoid:
			// Blink reuses SetResultAvoid. When it returns false, m_Step is not changed here.
			if(this.SetResultAvoid() == true){
				this.SetStep(EStep.eWaitResult);
			}
			break;
		case BattleLogInfoResult.EType.Blink:
			if(this.SetResultAvoid() == true){
				this.SetStep(EStep.eWaitResult);
			}
			break;
		case BattleLogInfoResult.EType.MpSuck:
			this.SetResultMpSuck();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.QuickAvoid:
			// 必ずアビリティ後にくるリザルトなので、WaitEffect確認
			var ishit = this.SetResultQuickAvoid();
			this.SetStep(EStep.eWaitResult,ishit);
			break;
		case BattleLogInfoResult.EType.AttackOrDeath:
			this.SetResultAttackOrDeath();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.HealthSwap:
			this.SetResultHpMpSwap();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Deform:
			this.SetResultDeform();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Poison:
			this.SetResultPoisonAttack();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Constant:
			this.SetResultConstantEffect();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.SpecifyStatus:
			this.SetResultSpecifyBuf();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.DamageWithStatus:
			this.SetResultDamageWithStatus();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Pressure:		// プレッシャー
			this.SetResultPressure();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Tolerance:	// 耐性付与
			this.SetResultTolerance();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.PreventAction:	// 行動不能
			this.SetResultPreventAction();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Predator:	// 生命吸収
			this.SetResultPredator();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Confuse:		// 混乱状態付与
			this.SetResultConfuse();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.ConfuseAttack:	// 混乱状態時の攻撃
			this.SetResultConfuseAttack();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.Reflection:		// リフレクション
			this.SetResultReflection();
			this.SetStep(EStep.eWaitResult);
			break;
		case BattleLogInfoResult.EType.None: default: 	break;
		}

		// After any result, State.Damage() runs on both fighters unless one of three cases holds.
		// The cases are: the previous ability is of the
		// PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2 type, an Avoid or Blink result
		// failed, or the result's fighter holds the regenerate state.
		bool isOmitUpdateHPandMP = false;   // ネゲイトバトルアビリティ 確認用フラグ

		// ネゲイトバトルアビリティ
		BattleLogInfoAbility log = m_Conductor.GetPrevAbilityLog();
		if (log != null && log.AbilityType == ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2)
		{
			isOmitUpdateHPandMP = true;
		}

		// 超反射攻撃(リジェネレート)
		// ダメージ反射はHP反映するためノーカウントにして反映する、あとの処理で反射時にFalseにしているのでスルーされてします
		BattleLogData currentInfo = m_Conductor.GetEventResultInfo<BattleLogData>();
		if (m_Conductor.GetEventResultType() == BattleLogInfoResult.EType.Avoid ||
		    m_Conductor.GetEventResultType() == BattleLogInfoResult.EType.Blink )
		{
		    if (currentInfo != null && !currentInfo.isSuccess)
		    {
			        isOmitUpdateHPandMP = true;
			    }
		}

		if (currentInfo != null)
		{
			// The regenerate check looks at the fighter named by the result log. Finding that
			// state also clears the fighter's damage flag.
			var eventInfo = (currentInfo.Player_Index == BattleDefine.EBattlePlayer.ePlayer1) ? m_MyDeck.Fighter : m_EnemyDeck.Fighter;
			var regFlg = eventInfo.State.Get(ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE);
			if (regFlg != null)
			{
				isOmitUpdateHPandMP = true;
				SetDamageFlag(currentInfo.Player_Index, false);
			}
		}

		// HP/MP更新処理 超反射時は数字以外を処理するとネゲイトされたようにUIが動いてしまう
		if (isOmitUpdateHPandMP == false)
		{
			// Both sides are updated together, not only the fighter the result names.
			m_MyDeck.Fighter.State.Damage();
			m_EnemyDeck.Fighter.State.Damage();
		}

		// Both fighters' icons are refreshed after every result, whether or not the HP/MP update
		// ran.
		m_MyUIAtkCard.UpdateIcon(m_MyDeck.Fighter);
		m_EnemyUIAtkCard.UpdateIcon(m_EnemyDeck.Fighter);
	}

	/// <summary>
	/// リザルト用 - ダメージ
	/// </summary>
	private void SetResultDamage()
	{
		// With no data log this does nothing. A miss logs AbilityMiss and clears the target's
		// damage flag. A hit plays the damage effect and applies the damage to the logged side
		// through SetDamage.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}

		// 命中していない場合はMISS
		if(!log.isSuccess)
		{
			m_UIBattleLog.AbilityMiss();
			SetDamageFlag(log.Player_Index, false);
			return;
		}

		// 特殊処理
		this.m_BtlDirection.SetDamageEffect(log, isQuick);
		
		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetDamage(log, m_MyDeck, m_MyUIAtkCard);
		}
		else
		{
			SetDamage(log, m_EnemyDeck, m_EnemyUIAtkCard);
		}
		
	}

	/// <summary>
	/// リザルト用 - ステータス変化
	/// </summary>
	private void SetResultBuf()
	{
		// On reset, the logged fighter's buffs or debuffs (chosen by isBuf) are cleared and its
		// card is rewritten by ResetCardInfo. Otherwise the enhanced text is built from the
		// previous ability and logged, and the late buff effect follows. The card touched is
		// always the one at that deck's AttackIndex.
		BattleLogResultInfoBuf bufLog = m_Conductor.GetEventResultInfo<BattleLogResultInfoBuf>();

		if(bufLog == null)
		{
			return;
		}

		if(bufLog.isReset)
		{
			if(bufLog.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
			{
				m_MyDeck.Fighter.BufReset(bufLog.isBuf);
				// Passed by ref, so ResetCardInfo can replace the array element itself.
				bufLog.ResetCardInfo(ref m_MyDeck.Card[m_MyDeck.AttackIndex]);
				m_UIBattleLog.BufReset(m_MyDeck.FighterName, bufLog.isBuf);
			}
			else
			{
				m_EnemyDeck.Fighter.BufReset(bufLog.isBuf);
				bufLog.ResetCardInfo(ref m_EnemyDeck.Card[m_EnemyDeck.AttackIndex]);
				m_UIBattleLog.BufReset(m_EnemyDeck.FighterName, bufLog.isBuf);
			}
			return;
		}

		BattleLogInfoAbility prevLog = m_Conductor.GetPrevAbilityLog();
		if(bufLog.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
		{
			bufLog.GetEnhancedText(prevLog, ref m_MyDeck.Card[m_MyDeck.AttackIndex]);
			m_UIBattleLog.Buf(m_MyDeck.FighterName, bufLog);
		}
		else
		{
			bufLog.GetEnhancedText(prevLog, ref m_EnemyDeck.Card[m_EnemyDeck.AttackIndex]);
			m_UIBattleLog.Buf(m_EnemyDeck.FighterName, bufLog);
		}
		this.m_BtlDirection.SetBufLateEffect();
	}

	/// <summary>
	/// リザルト用 - 回復
	/// </summary>
	private void SetResultHeal()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();

		if(log == null)
		{
			return;
		}

		// Any positive AddHp counts as an HP heal; zero or negative AddHp is logged as MP. For
		// example, AddHp 0 with AddMp 20 logs an MP heal.
		var isHP = (log.Card_Target.AddHp > 0);

		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetHeal(log.Card_Target, m_MyDeck, m_MyUIAtkCard, isHP);
		}
		else
		{
			SetHeal(log.Card_Target, m_EnemyDeck, m_EnemyUIAtkCard, isHP);
		}
	}

	/// <summary>
	/// リザルト用 - 吸収
	/// </summary>
	private void SetResultDrain()
	{
		// Player_Index names the drained side. Card_Target updates that side and Card_Other
		// updates the opposite, draining side.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}

		this.m_BtlDirection.SetDamageEffect(log, isQuick);

		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetDrain(log.Card_Target, m_MyDeck, m_MyUIAtkCard, log.Card_Other, m_EnemyDeck, m_EnemyUIAtkCard);
		}
		else
		{
			SetDrain(log.Card_Target, m_EnemyDeck, m_EnemyUIAtkCard, log.Card_Other, m_MyDeck, m_MyUIAtkCard);
		}
	}
	
	/// <summary>
	/// リザルト用 - 死亡
	/// </summary>
	/// <returns></returns>
	private bool SetResultDeath()
	{
		// Logs the larger of the HP and MP loss (40 HP and 0 MP logs 40), marked as HP unless the
		// log reports MP damage. On failure it clears the damage flag; it then updates the bars
		// and plays the defence animation.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return false;
		}
		
		string name = string.Empty;
		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			name = m_MyDeck.FighterName;
		}
		else
		{
			name = m_EnemyDeck.FighterName;
		}

		this.m_BtlDirection.SetDamageEffect_DeadOrDamage(log, isQuick);
		
		m_UIBattleLog.Death(name, Mathf.Max(log.Card_Target.GetDiffHP(), log.Card_Target.GetDiffMP()), log.IsDamageMP() == false);
		// ダメージ時はダメージフラグをFalseに変える
		if (log.isSuccess == false)
		{
			SetDamageFlag(log.Player_Index, false);
		}

		// The block argument is true only for a blocked, unsuccessful hit. The critical argument
		// is true for any critical or successful one.
		bool breakDef = log.Attack_Result == BattleDefine.EAttackResultType.eBlock;
		bool critical = log.Attack_Result == BattleDefine.EAttackResultType.eCritical;
		var isCritical = (critical || log.isSuccess);

		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetCardParamAnim(log.Card_Target, m_MyDeck, m_MyUIAtkCard);
			m_MyUIAtkCard.DefAnim(isQuick, breakDef && !log.isSuccess, isCritical, true);
		}
		else
		{
			SetCardParamAnim(log.Card_Target, m_EnemyDeck, m_EnemyUIAtkCard);
			m_EnemyUIAtkCard.DefAnim(isQuick, breakDef && !log.isSuccess, isCritical, true);
		}
		return true;
	}

	/// <summary>
	/// リザルト用 - 発生
	/// </summary>
	private void SetResultReraise()
	{
		// A nonzero first effect ID on the previous ability adds that 3D effect on the logged side
		// before the reraise animation restores HP.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}
		
		var prevLog = m_Conductor.GetPrevAbilityLog();
		if (prevLog != null && prevLog.AbilityEffectID1 != 0) {		// エフェクトがなければProc側で使用用のをAddしておく
			m_EffectMng.AddEffect3D(prevLog.AbilityEffectID1, log.Player_Index, isQuick);
		}

		SetReraiesAnim();
	}

	/// <summary>
	/// リザルト用 - 所有アビリティ
	/// </summary>
	/// <returns></returns>
	private bool SetResultSave()
	{
		// Handled only when the log is the PRESENT_SENDTYPE_RECIEVEINVITE event, it succeeded, and
		// the logged fighter holds a PRESENT_SENDTYPE_TRADE_CANCEL state entry. That entry's
		// ability log then supplies the MP change and the effect, and the save is logged. Any
		// failed check returns false, which the caller turns into a step with no wait.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return false;
		}


		if (!log.IsEvent(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE))
		{
			return false;
		}

		
		if(!log.isSuccess)
		{
			return false;
		}


		BattleCardInfo target = log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1 ? m_MyDeck.Fighter : m_EnemyDeck.Fighter;
		var pose = target.State.Get(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL);
		if(pose == null)
		{
			return false;
		}
		// The card status saved with that ability is applied through SetAbilityUseInResult, which
		// adds AddMp instead of overwriting MP.
		BattleLogCard prev = pose.AbilityLog.CardStatus;

		if (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetAbilityUseInResult(m_MyDeck, m_MyUIAtkCard, prev);
		}
		else
		{
			SetAbilityUseInResult(m_EnemyDeck, m_EnemyUIAtkCard, prev);
		}
		
		this.m_BtlDirection.SetAbilityEffect(pose.AbilityLog, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
		
		string name = string.Empty;
		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			name = m_MyDeck.FighterName;
		}
		else
		{
			name = m_EnemyDeck.FighterName;
		}
		m_UIBattleLog.Save(name);

		return true;
	}

	/// <summary>
	/// リザルト用 - 回避
	/// </summary>
	private bool SetResultAvoid()
	{
		// Handled only for the two events checked below, and only on success. The avoid line names
		// the opponent of the logged player. Only the parry event also plays the parry animation
		// and removes the PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM state from the logged side.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return false;
		}

		bool isParry = log.IsEvent(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1);
		bool isPowUp = log.IsEvent(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN);

		if (!isPowUp && !isParry)
		{
			return false;
		}
		

		if(!log.isSuccess)
		{
			return false;
		}
		
        // An ePlayer1 result prints the enemy fighter's name, and any other index prints the
        // player's.
        if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			m_UIBattleLog.Avoid(m_EnemyDeck.FighterName);
		}
		else
		{
			m_UIBattleLog.Avoid(m_MyDeck.FighterName);
		}

		// 回避系以外はアニメ以下処理を飛ばす
		if (!isParry)
		{
			return true;
		}
        
        if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			m_MyUIAtkCard.ParryAnim(isQuick);
			m_MyDeck.Fighter.State.Remove (ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM, true);
		}
		else
		{
			m_EnemyUIAtkCard.ParryAnim(isQuick);
			m_EnemyDeck.Fighter.State.Remove (ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM, true);
		}

		return true;
	}

	/// <summary>
	/// リザルト用 - MP減少
	/// </summary>
	private void SetResultMpSuck()
	{
		// On a miss only AbilityMiss is logged. On success the MP loss is logged, the new MP is
		// applied, and the bar and defence animation play on the logged side.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}

		if(!log.isSuccess)
		{
			m_UIBattleLog.AbilityMiss();
			return;
		}

		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			m_UIBattleLog.Dmg(m_MyDeck.FighterName, log.Card_Target.GetDiffMP(), false);
			m_MyDeck.Fighter.MP = log.Card_Target.NewMP;
			m_MyUIAtkCard.SetMP(m_MyDeck.Fighter.MPRatio, isQuick, 0);
			// 相手のカードは攻撃で殴る
			m_MyUIAtkCard.DefAnim(isQuick, false, false, true);
		}
		else
		{
			m_UIBattleLog.Dmg(m_EnemyDeck.FighterName, log.Card_Target.GetDiffMP(), false);
			m_EnemyDeck.Fighter.MP = log.Card_Target.NewMP;
			m_EnemyUIAtkCard.SetMP(m_EnemyDeck.Fighter.MPRatio, isQuick, 0);
			// 相手のカードは攻撃で殴る
			m_EnemyUIAtkCard.DefAnim(isQuick, false, false, true);
		}

	}

	/// <summary>
	/// リザルト用 - クイックアビリティによるカウンター
	/// </summary>
	private bool SetResultQuickAvoid()
	{
		// Handled only for the PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3 event, on success, when
		// the logged side holds the PRESENT_SENDTYPE_RECIEVEINVITE state. That state's ability log
		// drives the ability effect and a GUARD 2D effect using its first effect ID. Returns
		// whether the result was handled.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if (!log.IsEvent(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3))
		{
			return false;
		}
		
		if(!log.isSuccess)
		{
			return false;
		}
		
		BattleDeckInfo deck = null;
		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			deck = m_MyDeck;
		}
		else
		{
			deck = m_EnemyDeck;
		}

		var pose = deck.Fighter.State.Get(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE);
		if(pose == null)
		{
			return false;
		}
		
		m_BtlDirection.SetAbilityEffect(pose.AbilityLog, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
		m_BtlDirection.Start2DEffect(BattleDefine.EEffect2DType.GUARD, log.Player_Index, isQuick, pose.AbilityLog.AbilityEffectID1);
		m_UIBattleLog.QuickAvoid();
		return true;
	}

	/// <summary>
	/// リザルト用 - HP減少 + 攻撃。直接死亡
	/// </summary>
	private void SetResultAttackOrDeath()
	{
		// HP is set from the log, and the defence animation takes isSuccess as critical and its
		// negation as block. Success logs a death; failure logs ordinary damage.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}

		this.m_BtlDirection.SetDamageEffect_Success(log, isQuick);

		string name = string.Empty;
		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			name = m_MyDeck.FighterName;
			m_MyDeck.Fighter.HP = log.Card_Target.NewHP;
            m_MyUIAtkCard.SetHP(m_MyDeck.Fighter.HPRatio, isQuick, 0);
            
			m_MyUIAtkCard.DefAnim(isQuick, !log.isSuccess, log.isSuccess, true);
			
		}
		else
		{
			name = m_EnemyDeck.FighterName;
			m_EnemyDeck.Fighter.HP = log.Card_Target.NewHP;
			m_EnemyUIAtkCard.SetHP(m_EnemyDeck.Fighter.HPRatio, isQuick, 0);
			m_EnemyUIAtkCard.DefAnim(isQuick, !log.isSuccess, log.isSuccess, true);
		}

		if(!log.isSuccess)
		{
			m_UIBattleLog.Dmg(name, log.Card_Target.GetDiffHP(), !log.Card_Target.isMpDamage);
		}
		else
		{
			m_UIBattleLog.Death(name, log.Card_Target.GetDiffHP(), !log.Card_Target.isMpDamage);

		}
	}

	/// <summary>
	/// リザルト用 - HP,MP入替 + 攻撃Target側
	/// </summary>
	private void SetResultHpMpSwap()
	{
		// A miss logs AbilityMiss and clears the damage flag. On success the fighter swaps HP and
		// MP from the log, and both bars are redrawn.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}
		
		if(!log.isSuccess)
		{
			m_UIBattleLog.AbilityMiss();
			SetDamageFlag(log.Player_Index, false);
			return;
		}

		bool isMy = (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1);
		BattleCardInfo deckInfo = (isMy ? m_MyDeck.Fighter : m_EnemyDeck.Fighter);
		CBUIAtkCard cardUI = (isMy ? m_MyUIAtkCard : m_EnemyUIAtkCard);

		deckInfo.SwapHealth(log.Card_Target);
		cardUI.SetHP(deckInfo.HPRatio, isQuick, 0);
        cardUI.SetMP(deckInfo.MPRatio, isQuick, 0);
        m_UIBattleLog.HpMpSwap(deckInfo.Name);
        
	}

	/// <summary>
	/// リザルト用 -　風貌変化
	/// </summary>
	private void SetResultDeform()
	{
		// A failure plays a blocked defence, the block effect and a miss line, and clears the
		// damage flag on the fighter's State directly. Success changes the fighter through
		// SetDeform, redraws the card and both bars, and logs the change.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if (log == null)
		{
			return;
		}

		bool isMy = (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1);
		BattleCardInfo fighter = (isMy ? m_MyDeck.Fighter : m_EnemyDeck.Fighter);
		CBUIAtkCard atkCard = (isMy ? m_MyUIAtkCard : m_EnemyUIAtkCard);

		if (!log.isSuccess)
		{
			atkCard.DefAnim(isQuick, BattleDefine.EAttackResultType.eBlock, false);
			m_BtlDirection.SetEffect(log.Player_Index, BattleEffectDefine.EBattleEffectID.eBlock, isQuick);
			m_UIBattleLog.AbilityMiss();
			fighter.State.isDamage = false;
			return;
		}
		
		fighter.SetDeform(log);
		atkCard.SetDeformDisplay(fighter);
		atkCard.SetHP(fighter.HPRatio, isQuick, 0); 
		atkCard.SetMP(fighter.MPRatio, isQuick, 0);
		m_UIBattleLog.Deform(fighter);
	}

	/// <summary>
	/// リザルト用 - 毒タイミングでの強制HP減少
	/// </summary>
	private void SetResultPoisonAttack()
	{
		// データ取得
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if (log == null)
		{
			return;
		}

		// 毒による暗殺ではない場合はエフェクトをだす。だされると死んでしまうから
		var effFlg = true;
		// The hit effect is left out when current HP plus AddHp is zero or less. For example, HP
		// 30 with AddHp -30 gives 0, so no effect plays.
		if (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			if (m_MyDeck.Fighter.HP + log.Card_Target.AddHp <= 0)
			{
				effFlg = false;
			}
		}
		else
		{
			if (m_EnemyDeck.Fighter.HP + log.Card_Target.AddHp <= 0)
			{
				effFlg = false;
			}
		}

		//演出
		if (effFlg == true)
		{
			this.m_BtlDirection.SetDamageEffect_Success(log, isQuick);
		}

		// UIとHP管理
		string name = string.Empty;
		if (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			name = m_MyDeck.FighterName;
			// isPoisoned is OR'd with the result, so once it is true it stays true through later
			// failed ticks.
			m_MyDeck.Fighter.State.isPoisoned |= log.isSuccess;
			m_MyDeck.Fighter.HP = log.Card_Target.NewHP;
			m_MyUIAtkCard.SetHP(m_MyDeck.Fighter.HPRatio, isQuick, 0);

			m_MyUIAtkCard.DefAnim(isQuick, !log.isSuccess, log.isSuccess, true);
		}
		else
		{
			name = m_EnemyDeck.FighterName;
			m_EnemyDeck.Fighter.State.isPoisoned |= log.isSuccess;
			m_EnemyDeck.Fighter.HP = log.Card_Target.NewHP;
			m_EnemyUIAtkCard.SetHP(m_EnemyDeck.Fighter.HPRatio, isQuick, 0);
			m_EnemyUIAtkCard.DefAnim(isQuick, !log.isSuccess, log.isSuccess, true);
		}

		// Damage is logged on every tick. Success adds the poison-attack line; failure removes the
		// PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3 state only while the fighter is not
		// marked poisoned.
		m_UIBattleLog.Dmg(name, log.Card_Target.GetDiffHP(), !log.Card_Target.isMpDamage);
		if (log.isSuccess)
		{
			m_UIBattleLog.PoisonAttack(name);
		}
		else
		{
			if (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
			{
				if (m_MyDeck.Fighter.State.isPoisoned == false)
					m_MyDeck.Fighter.State.Remove (ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3);
			}
			else
			{
				if (m_EnemyDeck.Fighter.State.isPoisoned == false)
					m_EnemyDeck.Fighter.State.Remove (ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3);
			}
		}
	}

	/// <summary>
	/// リザルト用 - バトル毎の効果
	/// </summary>
	private void SetResultConstantEffect()
	{
		// データ取得
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		// Negative AddHp is ongoing damage, set directly from the log. Otherwise it is a
		// regeneration heal: HP when the event is the regenerate event, MP otherwise. A
		// Remaining_Count of 0 logs the end and removes the matching state from the logged side.
		if (log == null)
		{
			return;
		}

		//演出
		this.m_BtlDirection.SetConstantEffect(log, m_MyUIAtkCard, m_EnemyUIAtkCard, isQuick);
		
		// UIとHP管理
		if (0 > log.Card_Target.AddHp)
		{
			// 毒ダメージ
			if (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
			{
				m_UIBattleLog.Dmg(m_MyDeck.FighterName, log.Card_Target.GetDamage(), true);
				m_MyDeck.Fighter.HP = log.Card_Target.NewHP;
				m_MyUIAtkCard.SetHP(m_MyDeck.Fighter.HPRatio, isQuick, 0);
			}
			else
			{
				m_UIBattleLog.Dmg(m_EnemyDeck.FighterName, log.Card_Target.GetDamage(), true);
				m_EnemyDeck.Fighter.HP = log.Card_Target.NewHP;
				m_EnemyUIAtkCard.SetHP(m_EnemyDeck.Fighter.HPRatio, isQuick, 0);
			}
		}
		else
		{
			// 回復系
			var isHp = (ZALDENEX.Net.ServerDefine)log.BattleEvent == ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE;
			// The coroutine body has no yield before its work, so StartCoroutine runs it
			// immediately. The visible delay comes from the SetHP/SetMP wait argument.
			StartCoroutine(WaitRegenerateHeal(isHp));

			if (0 == log.Remaining_Count)
			{
				m_UIBattleLog.RemainingCountZero(isHp);
				//　発動終了で削除
				if (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
				{
					if (isHp) {
						m_MyDeck.Fighter.State.Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1);
					} else {
						m_MyDeck.Fighter.State.Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR);
					}
				}
				else
				{
					if (isHp) {
						m_EnemyDeck.Fighter.State.Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1);
					} else {
						m_EnemyDeck.Fighter.State.Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR);
					}
				}
			}
		}
		
	}

	/// <summary>
	/// リザルト用 - 指定対象にバフをつける
	/// </summary>
	private void SetResultSpecifyBuf()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();

		if (log == null) {
			return;
		}

		// Shares the buff handling with DamageWithStatus; the data log is wrapped in a
		// BattleLogResultInfoBuf there.
		this.SetBufFromBattleLogData(log);
	}

	/// <summary>
	/// リザルト用 - 状態変化してからダメージ . ブラックアウトアタック
	/// </summary>
	private void SetResultDamageWithStatus()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if(log == null)
		{
			return;
		}

		// Runs in this order on the logged side: status first, then the damage reaction, the
		// damage effect and the HP/MP update.
		this.SetBufFromBattleLogData(log);

		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			m_MyUIAtkCard.SetReaction((int)BattleDefine.EAbilityReaction.Damage,isQuick);
		}
		else
		{
			m_EnemyUIAtkCard.SetReaction((int)BattleDefine.EAbilityReaction.Damage,isQuick);
		}

		// 特殊処理
		this.m_BtlDirection.SetDamageEffect(log, isQuick);
		
		// HP最新化
		if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetDamage(log, m_MyDeck, m_MyUIAtkCard);
		}
		else
		{
			SetDamage(log, m_EnemyDeck, m_EnemyUIAtkCard);
		}
	}

	/// <summary>
	/// リザルト用 - プレッシャー
	/// </summary>
	private void SetResultPressure()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		BattleDeckInfo info = (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1) ? m_MyDeck : m_EnemyDeck;
		
		// Success means the MP cost changed. Prev_UseMp 10 and New_UseMp 10 logs a failure; 10 to
		// 15 logs the new cost of 15.
		bool isSuccess = log.New_UseMp != log.Prev_UseMp;
		if( isSuccess == false)
		{
			// 最大減少なら失敗
			m_UIBattleLog.PressureFaild(info.FighterName);
			return;
		}
			
		// ログ出し
		m_UIBattleLog.Pressure(info.FighterName, log.New_UseMp);

	}

    /// <summary>
    /// リザルト用 - 耐性付与
    /// </summary>
	private void SetResultTolerance()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		
		BattleDeckInfo info = ( log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1 ) ? m_MyDeck : m_EnemyDeck;
		// Logged before UpdateAntiAttribute applies the new tolerance to the fighter.
		AntiAttributeInfo antiAttr = AntiAttributeInfo.CreateFromLog(log);
		m_UIBattleLog.Tolerance(info.Fighter, antiAttr);
		info.Fighter.UpdateAntiAttribute(antiAttr);
	}

    /// <summary>
    /// リザルト用 - 行動不能
    /// </summary>
	private void SetResultPreventAction()
	{
		// Only logs the line. SetAbility already stored this ability on the state of its user's
		// opponent.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		
		BattleDeckInfo info = (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)  ? m_MyDeck : m_EnemyDeck ;
		m_UIBattleLog.PreventAction(info.FighterName);
	}

    /// <summary>
    /// リザルト用 - 生命吸収
    /// </summary>
	private void SetResultPredator()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		
		// Success plays the damage effect and updates both sides' HP and MP through SetPredator;
		// failure only logs.
		if( log.isSuccess )
		{
			this.m_BtlDirection.SetDamageEffect(log, isQuick);
			
			// HP最新化
			if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
			{
				SetPredator(log.Card_Target, m_MyDeck, m_MyUIAtkCard, log.Card_Other, m_EnemyDeck, m_EnemyUIAtkCard);
			}
			else
			{
				SetPredator(log.Card_Target, m_EnemyDeck, m_EnemyUIAtkCard, log.Card_Other, m_MyDeck, m_MyUIAtkCard);
			}
		}
        else
		{
			// 失敗
			m_UIBattleLog.PredatorFaild();
		}
	}

    /// <summary>
    /// リザルト用 - 混乱付与
    /// </summary>
	private void SetResultConfuse()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		
		BattleDeckInfo info = (log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1) ? m_MyDeck : m_EnemyDeck;
		
		m_UIBattleLog.Confuse(info.FighterName);
         // The confuse line is logged whatever the outcome, but isConfused is OR'd true only on
         // success.
         switch ( log.Player_Index )
        {
        case BattleDefine.EBattlePlayer.ePlayer1: m_MyDeck.Fighter.State.isConfused |= log.isSuccess;		break;
        default: m_EnemyDeck.Fighter.State.isConfused |= log.isSuccess;	break;
        }

	}

    /// <summary>
    /// リザルト用 - 混乱攻撃
    /// </summary>
	private void SetResultConfuseAttack()
	{
		// A miss logs AbilityMiss and clears the damage flag; success hands off to
		// SetConfuseAttack.
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		
		if( !log.isSuccess )
		{
			// 失敗
			m_UIBattleLog.AbilityMiss();
			SetDamageFlag( log.Player_Index, false);
			return;
		}

		SetConfuseAttack( log );
		
	}

    /// <summary>
    /// リザルト用 - リフレクション
    /// </summary>
	private void SetResultReflection()
	{
		BattleLogData log = m_Conductor.GetEventResultInfo<BattleLogData>();
		if( log == null ) { return; }
		
		// Acts only on success. Since isSuccess is true inside this block, the block argument is
		// always false and the critical argument always true.
		if( log.isSuccess )
		{
			bool breakDef = log.Attack_Result == BattleDefine.EAttackResultType.eBlock;
			bool critical = log.Attack_Result == BattleDefine.EAttackResultType.eCritical;
			var isCritical = (critical || log.isSuccess);

			if(log.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
			{
				SetCardParamAnim(log.Card_Target, m_MyDeck, m_MyUIAtkCard);
				m_MyUIAtkCard.DefAnim(isQuick, breakDef && !log.isSuccess, isCritical, true);
			}
			else
			{
				SetCardParamAnim(log.Card_Target, m_EnemyDeck, m_EnemyUIAtkCard);
				m_EnemyUIAtkCard.DefAnim(isQuick, breakDef && !log.isSuccess, isCritical, true);
			}

			SetReflection( log );
		}
	}


	/// <summary>
	/// プレイヤー毎のHP管理とUpdateを行う
	/// </summary>
	/// <param name="info">戦闘ログ情報</param>
	/// <param name="defDeck">現在選択中のカード情報郡</param>
	private void SetDamage(BattleLogData info, BattleDeckInfo defDeck, CBUIAtkCard defCardUI, int damage = 0)
	{
		// Plays the defence animation, then applies MP or HP damage to defDeck depending on
		// IsDamageMP. With damage 0, which every caller here passes, the new value and the logged
		// amount come from Card_Target. A nonzero damage is subtracted instead and nothing is
		// logged.
		defCardUI.DefAnim( isQuick, info.Attack_Result, true );
		
		if (info.IsDamageMP() == true)
		{
			if(damage == 0)
			{
				m_UIBattleLog.Dmg(defDeck.FighterName, info.Card_Target.GetDiffMP(), false);
				defDeck.Fighter.MP = info.Card_Target.NewMP;
			}
			else
			{
				defDeck.Fighter.MP -= damage;
			}
			defCardUI.SetMP(defDeck.Fighter.MPRatio, isQuick, 0);
		}
		else
		{
			if(damage == 0)
			{
				m_UIBattleLog.Dmg(defDeck.FighterName, info.Card_Target.GetDamage(), true);
				defDeck.Fighter.HP = info.Card_Target.NewHP;
			}
			else
			{
				defDeck.Fighter.HP -= damage;
			}
			defCardUI.SetHP(defDeck.Fighter.HPRatio, isQuick, 0);
		}
	}

	/// <summary>
	/// プレイヤー毎のHP管理とUpdateを行う
	/// </summary>
	/// <param name="card">戦闘ログ情報</param>
	/// <param name="deckInfo">現在選択中のカード情報郡</param>
	private void SetHeal(BattleLogCard card, BattleDeckInfo deckInfo, CBUIAtkCard cardUI, bool isHP)
	{
		// The bars update before the heal line is logged.
		this.SetCardParamAnim(card, deckInfo, cardUI);
		m_UIBattleLog.Heal(deckInfo.FighterName, card, isHP);
	}

	/// <summary>
	/// Applies whichever stat the log changed, checking HP first. If HP changed, MP is left alone
	/// even when AddMp is nonzero. The assist animation always plays.
	/// </summary>
	private void SetCardParamAnim(BattleLogCard card, BattleDeckInfo deckInfo, CBUIAtkCard cardUI)
	{
		if (card.IsDiffHP() == true)
		{
			deckInfo.Fighter.HP = card.NewHP;
            cardUI.SetHP(deckInfo.Fighter.HPRatio, isQuick, 0); 
		}
		else if(card.AddMp != 0)
		{
			deckInfo.Fighter.MP = card.NewMP;
            cardUI.SetMP(deckInfo.Fighter.MPRatio, isQuick, 0);
		}

		cardUI.AstAnim(isQuick);
	}

	/// <summary>
	/// HP and MP are applied independently here, so one log card can move both bars.
	/// </summary>
	private void SetCardParamAnimPredator(BattleLogCard card, BattleDeckInfo deckInfo, CBUIAtkCard cardUI)
	{
		if (card.IsDiffHP() == true)
		{
			deckInfo.Fighter.HP = card.NewHP;
            cardUI.SetHP(deckInfo.Fighter.HPRatio, isQuick, 0);
		}

		if (card.AddMp != 0)
		{
			deckInfo.Fighter.MP = card.NewMP;
            cardUI.SetMP(deckInfo.Fighter.MPRatio, isQuick, 0);
		}
		cardUI.AstAnim(isQuick);
	}

	/// <summary>
	/// The damaged side is updated first, then the draining side. The logged amount is the larger
	/// of the HP and MP loss, marked as HP only when no MP was lost.
	/// </summary>
	private void SetDrain(BattleLogCard damageCard, BattleDeckInfo damageDeck, CBUIAtkCard damageCardUI, BattleLogCard healCard, BattleDeckInfo drainDeck, CBUIAtkCard drainCardUI)
	{
		SetCardParamAnim(damageCard, damageDeck, damageCardUI);
		SetCardParamAnim(healCard, drainDeck, drainCardUI);

		damageCardUI.DefAnim(isQuick, false, false, false);

		m_UIBattleLog.Dmg(damageDeck.FighterName, Mathf.Max(damageCard.GetDiffHP(), damageCard.GetDiffMP()), damageCard.GetDiffMP() == 0);
		m_UIBattleLog.Drain(damageDeck.FighterName, healCard, damageCard.GetDiffMP() == 0);
	}

	/// <summary>
	/// Applies a regeneration heal to the side named by the current result. It logs the heal, sets
	/// HP or MP from Card_Target, and animates the bar with a 0.5 s delay (0.2 s when fast).
	/// </summary>
	private IEnumerator WaitRegenerateHeal(bool isHp)
	{
		BattleLogData info = m_Conductor.GetEventResultInfo<BattleLogData>();

		var isPlayer = info.Player_Index == BattleDefine.EBattlePlayer.ePlayer1;
		var targetInfo = isPlayer ? m_MyDeck : m_EnemyDeck;
		var targetCard = isPlayer ? m_MyUIAtkCard : m_EnemyUIAtkCard;

		var waitTime = isQuick ? 0.2f : 0.5f;

		m_UIBattleLog.Heal(targetInfo.FighterName, info.Card_Target, isHp);
		if (isHp)
		{
			targetInfo.Fighter.HP = info.Card_Target.NewHP;
			targetCard.SetHP(targetInfo.Fighter.HPRatio, isQuick, waitTime);
		}
		else
		{
			targetInfo.Fighter.MP = info.Card_Target.NewMP;
			targetCard.SetMP(targetInfo.Fighter.MPRatio, isQuick, waitTime);
		}
		yield break;
	}


    /// <summary>
    /// Same branching as SetResultBuf, but built from a BattleLogData and finished with
    /// SetBufEffectDirect instead of the late buff effect.
    /// </summary>
    private void SetBufFromBattleLogData(BattleLogData info)
    {
        BattleLogResultInfoBuf bufLog = new BattleLogResultInfoBuf(info);

        if (bufLog.isReset)
        {
            if (bufLog.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
            {
                m_MyDeck.Fighter.BufReset(bufLog.isBuf);
                bufLog.ResetCardInfo(ref m_MyDeck.Card[m_MyDeck.AttackIndex]);
                m_UIBattleLog.BufReset(m_MyDeck.FighterName, bufLog.isBuf);
            }
            else
            {
                m_EnemyDeck.Fighter.BufReset(bufLog.isBuf);
                bufLog.ResetCardInfo(ref m_EnemyDeck.Card[m_EnemyDeck.AttackIndex]);
                m_UIBattleLog.BufReset(m_EnemyDeck.FighterName, bufLog.isBuf);
            }
            return;
        }

        BattleLogInfoAbility prevLog = m_Conductor.GetPrevAbilityLog();
        if (bufLog.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
        {

            bufLog.GetEnhancedText(prevLog, ref m_MyDeck.Card[m_MyDeck.AttackIndex]);
            m_UIBattleLog.Buf(m_MyDeck.FighterName, bufLog);

        }
        else
        {
            bufLog.GetEnhancedText(prevLog, ref m_EnemyDeck.Card[m_EnemyDeck.AttackIndex]);
            m_UIBattleLog.Buf(m_EnemyDeck.FighterName, bufLog);
        }
        this.m_BtlDirection.SetBufEffectDirect(info, prevLog, isQuick);
    }

	/// <summary>
	/// Works like SetDrain but uses the predator stat update. It logs two drain lines for the
	/// damaged fighter, one with the HP flag and one without.
	/// </summary>
	private void SetPredator(BattleLogCard damageCard, BattleDeckInfo damageDeck, CBUIAtkCard damageCardUI, BattleLogCard healCard, BattleDeckInfo drainDeck, CBUIAtkCard drainCardUI)
	{
		SetCardParamAnimPredator(damageCard, damageDeck, damageCardUI);
		SetCardParamAnimPredator(healCard, drainDeck, drainCardUI);

		damageCardUI.DefAnim(isQuick, false, false, false);

		m_UIBattleLog.PredatorSuccess();
		
		m_UIBattleLog.Drain(damageDeck.FighterName, healCard, true);
		m_UIBattleLog.Drain(damageDeck.FighterName, healCard, false);
	}

	/// <summary>
	/// 混乱状態での攻撃
	/// </summary>
	/// <param name="info">Info.</param>
	private void SetConfuseAttack( BattleLogData info )
	{
        // The 3D effect comes from the attacking card's AtkEffect: physical plays eBash, magic
        // plays eSlash, and any other value plays none.
        int em = 0;

		if( info.Player_Index == BattleDefine.EBattlePlayer.ePlayer2 )
		{
            em = m_EnemyDeck.Fighter.Card.BaseCard.AtkEffect;
			m_EnemyUIAtkCard.AtkAnim(isSkip);
		}
		else
		{
            em = m_MyDeck.Fighter.Card.BaseCard.AtkEffect;
			m_MyUIAtkCard.AtkAnim(isSkip);
		}

        switch (em)
        {
            case (int)BattleDefine.EAttackType.ePhysic: m_EffectMng.AddEffect3D((int)BattleDefine.EBattleType.eBash, info.Player_Index, isSkip); break;
            case (int)BattleDefine.EAttackType.eMagic: m_EffectMng.AddEffect3D((int)BattleDefine.EBattleType.eSlash, info.Player_Index, isSkip); break;
        }
		
		if( info.Player_Index == BattleDefine.EBattlePlayer.ePlayer1 )
		{
			m_MyUIAtkCard.SetReaction((int)BattleDefine.EAbilityReaction.Damage,isSkip);
			m_UIBattleLog.ConfuseAttack(m_MyDeck.FighterName);
        	SetDamage( info, m_MyDeck, m_MyUIAtkCard );
		}
		else
		{
			m_EnemyUIAtkCard.SetReaction((int)BattleDefine.EAbilityReaction.Damage,isSkip);
			m_UIBattleLog.ConfuseAttack(m_EnemyDeck.FighterName);
			SetDamage( info, m_EnemyDeck, m_EnemyUIAtkCard );
		}
	}
	
	/// <summary>
	/// リフレクションを実行する
	/// </summary>
	/// <param name="info"></param>
	private void SetReflection( BattleLogData info )
	{
		// Reflected damage lands on the logged side through the same SetDamage path as normal
		// hits.
		if( info.Player_Index == BattleDefine.EBattlePlayer.ePlayer1 )
		{
			this.SetDamage(info, m_MyDeck, m_MyUIAtkCard);
		}
		else
		{
			this.SetDamage(info, m_EnemyDeck, m_EnemyUIAtkCard);
		}
	}


	/// <summary>
	/// Not a pure query. When the result's target card is dead it also starts the death animation
	/// and logs the defeat, so it should run once per result.
	/// </summary>
	private bool IsDead()
	{
		var log = this.m_Conductor.GetEventResultInfo<BattleLogData>();
		if (log == null || log.Card_Target == null || false == log.Card_Target.IsDead())
		{
			return false;
		}

		this.SetDeadAnim( log.Player_Index );
		return true;
	}


	/// <summary>
	/// 死亡してるかどうか
	/// </summary>
	/// <typeparam name="ResultDmg"></typeparam>
	/// <returns></returns>
	private bool CheckDead<ResultDmg>() where ResultDmg : IBattleLogInfoItem, new()
	{
		// Death check for any log item type. It returns false for a missing item, a missing damage
		// card or a living card.
		ResultDmg info = m_Conductor.GetEventResultInfo<ResultDmg>();
		if (info == null)
		{
			return false;
		}

		BattleLogCard card = info.GetDamageCard();
		if (card == null) { return false; }

		if (!card.IsDead())
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// リアレイズの動きを実行し、決められたHP分回復させる
	/// </summary>
	private bool SetReraiesAnim()
	{
		// On failure only AbilityMiss is logged. On success the logged side's HP is restored from
		// Card_Target.
		BattleLogData info = m_Conductor.GetEventResultInfo<BattleLogData>();
		if (!info.isSuccess) 
		{
			// 失敗
			m_UIBattleLog.AbilityMiss();
			return false;
		}

		if (info.Player_Index == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetReraiseAnim(m_MyDeck, m_MyUIAtkCard, info.Card_Target);
		}
		else
		{
			SetReraiseAnim(m_EnemyDeck, m_EnemyUIAtkCard, info.Card_Target);
		}

		return true;
	}

	/// <summary>
	/// Logs the reraise, sets HP from the card, animates the bar without delay, then plays the
	/// reraise animation.
	/// </summary>
	private void SetReraiseAnim(BattleDeckInfo reraiseDeck, CBUIAtkCard reraiseCard, BattleLogCard card)
	{
		m_UIBattleLog.Reraise(reraiseDeck.FighterName);
		
		reraiseDeck.Fighter.HP = card.NewHP;
        reraiseCard.SetHP(reraiseDeck.Fighter.HPRatio, isQuick, 0); 
		reraiseCard.ReraiseAnim(isQuick);
	}

	/// <summary>
	/// A player 1 death uses the left card and passes isPlayer true for the log line.
	/// </summary>
	public void SetDeadAnim(BattleDefine.EBattlePlayer deadTeam)
	{
		if (deadTeam == BattleDefine.EBattlePlayer.ePlayer1)
		{
			this.SetDeadAnim(m_MyDeck, m_MyUIAtkCard, true);
		}
		else
		{
			this.SetDeadAnim(m_EnemyDeck, m_EnemyUIAtkCard, false);
		}
	}


	public void SetDeadAnim(BattleDeckInfo deadDeck, CBUIAtkCard deadCard, bool isPlayer)
	{
		m_UIBattleLog.Beat(deadDeck.FighterName, isPlayer);
		deadCard.DeadAnim(isQuick);
	}

    /// <summary>
	/// バトルリザルト演出開始
	/// </summary>
	/// <param name="oneShot">一発で全部終わり?</param>
	private void BattleResult(bool oneShot = false)
	{
		// The per-frame path waits until the effect manager is no longer alive and the log has
		// stopped scrolling, then waits TXT_WAIT_TIME_RESULT seconds. oneShot skips every wait and
		// leaves m_Step alone.
		if (!oneShot)
		{
			// ウィンドウの表示までに遅延を入れる
			if ((m_EffectMng != null && m_EffectMng.isAlive) || m_UIBattleLog.isScroll) { return; }
			if (m_TimeCounter < TXT_WAIT_TIME_RESULT)
			{
				m_TimeCounter += Time.deltaTime;
				return;
			}
		}

		
		// Everything from here runs once per call: the BGM stops, the tutorial UI is disposed,
		// memory is collected, and the win or lose text opens on the gauge camera.
		SoundMng.Inst.BGM.StopImmediately();

		CBUITutorial.Dispose();
		
		// メモリ解放
		System.GC.Collect(1);

		CBUIGageRoot gageRoot = GameObject.FindObjectOfType<CBUIGageRoot>();
		Camera camera = gageRoot.MainCamera;

		// 勝利敗北表示
		bool isWin = GameMng.Inst.BattleMng.WinnersPlayer == BattleDefine.EBattlePlayer.ePlayer1;
		// The win is read from BattleMng rather than from the playback, and is stored in
		// CurrentCardBattleWin.
		CBUIBattleResultText target = CBUIBattleResultText.DispText(isWin, m_EnemyPlaeyrInfo, camera, GameMng.Inst.isColosseumBattle);

		// DidEnd calls ReportMissionWin whatever the outcome; that method returns at once in
		// colosseum battles.
		target.DidEnd = () => { ReportMissionWin(); };
		GameMng.Inst.CurrentCardBattleWin = isWin;

		// フレームレート戻しておく
		this.IsFastBtnPress = false;

		// Moving to eBattleEnd stops Update from calling this again.
		if (!oneShot)
		{
			this.SetStep(EStep.eBattleEnd);
		}
	}

	/// <summary>
	/// バトル終了後の次の処理があるのならここで実行する
	/// </summary>
	public void BattleEnd()
	{
		// A successful PreConnectBattleEnd has already chosen the scene, so the flag is consumed
		// and that scene loads with the same fade timings.
		if (this.m_PreConnectSucess) {
			m_PreConnectSucess = false;
			AppMng.Inst.SetNextScene(m_BattleEndNextScene, 0.3f, 0.1f, 0.3f);
			return;
		}
		Release();
		// Tutorial battles: a colosseum tutorial with fewer than 3 battles returns to the
		// colosseum; otherwise the tutorial step is incremented on the server and the result scene
		// opens on success. Practice increments the step and goes home, and anything else returns
		// to the mission. A failed request changes no scene.
		if (!TutorialMng.Inst.IsEnd)
		{
			if (GameMng.Inst.isColosseumBattle)
			{
				// コロシアムチュートリアルでは対人バトル済みのでそれ以外
				GameMng.Inst.isColosseumBattle = false;
				GameMng.Inst.isReplayBattle = false;
				// シナリオ外でチュートリアルバトルをプレイした場合は何もしないで戻る　コロシウム関連アプリ申請対応のため特例処置
				if (TutorialMng.Inst.Colosseum.GetBattleCount() < 3)
				{
					AppMng.Inst.SetNextScene(Define.EScene.eColosseum,0.3f, 0.1f, 0.3f);
				}
				else
				{
					ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((success) => {
						if(success){
							AppMng.Inst.SetNextScene(Define.EScene.eColosseumResult,0.3f, 0.1f, 0.3f);
						}
					});
				}
			}
			else if(TutorialMng.Inst.Colosseum.GetPracticeBattle())
			{
				ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((success) => {
					if(success){
						AppMng.Inst.SetNextScene(Define.EScene.eHome,0.3f, 0.1f, 0.3f);
					}
				});
				
			}
			else
			{
				//　シナリオ外で探索をプレイした場合は何もしないで戻る　コロシウム関連アプリ申請対応のため特例処置
				AppMng.Inst.SetNextScene(Define.EScene.eMission, 0.3f, 0.1f, 0.3f);
			}
		}
		else if (GameMng.Inst.isColosseumBattle)
		{
			GameMng.Inst.BattleMng.BattleEnd();
			GameMng.Inst.isColosseumBattle = false;
			GameMng.Inst.isReplayBattle = false;
			// A finished colosseum battle set goes to the results. Otherwise the held league entry
			// is rejoined, and the colosseum scene opens on success.
			if (GameMng.Inst.ColosseumMng.IsBattleSetFinish())
			{
				AppMng.Inst.SetNextScene(Define.EScene.eColosseumResult,0.3f, 0.1f, 0.3f);
			}
			else
			{
				// シーン遷移時のエラー対策
				var hj = GameMng.Inst.ColosseumMng.GetHoldJoinLeagueInfo();
				
				ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumJoin(hj.ColosseumID, hj.Index, (success) => {
					if (success){
						AppMng.Inst.SetNextScene(Define.EScene.eColosseum,0.3f, 0.1f, 0.3f);
					}
				});
			}
		}
		else
		{
			GameMng.Inst.BattleMng.BattleEnd();

			AppMng.Inst.SetNextScene(Define.EScene.eMission, 0.3f, 0.1f, 0.3f);
		}
	}

	/// <summary>
	/// 事前遷移
	/// 同意でバトル開始または、コロシアム開始
	/// </summary>
	private bool m_PreConnectSucess = false;
	/// <summary>
	/// Scene chosen by PreConnectBattleEnd. BattleEnd uses it when m_PreConnectSucess is set.
	/// </summary>
	private Define.EScene m_BattleEndNextScene;
	/// <summary>
	/// Follows BattleEnd's branching, but pre-connects to the next scene first and passes the final
	/// success to didEnd. On success it records the scene for BattleEnd. On failure the colosseum
	/// and replay flags it cleared are restored where the branch set them false.
	/// </summary>
	public void PreConnectBattleEnd( System.Action<bool> didEnd )
	{
		m_PreConnectSucess = false;
		// Saved before the branches clear it, so the failure callbacks can restore it.
		bool isReplayBattle = GameMng.Inst.isReplayBattle;
		if (!TutorialMng.Inst.IsEnd)
		{
			if (GameMng.Inst.isColosseumBattle)
			{
				// コロシアムチュートリアルでは対人バトル済みのでそれ以外
				GameMng.Inst.isColosseumBattle = false;
				GameMng.Inst.isReplayBattle = false;
				// シナリオ外でチュートリアルバトルをプレイした場合は何もしないで戻る　コロシウム関連アプリ申請対応のため特例処置
				if (TutorialMng.Inst.Colosseum.GetBattleCount() < 3)
				{

					AppMng.Inst.PreConnectNextScene(Define.EScene.eColosseum, (success)=>{
						if(success){
							m_BattleEndNextScene = Define.EScene.eColosseum;
							m_PreConnectSucess = true;
						}else{
							GameMng.Inst.isColosseumBattle = true;
							GameMng.Inst.isReplayBattle = isReplayBattle;
						}
						didEnd.Invoke(success);
					});
				}
				else
				{
					AppMng.Inst.PreConnectNextScene(Define.EScene.eColosseumResult, (success) => {
						if(success){
							ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((success2) => {
								if(success2){
									m_BattleEndNextScene = Define.EScene.eColosseumResult;
									m_PreConnectSucess = true;
								}else{
									GameMng.Inst.isColosseumBattle = true;
									GameMng.Inst.isReplayBattle = isReplayBattle;
								}
								didEnd.Invoke(success2);
							});
						}else{
							GameMng.Inst.isColosseumBattle = true;
							GameMng.Inst.isReplayBattle = isReplayBattle;
							didEnd.Invoke(false);
						}
					});
				}
			}
			else if(TutorialMng.Inst.Colosseum.GetPracticeBattle())
			{
				AppMng.Inst.PreConnectNextScene(Define.EScene.eHome, (success)=>{
					if(success){
						ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((success2) => {
							if(success2){
								// Practice mode is cleared only after both the pre-connect and the
								// tutorial increment succeed.
								TutorialMng.Inst.Colosseum.SetPracticeBattle(false);
								m_BattleEndNextScene = Define.EScene.eHome;
								m_PreConnectSucess = true;
							}
							didEnd.Invoke(success2);
						});
					}else{
						didEnd.Invoke(false);
					}
				});
			}
			else
			{
				AppMng.Inst.PreConnectNextScene(Define.EScene.eMission, (success) => {
					if(success){
						m_BattleEndNextScene = Define.EScene.eMission;
						m_PreConnectSucess = true;
					}
					didEnd.Invoke(success);
				});
			}
		}
		else if (GameMng.Inst.isColosseumBattle)
		{
			GameMng.Inst.isColosseumBattle = false;
			GameMng.Inst.isReplayBattle = false;
			if (GameMng.Inst.ColosseumMng.IsBattleSetFinish())
			{
				AppMng.Inst.PreConnectNextScene(Define.EScene.eColosseumResult, (success) => {
					if(success){
						m_BattleEndNextScene = Define.EScene.eColosseumResult;
						m_PreConnectSucess = true;
						// Report_Colosseum_Win is called only on this pre-connect path, after the
						// transition request succeeds; BattleEnd never calls it.
						ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_Colosseum_Win();
					}else{
						GameMng.Inst.isColosseumBattle = true;
						GameMng.Inst.isReplayBattle = isReplayBattle;
					}
					didEnd.Invoke(success);
				});
			}
			else
			{
				// シーン遷移時のエラー対策
				AppMng.Inst.PreConnectNextScene(Define.EScene.eColosseum, (success)=>{
				if(success){
					var hj = GameMng.Inst.ColosseumMng.GetHoldJoinLeagueInfo();
					ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumJoin(hj.ColosseumID, hj.Index, (success2) => {
						if (success2){
							m_BattleEndNextScene = Define.EScene.eColosseum;
							m_PreConnectSucess = true;
							ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_Colosseum_Win();
						}else{
							GameMng.Inst.isColosseumBattle = true;
							GameMng.Inst.isReplayBattle = isReplayBattle;
						}
						didEnd.Invoke(success2);
					} );
				}else{
					GameMng.Inst.isColosseumBattle = true;
					GameMng.Inst.isReplayBattle = isReplayBattle;
					didEnd.Invoke(false);
				}
			});
			}
		}
		else
		{

			AppMng.Inst.PreConnectNextScene(Define.EScene.eMission, (success) => {
				if(success){
					m_BattleEndNextScene = Define.EScene.eMission;
					m_PreConnectSucess = true;
				}
				didEnd.Invoke(success);
			});
		}
	}

	/// <summary>
	/// データ解放
	/// </summary>
	private void Release()
	{
		// The effect manager is never looked up when the player has no cards, so it is disposed
		// only when present. Both decks are always disposed.
		if (m_EffectMng != null) m_EffectMng.Dispose();
		
		m_MyDeck.Dispose();
		m_EnemyDeck.Dispose();
	}

    /// <summary>
    /// フェーズ移動
    /// </summary>
    /// <param name="step">移動したいフェーズ</param>
    /// <param name="isWait">Isウェイト</param>
    private void SetStep(EStep step, bool isWait = true)
    {
        // isWait true restarts the timer at 0. false sets it just past the current wait (a 0.5 s
        // wait gives 1.5), so the next timer check already passes.
        if (isWait)
        {
            m_TimeCounter = 0;
        }
        else
        {
            m_TimeCounter = m_TxtWaitTime + 1;
        }
        m_Step = step;
    }

	/// <summary>
	/// 任務クリアで呼び出して欲しい関数
	/// </summary>
	private void ReportMissionWin()
	{
		// 対人の場合は呼び出さない
		if (GameMng.Inst.isColosseumBattle)
		{
			return;
		}

		// エクストラバトル報告
		if( !GameMng.Inst.TutorialMng.IsDone(TutorialDefine.ETutorialRivision.eVsOliverComplete) )
		{
			// Until the tutorial revision checked above is done, the DP achievement is updated
			// with the current GP and GP minus 100; GP 500 reports 500 and 400. The mission win is
			// reported every time.
			int preDp = GameMng.Inst.PlayerInfo.Value.GP - 100;
			ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_DP_(GameMng.Inst.PlayerInfo.Value.GP, preDp);
		}
		ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_Mission_Win_();
	}

	// ステップセット
	/**
	 * ログを見てステップを設定する。
	 * */
	private void SetStepByLog()
	{
		// The result and end steps are never replaced. In skip mode every call ends playback
		// instead of reading the log.
		if (m_Step == EStep.eBattleResult ||
			m_Step == EStep.eBattleEnd) 
		{
			return;
		}

		if (isSkip)
		{
			SetStep(EStep.eBattleEnd);
			return;
		}
		// 戦闘イベント情報を取得
		BattleDefine.EBattleEvent ev = m_Conductor.GetBattleEvent();

		switch(ev)
		{
		case BattleDefine.EBattleEvent.eCardIn:		// カード登場
			// A new card entry uses the longer entry wait and runs BattleStart again, which
			// returns to eCardOut. Events not listed below leave m_Step unchanged.
			ResetWaitTime(true);
			BattleStart();
			break;
		case BattleDefine.EBattleEvent.eAbility:	// アビリティ使用
			SetAbility();
			break;
		case BattleDefine.EBattleEvent.eAttack:		// 攻撃
			SetAttack();
			break;
		case BattleDefine.EBattleEvent.eRepeat:		// リピート攻撃
			SetRepeat();
			// Repeat always enters eWaitEffect with a fresh timer.
			this.SetStep(EStep.eWaitEffect);
			break;
		case BattleDefine.EBattleEvent.ePoison:		// 毒
			SetPoison();
			break;
		case BattleDefine.EBattleEvent.eResult:		// 結果
			SetStepByEventResult();
			break;
		case BattleDefine.EBattleEvent.eTurnOver:			// ターンオーバー
			// Turn-over and battle end both lead to eBattleResult; only eEnd also beats the losing
			// deck through SetLastBeat.
			m_UIBattleLog.TurnOver();
			this.SetStep(EStep.eBattleResult);
			break;
		case BattleDefine.EBattleEvent.eEnd:		// バトル終了
			SetLastBeat();
			this.SetStep(EStep.eBattleResult);
			break;
		}
	}

	/// <summary>
	/// 攻撃ログ
	/// </summary>
	private void SetAttack()
	{
		// The director plays the whole attack, and the step moves to eWaitEffect with its text
		// wait already used up. The target is flagged as damaged, and m_isAtk makes WaitEffect
		// wait only for the effect manager.
		var info = m_Conductor.GetAttackInfo();
		m_BtlDirection.SetCardAttack(info, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);

		// この時はWaitEffectでないと終わらない。
		this.SetStep(EStep.eWaitEffect, false);
		SetDamageFlag(info.TargetPlayerIndex);
		
		this.m_isAtk = true;
	}

	/// <summary>
	/// リピート攻撃
	/// </summary>
	private void SetRepeat()
	{
		// The repeat director plays the attacks, and the target is flagged for the State.Damage()
		// pass.
		BattleLogInfoRepeat info = m_Conductor.GetLogInfo<BattleLogInfoRepeat>();
		m_BtlDirection.SetRepaetEffect(info, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, m_UIBattleLog, isQuick);
		SetDamageFlag(info.TargetIdx);
    }

	/// <summary>
	/// ポイズン
	/// </summary>
	private void SetPoison()
	{
		// Only flags the logged side as damaged.
		BattleLogInfoPoison log = m_Conductor.GetLogInfo<BattleLogInfoPoison>();
		SetDamageFlag(log.PlayerIdx);
	}

	/// <summary>
	/// アビリティログ
	/// </summary>
	private void SetAbility()
	{
		// Plays the ability's opening according to the result type it will produce, and stores
		// ability logs on fighter states where later result handlers look them up. It then applies
		// the user's HP/MP cost, optionally triggers the damage reaction, and enters eWaitEffect,
		// waiting only while isAbilityNext stays true.
		var ability = m_Conductor.GetAbilityInfo();
		
		bool isAbilityNext = true;  // Ability の後続にEventResult(Result)が来るかどうか
		bool isEventSkip = true;    // DamageReaction を続けるかどうか
		switch(ability.GetBattleEventResult())
		{
		case BattleLogInfoResult.EType.Damage:
			m_BtlDirection.SetAttackAbility(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			// For damage abilities, SetCardAttack's return value decides whether WaitEffect treats
			// this event as an attack.
			m_isAtk = m_BtlDirection.SetCardAttack(ability, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Status:
			m_BtlDirection.SetBufEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Drain:
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Healing:
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Save:
			if (ability.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1) {
				m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
			} else {
				m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
			}
			// Save only stores the ability on its user's state. It skips the cost update and
			// enters eWaitEffect without waiting.
			isAbilityNext = false;
			break;
		case BattleLogInfoResult.EType.Avoid:
			// 回避に失敗すると勝手に確率報告が来る。
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			m_BtlDirection.SetCardParry(ability, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Death:
			m_BtlDirection.SetDeathEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Reraise:
			m_BtlDirection.SetReraiseEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Blink:
			if (ability.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1) {
				m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
			} else {
				m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
			}
			m_BtlDirection.SetBlinkAbility(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.QuickAvoid:
			if (ability.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1) {
				m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
			} else {
				m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
			}
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.MpSuck:
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			m_isAtk = m_BtlDirection.SetCardAttack(ability, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.AttackOrDeath:
			m_BtlDirection.SetAttackAbility(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Repeat:
			m_UIBattleLog.Ability(ability.AbilityInfo, m_MyDeck, m_EnemyDeck, ability.PlayerIdx);

			// バトルログはSetRepeatのリザルトで実施
			m_isAtk = true;
			// Repeat applies the cost here directly, turns off both the damage reaction and the
			// later SetAbilityUse call, and marks the event as an attack.
			isEventSkip = false;
			isAbilityNext = false;

			// カード使用は先
			this.SetAbilityUse();
			break;
		case BattleLogInfoResult.EType.HealthSwap:
			// 攻撃発生と結果だけ分ける
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
            // The upcoming result log is read so the swap animation can use it. The ability is
            // stored on the target side's state.
            BattleLogData logData_HpMpSwap = m_Conductor.GetNextResult<BattleLogData>();
            if (ability.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer2)
            {
                m_MyUIAtkCard.AtkAnim(isQuick);
                m_EnemyUIAtkCard.HealthSwapAnim(isQuick, m_EnemyDeck.Fighter, logData_HpMpSwap);
                m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
            }
            else
            {
                m_EnemyUIAtkCard.AtkAnim(isQuick);
                m_MyUIAtkCard.HealthSwapAnim(isQuick, m_MyDeck.Fighter, logData_HpMpSwap);
                m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
            }
			break;
		case BattleLogInfoResult.EType.Deform:
			CBUIAtkCard userCard = null;
			CBUIAtkCard targetCard = null;
			if (ability.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
			{
				userCard = m_MyUIAtkCard;
				targetCard = m_EnemyUIAtkCard;
			}
			else
			{
				userCard = m_EnemyUIAtkCard;
				targetCard = m_MyUIAtkCard;
			}

			// Reads the upcoming result. Success preloads the new card's texture by
			// Card_TemplateId; failure marks the event as an attack.
			var results = m_Conductor.GetNextResult<BattleLogData>();
			if (results.isSuccess)
			{
		        ZALDENEXApp.SharedInstance.CardAssets.PreLoadHunt(results.Card_TemplateId);
			}
			else
			{
		        this.m_isAtk = true;
			}

			m_BtlDirection.SetAttackAbility(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			userCard.AtkAnim(isQuick);
			targetCard.Deform(results, isQuick);
			break;
		case BattleLogInfoResult.EType.Poison:
			m_BtlDirection.SetAttackAbility(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);

            BattleLogData logData_Poison = m_Conductor.GetNextResult<BattleLogData>();

			// The poison ability is stored on the opponent of its user only when the upcoming
			// result exists and succeeds.
			if (logData_Poison != null)
			{
				if (logData_Poison.isSuccess)
				{
					// アビリティの付与を行う　実際の毒ダメージでOver側のカードに付与を行っている部分は修正
					if(ability.PlayerIdx != BattleDefine.EBattlePlayer.ePlayer1){
						m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
					}
					else{
						m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
					}
				}
			}
			break;
		case BattleLogInfoResult.EType.Pressure:		// プレッシャー
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			if(ability.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
			{
				// The Pressure animation plays on the target side with the serialized timing list.
				m_MyUIAtkCard.Pressure(isQuick, this.Timing_animTime_WaitTime_CardSize_StartTime_StartTimeQuick);
			}
			else
			{
				m_EnemyUIAtkCard.Pressure(isQuick, this.Timing_animTime_WaitTime_CardSize_StartTime_StartTimeQuick);
			}
			break;
		case BattleLogInfoResult.EType.Tolerance:		// 耐性付与
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.PreventAction:	// 行動不能
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			// Prevent-action is always stored on the user's opponent; the result is not checked.
			if (ability.PlayerIdx != BattleDefine.EBattlePlayer.ePlayer1) {
				m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
			} else {
				m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
			}
			break;
		case BattleLogInfoResult.EType.Predator:	// 生命吸収（タゲ指定攻撃）
			var pd = m_Conductor.GetNextResult<BattleLogData>();
			if (pd == null) {break;}
			if (pd.isSuccess)
			{
				// The second effect ID is added on the target only when the upcoming result
				// succeeds. A missing result also skips the ability effect.
				m_EffectMng.AddEffect3D(ability.AbilityEffectID2, ability.TargetPlayerIdx, isSkip);
			}
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		case BattleLogInfoResult.EType.Confuse:	// 混乱状態付与
			m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			var confuse = m_Conductor.GetNextResult<BattleLogData>();
			// Confuse is stored on the opponent only on success, as with Poison.
			if(confuse.isSuccess)
			{
				if (ability.PlayerIdx != BattleDefine.EBattlePlayer.ePlayer1) {
					m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
				} else {
					m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
				}
			}
			break;
		case BattleLogInfoResult.EType.Reflection:	// リフレクション
			// リザルトをみてアニメーションの指定
			var result = m_Conductor.GetNextResult<BattleLogData>();
			if (result == null) { break; }
			// Reflection plays its effect and attack only when the upcoming result succeeds.
			if (result.isSuccess)
			{
				m_BtlDirection.SetAbilityEffect(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
				m_isAtk = m_BtlDirection.SetCardAttack(ability, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			}
			break;
		default:
			// Result types not listed above fall back to the generic attack-ability opening.
			m_BtlDirection.SetAttackAbility(ability, m_UIBattleLog, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
			break;
		}

		// 状態付与アビリティをAbility使用時に付与する名前について
		// 「おまけ」になるので確率などの情報を使わないように。
		// 状態付与して確率回避などに失敗して、毒をあとで発動するときに使うために使う方法で実装
		if (4 == ability.AbilityInfo.Trigger)
		{
			// 自爆は詳細がタゲ無しでくるから特殊処理
			if (35 == ability.AbilityInfo.Type ||
				40 == ability.AbilityInfo.Type)
			{
				// 発動対象側の効果が相手のカードにつく
				if(ability.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1){
					// Trigger 4 abilities are also stored as states: Type 35 and 40 on the
					// TargetPlayerIdx side, any other type on the user's side.
					m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
				}
				else{
					m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
				}
			}
			else
			{
				// 発動対象側の効果が相手のカードにつく
				if(ability.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1){
					m_MyDeck.Fighter.State.SetAbilityLogForStates(ability);
				}
				else{
					m_EnemyDeck.Fighter.State.SetAbilityLogForStates(ability);
				}
			}
		}

		// 回避発動
		if (BattleLogInfoAbility.IsAvoid(ability.AbilityType))
		{
			// Avoid-type abilities flag their target as damaged, except a Trigger 3 ability of the
			// ITEM_TYPE_EQUIP_LEVELUP_KIT type.
			if (ability.AbilityInfo.Trigger == 3 && 
			    ability.AbilityType == ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT)
			{
				// 相手の攻撃でイベント発生の場合は違う
			}
			else
			{
				SetDamageFlag(ability.TargetPlayerIdx);
			}
		}
		
		// ネゲイトの場合は下記効果はスルーする
		if (isAbilityNext)
		{
			// Skipped for Save and Repeat; Repeat has already applied its cost.
			this.SetAbilityUse();
		}
		
		// 相手がyourattack発生の場合のみ相手の効果を発動
		if (isEventSkip)
		{
			// Skipped only for Repeat.
			m_BtlDirection.SetDamageReaction(ability, m_MyDeck, m_MyUIAtkCard, m_EnemyDeck, m_EnemyUIAtkCard, isQuick);
		}

		m_MyUIAtkCard.UpdateIcon(m_MyDeck.Fighter);
		m_EnemyUIAtkCard.UpdateIcon(m_EnemyDeck.Fighter);

		// isAbilityNext also serves as isWait. It is false for Save and Repeat, so those enter
		// eWaitEffect with the text wait already used up.
		this.SetStep(EStep.eWaitEffect, isAbilityNext);
	}

	/// <summary>
	/// プレイヤー毎のダメージフラグセット
	/// </summary>
	private void SetDamageFlag(BattleDefine.EBattlePlayer target, bool flag = true)
	{
		// Any index other than ePlayer1 is treated as the enemy.
		if (target == BattleDefine.EBattlePlayer.ePlayer1)
		{
			m_MyDeck.Fighter.State.isDamage = flag;
		}
		else
		{
			m_EnemyDeck.Fighter.State.isDamage = flag;
		}
	}

	/// <summary>
	/// デッキ内の使用済みの効果を即時
	/// </summary>
	private void SetAbilityUse()
	{
		// Applies the cost of the conductor's current ability to its user's side.
		var log = m_Conductor.GetAbilityInfo();
		// 消費分はすぐに減らす

		if(log.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
		{
			SetAbilityUse(m_MyDeck, m_MyUIAtkCard, log.CardStatus);
		}
		else
		{
			SetAbilityUse(m_EnemyDeck, m_EnemyUIAtkCard, log.CardStatus);
		}
	}

	/// <summary>
	/// ログはこの後発生なので減算なしで即アニメ
	/// </summary>
	/// <param name="useDeck"></param>
	/// <param name="useCardUI"></param>
	/// <param name="newStatus"></param>
	private void SetAbilityUseInResult(BattleDeckInfo useDeck, CBUIAtkCard useCardUI, BattleLogCard newStatus)
	{
		// Adds AddMp to current MP instead of using NewMP: MP 50 with AddMp -20 gives 30. Both
		// bars are redrawn.
		useDeck.Fighter.MP += newStatus.AddMp;
		useCardUI.SetHP (useDeck.Fighter.HPRatio, isQuick, 0);
		useCardUI.SetMP (useDeck.Fighter.MPRatio, isQuick, 0);
		useCardUI.AstAnim(isQuick);
	}

	/// <summary>
	/// ログのNewステータスも減算してから即アニメ
	/// </summary>
	/// <param name="useDeck"></param>
	/// <param name="useCardUI"></param>
	/// <param name="newStatus"></param>
	private void SetAbilityUse(BattleDeckInfo useDeck, CBUIAtkCard useCardUI, BattleLogCard newStatus)
	{
		var log = m_Conductor.GetAbilityInfo();
		// Abilities of the PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2 type take HP from NewHP;
		// all others take MP from NewMP. Both bars are redrawn either way.
		if(log.AbilityType ==  ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2)
		{
			useDeck.Fighter.HP = newStatus.NewHP;
		}
		else
		{
			useDeck.Fighter.MP =newStatus.NewMP;
		}
		useCardUI.SetHP (useDeck.Fighter.HPRatio, isQuick, 0);
		useCardUI.SetMP (useDeck.Fighter.MPRatio, isQuick, 0);
		useCardUI.AstAnim(isQuick);
	}

	/// <summary>
	/// どっちかが全滅としたら、残りのカードを再生
	/// </summary>
	private void SetLastBeat()
	{
		// The loser's whole deck is beaten and Win or Lose is logged. The timer restarts, so
		// BattleResult's delay counts from here.
		if (GameMng.Inst.BattleMng.WinnersPlayer == BattleDefine.EBattlePlayer.ePlayer1)
		{
			m_EnemyDeckUI.AllBeat();
			m_UIBattleLog.Win();
		}
		else
		{
			m_MyDeckUI.AllBeat();
			m_UIBattleLog.Lose();
		}
		m_TimeCounter = 0.0f;
	}

	// デバッグスキップ
	private void SetDebugSkipBtn()
	{
	}

    // リザルト画面のボタンOnClickコールバック
    public void ResultBtn_OnClick()
    {
    }

    //押しっぱなしで戦闘を速くする
    private void FastBtn_OnPress()
    {
        // A tap press is ignored while skipping or when a tap already holds fast mode.
        if (isSkip || m_bPushFastFromTap) { return; }
        m_bPushFastFromTap = true;
        PressFastBtn();
    }

    //押しっぱなしで戦闘を速くする
    private void FastBtn_OnRelease()
    {
        if (isSkip || (m_bPushFastFromTap == false)) { return; }
        m_bPushFastFromTap = false;
        ReleaseFastBtn();
    }

    
    private void PressFastBtn()
    {
        if (IsFastBtnPress) { return; }
        IsFastBtnPress = true;
        // Fast mode drops the text wait to 0 at once, and steps already waiting see the new value
        // on their next check.
        m_TxtWaitTime = TXT_WAIT_TIME_FAST;
    }

    private void ReleaseFastBtn()
    {
        if (IsFastBtnPress == false) { return; }
        // A tap release counts only when no touches remain. While either the tap or the PSP2 input
        // still holds, fast mode stays on and the normal wait is not restored.
        if (m_bPushFastFromTap && UnityEngine.Input.touchCount <= 0)
        {
            m_bPushFastFromTap = false;
        }
        if (m_bPushFastFromTap || m_bPushFastFromPSP2Button) { return; }

		
        IsFastBtnPress = false;
        m_TxtWaitTime = TXT_WAIT_TIME_NORMAL;
    }

	/// <summary>
	/// Forwards to CardBattleBegin's own skip for the intro, unlike OnSkip, which skips the battle
	/// playback.
	/// </summary>
	public void onSkip()
	{
		m_CardBattleBegin.onSkip();
	}

}
