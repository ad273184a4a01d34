/*
 * Produces up to three label and count text pairs that describe a quest's goals for the detail
 * view. Non-mission quests take all three pairs from HuntSelectQuestInfoText. Missions fill at
 * most two pairs from their enemy and event clear counts and blank the third. Results are written
 * through ref parameters, so callers pass in the strings to be overwritten.
 */
using System;

public class QUIDetailAchievement {
    private QuestInfo m_QuestInfo;

    public QUIDetailAchievement(QuestInfo info) {
        this.m_QuestInfo = info;
    }

    public void GetText(ref string text1, ref string num1, ref string text2, ref string num2, ref string text3, ref string num3) {
        if(this.m_QuestInfo.Type != QuestDefine.EType.eMission) {
            this.GetHuntText(ref text1, ref num1, ref text2, ref num2, ref text3, ref num3);
        }
        else {
            this.GetMissionText(ref text1, ref num1, ref text2, ref num2);
            text3 = string.Empty;
            num3 = string.Empty;
        }
    }

    private void GetHuntText(ref string text1, ref string num1, ref string text2, ref string num2, ref string text3, ref string num3) {
        HuntSelectQuestInfoText huntText = new HuntSelectQuestInfoText(this.m_QuestInfo);
        text1 = huntText.Target1;
        num1 = huntText.TargetNum1;
        text2 = huntText.Target2;
        num2 = huntText.TargetNum2;
        text3 = huntText.Target3;
        num3 = huntText.TargetNum3;
    }

    private void GetMissionText(ref string text1, ref string num1, ref string text2, ref string num2) {
        int enemyNow = this.m_QuestInfo.GetClearEnemySum_Now();
        int eventNow = this.m_QuestInfo.GetClearEventSum_Now();
        int enemySum = this.m_QuestInfo.GetClearEnemySum();
        int eventSum = this.m_QuestInfo.GetClearEventSum();
        // A cleared mission shows its event count as full, so 2 of 3 events becomes 3/3. The enemy
        // count is left as reported.
        if(this.m_QuestInfo.QuestState == QuestDefine.EState.eClear) {
            eventNow = eventSum;
        }
        // Counts are formatted as now/total, so 4 of 10 enemies gives "4/10".
        string enemyText = enemyNow.ToString() + "/" + enemySum.ToString();
        string eventText = eventNow.ToString() + "/" + eventSum.ToString();
        // Only goals with a non-zero total are shown, and they are packed from the first pair.
        // With no enemies the event goal moves into pair one, and with neither goal every output
        // is empty.
        if(eventSum > 0 && enemySum > 0) {
            text1 = this.DeadManStr();
            num1 = enemyText;
            text2 = this.EventStr();
            num2 = eventText;
        }
        else if(enemySum > 0) {
            text1 = this.DeadManStr();
            num1 = enemyText;
            text2 = string.Empty;
            num2 = string.Empty;
        }
        else if(eventSum > 0) {
            text1 = this.EventStr();
            num1 = eventText;
            text2 = string.Empty;
            num2 = string.Empty;
        }
        else {
            text1 = string.Empty;
            num1 = string.Empty;
            text2 = string.Empty;
            num2 = string.Empty;
        }
    }

    /// <summary>
    /// The two labels come from localization keys, so wording changes belong in the localization
    /// data, not here.
    /// </summary>
    private string DeadManStr() {
        return Localization.Localize("MISSION_ACHIVE_00");
    }

    private string EventStr() {
        return Localization.Localize("MISSION_ACHIVE_01");
    }
}
