using System;
using ZALDENEX.Net;

/// <summary>
/// Detail popup for one quest: fills labels from a QuestInfo, shows buttons by quest state and
/// forwards accept and claim to the DidStart and DidReward handlers.
/// </summary>
public class UIQuestDetail : MCView
{
	private QuestOrderTermInfo m_Term;

	private Dialog_DispAction m_DispAction;
	private bool m_isRemake;

	private SceneQuest m_Scene;

	public event Action<bool> DidCloseDetailScaleAnim;
	public event Action<QuestInfo , Action<bool>> DidStart;
	public event Action<QuestInfo , Action<bool>> DidReward;

	public QuestInfo QstInfo { get; private set; }

	/// <summary>
	/// Instantiates the prefab and attaches this component at runtime, so every field is set by
	/// Init rather than by the inspector.
	/// </summary>
	public static UIQuestDetail Open(SceneQuest scene , QuestInfo questInfo)
	{
		UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Quest/UIQuestDetail")) as UnityEngine.GameObject;
		UIQuestDetail instance = obj.AddComponent<UIQuestDetail>();
		instance.Init(scene, questInfo);

		return instance;
	}

	/// <summary>
	/// Closes whichever detail is in the scene; returns false when none exists, so callers can skip
	/// the close safely.
	/// </summary>
	public static bool closeFadeOutViaStatic()
	{
		UIQuestDetail s_this =UnityEngine.Object.FindObjectOfType(typeof(UIQuestDetail)) as UIQuestDetail;
		if (s_this == null) {
			return false;
		}
		s_this.closeFadeOut ();
		return true;
	}
	/// <summary>
	/// Fast close: runs the fade at a quarter of its time and drops all handlers without raising
	/// DidCloseDetailScaleAnim. The isClosed guard keeps a second call from replacing the DidClose
	/// callback or starting the fade again.
	/// </summary>
	public void closeFadeOut()
	{
		if (!isClosed) {
			m_DispAction.DidClose = delegate {
				DidCloseDetailScaleAnim = null;
				DidStart = null;
				DidReward = null;
				UnityEngine.Object.Destroy(gameObject);
			};
			isClosed = true;
			m_DispAction.AnimTime *= 0.25f;
			m_DispAction.FadeOut ();
		}
	}

	private bool isClosed;
	/// <summary>
	/// Normal close: DidCloseDetailScaleAnim gets m_isRemake, which is true only after a reward was
	/// claimed and the list was refreshed, then the object is destroyed.
	/// </summary>
	private void closeScaleAnim(){
		m_DispAction.DidClose = delegate {
			if (DidCloseDetailScaleAnim != null) {
				DidCloseDetailScaleAnim(m_isRemake);
				DidCloseDetailScaleAnim = null;
			}
			DidStart = null;
			DidReward = null;
			UnityEngine.Object.Destroy(gameObject);
		};
		isClosed = true;
		m_DispAction.Close ();
		
	}

	/// <summary>
	/// Buttons and Labels are filled by the two InitInternal calls, so they must run before any
	/// dictionary lookup below. SetDetail runs before m_DispAction exists; nothing in it may touch
	/// m_DispAction.
	/// </summary>
	public void Init(SceneQuest scene , QuestInfo questInfo)
	{
		m_Scene = scene;
		QstInfo = questInfo;

		InitInternalButton(false);
		InitInternalLabel(false);
		InitInternalPSP2Cursor ();

		// NGUI buttons call these methods by name through target and functionName; renaming a
		// handler silently breaks its button.
		Buttons["Button_ReceiveOrder"].target = base.gameObject;
		Buttons["Button_ReceiveOrder"].functionName = "onStart";

		Buttons["Button_ReceiveReward"].target = base.gameObject;
		Buttons["Button_ReceiveReward"].functionName = "onReward";
		
		Buttons["Button_RewardInfo"].target = base.gameObject;
		Buttons["Button_RewardInfo"].functionName = "onRewardInfo";
		
		Buttons["Button_Annulement"].target = base.gameObject;
		Buttons["Button_Annulement"].functionName = "onRemove";

		Buttons["Button_Noreceive"].target = base.gameObject;
		Buttons["Button_Noreceive"].functionName = "onNoreceive";

		Buttons["Button_Erase"].target = base.gameObject;
		Buttons["Button_Erase"].functionName = "onClose";

		SetDetail(questInfo);
		
		m_DispAction = this.gameObject.AddComponent<Dialog_DispAction>();
		m_DispAction.Init(transform.FindChild("Anchor/Panel/QuestDitail/scale").gameObject);
		m_DispAction.Open();

		// The time limit component calls UpdateState_TimeOver on expiry to swap the buttons to the
		// timed-out layout.
		QUITimeLimit timeLimit = transform.FindChild("Anchor/Panel/QuestDitail/scale/TimeLimit").gameObject.AddComponent<QUITimeLimit>();
		timeLimit.Init(Labels["Text_TimeLimit"] , Labels["Label_Time"] , questInfo , UpdateState_TimeOver);
	}

	public void InvalidRemove()
	{
		Buttons["Button_Annulement"].gameObject.SetActive(false);
	}

	/// <summary>
	/// While the limited-quest label is shown, its text is rebuilt every frame so a remaining-time
	/// readout stays current.
	/// </summary>
	private void Update()
	{
		if(Labels["Label_Term_LimitedQuest"].enabled)
		{
			SetLimitedText();
		}
	}

	private void SetDetail(QuestInfo questInfo)
	{
		QuestInfo info 			= questInfo;

		// Only eComplete uses the second client message, summary and client name; every other
		// state uses the first set.
		if(info.QuestState != QuestDefine.EState.eComplete)
		{
			SetClientMsg(info.ClientMes01 , info.QuestSummaryMes01);
			Labels["Label_RequestOwner"].text = info.ClientName1;
		}
		else
		{
			SetClientMsg(info.ClientMes02 , info.QuestSummaryMes02);
			Labels["Label_RequestOwner"].text = info.ClientName2;
		}

		Labels["Label_Category"].text			= string.Empty;

		SetIcon						(info);
		Labels["Label_QuestName"].SetLavelWithScaling(info.Title);
		Labels["Label_QuestNum"].text			= "No." + info.Number.ToString ("0000");

		// Rewards follow isCleared, not QuestState: an uncleared quest shows the Reward1 pair, a
		// cleared one the Reward2 pair. The offsets give label indices 0 and 1.
		bool notCleared = !info.isCleared;
		if(notCleared)
		{
			int reward1Offset = 0;
			SetRewardLabels			(info.Reward1_1 , info.Reward1_1_Idx , info.RewardNum1_1 , reward1Offset ++);
			SetRewardLabels			(info.Reward1_2 , info.Reward1_2_Idx , info.RewardNum1_2 , reward1Offset ++);
		}
		else
		{
			int reward2Offset = 0;
			SetRewardLabels			(info.Reward2_1 , info.Reward2_1_Idx , info.RewardNum2_1 , reward2Offset ++);
			SetRewardLabels			(info.Reward2_2 , info.Reward2_2_Idx , info.RewardNum2_2 , reward2Offset ++);
		}

		// m_Term must be set before SetLimitedText; the label is filled first and only then
		// enabled or hidden.
		m_Term									= info.GetOrderTerm();
		SetLimitedText();
		Labels["Label_Term_LimitedQuest"].enabled	= info.isLimitedQuest;

		SetProgress(info);
		
		var star 	= transform.FindChild ("Anchor/Panel/QuestDitail/scale").gameObject.AddComponent<QUILevelStar> ();
		star.Init ();
		star.SetStar (info.Difficulty);

		this.UpdateStateButton(this.QstInfo.QuestState);
		
		// The close button stays disabled until the tutorial ends, so the detail cannot be
		// dismissed during it.
		if (TutorialMng.Inst.IsEnd == false){
			Buttons["Button_Erase"].gameObject.GetComponent<UIButton>().isEnabled = false;
		}

		// With no sub quests the whole SubQuest block is hidden; otherwise it shows e.g. "x3".
		int subQuestNum = m_Scene.getSubQuestCount (questInfo.SeanarioID);
		if (subQuestNum == 0) {
			transform.FindChild ("Anchor/Panel/QuestDitail/scale/SubQuest").gameObject.SetActive(false);
		} else {
			Labels ["Label_subQuestNum"].text = "x" + subQuestNum;
		}
	}


	private void SetLimitedText()
	{
		if(m_Term == null)
		{
			return;
		}
		Labels["Label_Term_LimitedQuest"].Localize(string.Empty);
		this.GetLimitTime(Labels["Label_Term_LimitedQuest"] , this.QstInfo);
	}

	private void SetClientMsg(string msg , string summary)
	{
		// Source text holds a literal backslash-n; it is turned into a real line break. The
		// summary is also a format string filled by GetQuestTextArgs, so a stray brace in it
		// throws.
		Labels["Label_Messege"].text = msg .Replace ("\\n" , "\n");
		
		Labels["Label_QuestDitail"].text = string.Format(summary.Replace ("\\n" , "\n") , this.QstInfo.GetQuestTextArgs());
	}

	private void SetIcon(QuestInfo info)
	{
		CharaIconLoadApply iconLoader = transform.FindChild ("Anchor/Panel/QuestDitail/scale/chara_face").gameObject.AddComponent<CharaIconLoadApply> ();
		iconLoader.QUEST_ICON = true;
		switch(info.Type)
		{
		case QuestDefine.EType.eHunt:
			iconLoader.QUEST_HUNT = true;
			break;
		case QuestDefine.EType.eMission:
			iconLoader.QUEST_HUNT = false;
			break;
		}
		iconLoader.QUEST_CATEGORY = info.Category;

	}
	
	/// <summary>
	/// Only the first growth label is used: all three values are joined into it with two spaces,
	/// and a separator is added only when the next value is non-empty. E.g. "3/5", "", "1/2" gives
	/// "3/5" and the "1/2" appended with no gap before it.
	/// </summary>
	private void SetProgress(QuestInfo info)
	{
		var labels	= new string[]{string.Empty , string.Empty , string.Empty};
		var values	= new string[]{string.Empty , string.Empty , string.Empty};

		QUIDetailAchievement achievement = new QUIDetailAchievement(info);
		achievement.GetText (ref labels [0], ref values [0], ref labels [1], ref values [1], ref labels [2], ref values [2]);

		Labels["Label_targetName_1"].text		= string.Empty;
		Labels["Label_targetName_2"].text		= string.Empty;
		Labels["Label_target_growth_1"].text	= string.Empty;
		Labels["Label_target_growth_2"].text	= string.Empty;

		for(int offset = 0 ; offset < values.Length ; offset ++)
		{
			Labels["Label_target_growth_1"].text	+= values[offset];
			if(offset + 1 < values.Length && !string.IsNullOrEmpty(values[offset + 1]))
			{
				Labels["Label_target_growth_1"].text	+= "  ";
			}
		}
	}

	/// <summary>
	/// labelIdx picks Label_Reward_NN and Label_RewardNum_NN, e.g. 1 gives "_01".
	/// </summary>
	private void SetRewardLabels(QuestDefine.EReward reward , int rewardIdx , int num , int labelIdx)
	{
		string rewardlabelKey = "Label_Reward_" + labelIdx.ToString ("00");
		string rewardnumKey = "Label_RewardNum_" + labelIdx.ToString ("00");

		// For random-reward quests only slot 0 shows the generic random label; the actual contents
		// are shown through Button_RewardInfo.
		if (QstInfo.IsRandomRewardQuest) {
			Labels [rewardlabelKey].text = labelIdx == 0 ? Localization.Localize ("RANDOM_REWARD_LABEL") : string.Empty;
			Labels [rewardnumKey].text = string.Empty;

			return;
		}

		switch(reward)
		{
		// Cards and equipment always show a quantity of 1, whatever num was passed.
		case QuestDefine.EReward.eCard:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.CardName(rewardIdx));
			num			= 1;
			break;
		case QuestDefine.EReward.eCoin:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.Coin());
			break;
		case QuestDefine.EReward.eColosseumTicket:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.ColosseumTicket());
			break;
		case QuestDefine.EReward.eHuntTicket:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.HuntTicketN());
			break;
		case QuestDefine.EReward.eIcon:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.AvatarIconName(rewardIdx));
			break;
		case QuestDefine.EReward.eItem:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.ItemName(rewardIdx));
			break;
		case QuestDefine.EReward.eMoney:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.Money());
			break;
		case QuestDefine.EReward.eSpecialHuntTicket:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.HuntTicketSP());
			break;
		case QuestDefine.EReward.eLimitbreakHP:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.LimitBreakHP());
			break;
		case QuestDefine.EReward.eEquip:
			Labels[rewardlabelKey].SetLavelWithScaling(LocalizeName.EquipName(rewardIdx));
			num			= 1;
			break;
		default:
			Labels[rewardlabelKey].text			= string.Empty;
			break;
		}

		// A quantity is shown only for a positive num; zero or negative leaves the count blank.
		if(num > 0)
		{
			Labels[rewardnumKey].text			= " " + PresentName.GetQuantity((int)reward , num, rewardIdx);
		}
		else
		{
			Labels[rewardnumKey].text			= string.Empty;
		}
	}

	/// <summary>
	/// Clears the label and returns empty for non-limited quests; otherwise the order term writes
	/// the text. A null label gives an empty string.
	/// </summary>
	private string GetLimitTime(UILabel label , QuestInfo info)
	{
		if(label == null){
			return string.Empty;
		}

		if(info.isLimitedQuest == false)
		{
			label.text = string.Empty;
			return label.text;
		}
		
		label.Localize(string.Empty);

		m_Term.SetText(label);
		return label.text;
	}

	/// <summary>
	/// The reward info button depends only on IsRandomRewardQuest; the rest follows the state
	/// given.
	/// </summary>
	private void UpdateStateButton(QuestDefine.EState state)
	{
		this.Buttons["Button_RewardInfo"].gameObject.SetActive(this.QstInfo.IsRandomRewardQuest);

		switch(state)
		{
		case QuestDefine.EState.eOccur://未受託
		case QuestDefine.EState.eCheck:
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(true);
			Buttons["Button_ReceiveReward"].gameObject.SetActive(false);
			Buttons["Button_Annulement"].gameObject.SetActive(false);
			Buttons["Button_Noreceive"].gameObject.SetActive(false);
			break;
		case QuestDefine.EState.eExec://受託中
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(false);
			Buttons["Button_ReceiveReward"].gameObject.SetActive(false);
			// Giving up is offered for an accepted quest unless it is flagged NotDestruction.
			Buttons["Button_Annulement"].gameObject.SetActive(!this.QstInfo.NotDestruction);
			Buttons["Button_Noreceive"].gameObject.SetActive(false);
			break;
		case QuestDefine.EState.eSuspend:
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(false);
			Buttons["Button_ReceiveReward"].gameObject.SetActive(false);
			Buttons["Button_Annulement"].gameObject.SetActive(false);
			Buttons["Button_Noreceive"].gameObject.SetActive(false);
			break;
		case QuestDefine.EState.eClear://クリア済
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(false);
			Buttons["Button_ReceiveReward"].gameObject.SetActive(true);
			Buttons["Button_Annulement"].gameObject.SetActive(false);
			Buttons["Button_Noreceive"].gameObject.SetActive(false);
			break;
#pragma warning disable 672
		case QuestDefine.EState.eFailed://失敗
		case QuestDefine.EState.eTimerOver://失敗
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(true);
			Buttons["Button_ReceiveReward"].gameObject.SetActive(false);
			Buttons["Button_Annulement"].gameObject.SetActive(false);
			Buttons["Button_Noreceive"].gameObject.SetActive(false);
			break;
#pragma warning restore 672
		case QuestDefine.EState.eComplete:
			// A completed quest offers either re-accept or the Noreceive button, never both,
			// chosen by NotRechallenge.
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(!this.QstInfo.NotRechallenge);
			Buttons["Button_ReceiveReward"].gameObject.SetActive(false);
			Buttons["Button_Annulement"].gameObject.SetActive(false);
			Buttons["Button_Noreceive"].gameObject.SetActive(this.QstInfo.NotRechallenge);
			break;
		}
	}

	private void UpdateState_TimeOver ()
	{
		UpdateStateButton (QuestDefine.EState.eTimerOver);
	}

	/// <summary>
	/// Decides whether the quest may be accepted and sets message to the text of the dialog that
	/// follows: a confirm prompt when true, a refusal formatted with the quest type name when
	/// false.
	/// </summary>
	private bool IsJudgeOrderQuest(ref string message)
	{
		if(this.QstInfo.Type == QuestDefine.EType.eHunt)
		{
			string questTypeText = Localization.Localize("COMMON_QUEST_TYPE_HUNT");
			return this.IsJudgeOrderHuntQuest(ref message , questTypeText);
		}
		string questTypeMissionText = Localization.Localize("COMMON_QUEST_TYPE_MISSION");
		return this.IsJudgeOrderMissionQuest(ref message , questTypeMissionText);
	}

	/// <summary>
	/// Hunt rules. An active campaign quest of this type blocks first, then a cleared quest of this
	/// type, then the running one. Accepting is allowed with none running, or when the running
	/// quest is below eExtreme, of a different category, and the two are not both eHard or lower.
	/// </summary>
	private bool IsJudgeOrderHuntQuest(ref string message , string formatKey)
	{
		QuestInfo execQuest			= GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType(this.QstInfo.Type);
		QuestInfo clearedQuest		= GameMng.Inst.QuestMng.QuestInfoMng.GetClearQuestByType(this.QstInfo.Type);

		if(GameMng.Inst.PlayerInfo.Campaign.GetActiveQuestByType(this.QstInfo.Type) != null)
		{
			message				= Localization.Localize("SYSTEMPOP_QUEST_01");
			message				= string.Format(message , formatKey);
			return false;
		}

		if(clearedQuest != null)
		{
			// A cleared quest of this type blocks any quest of the same or a higher category.
			if(clearedQuest.Category <= this.QstInfo.Category)
			{
				message = Localization.Localize("SYSTEMPOP_QUEST_01");
				message = string.Format(message , formatKey);
				return false;
			}

			if(clearedQuest.Category <= QuestDefine.ECategory.eHard
			   && this.QstInfo.Category <= QuestDefine.ECategory.eHard)
			{
				message = Localization.Localize("SYSTEMPOP_QUEST_01");
				message = string.Format(message , formatKey);
				return false;
			}
		}

		if(execQuest == null)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_00");
			return true;
		}

		if(execQuest.Category >= QuestDefine.ECategory.eExtreme)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_01");
			message = string.Format(message , formatKey);
			return false;
		}

		if(execQuest.Category == this.QstInfo.Category)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_01");
			message = string.Format(message , formatKey);
			return false;
		}

		if(execQuest.Category <= QuestDefine.ECategory.eHard
		   && this.QstInfo.Category <= QuestDefine.ECategory.eHard)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_01");
			message = string.Format(message , formatKey);
			return false;
		}

		message = Localization.Localize("SYSTEMPOP_QUEST_10");
		return true;
	}

	/// <summary>
	/// Same rules as the hunt check, without the campaign check.
	/// </summary>
	private bool IsJudgeOrderMissionQuest(ref string message , string formatKey)
	{
		QuestInfo execQuest			= GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType(this.QstInfo.Type);
		QuestInfo clearedQuest		= GameMng.Inst.QuestMng.QuestInfoMng.GetClearQuestByType(this.QstInfo.Type);

		if(clearedQuest != null)
		{
			if(clearedQuest.Category <= this.QstInfo.Category)
			{
				message = Localization.Localize("SYSTEMPOP_QUEST_01");
				message = string.Format(message , formatKey);
				return false;
			}

			if(clearedQuest.Category <= QuestDefine.ECategory.eHard
			   && this.QstInfo.Category <= QuestDefine.ECategory.eHard)
			{
				message = Localization.Localize("SYSTEMPOP_QUEST_01");
				message = string.Format(message , formatKey);
				return false;
			}
		}

		if(execQuest == null)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_00");
			return true;
		}

		if(execQuest.Category >= QuestDefine.ECategory.eExtreme)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_01");
			message = string.Format(message , formatKey);
			return false;
		}

		if(execQuest.Category == this.QstInfo.Category)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_01");
			message = string.Format(message , formatKey);
			return false;
		}

		if(execQuest.Category <= QuestDefine.ECategory.eHard
		   && this.QstInfo.Category <= QuestDefine.ECategory.eHard)
		{
			message = Localization.Localize("SYSTEMPOP_QUEST_01");
			message = string.Format(message , formatKey);
			return false;
		}

		message = Localization.Localize("SYSTEMPOP_QUEST_10");
		return true;
	}

	private void onClose()
	{
		closeScaleAnim();
	}

	/// <summary>
	/// Give-up flow: on server success the local quest and mission state are cancelled and the
	/// scene returns to the quest list; on failure or No the buttons are restored.
	/// </summary>
	private void onRemove()
	{
		string message = "SYSTEMPOP_QUEST_02";
		Dialog_SystemYesNo dialogYN = Dialog_SystemYesNo.Open(message,true , true ,false);
		dialogYN.DidYes += () => {
			dialogYN.Dispose();
			ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGiveUp(
				this.QstInfo.ID
				, (success) => {
					if(success)
					{
						Buttons["Button_Annulement"].gameObject.SetActive(false);
						QuestMng.Inst.OffReceiveQuest();
						QuestInfoMng.Inst.CancelQuest();
						GameMng.Inst.MissionInfo.Cancel();
						m_Scene.QuestList(this.QstInfo.isLimitedQuest , true , "SYSTEMPOP_QUEST_03");

					}
					else
					{
						this.UpdateStateButton(this.QstInfo.QuestState);
					}
				});
		};
		dialogYN.DidNo += () => {
			dialogYN.Dispose();
			this.UpdateStateButton(this.QstInfo.QuestState);
		};
	}

	/// <summary>
	/// When acceptance is refused only an OK dialog is shown. On Yes the accept button is hidden
	/// before the request, so a second tap cannot send it twice; a failed callback restores it.
	/// </summary>
	private void onStart()
	{
		string message = string.Empty;
		if(this.IsJudgeOrderQuest(ref message) == false)
		{
			Dialog_SystemOk wnd = Dialog_SystemOk.Open(message , false,true,true);
			wnd.DidOk += () => {
				wnd.Dispose();
			};
			return;
		}
		Dialog_SystemYesNo dialogYN = Dialog_SystemYesNo.Open(message,true , true, false);
		dialogYN.DidYes += () => {
			dialogYN.Dispose();
			Buttons["Button_ReceiveOrder"].gameObject.SetActive(false);
			if(DidStart != null)
			{
				DidStart(this.QstInfo , (success) => {
					if(!success)
					{
						this.UpdateStateButton(this.QstInfo.QuestState);
					}
				});
			}
		};
		dialogYN.DidNo += () => {
			dialogYN.Dispose();
			this.UpdateStateButton(this.QstInfo.QuestState);
		};
	}

	/// <summary>
	/// The claim button is hidden at once to stop repeat claims. On success the list is refreshed
	/// before closing with m_isRemake set. HoldNewQuestCnt runs right away, without waiting for the
	/// result.
	/// </summary>
	private void onReward()
	{
		this.Buttons["Button_ReceiveReward"].gameObject.SetActive (false);
		if (DidReward != null) {
			DidReward (this.QstInfo , (success) => {
				if (success) {

					GameMng.Inst.ThisScene<SceneQuest>().RequestUpdateQuestList (delegate(bool obj) {
						
						m_isRemake = true;
						onClose();
					});
				} else {
					this.UpdateStateButton(this.QstInfo.QuestState);
				}
			});
		}
		GameMng.Inst.ThisScene<SceneQuest>().HoldNewQuestCnt();

	}

    /// <summary>
    /// Keeps one reward info window open at a time; the flag clears when that window is destroyed.
    /// </summary>
    bool m_isRewardOpen = false;
    private void onRewardInfo()
    {
        if(m_isRewardOpen == false)
        {
            m_isRewardOpen = true;
            UIRewardInfo wnd = UIRewardInfo.Open(this.QstInfo);
            wnd.m_OnDestroy += () =>
            {
                this.UpdateStateButton(this.QstInfo.QuestState);
                m_isRewardOpen = false;
            };
        }
    }

	private void onNoreceive()
	{
	}
}
