/*
 * Represents one row of the trade list. Init stores a TradeListInfo, loads the partner's avatar
 * icon, picks the new or detail mark and fills the name and status labels from the trade state.
 * Update re-formats the status every frame so its remaining-time figures stay current, and turns
 * itself off once the trade is cancelled, timed out or finished. SetRead swaps the mark after the
 * list has marked the trade read, and onEnter raises DidEnter for the list to handle.
 */
using UnityEngine;

public class UIAcPanelTrade : MCView
{
    public System.Action DidEnter;

    [SerializeField]
    private PSP2CursorBase cursor;
    [SerializeField]
    private GameObject infoIconAnchor;

    private TradeListInfo m_Info;
    public TradeListInfo Info { get { return m_Info; } }

    public void Init(TradeListInfo info)
    {
        InitInternalSprite();
        InitInternalLabel(false);
        m_Info = info;

        // A null info leaves the labels and sprites as the prefab had them, and Update then does
        // nothing.
        if (Info == null) return;

        AvatarInfo avatar = AvatarInfo.GetInfoByID(info.IconId);
        CharaIconLoadApply com = GetComponentInChildren<CharaIconLoadApply>();
        com.CHARA_NO = avatar.No;
        com.MY_CHARA = false;

        Sprites["Mark_Detail"].gameObject.SetActive(!info.isNew);
        Sprites["Mark_New"].gameObject.SetActive(info.isNew);

        SetPlayer();
        SetStatus();
    }

    public void SetRead()
    {
        Sprites["Mark_Detail"].gameObject.SetActive(true);
        Sprites["Mark_New"].gameObject.SetActive(false);
    }

    private void SetPlayer()
    {
        string self = GameMng.Inst.PlayerInfo.Name;
        // The arrow points from sender to receiver. With the player named "A" and the partner "B",
        // eSend and eResend show "A→B", eRecieve and eRerecieve show "B→A", and the finished
        // states show only "B".
        switch(Info.State)
        {
            case TradeListInfo.EState.eSend:
            case TradeListInfo.EState.eResend:
                Labels["Label_Name"].text = self + "→" + Info.PlayerName;
                break;
            case TradeListInfo.EState.eRecieve:
            case TradeListInfo.EState.eRerecieve:
                Labels["Label_Name"].text = Info.PlayerName + "→" + self;
                break;
            case TradeListInfo.EState.eCancel:
            case TradeListInfo.EState.eTimeOut:
            case TradeListInfo.EState.eEnd:
                Labels["Label_Name"].text = Info.PlayerName;
                break;
            default:
            case TradeListInfo.EState.eNone:
                Labels["Label_Name"].text = string.Empty;
                break;
        }
    }

    private void SetStatus()
    {
        string STR = string.Empty;

        switch (Info.State)
        {
            case TradeListInfo.EState.eSend:
                STR = "ACCESS_WINDOW_SUBJECT_07";
                break;
            case TradeListInfo.EState.eResend:
                STR = "ACCESS_WINDOW_SUBJECT_08";
                break;
            case TradeListInfo.EState.eRecieve:
                STR = "ACCESS_WINDOW_SUBJECT_02";
                break;
            case TradeListInfo.EState.eRerecieve:
                STR = "ACCESS_WINDOW_SUBJECT_03";
                break;
            case TradeListInfo.EState.eCancel:
                STR = "ACCESS_WINDOW_SUBJECT_04";
                break;
            case TradeListInfo.EState.eTimeOut:
                STR = "ACCESS_WINDOW_SUBJECT_06";
                break;
            case TradeListInfo.EState.eEnd:
                STR = "ACCESS_WINDOW_SUBJECT_05";
                break;
            default:
                Labels["Label_Status"].text = string.Empty;
                return;
        }

        // The localized text takes the remaining days, hours, minutes and seconds as format
        // arguments {0} to {3}, in that order.
        string status =
            string.Format(Localization.Localize(STR), Info.Limit.RestDay, Info.Limit.RestHour, Info.Limit.RestMin, Info.Limit.RestSec);

        Labels["Label_Status"].text = status;
    }

    private void Update()
    {
        if (Info == null) return;

        switch (Info.State)
        {
            case TradeListInfo.EState.eCancel:
            case TradeListInfo.EState.eTimeOut:
            case TradeListInfo.EState.eEnd:
                // Disabling stops Update, so the status label keeps the last text written and is
                // no longer refreshed.
                enabled = false;
                break;
            default:
                SetStatus();
                break;
        }
    }


    private void onEnter()
    {
        if (DidEnter != null) DidEnter();
    }
}
