/*
 * Runs the colosseum screen. Start stops the child tweens, sets up the info bar and loads the
 * background atlas; the character icons load only inside that callback. The CheckInitEnd coroutine
 * waits on both load flags, then picks the league-selection layout or the rival-list layout and
 * opens or disposes the title, option, grade and matching panels to match. Entering a league runs
 * a chain of EntryLeague_* checks, where each check calls the next only when it passes, and the
 * chain ends in a join request. Starting a battle takes either the tutorial path or the state
 * check followed by a battle request. coverCollider blocks input from the start of an entry until
 * a dialog or disposal ends the flow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// コロシアムシーン
/// </summary>
public class SceneColosseum : SceneBase
{
	/// <summary>インフォ表示Wait</summary>
	private static readonly float INFORMATION_WAIT = 1.0f;

	/// <summary>
	/// eWait does nothing each frame; eTutorial polls the tutorial window in Update until it
	/// reports the end.
	/// </summary>
	enum EStep { eWait, eTutorial };
	private UIInfobar m_UIInfobar;  // 情報表示パネル
	private EStep m_Step = EStep.eWait;
	/// <summary>
	/// Set by EntryLeague and read by CheckTicket, CheckDeckCardNum, CheckEntryEnable and
	/// EntryLeague_Last, so EntryLeague must run before any of them.
	/// </summary>
	private ColosseumLeagueBase m_EntryLeagueInfo;  // エントリー予定のリーグ情報

	/// <summary>
	/// BtnCharSelect sets this while its icon-list request and scene change are pending, so
	/// repeated taps are ignored; BtnPartyEdit also returns early while it is set.
	/// </summary>
	private bool m_IconListLoadWait = false;
	/// <summary>
	/// CheckInitEnd waits until both this flag and m_IsLoadBG are true.
	/// </summary>
	private bool m_IsLoadChara = false;  // キャラリソースロード完了フラグ
	private bool m_IsLoadBG = false;  // 背景リソースロード完了フラグ
	/// <summary>
	/// Set only at the end of CheckInitEnd, on both the tutorial and the normal path; BtnReturn
	/// ignores presses until then.
	/// </summary>
	private bool m_bInit = false;
	/// <summary>
	/// Captured and stopped in Start, then played all together once loading finishes.
	/// </summary>
	private UITweener[] m_TweenerAry;

	// インスペクタ設定
	[SerializeField]
	GameObject	UIGameObject;

	[SerializeField]
	GameObject m_TweenBase;
	[SerializeField]
	ColosseumPanelRoot m_PanelBase;
	/// <summary>
	/// Turned on when a league entry starts; OK dialogs, the No buttons, the ticket dialog and the
	/// option panel's dispose callback turn it off again.
	/// </summary>
	[SerializeField]
	BoxCollider	coverCollider;
	[SerializeField]
	AtlasLoader m_AtlasLoader;

	[SerializeField]
	UIButtonMessage m_ButtonRanking;
	[SerializeField]
	UISprite m_BtnRankingTxt;

	private GameObject uiTweenerRootObj;

	/// <summary>
	/// Kept so the ticket dialog's buy button can hand the option panel to the shop; when SetOption
	/// hides the panel it holds the disposed panel, or null if there was none.
	/// </summary>
	UIColosseumOption option;

	public static void GoToColosseum()
	{
		// Switches to the colosseum scene whatever the request reports. CheckState passes this
		// overload as the dialog's OK action, which reloads the scene.
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet(false, (success) =>
		{
			AppMng.Inst.SetNextScene(Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f, null, true);
		});
	}

	/// <summary>
	/// Unlike the parameterless overload, this one never changes scene and calls didEnd only when
	/// the request succeeds.
	/// </summary>
	public static void GoToColosseum(Action didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet(false, (success) =>
		{
			if (!success)
			{
				return;
			}
			if (didEnd != null)
			{
				didEnd();
			}
		});
	}

	public bool getCoverColliderEnabled()
	{
		return coverCollider.enabled;
	}
	// スタートメソッド
	void Start()
	{
		// キャラアイコン機能、キャラプレハブのキャッシュ対象サイズを変更して　（大サイズのものは消去されない）
		GraphicsMng.Inst.ClearCardTexLoader();
		GraphicsMng.Inst.SetCountMax(1);

		uiTweenerRootObj = GameObject.Find("UI Colosseum/Camera/Anchor/Panel");
		// These tweens are stopped here so they can be replayed from the start after all loads
		// finish.
		m_TweenerAry = m_TweenBase.GetComponentsInChildren<UITweener>();
		foreach (var tweenAnim in m_TweenerAry) {
			TweenAnim.Stop(tweenAnim);
		}

		// 情報バー初期化
		m_UIInfobar = UIInfobar.Attach(INFO_BAR, GameObject.Find("UI Colosseum/Camera/Anchor/Panel"));
		m_UIInfobar.Init(true);
		m_UIInfobar.SetBntFunction(gameObject, "BtnReturn");

		// If the background atlas fails, a fatal error is set and the icon load never starts, so
		// m_IsLoadChara stays false and CheckInitEnd keeps waiting.
		m_AtlasLoader.Load(PrefabRoot.UIAreanaBG, ( bool success ) => {
			if ( !success ) {
				ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.Fatal );
				return;
			}

			m_IsLoadBG = true;

			// キャラリソースはアイコン機能がひとまとめに取得、
			ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon( ( ) => {
				GraphicsMng.Inst.ClearCardTexLoader();
				m_IsLoadChara = true;
			} );
		} );

		RankingWnd.Load();

		// Started by name, so the coroutine can also be stopped by that same name.
		StartCoroutine( "CheckInitEnd" );
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		switch (m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eTutorial:
			// When a tutorial page ends, IsNext decides whether to show the next page or to go
			// back to eWait and hide the window.
			if (UIColosseumTutorial.Inst.IsEnd())
			{
				if (UIColosseumTutorial.Inst.IsNext())
				{
					UIColosseumTutorial.Inst.Display(true);
					m_Step = EStep.eTutorial;
				}
				else
				{
					UIColosseumTutorial.Inst.Display(false);
					m_Step = EStep.eWait;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Finishes scene setup after the asynchronous loads. The order matters: panels open, the atlas
	/// loads settle, tweens play, and only then do the event dialogs appear and the fade-in run.
	/// </summary>
	IEnumerator CheckInitEnd()
	{
		// キャラ,背景ロード完了待ち
		do
		{
			// The do-while always yields at least one frame, even when both loads finished
			// synchronously.
			yield return null;
		} while ( !m_IsLoadChara || !m_IsLoadBG );

		System.GC.Collect( 1 );
		SoundMng.Inst.BGM.Play(SoundDefine.BGM.Colosseum);

		// キャラスライド完了でひらくとおもったけど、0.4秒後くらいに、スライド中でも開くんでタイマーで出す
		InitInformation();
		// True means the player is already in a card battle for a joined league, so the rival list
		// is shown instead of the league selection panel.
		bool isRivalList = false;
		bool isTutorial = !TutorialMng.Inst.IsEnd;
		if (isTutorial)
		{
			UIColosseumTutorial.Create();
			TutorialMng.Inst.Colosseum.Init();
			m_UIInfobar.BtnInvalid();

			// At the first tutorial stage the league choice has not been made yet, so the
			// selection panel is shown and the rival list stays closed.
			if (!TutorialMng.Inst.IsDone(TutorialDefine.ETutorialEvent.eSelectColiseum))
			{
				isRivalList = false;
				UIColosseumTutorial.Inst.Display(true);
				m_Step = EStep.eTutorial;
			}
			else { 
				// 対戦相手画面の表示条件
				isRivalList = GameMng.Inst.ColosseumMng.IsCardBattle();
				bool isDisp = TutorialMng.Inst.Colosseum.IsBattleEnd();
				UIColosseumTutorial.Inst.Display(isDisp);
				m_Step = EStep.eTutorial;
			}
			// The ranking button stays disabled for the whole tutorial.
			m_ButtonRanking.SetEnable( false );
		}
		else
		{
			// 対戦相手画面の表示条件
			isRivalList = GameMng.Inst.ColosseumMng.IsCardBattle();
		}
		UIColosseumTitleBar.Open(isTutorial);
		// The title bar was opened just above, so SetTitle(true) returns early once it finds it,
		// and SetTitle(false) switches it to the player list.
		SetTitle(!isRivalList,isTutorial);
		if (!isRivalList)
		{
			m_PanelBase.Init(); 
		}
		// Each helper opens or disposes its own panel. For example, with isRivalList true the
		// option panel is disposed, the grade panel opens and the matching list opens; with false
		// it is the reverse.
		option = SetOption( !isRivalList );
		SetPlayerGrade( isRivalList, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo() );
		OpenRivalList( isRivalList );
		
		// Waits for every atlas load, not only the background, before fading in the ranking
		// button.
		do
		{
			yield return 0;
		} while ( AtlasLoader.IsLoading() );

		TweenAnim.AlphaIn( m_ButtonRanking.gameObject, ColosseumDefine.OPTION_OPEN_DELAY, ColosseumDefine.OPTION_OPEN_DURATION );
		TweenAnim.AlphaIn( m_BtnRankingTxt.gameObject, ColosseumDefine.OPTION_OPEN_DELAY, ColosseumDefine.OPTION_OPEN_DURATION );

		foreach (var tweener in m_TweenerAry) {
			TweenAnim.Play(tweener, true);
		}

		// The tutorial path skips the event dialog, the back-button hook and the maintenance
		// check.
		if (isTutorial)
		{
			m_bInit = true;
			AppMng.Inst.ManualFadeInAndLoadingL();
			yield break;
		}

		// No event dialog appears when returning from a card battle. Otherwise a closed colosseum
		// shows one message, and an open one shows one of two messages depending on IsDeathRank.
		if (AppMng.Inst.PreScene != Define.EScene.eCardBattle)
		{
			if(GameMng.Inst.ColosseumMng.State != ColosseumDefine.EState.eClose)
			{
				if(GameMng.Inst.PlayerInfo.IsDeathRank)
				{
					UIEvent.Open( new EventSimpleInfo( "ICON_NAME_0f000007", "COLISEUM_EVENT_02", string.Empty, false, 1, EventStageDefine.EPos.eLeft ), true );
				}
				else
				{
					UIEvent.Open( new EventSimpleInfo( "ICON_NAME_0f000007", "COLISEUM_EVENT_00", string.Empty, false, 1, EventStageDefine.EPos.eLeft ), true );
				}
			}
			else
			{
				UIEvent.Open(new EventSimpleInfo("ICON_NAME_0f000007", "COLISEUM_EVENT_01", string.Empty, false, 1, EventStageDefine.EPos.eLeft), true);
			}
		}

		//	--------------------------------------------
		// 	バックボタン監視用追加
		AndroidHardButton andrButton = transform.gameObject.AddComponent<AndroidHardButton>();
		// Back presses go through BtnReturn, so they are ignored until m_bInit is set below.
		andrButton.DidBack += () => BtnReturn();
		andrButton.Back_LinkObject = GameObject.Find( "Button_Back" );

		//  アセットメンテナンス
		AppMng.Inst.CheckMaintenanceEmergency( null );
		
		System.GC.Collect( 1 );
		m_bInit = true;

		AppMng.Inst.ManualFadeInAndLoadingL();

		yield return null;
	}

	private void PlayTweenAnim()
	{
		// Looks up the tweens under the panel again on every call rather than using m_TweenerAry.
		UITweener[] tweeners = uiTweenerRootObj.GetComponentsInChildren<UITweener>();
		foreach (var tweener in tweeners) {
			TweenAnim.Play(tweener, true);
		}
	}

	private void StopTweenAnim()
	{
		UITweener[] tweeners = uiTweenerRootObj.GetComponentsInChildren<UITweener>();
		foreach (var tweener in tweeners) {
			TweenAnim.Stop(tweener);
		}
	}

	/// <summary>
	/// Stores the league and blocks input. During the tutorial it skips every check and the join
	/// request and goes straight to the panel's entry display; otherwise it starts the check chain.
	/// </summary>
	public void EntryLeague(ColosseumLeagueBase leagueInfo)
	{
		m_EntryLeagueInfo = leagueInfo;
		coverCollider.enabled = true;
		if (!TutorialMng.Inst.IsEnd)
		{
			UIColosseumTutorial.Inst.Invalid();
			SetTitle(false);
			m_PanelBase.EntryLeague(m_EntryLeagueInfo);
		}
		else
		{
			EntryLeague_CheckState();
		}
	}

	/// <summary>
	/// Switches the screen to the rival-list layout for the joined league: the matching list and
	/// grade panel open and the option panel is disposed. During the tutorial it resumes the
	/// tutorial window.
	/// </summary>
	public void ScaleEnd()
	{
		OpenRivalList(true, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo());
		option = SetOption( false );
		SetPlayerGrade( true, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo() );
		if (!TutorialMng.Inst.IsEnd)
		{
			UIColosseumTutorial.Inst.Display(true);
			m_Step = EStep.eTutorial;
		}
	}

#region KeyValues
	/// <summary>
	/// Requests the medal shop list and moves to the medal exchange scene only on success.
	/// </summary>
	public void WebView_Rule(){
		GameMng.Inst.MedalMng.ReqMedalGetMedalShopList(( success ) => {
			if ( success ){
				AppMng.Inst.SetNextScene( Define.EScene.eMedalExchange, 0.3f, 0.1f, 0.3f, null, false );
			}
		} );
	}

	public void WebView_Reward( ColosseumLeagueInfo info ){
		UIWebView.Open( WebViewDefine.URL.Colosseum_Reward, new UIWebView.UrlValue( info.ColosseumID, info.Index ), null );
	}

	/// <summary>
	/// On the tutorial path the bonus points are added before loading the tutorial rival, and the
	/// scene changes whatever Load reports; didEnd then gets that result. Otherwise CheckState
	/// receives didEnd as its failure callback, so a half-time or closed colosseum reports false.
	/// </summary>
	public void StartBattle(ColosseumRivalInfo rivalInfo, System.Action<bool> didEnd = null) {
		if (!TutorialMng.Inst.IsEnd) {
			View_NowLoading.SharedInstance.IsVisibleLock = true;
			TutorialMng.Inst.Colosseum.AddBonusPoint(rivalInfo.Point);
			TutorialMng.Inst.Colosseum.Load( rivalInfo.PlayerID, success => {
				SoundMng.Inst.BGM.Stop(false);
				TutorialMng.Inst.Colosseum.SetBattleIdx();
				GameMng.Inst.ColosseumMng.SetBattleRivalInfo(rivalInfo);
				GameMng.Inst.isColosseumBattle = true;
				AppMng.Inst.SetNextScene(Define.EScene.eCardBattle, 0.3f, 0.1f, 0.3f, null, false);

				View_NowLoading.SharedInstance.ForceVisibleOff();
				if(didEnd != null)
				{
					didEnd.Invoke(success);
				}
			});
		} else {
			CheckState(() => {
				GoToBattle(rivalInfo, didEnd);
			}, didEnd);
		}
	}

	/// <summary>
	/// Scans deck slots 0 to DeckNum-1 and returns true at the first card the colosseum manager
	/// reports as used; an empty deck returns false.
	/// </summary>
	public bool CheckOtherUserUse(){
		DeckInfo deck = GameMng.Inst.PlayerInfo.Deck.GetDeckByType( PlayerDeckInfo.EDeckType.eArena );
		int num = deck.DeckNum;
		CardInfo card = null;
		for (int j = 0; j < num; j++) {
			card = deck.GetCardByIdx(j);
			if(GameMng.Inst.ColosseumMng.IsUsedCard(card))
			{
				return true;
			}
		}
		return false;
	}

	//	インフォメーション
	private void InitInformation() {
		// Asks the character's slide tween to call CharaSlideEnd by message when it finishes; the
		// information text then appears INFORMATION_WAIT seconds (1 s) later.
		GameObject chara = GameObject.Find("Chara_Anchor/chara01");
		TweenPosition tp = chara.GetComponent<TweenPosition>();
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "CharaSlideEnd";
	}
	private void CharaSlideEnd() {
		if (m_UIInfobar != null) {
			StartCoroutine( StartInformation() );
		}
	}

	//	一定時間後
	IEnumerator StartInformation() {
		yield return new WaitForSeconds( INFORMATION_WAIT );
		m_UIInfobar.SetInformation("RECENT_FIX_MESSAGE_002", true);
	}

	/// <summary>
	/// With isDisp false, an existing title bar switches to the player list, and nothing happens if
	/// there is none. With isDisp true, a bar is opened only if none exists yet.
	/// </summary>
	private void SetTitle(bool isDisp,bool isTutorial=false){
		UIColosseumTitleBar title = FindObjectOfType<UIColosseumTitleBar>();
		if(isDisp == false)
		{
			if(title != null) title.SetPlayerList();
		}
		else
		{
			if(title != null) return;
			UIColosseumTitleBar.Open(isTutorial);
		}
	}
	
	/// <summary>
	/// When hiding, DidDispose is set to release the cover collider before the panel is disposed.
	/// When showing, the panel opens only once, with the current ticket count, and is locked to the
	/// current step during the tutorial.
	/// </summary>
	private UIColosseumOption SetOption(bool isDisp){
		UIColosseumOption opt = FindObjectOfType<UIColosseumOption>();
		if(!isDisp){
			if(opt == null) return null;
			
			opt.DidDispose = () => {
				coverCollider.enabled = false;
			};
			opt.Dispose();
			return opt;
		}
		if(opt != null) return opt;
		
		opt = UIColosseumOption.Open(this, GameMng.Inst.PlayerInfo.Value.ColosseumTicket);
		opt.DidRule += () => BtnRule();
		opt.DidChara += () => BtnCharSelect();
		opt.DidEdit += () => BtnPartyEdit();
		opt.DidTicket += () => BtnBuyTicket(opt);
		if(!TutorialMng.Inst.IsEnd)opt.TutorialLock((TutorialDefine.ETutorialEvent)TutorialMng.Inst.Colosseum.TutorialStep);
		return opt;
	}
	
	/// <summary>
	/// Idempotent like SetOption: it disposes an existing grade panel or opens one only when none
	/// is found.
	/// </summary>
	private void SetPlayerGrade(bool isDisp, ColosseumLeagueInfo info){
		UIColosseumGrade grade = FindObjectOfType<UIColosseumGrade>();
		
		if(!isDisp){
			if(grade == null) return;
			grade.Dispose();
			return;
		}
		if(grade != null) return;
		UIColosseumGrade.Open(this, info);
	}
	
	private void OpenRivalList(bool isEnable, ColosseumLeagueInfo leagueInfo = null){
		UIColMatchingList matchList = FindObjectOfType<UIColMatchingList>();
		
		if(!isEnable){
			if(matchList) matchList.Dispose();
			return;
		}
		if(matchList != null) return;
		
		matchList = UIColMatchingList.Open(leagueInfo);
		// Choosing a rival in the matching list leads to StartBattle, which passes its completion
		// callback through.
		matchList.DidEnter += (info, didEnd) => StartBattle(info, didEnd);
	}
	
#endregion


	/// <summary>
	/// First and second periods proceed. Half time and close show a dialog whose OK reloads the
	/// colosseum, and didNG(false) runs at once, not after OK. Any other state calls neither
	/// callback.
	/// </summary>
	public void CheckState(Action didOK, Action<bool> didNG = null){
		switch (GameMng.Inst.ColosseumMng.State){
			case ColosseumDefine.EState.eFirst:
			case ColosseumDefine.EState.eSecond:
			{
				didOK.Invoke();
				break;
			}
			case ColosseumDefine.EState.eHalfTime:
			case ColosseumDefine.EState.eClose:
			{
				OpenOKDialog("SYSTEMPOP_COLISEUM_SYSTEM_01", GoToColosseum);
				if(didNG != null) didNG(false);
				break;
			}
		}
	}

	/// <summary>
	/// Entry is allowed with one or more tickets. With zero tickets it is allowed only when
	/// re-entering the league already joined and that league's Least is above zero. For example,
	/// with 0 tickets, joined index 2 and Least 1, entering index 2 proceeds while index 3 opens
	/// the ticket purchase dialog.
	/// </summary>
	private void CheckTicket(Action didOK){
		//	チケット数
		bool isEnable = false;
		if (GameMng.Inst.PlayerInfo.Value.ColosseumTicket <= 0)
		{
			ColosseumLeagueInfo colosseum = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
			if (colosseum != null)
			{
				if (colosseum.Index == m_EntryLeagueInfo.Index && colosseum.Least > 0)
				{
					isEnable = true;
				}
				else
				{
					isEnable = false;
				}
			}
			else
			{
				isEnable = false;
			}
		}
		else
		{
			isEnable = true;
		}
		
		if (isEnable) { 
			didOK.Invoke();
		} else {
			OpenOkTicketDialog("SYSTEMPOP_COLISEUM_START_03");
		}
	}

	/// <summary>
	/// When a rule is active, the rule for this league's NameIndex judges the arena deck; without a
	/// rule, only an empty deck is rejected.
	/// </summary>
	private void CheckDeckCardNum(Action didOK){
		DeckInfo deck = GameMng.Inst.PlayerInfo.Deck.ArenaDeck;
		if(GameMng.Inst.ColosseumMng.isRuleActive == true) {
			// ルールあり
			int nameIdx = m_EntryLeagueInfo.NameIndex;
			ColosseumRuleInfo ruleInfo = GameMng.Inst.ColosseumMng.ActiveInfo;
			ColosseumRuleInfo.RuleDetail rule = ruleInfo.GetRuleAtNameIdx(nameIdx);
			if (rule.CheckDeckCardNum(deck)) {
				didOK.Invoke();
			}
			else {
				OpenOKDialog("SYSTEMPOP_COLISEUM_START_01");
			}
		} else {
			// ルールなし
			if (deck.DeckNum == 0) {
				OpenOKDialog("SYSTEMPOP_COLISEUM_SYSTEM_03");
			} else {
				didOK.Invoke();
			}
		}
	}

	private void CheckOtherUserUse(Action didOK) {
		if(CheckOtherUserUse()) {
			OpenOKDialog("SYSTEMPOP_COLISEUM_SYSTEM_04");
		} else {
			didOK.Invoke();
		}
	}

	private void CheckEntryEnable(Action didOK){
		if(!m_EntryLeagueInfo.IsEntryEnable()){
			OpenOKDialog("SYSTEMPOP_COLISEUM_START_01");
		} else {
			didOK.Invoke();
		}
	}

	private void CheckWarning(Action didOK){
		// 消費警告が必要？
		if (GameMng.Inst.ColosseumMng.IsEntryWarning()) {
			OpenYesNoDialog("SYSTEMPOP_COLISEUM_SYSTEM_00", didOK);
		}
		else {
			didOK.Invoke();
		}
	}

	private void CheckFirstEntry(Action didOK){
		if (!GameMng.Inst.ColosseumMng.IsEntry()) { // 初参戦か？
            OpenYesNoDialog("SYSTEMPOP_COLISEUM_START_00", didOK);
        }
		else {
			didOK.Invoke();
		}
	}

	/// <summary>
	/// Check order: state, tickets, deck size, cards used elsewhere, entry availability,
	/// consumption warning, first-entry confirmation, then the join request. Any failing step shows
	/// a dialog and stops the chain.
	/// </summary>
	private void EntryLeague_CheckState() {
		CheckState(EntryLeague_CheckTicket);
	}

	private void EntryLeague_CheckTicket() {
		CheckTicket(EntryLeague_CheckDeckCardNum);
	}

	private void EntryLeague_CheckDeckCardNum() {
		CheckDeckCardNum(EntryLeague_CheckOtherUserUse);
	}

	private void EntryLeague_CheckOtherUserUse() {
		CheckOtherUserUse(EntryLeague_CheckEntryEnable);
	}

	private void EntryLeague_CheckEntryEnable() {
		CheckEntryEnable(EntryLeague_CheckWarning);
	}

	private void EntryLeague_CheckWarning() {
		CheckWarning( EntryLeague_CheckFirstEntry );
	}

	private void EntryLeague_CheckFirstEntry() {
		CheckFirstEntry( EntryLeague_Last );
	}

	/// <summary>
	/// On success the title switches to the player list and the panel shows the entry. On failure
	/// the user is asked whether to retry, and a retry sends the same join request again.
	/// </summary>
	private void EntryLeague_Last() {
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumJoin(m_EntryLeagueInfo.ColosseumID, m_EntryLeagueInfo.Index, (success) =>
		{
			if (success)
			{
				SetTitle(false);
				m_PanelBase.EntryLeague(m_EntryLeagueInfo);
			}
			else
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((success2) =>
				{
					// リクエストのリトライ
					if (success2)
					{
						EntryLeague_Last();
					}
				});
			}
		});
	}

	/// <summary>
	/// OK disposes the dialog and releases the cover collider before running didOK, so the next
	/// step starts unblocked.
	/// </summary>
	private void OpenOKDialog(string key, Action didOK = null)
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open(key, true, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			coverCollider.enabled = false;
			if (didOK != null)
			{
				didOK();
			}
		};
	}

	/// <summary>
	/// Yes keeps the cover collider on because the chain continues; only No releases it.
	/// </summary>
	private void OpenYesNoDialog(string key, Action didOK = null)
	{
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(key, true, true, false);
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			if (didOK != null)
			{
				didOK();
			}
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			coverCollider.enabled = false;
		};
	}

	/// <summary>
	/// Both Yes handlers run in the order they were added: the first opens the ticket shop with the
	/// stored option panel, the second releases the cover.
	/// </summary>
	private void OpenOkTicketDialog(string key)
	{
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(key, true, true, false);
		dialog.switchButton(Dialog_SystemYesNo.ButtonType.Buy);
		dialog.DidNo += () =>
		{
			dialog.Dispose();
			coverCollider.enabled = false;
		};
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			BtnBuyTicket(option);
		};
		dialog.DidYes += () =>
		{ 
			coverCollider.enabled = false;
		};
	}

	/// <summary>
	/// Holds the joined league info before sending the battle request with the rival's session
	/// index. didEnd receives the result whether or not the scene changes.
	/// </summary>
	private void GoToBattle(ColosseumRivalInfo rivalInfo, Action<bool> didEnd = null)
	{
		ColosseumLeagueInfo leagueInfo = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
		GameMng.Inst.ColosseumMng.HoldJoinLeagueInfo(leagueInfo);
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumBattle(leagueInfo.ColosseumID, leagueInfo.Index, rivalInfo.SessionIndex, (success) =>
		{
			if (success)
			{
				SoundMng.Inst.BGM.Stop(false);
				GameMng.Inst.ColosseumMng.SetBattleRivalInfo(rivalInfo);
				GameMng.Inst.isColosseumBattle = true;
				AppMng.Inst.SetNextScene(Define.EScene.eCardBattle, 0.3f, 0.1f, 0.3f, null, false);
			}
			if(didEnd != null) didEnd(success);
		});
	}
	
	//	戻る
	private void BtnReturn()
	{
		// Does nothing before initialization ends or while the panel is scaling. It marks this
		// object's atlas loader to clear on destroy before going home.
		if (!m_bInit)
		{
			return;
		}

		// スケール変更中なら何もしない
		if ( m_PanelBase.isScaling ){
			return;
		}

		// 色々生成しているのでここでメモリ片づけとく
		AtlasLoader loader = GetComponent<AtlasLoader>();
		loader._isClearOnDestroy = true;
		AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, null, false);
	}

	void BtnRule(){
		GameMng.Inst.ThisScene<SceneColosseum>().WebView_Rule();
	}

	void BtnCharSelect()
	{
		if (m_IconListLoadWait)
		{
			return;
		}
		
		m_IconListLoadWait = true;
        // The wait flag is cleared either by the scene change's callback or at once on failure.
        ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconGetList(( success ) => {
			if (success == true)
			{
				AppMng.Inst.SetNextScene(Define.EScene.eCharSelect, 0.3f, 0.1f, 0.3f, (success2) => m_IconListLoadWait = false, false);
			}
			else
			{
				m_IconListLoadWait = false;
			}
 		});
	}

	void BtnPartyEdit()
	{
		if (m_IconListLoadWait)
		{
			return;
		}
		// After SaveAtlasLoader's callback for the menu background, it requests the equipment
		// list; the scene changes to deck edit only on success.
		SaveAtlasLoader(PrefabRoot.UIZombieMenuBG, () => {
				GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList((success) => {
					if (success == true) {
						AppMng.Inst.SetNextScene(Define.EScene.eDeckEdit, 0.3f, 0.1f, 0.3f, (success2) => m_IconListLoadWait = false , false);
					}
				});
			}
		);
	}

	void BtnBuyTicket(UIColosseumOption ColosseumOption)
	{
		UIColTicketShop.Open(ColosseumOption);
	}

	public void OnRankingWindowOpen(){
		RankingWnd.Open();
	}

	/// <summary>
	/// 廃棄
	/// </summary>
	void OnDestroy()
	{
		ZALDENEXApp appInst = ZALDENEXApp.SharedInstance;
		// The caches are cleared only while the app instance still exists.
		if( appInst != null )
		{
			appInst.CardAssets.ClearMemCacheSub( true );
			appInst.CharaAssets.ClearMemCache();
			appInst.BattleEffectAssets.ClearMemCache(); 
		}
	}
}
