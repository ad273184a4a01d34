/*
 * Runs a treasure chest event stepped by EStep. Init creates the chest model asynchronously. Once
 * its appear animation ends, a touch button opens; touching it loads the item icon atlas, reports
 * the event and plays the touch animation. The open step then shows the item icon and text, which
 * a tap can skip within the first three seconds; a later tap closes them and shows a window
 * listing the rewards, after which the phase ends. isSuccess is fixed to true in the constructor,
 * and skipEnded and Ended guard the tap handlers.
 */
using UnityEngine;
using System.Collections.Generic;

/*************************************************************************//*!
		@brief	宝箱イベント
*//**************************************************************************/
public class MEventTreasureV2 : MEventBase
{
	/*************************************************************************//*!
		@brief	イベントのステップ
	*//**************************************************************************/
	private enum EStep
	{
		eAppear,	//!< 出現位置用意
		eWait,		//!< 待機
		eOpen,		//!< オープン
		eAnim,		//!< アニメーション
		eWnd,		//!< ウィンドウ
	}

    // アイコンが出現するまでにかかる時間
    private const float ANIMATION_WAIT_TIME = 3.0f;
	EStep m_Step;
	MTreasureV2 m_Anim;
	ItemIconAtlas m_Atlas;
    /// <summary>
    /// skipEnded marks that the reveal was skipped; Ended keeps endEvent from running twice.
    /// </summary>
    bool skipEnded = false;
    bool Ended = false;
    MTreasureItemIcon m_itemIcon;
    MUITextTreasure m_textAnimation;
    float m_AnimationStartTime;
    SceneMission m_scene;
    MUICommonBtn m_openTouch;

    /*************************************************************************//*!
        @brief  コンストラクタ
    *//**************************************************************************/
    public MEventTreasureV2(MissionFloorArea floor, SceneMission scene) : base(floor) 
    {
        // isSuccess is not changed anywhere else in this class, so the event always reports
        // success.
        isSuccess = true;
        m_scene = scene;
    }

	/*************************************************************************//*!
		@brief	初期化
	*//**************************************************************************/
	protected override void Init()
	{
		if (Floor.IsEventDone)
		{
			SetFaseEnd();
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
			return;
		}
        UIMng.SetEnableFooter(true);

		// Creation is asynchronous; UpdateEvent stays in eAppear until this callback stores a
		// non-null chest, so a null result leaves the step waiting.
		MTreasureV2.Create(obj =>
		{
			if (obj != null)
			{
				m_Anim = obj;
				m_Anim.PlayAppear();
			}
		});
	}
    
    /*************************************************************************//*!
        @brief  成功結果
    *//**************************************************************************/
    public override void MissionSuccess(SceneMission scene)
    {
		SceneMission.MissionReward reward1 = new SceneMission.MissionReward(0);
		reward1.Money = 0;
		scene.RewardBranch(reward1);
		MTreasureV2.Close();
    }

	/*************************************************************************//*!
		@brief	更新
	*//**************************************************************************/
	protected override void UpdateEvent()
	{
		switch (m_Step)
		{
			case EStep.eAppear: 
				if (m_Anim != null)
				{
					StepAppear(); 
				}
				break;
			case EStep.eWait:	StepWait(); break;
			case EStep.eOpen:
				// A communication error after the touch restores header, footer and a fresh touch
				// button and returns to eWait, so the player can touch again.
				if (EventMng.isError)
				{
                    UIHeader.SharedInstance.isUpdate = true;
                    UIMng.SetEnableFooter(true);
					EnableTouch();
					m_Step = EStep.eWait;
				}
				else
				{
					StepOpen();
				}
				break;
            case EStep.eAnim:   StepAnim(); break;
			case EStep.eWnd:	StepWnd(); break;
			default: break;
		}
	}

    // イベント実行クリックイベント
	void EnableTouch()
	{
        // A new button is opened on every call, including after an error. The handler first checks
        // the footer timing and resets the buttons if that check fails. Otherwise it blocks footer
        // and header input and loads the atlas; only the load's completion disposes the button,
        // reports the process and moves to eOpen.
        m_openTouch = MUICommonBtn.Open();
        m_openTouch.DidEnter += () =>
        {
            if (m_scene != null)
            {
                if (!m_scene.UIMng.checkFooterViaPushedTime())
                {
                    // 反応できないときにはボタンを初期化しておく
                    m_openTouch.resetButtons();
                    return;
                }
            }
            // イベント実行中はフッタのクリック禁止にしておく
            UIMng.SetEnableFooter(false);
            UIHeader.SharedInstance.isUpdate = false;

            m_Atlas = new ItemIconAtlas();
			m_Atlas.Init(() =>
			{
                m_openTouch.Dispose();
				EventMng.PushProcess(false, true);
                if (m_Anim != null)
                { 
                    m_Anim.PlayTouch();
                }
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1015);
				
				m_Step = EStep.eOpen;
			});
        };
	}

    // ウィンドウ表示
	void WindowOpen()
	{
		// Builds one line per non-experience reward and adds the experience message as the last
		// line, so one item reward plus one experience reward gives the item line, a newline and
		// the experience line. A type GetTreasureText does not handle adds an empty string, after
		// a newline when text already exists.
		List<BattleReward> rewardList = new List<BattleReward>();
		GameMng.Inst.MissionInfo.FloorMng.GetBattleReward(out rewardList);
		string getText = string.Empty;

		for (int i = 0; i < rewardList.Count; i++)
		{
			BattleReward reward = rewardList[i];

			// 経験値は表示しない
			if (reward.isExp)
				continue;

			if (!string.IsNullOrEmpty(getText))
				getText += "\n";
			getText += GetTreasureText(reward);
		}
		getText += ((string.IsNullOrEmpty(getText)) ? string.Empty : "\n") + Localization.Localize("MISSION_EVENTTYPE_TREASURE_MESSAGE_03", GameMng.Inst.MissionInfo.FloorMng.GetDifExp());
		UIMng.WndMng.SysWnd.Disp(getText, true);
	}

	/// <summary>
	/// Fills a localized template chosen by reward type. The first group gets the value, cards get
	/// the card name and equipment gets the equipment name. Consumables get the item name and
	/// value, or only the value for medicine. Any other type yields an empty string.
	/// </summary>
	string GetTreasureText(BattleReward reward)
	{
		string text = string.Empty;
		switch ((ZALDENEX.Net.ServerDefine)reward.Type)
		{
			// お守りカプセルケース
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:
			case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:
			case ZALDENEX.Net.ServerDefine.NODLG_BOOT:			// 防衛費 と マグ
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:	// pacoka
				text = MEventDefine.RewardTreasureText(reward);
				text = string.Format(text, reward.Value);
				break;

			//カード
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
				text = MEventDefine.RewardTreasureText(reward);
				text = string.Format(text, LocalizeName.CardName(reward.TemplateId));
				break;

			//消耗品
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:
				text = MEventDefine.RewardTreasureText(reward);
				if (ItemInfo.IsMedicine(reward.TemplateId))
				{
					text = string.Format(text, reward.Value);
				}
				else
				{
					text = string.Format(text, LocalizeName.ItemName(reward.TemplateId), reward.Value);
				}
				break;

			//装備
			case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:
				text = MEventDefine.RewardTreasureText(reward);
				text = string.Format(text, LocalizeName.EquipName(reward.TemplateId));
				break;

			default:
				return string.Empty;
		}
		return text;
	}


	/*************************************************************************//*!
		@brief	出現演出
	*//**************************************************************************/
	void StepAppear()
	{
		// Waits for the appear animation; UpdateEvent only calls this once m_Anim is set.
		if (m_Anim != null && m_Anim.isAnim)
		{
			return;
		}

		EnableTouch();
		m_Step++;
	}

	/*************************************************************************//*!
		@brief	待機
	*//**************************************************************************/
	void StepWait()
	{
	}

	/*************************************************************************//*!
		@brief	アイテムゲット演出
	*//**************************************************************************/
    void StepOpen()
    {
        // Waits for the touch animation to finish, then plays the open animation and shows icon
        // and text, recording the start time for the skip window.
        if (m_Anim.isAnim)
        {
            return;
        }

        m_Anim.PlayOpen();
        m_itemIcon = MTreasureItemIcon.Open(m_Atlas, Floor);
        m_textAnimation = MUITextTreasure.Open();
        m_AnimationStartTime = Time.time;

        // 出現中にタッチされたらスキップする。
        m_textAnimation.DidTap += () =>
        {
            // Within ANIMATION_WAIT_TIME seconds of opening, a tap skips and adds a second
            // handler. The next tap then runs both handlers: the first sees skipEnded, and Ended
            // makes the second endEvent call do nothing. After the three seconds, a tap ends
            // directly.
            if (m_AnimationStartTime + ANIMATION_WAIT_TIME < Time.time || skipEnded)
            {
                // 残りの時間表示か、スキップ後のタッチ
                endEvent();
            }
            else
            {
                // タッチされたらスキップする
                skipEvent();

                // スキップ後のタッチを受け付ける
                m_textAnimation.DidTap += () =>
                {
                    endEvent();
                };
            }
        };
        m_Step += 1;

    }

    void skipEvent()
    {
        // アイコン表示とテキスト表示をスキップ
        m_itemIcon.SkipEnd();
        // Forces icon and text to their final state and closes the chest model. eWait, like eAnim,
        // has no per-frame work, so only taps move the event on from here.
        m_textAnimation.animationForceEnd();

        // 私はいらない子なので、消えて;
        MTreasureV2.Close();
        m_Anim = null;

        m_Step = EStep.eWait;
        skipEnded = true;
    }
    
    void endEvent()
    {
        if (Ended)
        { 
            return;
        }
        m_itemIcon.Dispose();
        m_textAnimation.Dispose();

        WindowOpen();
        
        m_Step = EStep.eWnd;
        Ended = true;
    }

	/*************************************************************************//*!
		@brief	アニメーション
	*//**************************************************************************/
    void StepAnim()
	{
	}

	/*************************************************************************//*!
		@brief	ウィンドウ
	*//**************************************************************************/
	void StepWnd()
	{
		// Proceeds once SysWnd.IsDisp returns true; it restores footer and header, ends the phase
		// and moves m_Step past eWnd, where the default case does nothing.
		if (!UIMng.WndMng.SysWnd.IsDisp())
			return;
        UIMng.SetEnableFooter(true);
        UIHeader.SharedInstance.isUpdate = true;
		SetFaseEnd();
		m_Step++;
	}
}
