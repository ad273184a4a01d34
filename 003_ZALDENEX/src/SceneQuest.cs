/*
 * Runs the quest menu scene as a step machine held in m_Step. Start loads the sub-quest table,
 * records the range of its occur_char values and initialises the UI manager. Update then moves
 * from loading to the tutorial or the front screen, and from the direction step into event
 * playback. Public methods called by the UI switch between the front screen, the normal or limited
 * list, and the detail view. Starting a quest or claiming its reward goes through server requests;
 * on success the step becomes eDirection, and Update later plays the start or end event before
 * returning to the list, or to home during the tutorial.
 */
using System;
using System.Collections;
using UnityEngine;

public class SceneQuest : SceneBase {
    private QUIMng m_UIMng;

    [SerializeField]
    private GameObject RootPanel;

    /// <summary>
    /// Step saved by SetNextScene so that a failed scene change can restore it.
    /// </summary>
    private SceneQuest.EStep m_RetStep;

    private SceneQuest.EStep m_Step;

    private SceneQuest.EQuestType m_QuestType;

    /// <summary>
    /// Set by the private ReceiveQuest and ReceiveReward, and read by Recieve to pick the start or
    /// end event.
    /// </summary>
    private SceneQuest.EReceive m_Receive;

    private QuestInfo m_QuestInfo;

    /// <summary>
    /// Quest opened by SetDetail. SetList reads it when leaving the detail view to mark a new quest
    /// as read.
    /// </summary>
    private QuestInfo m_DetailQuestInfo;

    /// <summary>
    /// New-quest count captured by HoldNewQuestCnt. CheckNewQuest compares the current count
    /// against it after a reward.
    /// </summary>
    private int m_NewQuestCnt;

    private ZALDENEX.Net.Tm_quest_list[] m_subQuestList;

    /// <summary>
    /// Smallest and largest occur_char across all sub-quests, computed in Start. Both stay -1 if
    /// the table is empty.
    /// </summary>
    private int m_subQuestOccurCharCodeMin = -1;

    private int m_subQuestOccurCharCodeMax = -1;

    private EventStage m_eventStage;

    /// <summary>
    /// Keeps Update idle until Start has wired up the UI manager.
    /// </summary>
    private bool m_bInitEnd;

    public SceneQuest() {
        m_Step = SceneQuest.EStep.eList;
    }

    private void Start() {
        TutorialMng.Inst.Mission.Init();
        m_eventStage = EventStage.Create(RootPanel);
        m_Step = SceneQuest.EStep.eLoadWait;
        m_subQuestList = ZALDENEXApp.SharedInstance.ParamManager.GetTmSubQuestAllList();
        int i;
        for(i = 0; i < m_subQuestList.Length; i++) {
            // The 0 > min test seeds the minimum from the first entry while it is still -1. For
            // example, occur_char values 30, 12 and 45 give a min of 12 and a max of 45.
            if(m_subQuestList[i].occur_char < m_subQuestOccurCharCodeMin || 0 > m_subQuestOccurCharCodeMin) {
                m_subQuestOccurCharCodeMin = m_subQuestList[i].occur_char;
            }
            if(m_subQuestList[i].occur_char > m_subQuestOccurCharCodeMax) {
                m_subQuestOccurCharCodeMax = m_subQuestList[i].occur_char;
            }
        }
        m_UIMng = RootPanel.GetComponent<QUIMng>();
        m_UIMng.Init(this);
        m_bInitEnd = true;
        m_UIMng.PlayFirstViewAnim();
        AppMng.Inst.ManualFadeInAndLoadingL();
    }

    private void Update() {
        if(!m_bInitEnd || m_UIMng == null) {
            return;
        }
        switch(m_Step) {
        case SceneQuest.EStep.eLoadWait: {
                // This case runs once, because every branch below changes the step.
                m_QuestType = SceneQuest.EQuestType.eNornal;
                // The Android back key routes to BtnReturn, the same handler as the back button
                // linked below.
                AndroidHardButton hardButton = base.transform.gameObject.AddComponent<AndroidHardButton>();
                hardButton.DidBack += new Action(() => {
                    BtnReturn();
                });
                hardButton.Back_LinkObject = GameObject.Find("Button_Back");
                // During the tutorial, a player past the second prologue event gets the tutorial
                // step. Otherwise the front screen opens and runs the disposed-quest check.
                if(!TutorialMng.Inst.IsEnd) {
                    if(TutorialMng.Inst.IsDone(TutorialDefine.ETutorialEvent.ePrologue2)) {
                        m_UIMng.Display(true);
                        m_Step = SceneQuest.EStep.eTutorial;
                    }
                    else {
                        m_UIMng.SetFront(new Action(() => {
                            QuestMng.Inst.DisposedMng.CheckDisposed(null);
                        }));
                        m_Step = SceneQuest.EStep.eFront;
                    }
                    m_UIMng.SetInfoBar(true);
                }
                else {
                    m_UIMng.SetFront(new Action(() => {
                        QuestMng.Inst.DisposedMng.CheckDisposed(null);
                    }));
                    m_Step = SceneQuest.EStep.eFront;
                }
                break;
            }
        case SceneQuest.EStep.eTutorial: {
                if(m_UIMng.IsTutorialEnd()) {
                    // The step changes right after sending, so the next frame does not send the
                    // increment again. The callback closes the tutorial UI and opens the front
                    // screen.
                    TutorialMng.Inst.RequestPlayerIncrementTutorialEx(new Action(() => {
                        TutorialMng.Inst.Mission.Done();
                        TutorialMng.Inst.TutorialValidButton();
                        m_UIMng.SetFront(null);
                        m_UIMng.SetInfoBar(false);
                        m_UIMng.Display(false);
                        AdXCtrl.TutorialClear();
                        m_Step = SceneQuest.EStep.eFront;
                    }));
                    m_Step = SceneQuest.EStep.eFront;
                }
                break;
            }
        case SceneQuest.EStep.eDirection: {
                // Polled every frame. Once the UI direction finishes, Recieve plays the start or
                // end event.
                if(m_UIMng.IsDirectionEnd()) {
                    this.Recieve();
                }
                break;
            }
        }
    }

    public void QuestList(bool isLimited, bool dispReset = true, bool remake = true) {
        this.m_QuestType = SceneQuest.EQuestType.eNornal;
        if(isLimited) {
            this.m_QuestType = SceneQuest.EQuestType.eLimited;
        }
        // From the front screen, the switch is wrapped in a 0.3 s fade out and in. From any other
        // step the list is shown directly.
        if(this.m_Step == SceneQuest.EStep.eFront) {
            GraphicsMng.Inst.Fade.OutIn(new Action(() => {
                this.SetList(remake, null, dispReset, false);
            }), 0.3f, 0.3f);
        }
        else {
            this.SetList(remake, null, dispReset, false);
        }
    }

    /// <summary>
    /// Dialog-key variant: it skips the fade and asks SetList to attach CheckLimittedQuest when the
    /// list is limited.
    /// </summary>
    public void QuestList(bool isLimited, bool remake, string dialogKey) {
        this.m_QuestType = SceneQuest.EQuestType.eNornal;
        if(isLimited) {
            this.m_QuestType = SceneQuest.EQuestType.eLimited;
        }
        this.SetList(remake, dialogKey, false, true);
    }

    public void QuestDetail(QuestInfo questInfo) {
        this.m_QuestType = SceneQuest.EQuestType.eNornal;
        if(questInfo.isLimitedQuest) {
            this.m_QuestType = SceneQuest.EQuestType.eLimited;
        }
        this.SetDetail(questInfo);
    }

    /// <summary>
    /// Refreshes the quest list from the server. It stays on the limited list if limited quests are
    /// still enabled, and otherwise fades back to the front screen. The request's success flag is
    /// not consulted.
    /// </summary>
    public void CheckLimittedQuest() {
        ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList(new Action<bool>((bool obj) => {
            if(GameMng.Inst.QuestMng.QuestInfoMng.IsEnableLimitQuest()) {
                this.m_Step = SceneQuest.EStep.eLimitList;
                this.m_UIMng.SetLimitList(true, null, false, null);
                return;
            }
            GraphicsMng.Inst.Fade.Out(0.3f);
            FadeCtrl fade = GraphicsMng.Inst.Fade;
            // The handler is appended to the fade's DidEnd, so the front screen is set only after
            // the 0.3 s fade out, and then the fade comes back in.
            fade.DidEnd = (Action) Delegate.Combine(fade.DidEnd, new Action(() => {
                this.m_Step = SceneQuest.EStep.eFront;
                this.m_UIMng.SetFront(new Action(() => {
                    QuestMng.Inst.DisposedMng.CheckDisposed(null);
                }));
                GraphicsMng.Inst.Fade.In(0.3f);
            }));
        }), false);
    }

    public void ReceiveQuest(QuestInfo questInfo, Action<bool> didEnd = null) {
        // The UI stays locked while the request is pending. It is unlocked here only on failure;
        // after success, the event playback in Recieve unlocks it.
        this.m_UIMng.Lock(true);
        // Mission quests reset and save their local mission data before the start request is sent.
        if(questInfo.Type == QuestDefine.EType.eMission) {
            MissionData missionData = ZALDENEXApp.SharedInstance.LocalData.GameData.Get<MissionData>();
            missionData.InitMission(false);
            ZALDENEXApp.SharedInstance.LocalData.GameData.Set<MissionData>(missionData);
            ZALDENEXApp.SharedInstance.LocalData.WriteToGameData();
        }
        this.m_QuestInfo = questInfo;
        QuestInfoMng.Inst.UpdateQuestID = questInfo.ID;
        ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestStart(questInfo.ID, new Action<bool, bool>((bool success, bool isOutofDate) => {
            if(success) {
                // During the tutorial the tutorial counter is advanced first, and the scene enters
                // the direction step only after that request returns.
                if(!TutorialMng.Inst.IsEnd) {
                    TutorialMng.Inst.RequestPlayerIncrementTutorial(new Action(() => {
                        TutorialMng.Inst.Mission.SetMissionState();
                        this.ReceiveQuest();
                    }));
                }
                else {
                    this.ReceiveQuest();
                }
                QuestMng.Inst.QuestInfoMng.setResetProgressInfo(true);
            }
            else {
                this.m_UIMng.Lock(false);
                // An out-of-date quest triggers a list refresh, followed by CheckLimittedQuest.
                if(isOutofDate) {
                    this.RequestUpdateQuestList(new Action<bool>((bool success2) => {
                        this.CheckLimittedQuest();
                    }));
                }
            }
            // didEnd receives the request's success flag as soon as the response arrives, not
            // after the event playback.
            if(didEnd != null) {
                didEnd(success);
            }
        }));
    }

    /// <summary>
    /// On failure the UI is unlocked. If reload is set, the list is refreshed and didEnd is handed
    /// on, so didEnd gets true once the refresh succeeds. On success the parameterless refresh
    /// leads into the reward direction, and didEnd is not called.
    /// </summary>
    private void GainReward(QuestInfo questInfo, Action<bool> didEnd = null) {
        this.m_QuestInfo = questInfo;
        QuestInfoMng.Inst.UpdateQuestID = questInfo.ID;
        ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGainBonus(questInfo.ID, new Action<bool, bool>((bool success, bool reload) => {
            if(!success) {
                this.m_UIMng.Lock(false);
                if(reload) {
                    this.RequestUpdateQuestList(didEnd);
                    return;
                }
                if(didEnd != null) {
                    didEnd(false);
                }
                return;
            }
            this.RequestUpdateQuestList();
        }));
    }

    /// <summary>
    /// Repeats the list request until it succeeds. Each failure goes through ConnectRetryCheck,
    /// whose callback reissues the request whatever its flag, so didEnd only ever receives true.
    /// </summary>
    public void RequestUpdateQuestList(Action<bool> didEnd) {
        ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList(new Action<bool>((bool success) => {
            if(success) {
                if(didEnd != null) {
                    didEnd(true);
                }
                return;
            }
            ZALDENEXApp.SharedInstance.ConnectRetryCheck(new Action<bool>((bool obj) => {
                this.RequestUpdateQuestList(didEnd);
            }));
        }), false);
    }

    /// <summary>
    /// Same retry loop as the public overload, but success enters the reward direction step.
    /// </summary>
    private void RequestUpdateQuestList() {
        ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList(new Action<bool>((bool success) => {
            if(success) {
                this.ReceiveReward();
                return;
            }
            ZALDENEXApp.SharedInstance.ConnectRetryCheck(new Action<bool>((bool obj) => {
                this.RequestUpdateQuestList();
            }));
        }), false);
    }

    public void ReceiveReward(QuestInfo questInfo, Action<bool> didEnd = null) {
        this.m_UIMng.Lock(true);
        // Outside the tutorial, or when the dungeon-clear revision check is false, the reward is
        // claimed at once. Otherwise the tutorial is advanced first, and a failed advance unlocks
        // the UI and reports false.
        if(TutorialMng.Inst.IsEnd || !TutorialMng.Inst.IsRevision(TutorialDefine.ETutorialRivision.eDungeonClear)) {
            this.GainReward(questInfo, didEnd);
        }
        else {
            ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial(new Action<bool>((bool success) => {
                if(!success) {
                    this.m_UIMng.Lock(false);
                    if(didEnd != null) {
                        didEnd(success);
                    }
                    return;
                }
                TutorialMng.Inst.Mission.SetMissionState();
                this.GainReward(questInfo, didEnd);
            }));
        }
    }

    public void InvalidDispIconOrder() {
        this.m_UIMng.DispIconOrder(false);
    }

    public void ValidDispIconOrder() {
        this.m_UIMng.DispIconOrder(true);
    }

    /// <summary>
    /// Call this before claiming a reward, so that CheckNewQuest can detect quests the reward
    /// added.
    /// </summary>
    public void HoldNewQuestCnt() {
        this.m_NewQuestCnt = QuestInfoMng.Inst.GetNewQuestIDAry().Count;
    }

    /// <summary>
    /// Counts distinct sub-quests that can be triggered from the scenario's event rooms and have no
    /// quest info yet. Each room's event_id and after_event_id are checked, and foundIDs keeps the
    /// IDs already counted, so two rooms that both lead to quest 5 count once.
    /// </summary>
    public int getSubQuestCount(int scenarioID) {
        ZALDENEX.Net.Tm_mission_event_room_list[] roomList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomAllListByScenarioID(scenarioID);
        ArrayList foundIDs = new ArrayList();
        int count = 0;
        for(int room = 0; room < roomList.Length; room++) {
            int questID = this.checkSubQuest(roomList[room].event_id);
            if(questID != -1) {
                int j = 0;
                while(j < foundIDs.Count) {
                    if(questID == (int) foundIDs[j]) {
                        break;
                    }
                    j++;
                }
                if(j == foundIDs.Count) {
                    count++;
                    foundIDs.Add(questID);
                }
            }
            questID = this.checkSubQuest(roomList[room].after_event_id);
            if(questID != -1) {
                int k = 0;
                while(k < foundIDs.Count) {
                    if(questID == (int) foundIDs[k]) {
                        break;
                    }
                    k++;
                }
                if(k == foundIDs.Count) {
                    count++;
                    foundIDs.Add(questID);
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the template ID of the first sub-quest whose occur_char equals eventID and that has
    /// no quest info yet, or -1. Event IDs outside the cached min and max return -1 without
    /// scanning the table.
    /// </summary>
    private int checkSubQuest(int eventID) {
        int i;
        if(eventID >= this.m_subQuestOccurCharCodeMin && eventID <= this.m_subQuestOccurCharCodeMax) {
            for(i = 0; i < this.m_subQuestList.Length; i++) {
                if(this.m_subQuestList[i].occur_char == eventID && QuestMng.Inst.QuestInfoMng.GetQuestInfo(this.m_subQuestList[i].quest_template_id) == null) {
                    return this.m_subQuestList[i].quest_template_id;
                }
            }
        }
        return -1;
    }

    private void SetList(bool remake, string dialogKey = null, bool dispReset = false, bool isReqQuestList = false) {
        // When leaving a detail view, a quest still marked new is first reported as read, and the
        // list opens only after that request succeeds. If it fails, the scene falls back to the
        // front screen.
        if(this.m_Step == SceneQuest.EStep.eDetail || this.m_Step == SceneQuest.EStep.eLimitDetail) {
            if(this.m_DetailQuestInfo.QuestState == QuestDefine.EState.eNew) {
                QuestInfoMng.Inst.UpdateQuestID = this.m_DetailQuestInfo.ID;
                ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestRead(new int[1] {
                    this.m_DetailQuestInfo.ID
                }, new Action<bool>((bool success) => {
                    if(success) {
                        switch(this.m_QuestType) {
                        case SceneQuest.EQuestType.eNornal:
                            this.m_Step = SceneQuest.EStep.eList;
                            // The normal list is built by a coroutine running on this scene.
                            base.StartCoroutine(this.m_UIMng.SetList(remake, dialogKey, dispReset));
                            break;
                        case SceneQuest.EQuestType.eLimited:
                            this.m_Step = SceneQuest.EStep.eLimitList;
                            // isReqQuestList passes CheckLimittedQuest to the limited list as its
                            // callback.
                            if(!isReqQuestList) {
                                this.m_UIMng.SetLimitList(remake, dialogKey, dispReset, null);
                            }
                            else {
                                this.m_UIMng.SetLimitList(remake, dialogKey, dispReset, new Action(this.CheckLimittedQuest));
                            }
                            break;
                        }
                    }
                    else if(this.m_Step != SceneQuest.EStep.eFront) {
                        this.m_UIMng.SetFront(null);
                        this.m_Step = SceneQuest.EStep.eFront;
                    }
                }));
                return;
            }
            switch(this.m_QuestType) {
            case SceneQuest.EQuestType.eNornal:
                this.m_Step = SceneQuest.EStep.eList;
                base.StartCoroutine(this.m_UIMng.SetList(remake, dialogKey, dispReset));
                break;
            case SceneQuest.EQuestType.eLimited:
                this.m_Step = SceneQuest.EStep.eLimitList;
                if(!isReqQuestList) {
                    this.m_UIMng.SetLimitList(remake, dialogKey, dispReset, null);
                }
                else {
                    this.m_UIMng.SetLimitList(remake, dialogKey, dispReset, new Action(this.CheckLimittedQuest));
                }
                break;
            }
        }
        else {
            if(this.m_Step != SceneQuest.EStep.eList || this.m_Step != SceneQuest.EStep.eLimitList) {
                switch(this.m_QuestType) {
                case SceneQuest.EQuestType.eNornal:
                    this.m_Step = SceneQuest.EStep.eList;
                    base.StartCoroutine(this.m_UIMng.SetList(remake, dialogKey, dispReset));
                    break;
                case SceneQuest.EQuestType.eLimited:
                    this.m_Step = SceneQuest.EStep.eLimitList;
                    if(!isReqQuestList) {
                        this.m_UIMng.SetLimitList(remake, dialogKey, dispReset, null);
                    }
                    else {
                        this.m_UIMng.SetLimitList(remake, dialogKey, dispReset, new Action(this.CheckLimittedQuest));
                    }
                    break;
                }
            }
            // During the tutorial, the list view hides the quest icon and shows the touch prompt
            // and the info bar.
            if(!TutorialMng.Inst.IsEnd) {
                this.m_UIMng.DispIconQuest(false);
                this.m_UIMng.DispTouchQuest(true);
                this.m_UIMng.SetInfoBar(true);
            }
        }
    }

    /// <summary>
    /// Does nothing while already in detail, so a second open does not replace the stored quest.
    /// </summary>
    private void SetDetail(QuestInfo questInfo) {
        if(this.m_Step != SceneQuest.EStep.eDetail) {
            this.m_Step = SceneQuest.EStep.eDetail;
            this.m_DetailQuestInfo = questInfo;
            this.m_UIMng.SetDetail(questInfo);
            if(!TutorialMng.Inst.IsEnd) {
                this.m_UIMng.DispTouchQuest(false);
                this.m_UIMng.DispIconOrder(true);
                this.m_UIMng.SetInfoBar(true);
            }
        }
    }

    /// <summary>
    /// On the front screen, back goes home after CheckNextScene; on either list it fades back to
    /// the front screen. Every other step ignores back.
    /// </summary>
    private void BtnReturn() {
        switch(this.m_Step) {
        case SceneQuest.EStep.eFront: {
            this.CheckNextScene(new Action(() => {
                this.SetNextScene(Define.EScene.eHome);
            }));
            break;
        }
        case SceneQuest.EStep.eList:
        case SceneQuest.EStep.eLimitList: {
            GraphicsMng.Inst.Fade.OutIn(new Action(() => {
                this.m_UIMng.SetFront(new Action(() => {
                    QuestMng.Inst.DisposedMng.CheckDisposed(null);
                }));
                this.m_Step = SceneQuest.EStep.eFront;
            }), 0.3f, 0.3f);
            break;
        }
        }
    }

    /// <summary>
    /// Sets eEnd so that back input is ignored while the scene changes, and restores the saved step
    /// if the change fails. During the tutorial a failure also offers a retry, which calls this
    /// again on success.
    /// </summary>
    private void SetNextScene(Define.EScene scene) {
        this.m_RetStep = this.m_Step;
        this.m_Step = SceneQuest.EStep.eEnd;
        AppMng.Inst.SetNextSceneEx(scene, new Action<bool>((bool success) => {
            if(!TutorialMng.Inst.IsEnd && !success) {
                ZALDENEXApp.SharedInstance.ConnectRetryCheck(new Action<bool>((bool success2) => {
                    if(success2) {
                        this.SetNextScene(scene);
                    }
                }));
            }
            if(!success) {
                this.m_Step = this.m_RetStep;
            }
        }), 0.3f, 0.1f, 0.3f);
    }

    /// <summary>
    /// Plays the start event for an accepted quest, or the end event for a reward, with a jingle
    /// and a start or completion popup. When the popup closes, tutorial players go home; everyone
    /// else gets the rebuilt list and an unlocked UI. The step is set to eEvent first, so Update
    /// stops calling this.
    /// </summary>
    private void Recieve() {
        switch(this.m_Receive) {
        case SceneQuest.EReceive.eQuest: {
            this.m_Step = SceneQuest.EStep.eEvent;
            this.m_UIMng.StartEvent(this.m_QuestInfo.StartEventID, new Action(() => {
                SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0004);
                UIQuestStart questStart = UIQuestStart.Open(this.m_QuestInfo);
                questStart.DidEnd = new Action(() => {
                    this.m_UIMng.CloseEvent();
                    if(!TutorialMng.Inst.IsEnd) {
                        this.SetNextScene(Define.EScene.eHome);
                    }
                    else {
                        this.SetList(true, null, false, true);
                        this.m_UIMng.Lock(false);
                    }
                });
            }));
            break;
        }
        case SceneQuest.EReceive.eReward: {
            this.m_Step = SceneQuest.EStep.eEvent;
            this.m_UIMng.StartEvent(this.m_QuestInfo.EndEventID, new Action(() => {
                SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0005);
                UIQuestComplete questComplete = UIQuestComplete.Open(this.m_QuestInfo);
                questComplete.DidEnd = new Action(() => {
                    // Any fame level-up is shown before the event closes. The list then opens with
                    // the new-quest dialog if CheckNewQuest returns a key.
                    this.m_UIMng.ReserveFameLvUp(new Action(() => {
                        this.m_UIMng.CloseEvent();
                        if(!TutorialMng.Inst.IsEnd) {
                            this.SetNextScene(Define.EScene.eHome);
                            return;
                        }
                        this.SetList(true, this.CheckNewQuest(), false, false);
                        this.m_UIMng.Lock(false);
                    }));
                });
            }));
            break;
        }
        }
    }

    /// <summary>
    /// Starts the quest locally and enters eDirection. The skip button is enabled only once the
    /// tutorial is over.
    /// </summary>
    private void ReceiveQuest() {
        this.m_Receive = SceneQuest.EReceive.eQuest;
        this.m_eventStage.IsSkipButtonEnabled = TutorialMng.Inst.IsEnd;
        QuestMng.Inst.StartQuest(this.m_QuestInfo);
        this.m_UIMng.Lock(true);
        this.m_Step = SceneQuest.EStep.eDirection;
    }

    private void ReceiveReward() {
        this.m_Receive = SceneQuest.EReceive.eReward;
        this.m_eventStage.IsSkipButtonEnabled = TutorialMng.Inst.IsEnd;
        this.m_Step = SceneQuest.EStep.eDirection;
    }

    private string CheckNewQuest() {
        string dialogKey;
        // A dialog key is returned only if the new-quest count grew since HoldNewQuestCnt, for
        // example from 2 held to 3 now.
        if(this.m_NewQuestCnt >= QuestInfoMng.Inst.GetNewQuestIDAry().Count) {
            dialogKey = null;
        }
        else {
            dialogKey = "SYSTEMPOP_QUEST_04";
        }
        return dialogKey;
    }

    public void ResetScale(bool isLimited) {
        this.m_UIMng.ResetScale(isLimited);
    }

    private enum EQuestType {
        eNornal,
        eLimited
    }

    private enum EReceive {
        eQuest,
        eReward
    }

    private enum EStep {
        eLoadWait,
        eTutorial,
        eFront,
        eList,
        eDetail,
        eLimitList,
        eLimitDetail,
        eDirection,
        eEvent,
        eEnd
    }
}
