/*
 * Builds the quest-detail panel placed under a scroll pane. Open instantiates the prefab, parents
 * it and calls Init. Init wires button messages, shows only the action button matching the quest
 * state, fills labels and progress text through CUIQuestProgressText, and animates the panel in
 * with Dialog_DispAction. Button handlers confirm through a yes/no dialog and hand the quest to
 * the SceneCampaign. m_Scene is fetched only for isRoc quests, so it stays null otherwise. Dispose
 * speeds up the fade, and the fade-out's close callback destroys the object.
 */
using UnityEngine;
using System;

public class CUIQuestInfo : CUIBase
{
	public System.Action DidClose;
	
	// スクロールペイン直下に配置されるクエスト情報
	
	SceneCampaign m_Scene;
	CampaignQuestInfo	m_QuestInfo;
	
	UIButtonMessage m_BtnBreak;
	UIButtonMessage m_BtnAchieved;
	UIButtonMessage m_BtnGet;
	UIButtonMessage m_BtnOrder;
	UIButtonMessage m_BtnReStart;
	
	UILabel	m_UILabel_QuestName;
	UILabel m_UILabel_RequestCharaName;
	UILabel m_UILabel_Message;
    UILabel m_UILabel_Info_Message;

    /// <summary>
    /// Chooses between the solo layout, which has no contribution or rank, and the team layout in
    /// SetInfo.
    /// </summary>
    bool m_Single;

	/// <summary>
	/// Drives the show and fade-out animation of the "scale" child; its DidClose destroys this
	/// whole panel.
	/// </summary>
	Dialog_DispAction m_DispAction;
    
    //------------------------------------------------------
	public static CUIQuestInfo Open(GameObject parent, CampaignQuestInfo questInfo, bool isSingle)
	{
		GameObject go = Instantiate(MCSceneAssets.Load("Campaign/New/UI/Campaign_Quest_Info_Group")) as GameObject;

		ParentChild.MakeParentChild(parent, go);
		
		// The prefab already carries this component, so it is fetched here rather than added as in
		// the other campaign views.
		CUIQuestInfo prefab = go.GetComponent<CUIQuestInfo>();
		prefab.Init(questInfo, isSingle);
		
		return prefab;
	}
	
    public override void Dispose()
	{
		// Quarters the animation time so closing runs four times faster than opening, e.g. 0.4 s
		// becomes 0.1 s. FadeOut then ends in DidClose, which destroys the object.
		m_DispAction.AnimTime *= 0.25f;
		m_DispAction.FadeOut();
	}
	
	//------------------------------------------------------
	void Init(CampaignQuestInfo questInfo, bool isSingle)
	{
		// 親に座標が指定されていない
		transform.localPosition = new Vector3(0f,0f,-100f);
		// 襲撃クエストのみ
		if(questInfo.isRoc)
			m_Scene = GameMng.Inst.ThisScene<SceneCampaign>();
		
		// クエスト情報
		m_QuestInfo = questInfo;
		// Read by SetInfo below, so it must be set before SetInfo runs.
		m_Single = isSingle;
		// Close
		UtilBtn.AttachBtnMes(transform.FindChild("Button_X").gameObject, gameObject, "Btn_Close");
		
		// ボタン:中断
		m_BtnBreak = UtilBtn.AttachBtnMes(transform.FindChild("scale/Button_Break").gameObject, gameObject, "Button_Break");
		// ボタン:カード所持済
		m_BtnAchieved = UtilBtn.AttachBtnMes(transform.FindChild("scale/Button_Achieved").gameObject, gameObject, "Button_Achieved");
		// ボタン:カード受け取り
		m_BtnGet = UtilBtn.AttachBtnMes(transform.FindChild("scale/Button_Get").gameObject, gameObject, "Button_Get");
		// ボタン:依頼受注
		m_BtnOrder = UtilBtn.AttachBtnMes(transform.FindChild("scale/Button_Order").gameObject, gameObject, "Button_Order");
		// ボタン:再開
		m_BtnReStart = UtilBtn.AttachBtnMes(transform.FindChild("scale/Button_ReStart").gameObject, gameObject, "Button_ReStart");
		// ボタン:報酬一覧
		UtilBtn.AttachBtnMes(transform.FindChild("scale/Button_Reward").gameObject, gameObject, "Button_Reward");
		
		// 遷移させた画面のボタン表示を切り替える
		SetBtn();
		
		// クエスト依頼者情報初期化
		// ついでに、クエストアイコンも設定
		CharaIconLoadApply icon = transform.FindChild("scale/Icon_Dummy/Quest_Icon_Dummy").gameObject.AddComponent<CharaIconLoadApply>();
		// Configures the icon as a quest icon rather than the player's own character; hunt quests
		// get the hunt variant.
		icon.MY_CHARA = false;
		icon.QUEST_ICON = true;
		icon.QUEST_HUNT = questInfo.Type == QuestDefine.EType.eHunt;
		
		// 説明
		m_UILabel_QuestName = transform.FindChild("scale/Label_QuestNemu").gameObject.GetComponent<UILabel>();
		// These labels are cached before SetInfo, which writes to them without looking them up
		// again.
		m_UILabel_RequestCharaName = transform.FindChild("scale/Label_Irai").gameObject.GetComponent<UILabel>();
		m_UILabel_Message = transform.FindChild("scale/Label_Message").gameObject.GetComponent<UILabel>();
		m_UILabel_Info_Message = transform.FindChild("scale/Label_Info_Message").gameObject.GetComponent<UILabel>();


		// 難易度
		QUILevelStar star = transform.FindChild("scale").gameObject.AddComponent<QUILevelStar>();
		star.Init();
		star.SetStar(questInfo.Difficulty);
        // 情報初期化
		SetInfo();
		
		// 報酬一覧
		CUIRewardLabels labels = GetComponentInChildren<CUIRewardLabels>();
		labels.Init(questInfo);

		// Added after every label is filled. Open starts the show animation on the "scale" child,
		// and DidClose destroys the panel once a fade-out finishes.
		m_DispAction = gameObject.AddComponent<Dialog_DispAction>();
		m_DispAction.Init(transform.FindChild("scale").gameObject);
		m_DispAction.DidClose = ()=>{
			Destroy(gameObject);
		};
		m_DispAction.Open();
	}
	
	// ----------------------------------------------------
	/// <summary>
	/// ボタン初期化
	/// </summary>
	void SetBtn()
	{
		// Each listed state activates exactly one of the five action buttons and hides the other
		// four. A state not listed leaves the prefab's default visibility. The reward-list button
		// is not touched here.
		switch(m_QuestInfo.CampaignQuestState){
		case CampaignDefine.EQuestState.eOpen:	// 未受注
			m_BtnOrder.gameObject.SetActive(true);
			m_BtnBreak.gameObject.SetActive(false);
			m_BtnAchieved.gameObject.SetActive(false);
			m_BtnGet.gameObject.SetActive(false);
			m_BtnReStart.gameObject.SetActive(false);
			break;
		case CampaignDefine.EQuestState.eStart:	// 進行中
			m_BtnBreak.gameObject.SetActive(true);
			m_BtnOrder.gameObject.SetActive(false);
			m_BtnAchieved.gameObject.SetActive(false);
			m_BtnGet.gameObject.SetActive(false);
			m_BtnReStart.gameObject.SetActive(false);
			break;
		case CampaignDefine.EQuestState.eClear:	// 達成 ＆ 受け取り可能
			m_BtnGet.gameObject.SetActive(true);
			m_BtnBreak.gameObject.SetActive(false);
			m_BtnOrder.gameObject.SetActive(false);
			m_BtnAchieved.gameObject.SetActive(false);
			m_BtnReStart.gameObject.SetActive(false);
			break;
		// Reward already taken: only the Achieved button is shown.
		case CampaignDefine.EQuestState.eArchive:
			m_BtnAchieved.gameObject.SetActive(true);
			m_BtnGet.gameObject.SetActive(false);
			m_BtnBreak.gameObject.SetActive(false);
			m_BtnOrder.gameObject.SetActive(false);
			m_BtnReStart.gameObject.SetActive(false);
			break;
		// Suspended quests show only the Restart button.
		case CampaignDefine.EQuestState.eSuspend:
			m_BtnAchieved.gameObject.SetActive(false);
			m_BtnGet.gameObject.SetActive(false);
			m_BtnBreak.gameObject.SetActive(false);
			m_BtnOrder.gameObject.SetActive(false);
			m_BtnReStart.gameObject.SetActive(true);
			break;
		}
	}
	
	// ----------------------------------------------------
	/// <summary>
	/// 画面表示非表示を再設定
	/// </summary>
	void SetInfo()
	{
		// Id
		UILabel idLabel = transform.FindChild("scale/Label_QuestNum").gameObject.GetComponent<UILabel>();
		// Keeps the low 16 bits of the ID as four lowercase hex digits, e.g. ID 0x0001002A shows
		// "No 002a".
		idLabel.text = "No " + (m_QuestInfo.ID & 0xffff).ToString("x4");
		
		// クエスト名
		m_UILabel_QuestName.text = m_QuestInfo.Title;
		// 依頼者名
		m_UILabel_RequestCharaName.text = m_QuestInfo.ClientName1;
		// 依頼サブタイトル
        m_UILabel_Message.text = m_QuestInfo.ClientMes01;
		// 説明文
        m_UILabel_Info_Message.text = m_QuestInfo.QuestSummaryMes01;
        
        // 進捗計算クラス
        CUIQuestProgressText progress = new CUIQuestProgressText(m_QuestInfo);
		// 多人数の場合は貢献度
		if(m_Single){
			// Solo quests show achievement and progress but blank the contribution row with "-"
			// and hide the rank sprite. GetProgress is called without arguments, so both branches
			// show team-total counts.
			transform.FindChild("scale/Text_Kills").GetComponent<UILabel>().text = GetAchievementStr();
			transform.FindChild("scale/Label_Kills").GetComponent<UILabel>().text = progress.GetProgress();
		    transform.FindChild("scale/Text_Ontri").GetComponent<UILabel>().text = "-";
		    transform.FindChild("scale/Label_Ontri").GetComponent<UILabel>().text = string.Empty;
		    transform.FindChild("scale/Ontri_Rank/Rank_A").GetComponent<UISprite>().enabled = false;
		}
		else{
			transform.FindChild("scale/Text_Kills").GetComponent<UILabel>().text = GetAchievementStr();
			transform.FindChild("scale/Label_Kills").GetComponent<UILabel>().text = progress.GetProgress();
	        
	        // ランク計算用
			ZALDENEX.Net.Tm_campaign_quest_team_reward_list[] dataAry = ZALDENEXApp.SharedInstance.ParamManager
													.GetTmCampaignQuestTeamRewardList(GameMng.Inst.PlayerInfo.Campaign.TemplateID, m_QuestInfo.ID);
		    // The team layout fetches the reward table for this campaign template and quest. The
		    // rank computed from it completes the sprite name "lank_" + rank string.
		    transform.FindChild("scale/Text_Ontri").GetComponent<UILabel>().text = Localization.Localize("CAMPAIGN_QUEST_INFO_00");
		    // Shown as "mine/team", e.g. "12/40".
		    transform.FindChild("scale/Label_Ontri").GetComponent<UILabel>().text = progress.GetContribution();
			transform.FindChild("scale/Ontri_Rank/Rank_A").GetComponent<UISprite>().spriteName = "lank_" + progress.GetRank(dataAry);
		}
	}
	
	string GetAchievementStr()
	{
		return Localization.Localize("CAMPAIGN_QUEST_INFO_09");
	}

    ZALDENEX.Net.Tm_campaign_quest_team_reward_list GetRewardData(ZALDENEX.Net.Tm_campaign_quest_team_reward_list[] dataAry, int rank)
    {
		foreach(ZALDENEX.Net.Tm_campaign_quest_team_reward_list data in dataAry){
			if(data.rank == rank)
				return data;
		}
		return null;
	}

	string GetRewardName(ZALDENEX.Net.Tm_campaign_quest_team_reward_list data, int index)
	{
		if( index == 0)
			return PresentName.GetName(data.type_0, data.template_id_0) + GetRewardVal(data, index);
		else if( index == 1)
			return PresentName.GetName(data.type_1, data.template_id_1) + GetRewardVal(data, index);
		return string.Empty;
	}
	
	string GetRewardVal(ZALDENEX.Net.Tm_campaign_quest_team_reward_list data, int index)
	{
		if( index == 0)
			return GetRewardVal(data.type_0, data.value_0);
		else if( index == 1)
			return GetRewardVal(data.type_1, data.value_1);
		return string.Empty;
	}
	
	string GetRewardVal(int type, int val)
	{
		return " " + PresentName.GetQuantity(type, (type != 1) ? val : 1, -1);
	}
	
	// ----------------------------------------------------
	void CheckBtnBreak(System.Action didOK)
	{
		if(GameMng.Inst.PlayerInfo.Campaign.IsSingle)	// 単体
			CheckBtnDialog(didOK, Localization.Localize("SYSTEMPOP_CANPAIN_01"));
		else
			CheckBtnDialog(didOK, Localization.Localize("SYSTEMPOP_CANPAIN_02"));
	}
	
	void CheckBtnReStart(System.Action didOK)
	{
		if(GameMng.Inst.PlayerInfo.Campaign.IsSingle)	// 単体
			CheckBtnDialog(didOK, Localization.Localize("SYSTEMPOP_CANPAIN_03"));
		else
			CheckBtnDialog(didOK,  Localization.Localize("SYSTEMPOP_CANPAIN_04"));
	}
	
	void CheckBtnDialog(System.Action didOK, string msg)
	{
		// Yes closes the dialog first and then runs didOK; No only closes it.
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(msg, true, true, false);
		dialog.DidYes += ()=>{
			dialog.Dispose();
			didOK();
		};
		dialog.DidNo += ()=>{
			dialog.Dispose();
		};
	}

    //------------------------------------------------------
	/// <summary>
	/// 受注
	/// </summary>
	void Button_Order()
	{
		// Only one running quest per type is allowed. If the player already has one of this type,
		// an OK dialog naming the type is shown and nothing is ordered.
		CampaignQuestInfo active = GameMng.Inst.PlayerInfo.Campaign.GetActiveQuestByType(m_QuestInfo.Type);
		// タイプが同じながらクエストを受けているならエラー
		if(active != null){
			// Chooses the localized type name that is formatted into the error message.
			string key = m_QuestInfo.Type == QuestDefine.EType.eHunt ? "COMMON_QUEST_TYPE_HUNT" : "COMMON_QUEST_TYPE_MISSION";
			Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_QUEST_01", true, true, true);
			wnd.Format(Localization.Localize(key));
			wnd.DidOk += ()=>{
				wnd.Dispose();
			};
		}
		// クエストを受けていないので
		else{
			// The confirmation text depends on the quest type; on Yes the scene receives the
			// quest.
			CheckBtnDialog(()=>{
				m_Scene.RecieveQuest(m_QuestInfo);
			}, m_QuestInfo.Type == QuestDefine.EType.eHunt ? "CAMPAIGN_QUEST_START" : "CAMPAIGN_QUEST_START_MISSION");
		}
	}

	/// <summary>
	/// 中断
	/// </summary>
	void Button_Break()
	{
		// After confirmation, the scene suspends the quest.
		CheckBtnDialog(()=>{
			m_Scene.SuspendQuest(m_QuestInfo);
		}, "CAMPAIGN_QUEST_STOP");
	}
	
	/// <summary>
	/// 開始
	/// </summary>
	void Button_ReStart()
	{
		// Restarts through RecieveQuest, the same call as ordering, but without a confirmation
		// dialog.
		m_Scene.RecieveQuest(m_QuestInfo);
	}
	
	/// <summary>
	/// 報酬受け取り
	/// </summary>
	void Button_Get()
	{
		// Acts only when the scene was fetched in Init, which happens for isRoc quests.
		if(m_Scene != null)
			m_Scene.RecieveReward(m_QuestInfo);
	}
	
	/// <summary>
	/// 既に所持している
	/// </summary>
	void Button_Achieved()
	{
	}
    
    /// <summary>
	/// Close
	/// </summary>
	void Btn_Close()
	{
        // Returns to the quest list through the scene; for quests without isRoc the button does
        // nothing.
        if (m_Scene != null)
            m_Scene.ReturnQuestList();
	}

	// ----------------------------------------------------
	/// <summary>
	/// 報酬内容 確認
	/// </summary>
	void Button_Reward()
	{
	}
}
