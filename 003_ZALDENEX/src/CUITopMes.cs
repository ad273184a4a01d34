/*
 * Shows the campaign guide's message for a top-screen state through EventStage, with the campaign
 * tutorial as a gate. Init must run first to capture EventStage.Inst. Open creates a CUITutorial
 * and gives it a callback. If the tutorial was already complete when it was opened, the callback
 * disposes it and opens the message for the given state. If the tutorial has just been shown, the
 * callback only disposes it. Close closes the EventStage.
 */
using System;
using UnityEngine;
using ZALDENEX;

public class CUITopMes
{
    private EventStage m_EventStage;

    public void Init()
    {
        m_EventStage = EventStage.Inst;
    }

    public enum EMes
    {
        eRegister,
        eTeamMaching_PreRegister,
        eTeamMaching_Open,
        eJoin,
        eCampaignClose,
        eMax

    };

    // チュートリアルありバージョン
    public void Open(EMes mes)
    {
        CUITutorial iCUITutorial = CUITutorial.Open();
        // Set right after CUITutorial.Open returns; the tutorial calls it from a later Update.
        iCUITutorial.DidEnd = () =>
        {
            // チュートリアルを表示した直後は、イベントを表示しない。
            if (iCUITutorial.IsEndTutorial == false)
            {
                iCUITutorial.Dispose();
            }
            else
            {
                iCUITutorial.Dispose();

                // Touch is disabled before the message opens.
                m_EventStage.SetTouchEnable(false);
                switch (mes)
                {
                    case EMes.eRegister:
                        OpenEvent("CAMPAIGN_QUEST_EVENT_00");
                        break;

                    case EMes.eTeamMaching_PreRegister:
                        // The pre-register and join messages go through the date overload with the
                        // campaign start or end time.
                        OpenEvent("CAMPAIGN_QUEST_EVENT_01", GameMng.Inst.PlayerInfo.Campaign.StartDateTime);
                        break;

                    case EMes.eTeamMaching_Open:
                        OpenEvent("CAMPAIGN_QUEST_EVENT_02");
                        break;

                    case EMes.eJoin:
                        OpenEvent("CAMPAIGN_QUEST_EVENT_03", GameMng.Inst.PlayerInfo.Campaign.EndDateTime);
                        break;

                    case EMes.eCampaignClose:
                        OpenEvent("CAMPAIGN_QUEST_EVENT_04");
                        break;
                }
            }
        };
    }

    public void Close()
    {
        m_EventStage.Close(false);
    }

    /// <summary>
    /// One-line message with the icon name key, shown on the left.
    /// </summary>
    private void OpenEvent(string mesKey)
    {
        m_EventStage.Open(new EventSimpleInfo(
                    "ICON_NAME_0f000031",
                    mesKey,
                    string.Empty,
                    false,
                    1,
                    EventStageDefine.EPos.eLeft),
                true);
    }

    private void OpenEvent(string mesKey, System.UInt64 date)
    {
        // The format receives month, day, two-digit hour and two-digit minute, e.g. 3 May 09:05
        // gives 5, 3, "09", "05".
        DateTime dt = UnixTimeHelper.GetDateTimeJST(date);
        m_EventStage.Open(new EventSimpleInfo(
                    new string[] { Localization.Localize("ICON_NAME_0f000031") },
                    new string[] {
                    string.Format(
                        Localization.Localize(mesKey),
                        dt.Month,
                        dt.Day,
                        dt.ToString("HH"),
                        dt.ToString("mm"))
                    },
                    new bool[] { false },
                    new int[] { 31 },
                    new EventStageDefine.EPos[1]),
                true);
    }
}
