/*
 * Runs the colosseum result screen. Two pages of result panels slide in one at a time, the player
 * moves on with the Next button or skips by tapping the background, and the screen ends by
 * switching to the colosseum scene. Page 1 shows the bonuses and a count-up of the gained points;
 * page 2 shows total points, rank, title, next-week rank and rewards, with an optional rank-up
 * effect. Each tween has a receiver and a method name, so when it finishes it calls StepNextPanel
 * (or StartTotalPointCountUp) by name. StepNextPanel moves the m_DispList cursor forward, or at
 * the end of the list goes to the next page, the rank-up or the exit. The shared state is m_Step,
 * m_PanelStep, that cursor and the method name currently set on _BGButton; tutorial runs fill the
 * same panels from TutorialMng with fixed values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// コロシアム結果画面
/// </summary>
public class SceneColosseumRresult : SceneBase
{
	//----------------------------------------------------------------------------
	//! @brief 定数宣言
	//----------------------------------------------------------------------------
	private static readonly int NUM_DIGIT = 5;

	//----------------------------------------------------------------------------
	//! @brief 変数宣言
	//----------------------------------------------------------------------------
	private enum EStep
	{
		/// <summary>
		/// Rankup is entered only from DispRankup when ColosseumMng reports a rank up. RankupEnd is
		/// set once EndRankupDirection starts hiding the rank-up effect.
		/// </summary>
		eStep_Page1,		// 内訳Pageステップ
		eStep_Page2,		// 称号Pageステップ
		eStep_Rankup,		// ランクアップ演出
		eStep_RankupEnd,	// ランクアップ演出終了処理
		eStep_Max,
	}
	
	/// <summary>
	/// In means the current page's panels are sliding in. Out means NextBtn has reversed their
	/// tweens and they are sliding off.
	/// </summary>
	private enum EPanelStep
	{
		eStep_In,
		eStep_Out,
		eStep_Max,
	}
	
	/// <summary>
	/// These values index m_ResultObjs. Panels appear in the order they were added to m_DispList,
	/// not in enum order; for example, VSWin is added before WinLose on page 1.
	/// </summary>
	private enum EPanelIdx
	{
		eIdx_WinLose = 0,				// 勝敗
		eIdx_VSWin,						// VS勝利
		eIdx_TotalWinBonus,				// 累計勝利ボーナス
		eIdx_PerfectWinBonus,			// 全勝ボーナス
		eIdx_WinningStreakBonus,		// 連勝ボーナス
		eIdx_ChainBonus,				// チェインボーナス
		eIdx_TotalPoint,				// 獲得VポイントExp
		eIdx_HolderTotalPoint,			// 獲得ポイント表示（2pageのみ）
		eIdx_CurrentRank,				// 今週の順位
		eIdx_Judge,						// 称号
		eIdx_NexrRank,					// 次の週順位
		eIdx_Reward,					// 豪華景品
		eIdx_Max
	}
	
	/// <summary>
	/// Current page or rank-up phase. StepNextPanel, SkipDirection and NextButtonExec all branch on
	/// it.
	/// </summary>
	private EStep		m_Step;
	private EPanelStep	m_PanelStep;				// パネルステップ
	private List<EPanelIdx> m_DispList = new List<EPanelIdx>();			// 表示対象のパネルリスト
	/// <summary>
	/// Cursor into m_DispList. It equals m_DispList.Count once every panel of the current pass has
	/// been started, and both NextButtonExec and StepNextPanel treat that as "page finished".
	/// </summary>
	private int			m_DispListIdx;
	/// <summary>
	/// Panels whose children also get a scale/alpha pop after the slide. An entry is removed once
	/// its pop has played, so a later slide-out pass treats the panel as a plain slide.
	/// </summary>
	private List<EPanelIdx> m_TwnSclAnim = new List<EPanelIdx>();		// トゥイーンスケールアニメーションの有無
	/// <summary>
	/// Marks panels whose slide has started, so the second StepNextPanel call for the same panel
	/// plays the pop instead of sliding again. Entries are never removed.
	/// </summary>
	private List<EPanelIdx> m_TwnSclAnimEnd = new List<EPanelIdx>();	// トゥイーンスケールアニメーションのオン＆オフ判定用（トグル専用）
	private ItemIconAtlas 	m_ItemIconAtlas;
	/// <summary>
	/// Set after the zero-win dialog is confirmed, so the next Next press goes on to the scene
	/// change instead of showing the dialog again.
	/// </summary>
	private bool			m_DialogDisped;				// ダイアログ表示中フラグ
	
	/// <summary>
	/// Filled in Start by GameObject.Find, one object per EPanelIdx value. Every later step assumes
	/// all entries are non-null and carry a TweenPosition.
	/// </summary>
	private GameObject[]	m_ResultObjs = new GameObject[(int)EPanelIdx.eIdx_Max];

	//----------------------------------------------------------------------------
	// カウントアップ
	//----------------------------------------------------------------------------
	private CRTotalPointCountUp m_CountUp = null;

	//----------------------------------------------------------------------------
	// 称号関係
	//----------------------------------------------------------------------------
    [SerializeField]private UIButtonMessage _BGButton;
	/// <summary>
	/// Its sprite is cleared in Awake and set in SetJudge to "Rank_" plus the held judge
	/// ("Rank_SSS" in the tutorial).
	/// </summary>
	[SerializeField]
	private UISprite		RankSprite;				// 称号

	//----------------------------------------------------------------------------
	// 景品関係
	//----------------------------------------------------------------------------
	[SerializeField]
	private GameObject[]	m_IconObj;
	/// <summary>
	/// The reward callback in SetPage2DispPanels indexes m_SpriteIcon, m_SpriteCard, m_SpriteFrame
	/// and m_LabelNum with the same slot index as m_IconObj.
	/// </summary>
	[SerializeField]
	private UISprite[]		m_SpriteIcon;
	[SerializeField]
	private UISprite[]		m_SpriteCard;
	[SerializeField]
	private UISprite[]		m_SpriteFrame;
	[SerializeField]
	private UILabel[]		m_LabelNum;

	//----------------------------------------------------------------------------
	// ランクアップ演出
	//----------------------------------------------------------------------------
	[SerializeField]
	private UIRankup m_UIRankup;

	/// <summary>
	/// Hidden by InitTween when a rank up is pending, then shown and popped in by
	/// EndRankupDirection after the rank-up effect closes.
	/// </summary>
	[SerializeField]
	private GameObject m_RankObject;

	/// <summary>
	/// These are method names that _BGButton sends by message. Renaming SkipDirection,
	/// NextButtonExec, SkipRankupDirection or EndRankupDirection without updating these strings
	/// makes the background tap do nothing.
	/// </summary>
	private readonly string _SkipFunc = "SkipDirection";
	private readonly string _ButtonFunc = "NextButtonExec";
	private readonly string _RankupSkipFunc = "SkipRankupDirection";
	private readonly string _RankupEndFunc = "EndRankupDirection";

	//----------------------------------------------------------------------------
	//! @brief プレハブルートパス
	//----------------------------------------------------------------------------
	private string PrefabRoot
	{
		get
		{
			// Returns an "Eng/" subfolder when the starting language is English, and the base
			// folder for every other language.
			switch (Localization.instance.StartingLanguage)
			{
				case NCLanguage.English:
					return ("Scene/ColosseumResult/Eng/");
				default:
					return ("Scene/ColosseumResult/");
			}
		}
	}

	//----------------------------------------------------------------------------
	//! @brief Awake関数.
	//----------------------------------------------------------------------------
	protected override void Awake()
	{
		// Clears the title sprite and turns off background skipping until Start has finished
		// building the panels.
		base.Awake();

		RankSprite.spriteName = string.Empty;
        EnableSkip(false);
	}

	//----------------------------------------------------------------------------
	//! @brief Start関数.
	//----------------------------------------------------------------------------
	private void Start()
	{
		SoundMng.Inst.BGM.Play(SoundDefine.BGM.Colosseum);

		m_Step = EStep.eStep_Page1;			// 1Pageめ
		m_PanelStep = EPanelStep.eStep_In;	// 表示ステップ

		// Tutorial mode is used while TutorialMng.IsEnd is false. StepNextPanel is handed to
		// CRUITitle as its callback, so the first panel starts from the title, not from Start.
		SetTitle(!TutorialMng.Inst.IsEnd);

		// 追加したUIの情報を取得
		m_ResultObjs[(int)EPanelIdx.eIdx_WinLose] 				= GameObject.Find("WinLoseObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_VSWin] 				= GameObject.Find("VSWin");
		m_ResultObjs[(int)EPanelIdx.eIdx_TotalWinBonus] 		= GameObject.Find("TotalWinBonusObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_PerfectWinBonus] 		= GameObject.Find("PerfectWinBonusObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_WinningStreakBonus]	= GameObject.Find("WinningStreakBonusObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_ChainBonus]			= GameObject.Find("ChainBonusObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_TotalPoint]			= GameObject.Find("TotalPointObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_HolderTotalPoint]		= GameObject.Find("HolderTotalPointObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_CurrentRank]			= GameObject.Find("CurrentRankObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_Judge]					= GameObject.Find("JudgeObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_NexrRank]				= GameObject.Find("NextRankObj");
		m_ResultObjs[(int)EPanelIdx.eIdx_Reward]				= GameObject.Find("Reward");

		// UIを先にInitしないとtweenするときに参照できない。
		InitTween();

		// 個々のUIからUISlideInTextを探す手間を省くためにここでつけちゃう。
		foreach (GameObject obj in m_ResultObjs)
		{
			TweenPosition twp = obj.GetComponent<TweenPosition>();
			// With the values set by SetTweenPos (delay 0, duration 0.5), the slide-in text gets
			// duration 0.25 and delay 0.25, so it runs during the second half of the panel slide.
			UISlideInText slideIn = obj.AddComponent<UISlideInText>();
			// TweenPositionの時間に0.5破掛けているので、-0.5
			slideIn.Init(twp.duration * 0.5f, twp.delay + (twp.duration * 0.5f), true);
		}

		// Turns off every UIButtonMessage in the scene, including _BGButton. EnableSkip at the end
		// turns only the background back on.
		ButtonEnable(false);

		// tween利用の際はTweenがないとCenterOnなり死んじゃうけど
		// やることないから消しちゃう。
		for (int i = 0; i < (int)EPanelIdx.eIdx_Max; i++) {
			// The TweenPositions are switched off so they do not run by themselves; StepNextPanel
			// starts each one with TweenAnim.Play when its turn comes.
			m_ResultObjs[i].GetComponent<TweenPosition>().enabled = false;
		}


		// 表示リスト作成
		if (TutorialMng.Inst.IsEnd == false)
		{
			// Builds m_DispList for page 1. This must happen after InitTween, because
			// SetTotalPoint attaches the count-up to an object that InitTween has already
			// configured.
			SetTutorialPage1DispPanels();
		}
		else
		{
			SetPage1DispPanels();
		}

		// バックスキップボタン追加。
		transform.gameObject.AddComponent<AndroidHardButton>();

		EnableSkip(true);
	}

	private void OnDestroy()
	{
		// The atlas exists only if page 2 found rewards, so it is disposed only when it was
		// created.
		if (m_ItemIconAtlas != null)
		{
			m_ItemIconAtlas.Dispose();
		}
	}
	
	// パネルの更新
	private void StepNextPanel()
	{
		// A panel listed in m_TwnSclAnim takes two calls. The first starts the slide and records
		// the panel in m_TwnSclAnimEnd. When the slide finishes it calls back here, and the second
		// call plays the child pop and advances the cursor. Any other panel advances on the first
		// call.
		if(m_DispListIdx < m_DispList.Count)
		{
            // Turns the background tap back to skip for every panel step, including the slide-out
            // pass after ButtonEnable(false).
            EnableSkip(true);

			EPanelIdx panelIdx = m_DispList[m_DispListIdx];
			GameObject resultObj = m_ResultObjs[(int)panelIdx];
			
			if(m_TwnSclAnim.Contains(panelIdx))
			{
				if(m_TwnSclAnimEnd.Contains(panelIdx))
				{
					PlayTween(resultObj);
					m_TwnSclAnim.Remove(panelIdx);
					m_DispListIdx++;
				}
				else
				{
					TweenAnim.Play(resultObj.GetComponent<TweenPosition>(), true);
					PlaySlideInFade(resultObj);
					m_TwnSclAnimEnd.Add(panelIdx);
				}
			}
			else
			{
				TweenAnim.Play(resultObj.GetComponent<TweenPosition>(), true);
				PlaySlideInFade(resultObj);
				m_DispListIdx++;
			}
		}
		else
		{
			// End of list. After a slide-out pass, page 1 goes to page 2 and page 2 leaves the
			// scene. After a slide-in, page 2 may show the rank-up, and otherwise the buttons are
			// enabled so Next can be pressed.
			if (m_PanelStep == EPanelStep.eStep_Out)
			{
				if(m_Step == EStep.eStep_Page1)
				{
					// 1Pageめの場合、2Pageめ
					SetNextPage(EStep.eStep_Page2);
				}
				else
				{
					// 2Pageも完了したので終了
					TutorialRetryCheck();
				}
			}
			else if(m_Step == EStep.eStep_Page2)
			{
				// ランクアップ演出がつくかもしれないので、2pageだけここで処理する
				DispRankup();
			}
			else
			{
				// ボタン有効化
				ButtonEnable(true);
			}
		}
	}
	
	// 次のPageへ
	private void SetNextPage(EStep nextStep)
	{
		// Resets to a slide-in pass. The page-2 builders clear m_DispList, so the page-1 panels
		// are no longer addressed after this.
		m_Step = nextStep;
		m_PanelStep = EPanelStep.eStep_In;
		
		// 表示リスト作成
		if (TutorialMng.Inst.IsEnd == false)
		{
			SetTutorialPage2DispPanels();
		}
		else
		{
			SetPage2DispPanels();
		}

		m_DispListIdx = 0;
		
		//--------------------------
		// 次のパネル表示
		//--------------------------
		StepNextPanel();
	}

	/// <summary>
	/// UIタップで全演出をスキップ。
	/// TweenPositionをEndにして、更にTweenSclをEndにして、でをかけちゃう、結構すさまじいことしてるけど。
	/// 中に記述するとリスト順の関係でミスるので、リストに即し記述して、元にある部分はwhile文はずして記述
	/// </summary>
	private void SkipDirection()
	{
        // Snaps every panel of the current list to its end state and then takes the same branch
        // StepNextPanel would take at the end of the list, so one tap finishes the current pass.
        CRUITitle.AnimSkip();

		GameObject resultObj = null;
		EPanelIdx panelIdx = EPanelIdx.eIdx_Max;

		//--------------------------
		// リストに即した報酬以外スキップ
		//--------------------------
		for(int i = 0 ; i < m_DispList.Count ; i++)
		{
			// Walks the whole list, including panels that have not started, so none is left
			// off-screen.
			panelIdx = m_DispList[i];
			resultObj = m_ResultObjs[(int)panelIdx];
			
			// 目的の位置に移動して、TweenPositionを解除
			TweenPosition resultObjTw = resultObj.GetComponent<TweenPosition>();
			// Reset comes first and the position is written afterwards, so the panel ends at the
			// tween's target (x=0 on slide-in, -1000 on slide-out) and stays there while the tween
			// is disabled.
			resultObjTw.Reset();
			resultObj.transform.localPosition = resultObjTw.to;
			resultObjTw.enabled = false;
			
			// TweenAlphaも非表示に戻して解除
			TweenAlpha resultObjTwAlp = resultObj.GetComponent<TweenAlpha>();
			// Setting from equal to to keeps the alpha at its final value if the tween is reset or
			// replayed.
			resultObjTwAlp.alpha = resultObjTwAlp.to;  resultObjTwAlp.from = resultObjTwAlp.to;
			resultObjTwAlp.enabled = false;
			
			// 演出用オブジェクトは表示状態にして解除
			if(m_TwnSclAnim.Contains(panelIdx))
			{
				// Pops that have not played yet are jumped to their final scale and alpha;
				// removing the entry makes the panel a plain slide on the slide-out pass.
				PlayTween(resultObj, true);
				m_TwnSclAnim.Remove(panelIdx);
			}
		}
		
		// Puts the cursor at the end so NextButtonExec sees the page as fully shown.
		m_DispListIdx = m_DispList.Count;
		// From here the background tap acts like the Next button.
		_BGButton.functionName = _ButtonFunc;

		//--------------------------
		// 報酬スキップ
		//--------------------------
		if(m_PanelStep == EPanelStep.eStep_In)
		{
			switch (m_Step)
			{
			case EStep.eStep_Page1:
				// Plays the count-up in skip mode. The count-up was given StepNextPanel as its
				// callback in SetTotalPoint, which then leads to enabling the buttons.
				StartTotalPointCountUp_Skip();
				break;
			case EStep.eStep_Page2:
			case EStep.eStep_Rankup:
			case EStep.eStep_RankupEnd:
				DispRankup();
				break;
			}
		}
		else if (m_PanelStep == EPanelStep.eStep_Out)
		{
			switch (m_Step)
			{
			case EStep.eStep_Page1:
				// Skipping a slide-out moves on at once, the same way StepNextPanel does at the
				// end of an Out pass.
				SetNextPage(EStep.eStep_Page2);
				break;
			case EStep.eStep_Page2:
			case EStep.eStep_Rankup:
			case EStep.eStep_RankupEnd:
				TutorialRetryCheck();
				break;

			}
		}
	}

    /// <summary>
    /// Skipの有効を切り替える
    /// </summary>
    /// <param name="enable"></param>
    private void EnableSkip(bool enable)
    {
        // Enabling also forces the function name back to SkipDirection. Disabling leaves whatever
        // name was set.
        _BGButton.enabled = enable;

        if (_BGButton.enabled)
        {
            _BGButton.functionName = _SkipFunc;
        }
    }

	public void NextButtonExec()
	{
		// Buttons stay disabled on the early returns below until another step enables them again.
		ButtonEnable(false);
		// チュートリアルっぽかったらだめ
		if (TutorialMng.Inst.IsEnd == false)
		{
			// The tutorial skips the page, rank-up and dialog checks and goes straight to the
			// slide-out.
			NextBtn();
			return;
		}

		// 報酬などの表示が完了していなければ有効化しない
		if(m_DispListIdx < m_DispList.Count)return;

		// 退場演出確認
		if(m_PanelStep != EPanelStep.eStep_In)return;

		// ページチェック
		if(m_Step == EStep.eStep_Page1)
		{
			// Page 1 slides out, and the end of that pass builds page 2.
			NextBtn();
			return;
		}
		else if(m_Step == EStep.eStep_Rankup)
		{
			// While the rank-up effect is shown, Next closes it instead of leaving the page.
			EndRankupDirection();
			return;
		}

		// Reached on page 2 or after the rank-up has ended. The first press with zero wins only
		// shows the dialog; its OK sets m_DialogDisped, so the next press continues.
		ColosseumDataMng colosseumMng = GameMng.Inst.ColosseumMng;
		if (colosseumMng.GetWin() == 0 && m_DialogDisped == false)
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_COLISEUM_SYSTEM_02", true, true, true);
			dialog.DidOk += () =>
			{
				dialog.Dispose();
				m_DialogDisped = true;
				ButtonEnable(true);
			};
			return;
		}
		// The next scene is prepared and the colosseum data is requested before the page slides
		// out. A failure at either step re-enables the buttons so the player can press again.
		AppMng.Inst.PreConnectNextScene(Define.EScene.eColosseum, (bool success) =>
		{
			if (success == true)
			{
				ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet(false, (bool success2) =>
				{
					if (success2 == true)
					{
						NextBtn();
					}
					else
					{
						ButtonEnable(true);
					}
				});
			}
			else
			{
				ButtonEnable(true);
			}
		});
	}

	//----------------------------------------------------------------------------
	// @brief  獲得ポイント表示UIのスキップ
	// @param  なし
	// @return なし
	//----------------------------------------------------------------------------
	private void StartTotalPointCountUp_Skip()
	{
		// Called from SkipDirection on page 1.
		m_CountUp.Play(true);
	}

	//----------------------------------------------------------------------------
	// @brief  獲得ポイント表示UIの開始
	// @param  なし
	// @return なし
	//----------------------------------------------------------------------------
	public void StartTotalPointCountUp()
	{
		// Called by message when TotalPointObj's slide-in finishes, because InitTween set its
		// callWhenFinished to this method name.
		m_CountUp.Play(false);
	}

	/// <summary>
	/// With a rank up, the background tap first skips the effect animation, then, once Disp calls
	/// back, closes it through EndRankupDirection. Without one, the page simply waits for Next.
	/// </summary>
	private void DispRankup()
	{
		if(GameMng.Inst.ColosseumMng.isRankUp())
		{
			ButtonEnable(false);

			// ButtonEnable(false) just disabled _BGButton too, so it is set up and re-enabled
			// explicitly afterwards.
			_BGButton.functionName = _RankupSkipFunc;
			_BGButton.enabled = true;

			m_UIRankup.Disp(delegate
			{
				_BGButton.functionName = _RankupEndFunc;
				ButtonEnable(true);
			});

			m_Step = EStep.eStep_Rankup;
		}
		else
		{
			ButtonEnable(true);
		}
	}

	private void SkipRankupDirection()
	{
		m_UIRankup.skipAnimation();
	}

	/// <summary>
	/// Once the effect is hidden, the rank object is shown and its scale/alpha pop is rebuilt with
	/// EndRankupDirection2 as the finish callback. SetTweenSclAlp sets the alpha to 0 first, so the
	/// rank only appears through the tween.
	/// </summary>
	private void EndRankupDirection()
	{
		m_Step = EStep.eStep_RankupEnd;

		ButtonEnable(false);

		m_UIRankup.DispOff(delegate
		{
			m_RankObject.SetActive(true);

			SetTweenSclAlp("JudgeObj/Rank", "EndRankupDirection2");

			TweenScale tws = m_RankObject.GetComponentInChildren<TweenScale>();
			TweenAlpha twa = m_RankObject.GetComponentInChildren<TweenAlpha>();

			tws.enabled = true;
			TweenAnim.Play(tws, true);

			twa.enabled = true;
			TweenAnim.Play(twa, true);
		});
	}

	/// <summary>
	/// Called by the rank pop's finish message. It restores the background tap as Next so the page
	/// can be left.
	/// </summary>
	private void EndRankupDirection2()
	{
		_BGButton.functionName = _ButtonFunc;

		ButtonEnable(true);
	}
	
	// ボタンの有効・無効
	private void ButtonEnable(bool enable)
	{
		// Covers every active UIButtonMessage in the scene, including _BGButton, so any call here
		// also switches background skipping on or off. Objects named NextButton also have their
		// child widgets shown or hidden.
		UIButtonMessage[] uibtns = FindObjectsOfType(typeof(UIButtonMessage)) as UIButtonMessage[];
		foreach(UIButtonMessage uibtn in uibtns)
		{
			if(uibtn.gameObject.name == "NextButton")
			{
				UIWidget[] widgets = uibtn.GetComponentsInChildren<UIWidget>();
				foreach(UIWidget widget in widgets)
				{
					// 色変えのために無効にする。
					widget.enabled =  enable;
				}
			}
			uibtn.enabled = enable;
		}
	}

	//----------------------------------------------------------------------------
	// tween
	//----------------------------------------------------------------------------

	private static readonly AnimationCurve TC_AC = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	/// <summary>
	/// Panels slide in from x=1000 to x=0; NextBtn mirrors this so they slide out to x=-1000.
	/// </summary>
	private static readonly float SLIDE_OFS_X = 1000f;
	private static readonly float SLIDE_DURATION = 0.5f;			// スライドイン：長さ
	private static readonly float SCALE_DURATION = 0.4f;			// スケール演出：長さ

	// エディット時のtweenの初期化
	// ここのtweenはワンスで、その結果がFinishedになったら次のtweenへ、って感じ。
	private void InitTween()
	{
		// 勝敗
		SetTweenPos("WinLoseObj", "StepNextPanel");
		// Each panel listed in m_TwnSclAnim takes two StepNextPanel calls, one from the slide
		// finishing and one from the child pop finishing. ChainBonus, CurrentRank and NextRank
		// have only the slide.
		SetTweenSclAlp("WinLoseObj/Point", "StepNextPanel");
		m_TwnSclAnim.Add(EPanelIdx.eIdx_WinLose);
		
		// VS勝利
		SetTweenPos("VSWin", "StepNextPanel");
		SetTweenSclAlp("VSWin/VSWinPoint", "StepNextPanel");
		m_TwnSclAnim.Add(EPanelIdx.eIdx_VSWin);
		
		// 累計勝利
		SetTweenPos("TotalWinBonusObj", "StepNextPanel");
		SetTweenSclAlp("TotalWinBonusObj/TotalWinBonusPoint", "StepNextPanel");
		m_TwnSclAnim.Add(EPanelIdx.eIdx_TotalWinBonus);
		
		// 全勝
		SetTweenPos("PerfectWinBonusObj", "StepNextPanel");
		SetTweenSclAlp("PerfectWinBonusObj/PerfectWinBonusPoint", "StepNextPanel");
		m_TwnSclAnim.Add(EPanelIdx.eIdx_PerfectWinBonus);
		
		// 連勝
		SetTweenPos("WinningStreakBonusObj", "StepNextPanel");
		SetTweenSclAlp("WinningStreakBonusObj/WinningStreakBonusPoint", "StepNextPanel");
		m_TwnSclAnim.Add(EPanelIdx.eIdx_WinningStreakBonus);
		
		// チェイン
		SetTweenPos("ChainBonusObj", "StepNextPanel");
		
		// 獲得ポイント
		SetTweenPos("TotalPointObj", "StartTotalPointCountUp");
		// TotalPointObj has no pop. Its slide calls StartTotalPointCountUp, and the count-up
		// itself continues the sequence.
		SetTweenPos("HolderTotalPointObj", "StepNextPanel");
		
		// 今週の順位
		SetTweenPos("CurrentRankObj", "StepNextPanel");
		
		// 獲得ポイント からの 次へボタン の流れ
		SetTweenPos("JudgeObj", "StepNextPanel");

		// 称号
		if (GameMng.Inst.ColosseumMng.isRankUp())
		{
			// With a rank up, Judge slides in without a pop and its rank appears later in
			// EndRankupDirection.
			m_RankObject.SetActive(false);
		}
		else
		{
			SetTweenSclAlp("JudgeObj/Rank", "StepNextPanel");
			m_TwnSclAnim.Add(EPanelIdx.eIdx_Judge);
		}
		
		// 次の週
		SetTweenPos("NextRankObj", "StepNextPanel");
		
		// Page2 報酬情報
		SetTweenPos("Reward", "StepNextPanel");
		// Both reward item children get a pop with the same finish callback.
		SetTweenSclAlp("Reward/Item_Dummy0", "StepNextPanel");
		SetTweenSclAlp("Reward/Item_Dummy1", "StepNextPanel");
		m_TwnSclAnim.Add(EPanelIdx.eIdx_Reward);
	}
	
	// TweenPosition
	private void SetTweenPos(string tgtName, string finishFunc)
	{
		// Overwrites the timing and x range on the existing TweenPosition. Only x is changed, so
		// from.y and to.y keep their editor values.
		GameObject targetObj = GameObject.Find(tgtName);
		targetObj.SetActive(true);
		
		TweenPosition twp = targetObj.GetComponent<TweenPosition>();
		twp.delay = 0f;
		twp.duration = SLIDE_DURATION;
		twp.from.x = SLIDE_OFS_X;
		twp.to.x = 0f;
		twp.method = UITweener.Method.EaseOut;
		twp.eventReceiver = gameObject;
		twp.callWhenFinished = finishFunc;
	}
	
	// ボタン
	private void SetBtn(string tgtName, string functionName)
	{
		// Points the button's message at this scene object with the given method name.
		UIButtonMessage btn = GameObject.Find(tgtName).GetComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = functionName;
	}
	
	// TweenScale & TweenAlphaを持つオブジェクト用
	private void SetTweenSclAlp(string tgtName, string finishFunc)
	{
		// Does nothing when the path is not found, so optional children can be listed safely.
		GameObject resultObj = GameObject.Find(tgtName);
		if(resultObj == null)return;
		
		TweenScale tws = SetTweenSclAlp(resultObj);
		tws.eventReceiver = gameObject;
		tws.callWhenFinished = finishFunc;
	}
	
	// TweenScale & TweenAlphaを持つオブジェクト用
	private TweenScale SetTweenSclAlp(GameObject obj)
	{
		// Existing tweens keep their values. Added ones scale from 2x the current scale down to it
		// and fade from 0 to 1; for example, a scale of 1 pops from 2 to 1 over 0.4 seconds.
		TweenScale tws = obj.GetComponent<TweenScale>();
		if(tws == null)
		{
			tws = obj.AddComponent<TweenScale>();
			tws.from = (obj.transform.localScale * 2f);
			tws.to = obj.transform.localScale;
			SetTween(tws);
		}
		
		tws.enabled = false;

		TweenAlpha twa = obj.GetComponent<TweenAlpha>();
		if(twa == null)
		{
			twa = obj.AddComponent<TweenAlpha>();
			twa.from = 0f;
			twa.to = 1f;
			SetTween(twa);
		}
		twa.enabled = false;
		
		// Hides the object until its pop plays, first through a widget and otherwise through a
		// panel.
		UIWidget uiWid = obj.GetComponent<UIWidget>();
		if(uiWid != null)
		{
			uiWid.alpha = 0f;
		}
		else
		{
			UIPanel uiPnl = obj.GetComponent<UIPanel>();
			if(uiPnl != null)
			{
				uiPnl.alpha = 0f;
			}
		}
		return tws;
	}
	
	// TweenScale & TweenAlphaを持つオブジェクト用
	private void PlayTween(GameObject obj, bool isSkip = false)
	{
		// Covers the object and all its children but skips any component on an object with the
		// panel's own name, so only the child pops are played or snapped.
		TweenScale[] tws = obj.GetComponentsInChildren<TweenScale>();
		TweenAlpha[] twa = obj.GetComponentsInChildren<TweenAlpha>();
		
		foreach(TweenScale s in tws)
		{
			if(s.gameObject.name == obj.name)continue;

			if(isSkip)
			{
				s.scale = s.to;
				s.from = s.to;
				s.Reset();
				s.enabled = false;
			}
			else
			{
				s.enabled = true;
				TweenAnim.Play(s, true);
			}
		}
		foreach(TweenAlpha a in twa)
		{
			if(a.gameObject.name == obj.name)continue;

			if(isSkip)
			{
				a.alpha = a.to;
				a.from = a.to;
				a.Reset();
				a.enabled = false;
			}
			else
			{
				a.enabled = true;
				TweenAnim.Play(a, true);
			}
		}
	}
	
	// スライドイン＆フェードイン
	private void PlaySlideInFade(GameObject obj)
	{
		// Only panels that got a UISlideInText in Start have one; for others this does nothing.
		UISlideInText item = obj.GetComponent<UISlideInText>();
		if (item != null)
		{
			item.Play(false);
		}
	}
	
	// TweenPosition, TweenAlpha, TweenScaleの設定
	private void SetTween(UITweener uiTweener)
	{
		// Shared settings for added pops: a single run of 0.4 seconds that ignores time scale, so
		// it plays even if the game is paused.
		uiTweener.method = UITweener.Method.EaseIn;
		uiTweener.style = UITweener.Style.Once;
		uiTweener.animationCurve = TC_AC;
		uiTweener.ignoreTimeScale = true;
		uiTweener.delay = 0f;
		uiTweener.duration = SCALE_DURATION;
	}

	// リーグ名表示と称号表示の設定
	private void SetTitle(bool tutorial)
	{
		// The tutorial uses the name index of tutorial league 0; otherwise it uses the held
		// league.
		int nameIdx = GetLeagueNameIndex(tutorial);
		CRUITitle.Open(StepNextPanel, nameIdx);
	}

	// リーグ名表示用インデックス取得
	private int GetLeagueNameIndex(bool tutorial)
	{
		if (tutorial == true)
		{
			return new ColosseumTutorialLeagueInfo(0).NameIndex;
		}
		return GameMng.Inst.ColosseumMng.GetHoldJoinLeagueInfo().NameIndex;
	}

	// 称号取得
	private void SetJudge(bool tutorial = false)
	{
		// Judge is always shown on page 2 in both modes.
		m_DispList.Add(EPanelIdx.eIdx_Judge);

		if(tutorial == true)
		{
			RankSprite.spriteName = "Rank_SSS";
		}
		else
		{
			RankSprite.spriteName = "Rank_" + GameMng.Inst.ColosseumMng.GetHoldJudge();
		}
		// MakePixelPerfect runs first so the scale read below is the native size of the new
		// sprite, and the pop goes from twice that size down to it.
		RankSprite.MakePixelPerfect();
		TweenScale tws = RankSprite.gameObject.GetComponent<TweenScale>();
		if (tws == null)
		{
			tws = RankSprite.gameObject.AddComponent<TweenScale>();
		}
		tws.from = RankSprite.transform.localScale * 2f;
		tws.to = RankSprite.transform.localScale;
	}
	
	// 勝利・敗北ポイント
	private void SetWinLosePoint()
	{
		// WinLose is always added, even with zero wins and zero losses.
		m_DispList.Add(EPanelIdx.eIdx_WinLose);
		
		Dictionary<string, UILabel> label = new Dictionary<string, UILabel>();
		UILabel[] uiLabel = GameObject.Find("WinLoseObj").GetComponentsInChildren<UILabel>();
		foreach(UILabel wkObj in uiLabel)
		{
			// When two labels share a name, only the first one found is kept.
			if (label.ContainsKey(wkObj.gameObject.name) == true)
				continue;
			label.Add(wkObj.gameObject.name, wkObj);
		}

		label["WinCount"].text = GameMng.Inst.ColosseumMng.GetWin().ToString();
		label["LoseCount"].text = GameMng.Inst.ColosseumMng.GetLose().ToString();
		label["Point"].text = GameMng.Inst.ColosseumMng.GetWinLosePoint().ToString();
		label["WinLoseText_P"].text = Localization.Localize("COLOSSEUM_RESULT_000");

		// 勝敗ローカライズは、XXXX まで「　」が入るためそれの掃除
		//VictoryText
		label["WinLoseText_W"].text = LocalizeName.Quantity(GameMng.Inst.ColosseumMng.GetWin(), "COLOSSEUM_RESULT_004", "COLOSSEUM_RESULT_004S", false);
		// Trim removes any '{', '0' or '}' characters from both ends of the text; for example "{0}
		// wins" becomes " wins". This keeps the count out of the text, since the number is shown
		// in its own label.
		label["WinLoseText_W"].text = label["WinLoseText_W"].text.Trim(new char[]{'{', '0', '}'});
		label["WinLoseText_L"].text = LocalizeName.Quantity(GameMng.Inst.ColosseumMng.GetLose(), "COLOSSEUM_RESULT_005", "COLOSSEUM_RESULT_005S", false);
		label["WinLoseText_L"].text = label["WinLoseText_L"].text.Trim(new char[]{'{', '0', '}'});

		label.Clear();
	}
	
	// VSボーナス
	private void SetVSWinPoint()
	{
		// The panel is listed only for a positive bonus; zero or less leaves it hidden.
		int point = 0;
		GameMng.Inst.ColosseumMng.GetBonusPoint(ref point);
		if(point > 0)
		{
			m_DispList.Add(EPanelIdx.eIdx_VSWin);

			GameObject.Find("VSWin/VSWinPoint").GetComponent<UILabel>().text = point.ToString();
		}
	}
	
	// VSボーナス (チュートリアル専用)
	private void SetTutorialWinPoint()
	{
		int point = TutorialMng.Inst.Colosseum.GetBonusPoint();
		if(point > 0)
		{
			m_DispList.Add(EPanelIdx.eIdx_VSWin);
			GameObject.Find("VSWin/VSWinPoint").GetComponent<UILabel>().text = point.ToString();
		}
	}

	// 累計勝利ボーナス
	private void SetTotalWinPoint()
	{
		// Both values come from ColosseumMng. The panel is listed only when the point is positive,
		// and the win count is drawn with digit sprites.
		int winCount = 0, point = 0;
		GameMng.Inst.ColosseumMng.GetTotalWinPoint(ref winCount, ref point);
		
		if(point > 0)
		{
			m_DispList.Add(EPanelIdx.eIdx_TotalWinBonus);
			GameObject numObj = GameObject.Find("TotalWinBonusObj/No").gameObject;
			GameObject textObj = GameObject.Find("TotalWinBonusObj/Text_totalwin").gameObject;
			SetSpriteNum(numObj, textObj, winCount);

			GameObject.Find("TotalWinBonusObj/TotalWinBonusPoint").GetComponent<UILabel>().text = point.ToString();
		}
	}
	
	// 全勝ボーナス
	private void SetAllWinPoint()
	{
		// Only the all-win case is handled: the all-lose text is hidden and the all-win text
		// shown.
		int point = GameMng.Inst.ColosseumMng.GetAllWinPoint();
		if(point > 0)
		{
			m_DispList.Add(EPanelIdx.eIdx_PerfectWinBonus);

			(GameObject.Find("PerfectWinBonusObj/Text_alllose").GetComponent<UISprite>()).enabled = false;
			(GameObject.Find("PerfectWinBonusObj/Text_allwin").GetComponent<UISprite>()).enabled = true;
			GameObject.Find("PerfectWinBonusObj/PerfectWinBonusPoint").GetComponent<UILabel>().text = point.ToString();
		}
	}
	
	// 連勝ボーナス
	private void SetChainWinCnt()
	{
		// Same pattern as the total-win bonus: panel listed only for a positive point, and the
		// streak length drawn as digit sprites.
		ColosseumDataMng colosseumMng = GameMng.Inst.ColosseumMng;
		int winCount = 0, point = 0;
		colosseumMng.GetChainWinPoint(ref winCount, ref point);
		if(point > 0)
		{
			m_DispList.Add(EPanelIdx.eIdx_WinningStreakBonus);
			GameObject numObj = GameObject.Find("WinningStreakBonusObj/No").gameObject;
			GameObject textObj = GameObject.Find("WinningStreakBonusObj/Text_win00").gameObject;
			SetSpriteNum(numObj, textObj, winCount);

			GameObject.Find("WinningStreakBonusObj/WinningStreakBonusPoint").GetComponent<UILabel>().text = point.ToString();

		}
	}
	
	// 連勝
	private void SetChain()
	{
		// No label is set here; the panel is only listed when IsChain is true.
		if(GameMng.Inst.ColosseumMng.IsChain())
		{
			m_DispList.Add(EPanelIdx.eIdx_ChainBonus);
		}
	}
	
	// 獲得するポイント
	private void SetTotalPoint(int point)
	{
		// TotalPoint is always listed. The count-up is attached here with StepNextPanel as its
		// finish callback, so the sequence resumes when counting ends.
		m_DispList.Add(EPanelIdx.eIdx_TotalPoint);
		
		m_CountUp = GameObject.Find("TotalPointObj/TotalPointNum").AddComponent<CRTotalPointCountUp>();
		m_CountUp.Init(point, StepNextPanel);
	}
	
	// 数値の分解してスプライトを適切な場所により分けしつつ並び替え。そして位置合わせ。
	private void SetSpriteNum(GameObject noObj, GameObject textObj, int num)
	{
		// Expects children named "Text_0" to "Text_4" under the number object, one per digit from
		// left to right.
		UISprite[] sprites = new UISprite[NUM_DIGIT];
		for(int i = 0 ; i < NUM_DIGIT ; i++)
		{
			string childName = "Text_" + i;
			sprites[i] = noObj.transform.FindChild(childName).gameObject.GetComponent<UISprite>();
		}

		// 数値の変換
		string numStr = num.ToString("00000");
		// 数値チェック用
		bool getNum = false;
		// 表示されない桁数返還用
		int moveCnt = 0;
		
		// 複数なのであらかじめわけておく
		for(int i = 0 ; i < NUM_DIGIT ; i++)
		{
			// 一桁分取得
			string wkNum = numStr.Substring(i, 1);
			
			// Leading zeros are hidden and counted in moveCnt. A zero after a non-zero digit, or
			// in the last place, is shown, so 0 is drawn as a single "0".
			if(wkNum.Equals("0"))
			{
				// すでに数値を取得していたら表示する
				if(getNum || i == (NUM_DIGIT - 1))
				{
					sprites[i].enabled = true;
					sprites[i].spriteName = "Text_" + wkNum;
					sprites[i].MakePixelPerfect();
				}
				else
				{
					moveCnt++;
					// 非表示
					sprites[i].enabled = false;
				}
			}
			else
			{
				// 数値取得したら
				getNum = true;
				// 表示する
				sprites[i].enabled = true;
				sprites[i].spriteName = "Text_" + wkNum;
				sprites[i].MakePixelPerfect();
			}
		}

		// 左詰めにするためMoveCntの分ずらす処理をする
		float moveF = (sprites[moveCnt].transform.localPosition.x - sprites[0].transform.localPosition.x);
		SetOfsX(noObj, moveF);
		SetOfsX(textObj, moveF);
	}

	/// <summary>
	/// Subtracts from x, so a positive offset moves the object left.
	/// </summary>
	private void SetOfsX(GameObject baseObj, float ofsX)
	{
		Vector3 wkPos = baseObj.transform.localPosition;
		wkPos.x -= ofsX;
		baseObj.transform.localPosition = wkPos;
	}
	
	private void SetTutorialPage1DispPanels()
	{
		// チュートリアル表示なので、内容は一戦闘分の情報になるが適当な感じになる。
		
		int cnt = TutorialMng.Inst.Colosseum.GetBattleCount();
		// Gained points here are the tutorial bonus plus a fixed 30 for the win; a bonus of 20
		// gives 50.
		int point = 0;
		// 表示するパネル
		m_DispList.Clear();

		// 獲得ポイントはすべて選択しているため特に計算済みの配列などはない。のベタ書き
		point += TutorialMng.Inst.Colosseum.GetBonusPoint();	// VSボーナス(チュートリアル.)

		// VSボーナス(チュートリアル専用)
		SetTutorialWinPoint();
		
		// 勝敗 (win=1, lose=0, うーん。ベタ書き。)
		m_DispList.Add(EPanelIdx.eIdx_WinLose);
		// These 30 points match the Point label below and the page-2 total in
		// SetTutorialPage2DispPanels.
		point += 30; 	// windポイントベタ書き

		Dictionary<string, UILabel> label = new Dictionary<string, UILabel>();
		UILabel[] uiLabel = GameObject.Find("WinLoseObj").GetComponentsInChildren<UILabel>();

		foreach(UILabel wkObj in uiLabel)
		{
			if (label.ContainsKey(wkObj.gameObject.name) == true)
				continue;
			label.Add(wkObj.gameObject.name, wkObj);
		}

		// The win count is the tutorial battle count and losses are always 0.
		label["WinCount"].text = cnt.ToString();
		label["LoseCount"].text = "0";
		label["Point"].text = (30).ToString();

		label["WinLoseText_P"].text = Localization.Localize("COLOSSEUM_RESULT_000");

		label["WinLoseText_W"].text = LocalizeName.Quantity(cnt, "COLOSSEUM_RESULT_004", "COLOSSEUM_RESULT_004S", false);
		label["WinLoseText_W"].text = label["WinLoseText_W"].text.Trim(new char[]{'{', '0', '}'});
		label["WinLoseText_L"].text = LocalizeName.Quantity(0, "COLOSSEUM_RESULT_005", "COLOSSEUM_RESULT_005S", false);
		label["WinLoseText_L"].text = label["WinLoseText_L"].text.Trim(new char[]{'{', '0', '}'});

		label.Clear();
		
		// 獲得するポイント
		SetTotalPoint(point);
	}
	
	private void SetPage1DispPanels()
	{
		m_DispList.Clear();

		// VSボーナスがあったら
		SetVSWinPoint();
		
		// 勝敗ポイント
		SetWinLosePoint();
		
		// 累計勝利数ポイント
		SetTotalWinPoint();
		
		// 全勝ポイント
		SetAllWinPoint();
		
		// 連勝数ボーナス
		SetChainWinCnt();
		
		// Chain
		SetChain();
		
		// 獲得するポイント  ※0のボーナスもここで表示
		SetTotalPoint(GameMng.Inst.ColosseumMng.GetGainPoint());
	}
	
	private void SetTutorialPage2DispPanels()
	{
		// Recomputes the same total as tutorial page 1, so both pages show the same number.
		int point = 30 + TutorialMng.Inst.Colosseum.GetBonusPoint();
		
		//--------------------------
		//	累計の獲得ポイント
		//--------------------------
		m_DispList.Clear();
		// List order here is the order panels appear: total points, rank, title, rewards.
		m_DispList.Add(EPanelIdx.eIdx_HolderTotalPoint);
		GameObject.Find("HolderTotalPointObj/Point").GetComponent<UILabel>().text = point.ToString();
		
		//--------------------------
		//	現在の順位
		//--------------------------
		m_DispList.Add(EPanelIdx.eIdx_CurrentRank);

		//--------------------------
		//	順位を1位固定で表示
		//--------------------------
		GameObject.Find("CurrentRankObj/CurrentRankNum").GetComponent<UILabel>().text = "1";

		//--------------------------
		//	順位にもともと入っている額を掃除
		//--------------------------
		UILabel uiLabel = GameObject.Find("CurrentRankObj/CurrentRankText").GetComponent<UILabel>();
		//	意味ないかもなんだけど念のため。
		uiLabel.GetComponent<UILocalize>().Localize();
		//	オートLocalize停止
		uiLabel.GetComponent<UILocalize>().enabled = false;
		// UILocalize is disabled before the trim, so automatic localization cannot write the "{0}"
		// text back.
		uiLabel.text = uiLabel.text.Trim(new char[]{'{', '0', '}'});

		// チュートリアル用ランクはSSSをおこうになる
		SetJudge(true);
		
		//--------------------------
		// 豪華景品
		//--------------------------
		m_DispList.Add(EPanelIdx.eIdx_Reward);
		
		//--------------------------
		// 豪華景品アクティブ化
		//--------------------------
		
		//最初はOFF
		m_IconObj[0].SetActive(true);
		// Only the first reward slot is shown in the tutorial, without frame or count.
		m_IconObj[1].SetActive(false);

		for (int i = 0; i < m_SpriteFrame.Length; i++)
		{
			m_SpriteFrame[i].enabled = false;
		}
		
		for (int i = 0; i < m_LabelNum.Length; i++)
		{
			m_LabelNum[i].enabled = false;
		}
	}
	
	private void SetPage2DispPanels()
	{
		ColosseumDataMng colosseumMng = GameMng.Inst.ColosseumMng;
		m_DispList.Clear();
		
		//--------------------------
		//	累計の獲得ポイント
		//--------------------------
		m_DispList.Add(EPanelIdx.eIdx_HolderTotalPoint);
		GameObject.Find("HolderTotalPointObj/Point").GetComponent<UILabel>().text = colosseumMng.GetTotalGainPoint().ToString();
		
		//--------------------------
		//	現在の順位
		//--------------------------
		m_DispList.Add(EPanelIdx.eIdx_CurrentRank);
		// A held rank of zero or less shows the player count instead, which is the lowest place.
		if(colosseumMng.GetHoldRank() <= 0)
		{
			//順位を0位に直したから、0以下になる場合は10000位にする最低ランクを表記する。(自動的にLocalizeが実行されてしまい・・ことになるの・・で切る)
			GameObject.Find("CurrentRankObj/CurrentRankNum").GetComponent<UILabel>().text = colosseumMng.GetHoldPlayerCnt().ToString();
		}
		else
		{
			GameObject.Find("CurrentRankObj/CurrentRankNum").GetComponent<UILabel>().text = colosseumMng.GetHoldRank().ToString();
		}

		// 掃除いらないような気もするけど念のためにいれておく
		//（順位にもともと入っている額を掃除)
		UILabel num = GameObject.Find("CurrentRankObj/CurrentRankText").GetComponent<UILabel>();
		// Localizes once, then stops automatic localization so the trimmed text is not
		// overwritten.
		num.GetComponent<UILocalize>().Localize();
		num.GetComponent<UILocalize>().enabled = false;
		num.text = num.text.Trim(new char[]{'{', '0', '}'});
		
		//--------------------------
		//	判定（ここが表記じゃなくて、周期ではないのかな・・ 居残り感？
		//--------------------------
		SetJudge();
		
		//--------------------------
		//	次の週に置きそうな順位
		//--------------------------
		int nextRank = colosseumMng.GetNextRank();
		// The next-week rank panel is listed only for a positive rank.
		if(nextRank > 0)
		{
			m_DispList.Add(EPanelIdx.eIdx_NexrRank);
			GameObject.Find("NextRankObj/NextRankNum").GetComponent<UILabel>().text = nextRank.ToString();
		}
		
		//--------------------------
		//	豪華景品
		//--------------------------
		RocPresentInfo[] presentAry = colosseumMng.GetRewardTypeAry();
		
		//--------------------------
		//	豪華景品アクティブ化
		//--------------------------
		for(int i = 0 ; i < m_SpriteIcon.Length ; i++) { m_SpriteIcon[i].enabled = false; }
		for(int i = 0 ; i < m_SpriteCard.Length ; i++) { m_SpriteCard[i].enabled = false; }
		for(int i = 0 ; i < m_SpriteFrame.Length ; i++) { m_SpriteFrame[i].enabled = false; }
		for(int i = 0 ; i < m_LabelNum.Length ; i++) { m_LabelNum[i].enabled = false; }
		
		// The reward panel is listed only when rewards exist. Before that, all icon parts are
		// hidden, so slots left unset stay blank.
		if(presentAry != null && presentAry.Length > 0)
		{
			// 豪華景品出していいですよ
			m_DispList.Add(EPanelIdx.eIdx_Reward);
			
			// アイコンの取得
			m_ItemIconAtlas = new ItemIconAtlas();
			// The icons are filled when the atlas finishes loading, which may be after the panel
			// has started sliding in.
			m_ItemIconAtlas.Init(delegate {
				for(int i = 0 ; i < m_IconObj.Length ; i++)
				{
					// Slots beyond the number of rewards are deactivated; with one reward, only
					// slot 0 stays.
					if(presentAry.Length <= i)
					{
						m_IconObj[i].SetActive(false);
						continue;
					}
					
					// ask 一つしか要求していない内容らしいからとりあえず0を固定で。
					RocPresentInfo wkInfo = presentAry[i];
					
					// 表示
					m_ItemIconAtlas.SetSprite(m_SpriteIcon[i], m_SpriteCard[i], wkInfo.EntryList[0].Type, wkInfo.EntryList[0].TemplateId, CardResourceDefine.ESpriteType.eIcon);
				
					// カードならふち取り
					if(wkInfo.EntryList[0].Type == 1)
					{
						m_SpriteFrame[i].enabled = true;
					}
					else
					{
						m_SpriteFrame[i].enabled = false;
					}
				
					// 数値表示
					// カードアイコン	or 所持アイテム	なら数値表示しない
					if(wkInfo.EntryList[0].Type == 1 ||
					   wkInfo.EntryList[0].Type == 12)continue;
				
					// The count label appears only for values above 1; for example, 3 shows "x3",
					// and a single item shows no label.
					if(wkInfo.EntryList[0].Value > 1)
					{
						m_LabelNum[i].enabled = true;
						m_LabelNum[i].text = "x" + wkInfo.EntryList[0].Value.ToString();
					}
				}
			});
		}
	}

	private void NextBtn()
	{
		// Turns every tween of the current page around: from becomes the old target, and to
		// becomes the old start with x negated. Then StepNextPanel slides the panels out one by
		// one.
		m_DispListIdx = 0;
		m_PanelStep = EPanelStep.eStep_Out;
		for(int i=0; i<m_DispList.Count; i++)
		{
			int panelIdx = (int)m_DispList[i];
			TweenPosition tw = m_ResultObjs[panelIdx].GetComponent<TweenPosition>();
			// With the SetTweenPos values, from (1000, y) to (0, y) becomes from (0, y) to (-1000,
			// y).
			Vector3 to = new Vector3(-tw.from.x, tw.from.y, tw.from.z);
			tw.from = tw.to;
			tw.to = to;
			tw.method = UITweener.Method.EaseIn;
			tw.Reset();
			tw.enabled = false;
		}

		// The cursor was set back to 0, so this starts the first slide-out. Each slide then calls
		// StepNextPanel when it finishes, until the Out branch at the end of the list runs.
		StepNextPanel();
	}

	// チュートリアルでエラーが出たら、ホームに戻らず
	// チュートリアル画面をもう一度表示させるための処理
	private void TutorialRetryCheck()
	{
		// Changes to the colosseum scene with a 0.3 s out effect, a 0.1 s wait and a 0.3 s in
		// effect.
		AppMng.Inst.SetNextScene(
			Define.EScene.eColosseum,
			// 遷移エフェクトに使用する時間指定
			0.3f,   // Out.
			0.1f,   // Wait.
			0.3f,   // In.
			(bool success) =>
			{
				if (success == false)
				{
					// When the player agrees to retry, the whole scene change is tried again, so
					// it repeats for as long as the connection keeps failing and retry is chosen.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2) =>
					{
						if (success2 == true)
						{
							// 通信エラーが出続けている間、ループして通信を繰り返す
							TutorialRetryCheck();
						}
					});
				}
			},
			false);
	}
}
