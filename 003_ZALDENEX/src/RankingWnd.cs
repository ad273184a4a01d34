/*
 * Colosseum ranking window that lists one page of ranking rows for the current or previous arena,
 * per league. One window object is kept in a static field: Load creates it once with a fixed set
 * of RankingListPanel rows, and Open shows it with the current ranking, the default league and
 * page 1. Every navigation goes through DisplayUpdate. It either asks ColosseumMng for a page and
 * refreshes the rows in the callback, or shows a closed message. Dispose starts the close
 * animation, and its callback runs Destroy, which hides the window.
 */
using UnityEngine;
using ZALDENEX.Net;
using System;
using System.Linq;
using System.Collections.Generic;

public class RankingWnd : MCView, IDisposable
{
    /// <summary>
    /// Raised once from Destroy and then cleared, so a listener has to subscribe again after each
    /// Open.
    /// </summary>
    public event Action DidClose;
    public Action<ZMESendSortMessage> DidSelect;

    /// <summary>
    /// Makes Dispose start the close animation only once per Show. Show resets it to false.
    /// </summary>
    private bool m_isClose = false;

    [SerializeField]
    private UIButtonMessage buttonClose;

    [SerializeField]
    private UIButtonMessage buttonMyRank;

    [SerializeField]
    private UIButtonMessage buttonLeagueSelect;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private UIPanel rankingListPanel;

    [SerializeField]
    private UIDraggablePanel draggablePanel;

    [SerializeField]
    private GameObject panelCloseMessage;

    [SerializeField]
    private GameObject buttonCurrentRanking;

    [SerializeField]
    private GameObject buttonBeforeRanking;

    [SerializeField]
    private UILabel labelUpdataTips;

    [SerializeField]
    private UILabel labelCloseMessage;

    [SerializeField]
    private UILabel lableLeagueSelect;

    /// <summary>
    /// Static, so the same window object is used by every Open. Open calls Load only while this is
    /// null.
    /// </summary>
    private static GameObject windowObject = null;

    private bool isCurrentRanking = true;

    private List<RankingListPanel> rankingList = new List<RankingListPanel>();

    private int displayTemplateId;
    /// <summary>
    /// -1 means no league was chosen. It is sent to the request unchanged, and the league label
    /// uses the template's highest league index instead.
    /// </summary>
    private int displayLeagueIndex = -1;
    /// <summary>
    /// Pages count from 1. Page 0 is only sent by the my-rank request, and the page number actually
    /// shown is then taken from the result.
    /// </summary>
    private int displayPageIndex = 1;

    /// <summary>
    /// Navigation rows placed in the grid with the ranking rows. They are destroyed and rebuilt on
    /// every successful page load.
    /// </summary>
    private GameObject buttonPrev;
    private GameObject buttonNext;

    private int ColosseumTemplateId { get { return GameMng.Inst.RecentMng.LastArenaId; } }
    /// <summary>
    /// The previous arena's template id is taken as the current one minus 1.
    /// </summary>
    private int BeforeColosseumTemplateId { get { return GameMng.Inst.RecentMng.LastArenaId - 1; } }

    /// <summary>
    /// Init runs while the new object is still active. The object is then hidden until Open calls
    /// Show.
    /// </summary>
    public static void Load()
    {
        windowObject = Instantiate(MCSceneAssets.Load("Colosseum/UI_ArenaRanking")) as GameObject;

        var window = windowObject.GetComponent<RankingWnd>();
        window.Init();

        windowObject.SetActive(false);
    }

    public static RankingWnd Open()
    {
        if (windowObject == null)
        {
            Load();
        }

        var window = windowObject.GetComponent<RankingWnd>();
        window.Show();
        return window;
    }

    /// <summary>
    /// The rows are created once and reused for every page. Each starts empty, so it shows a
    /// placeholder rank until data arrives. The three-digit suffix (Ranking_List_000 and so on)
    /// keeps them in index order when the grid is sorted by name.
    /// </summary>
    private void CreateListItem()
    {
        for (int i = 0; i < ColosseumDefine.RANKING_ITEM_NUM; i++)
        {
            GameObject go = Instantiate(MCSceneAssets.Load("Colosseum/List_Ranking_Panel")) as GameObject;
            go.name = "Ranking_List_" + i.ToString("000");
            go.transform.parent = grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            RankingListPanel item = go.GetComponent<RankingListPanel>();
            item.Index = i;
            item.Init();

            rankingList.Add(item);
        }

        Debug.Log(rankingList.Count);
    }

    private GameObject CreateMoveButton(QUIListMove.EType type, Action onClick)
    {
        GameObject go = Instantiate(MCSceneAssets.Load("Colosseum/List_Ranking_Move")) as GameObject;
        go.transform.parent = grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        var quiListMove = go.GetComponent<QUIListMove>();
        quiListMove.Init(type, ColosseumDefine.RANKING_ITEM_NUM);
        quiListMove.DidClick = onClick;

        go.SetActive(true);
        return go;
    }
    /// <summary>
    /// Each button is unparented before Destroy. Destroy only takes effect at the end of the frame,
    /// so without this the grid would still count the button when it repositions.
    /// </summary>
    private void DeleteMoveButtons()
    {
        if (buttonNext != null)
        {
            buttonNext.transform.parent = null;
            Destroy(buttonNext);
        }
        if (buttonPrev != null)
        {
            buttonPrev.transform.parent = null;
            Destroy(buttonPrev);
        }
    }

    private void Init()
    {
        InitInternalButton(false);

        CreateListItem();

        UpdateSelectedLaegueName(ColosseumTemplateId, 3);
    }

    /// <summary>
    /// Resets to the current tab, the default league and page 1 before the first request. The grid
    /// stays hidden until the request result or the closed state decides whether to show it. A
    /// Dialog_DispAction is added on each Show, and its close callback calls Destroy.
    /// </summary>
    private void Show()
    {
        m_isClose = false;

        isCurrentRanking = true;
        windowObject.SetActive(true);
        grid.gameObject.SetActive(false);

        displayLeagueIndex = -1;
        displayPageIndex = 1;
        DisplayUpdate(false);

        var dialogAnimation = gameObject.AddComponent<Dialog_DispAction>();
        dialogAnimation.Init(this.transform.FindChild("Root/scale").gameObject);
        dialogAnimation.DidClose = () => Destroy();
        dialogAnimation.Open();
    }

    /// <summary>
    /// Hides the window instead of destroying it, so the next Open reuses the same static object
    /// and rows.
    /// </summary>
    private void Destroy()
    {
        if (DidClose != null) DidClose();
        DidClose = null;
        DidSelect = null;

        windowObject.SetActive(false);
    }

    // 参照可能チェック
    private bool IsAllowBrowse()
    {
        // The current ranking is readable only while all three ColosseumMng checks are false.
        return (!GameMng.Inst.ColosseumMng.IsFirstTotalization() && !GameMng.Inst.ColosseumMng.IsSecondTotalization() && !GameMng.Inst.ColosseumMng.IsFirstArenaAfter15min());
    }

    /// <summary>
    /// The first check gets its own message. The other two closed states share
    /// RANKING_CLOSE_MSG_02.
    /// </summary>
    private string GetClosedMessage()
    {
        if (IsAllowBrowse())
        {
            return string.Empty;
        }
        else if (GameMng.Inst.ColosseumMng.IsFirstTotalization())
        {
            return Localization.Localize("RANKING_CLOSE_MSG_01");
        }
        else
        {
            return Localization.Localize("RANKING_CLOSE_MSG_02");
        }
    }

    private void DisplayUpdate(bool jumpMyrank = false)
    {
        // Reloads with the stored tab, league and page.
        DisplayUpdate(isCurrentRanking, displayLeagueIndex, displayPageIndex, jumpMyrank);
    }

    private void DisplayUpdate(bool currentRanking, int leagueIndex, int pageIndex, bool jumpMyrank = false)
    {
        // The previous ranking can always be browsed. Only the current ranking can be closed.
        bool isBrowse = IsAllowBrowse() || !currentRanking;
        int templateId = currentRanking ? ColosseumTemplateId : BeforeColosseumTemplateId;

        if (isBrowse)
        {
            // 参照可能
            ValidateButtons(false);
            // Buttons are disabled just before this call, so no second navigation starts while the
            // request is pending. Both callback paths enable them again; the success path does so
            // through UpdateRankingList. The requested tab, league and page are stored only on
            // success, so a failed request keeps the old state and puts back its tabs and league
            // label.
            GameMng.Inst.ColosseumMng.RequestRankingList(templateId, leagueIndex, pageIndex, (success) =>
            {
                if (success == false)
                {
                    // ページ送り失敗
                    UpdateSprites(IsAllowBrowse() || !isCurrentRanking, isCurrentRanking, displayTemplateId);
                    UpdateSelectedLaegueName(displayTemplateId, displayLeagueIndex);
                    ValidateButtons(true);
                    return;
                }

                // ページ遷移成功
                UpdateDisplayStatus(currentRanking, leagueIndex, pageIndex);
                displayTemplateId = templateId;
                UpdateRankingList(jumpMyrank);
            });
            // Applies the requested view's tab states, tips and grid visibility right after the
            // request is issued.
            UpdateSprites(isBrowse, currentRanking, templateId);
        }
        else
        {
            // 参照不可能
            UpdateDisplayStatus(currentRanking, leagueIndex, pageIndex);
            // The requested tab is stored even while the view is closed, so the two tabs can still
            // be switched. The close message is refreshed only for the current tab, and the
            // my-rank button is disabled.
            if (currentRanking)
            {
                labelCloseMessage.text = GetClosedMessage();
            }
            DispMyRank(false);
            UpdateSprites(isBrowse, currentRanking, templateId);
            UpdateSelectedLaegueName(templateId, leagueIndex);
        }
    }

    /// <summary>
    /// The league button, the closed-message panel and the grid all follow isBrowse. The selected
    /// tab is drawn ON and cannot be clicked.
    /// </summary>
    private void UpdateSprites(bool isBrowse, bool currentRanking, int templateId)
    {
        buttonLeagueSelect.SetEnable(isBrowse);
        panelCloseMessage.SetActive(!isBrowse);
        grid.gameObject.SetActive(isBrowse);

        ApplyButtonDisplay(buttonCurrentRanking, currentRanking);
        ApplyButtonDisplay(buttonBeforeRanking, !currentRanking);

        UpdateTips(currentRanking, templateId);
    }

    private void ValidateButtons(bool enable)
    {
        foreach (var b in Buttons.Values)
        {
            b.enabled = enable;
        }
    }

    /// <summary>
    /// Returns -1 when the template has no league list, and also when that list is empty.
    /// </summary>
    private int GetMaxLeagueIndex(int templateId)
    {
        var tmLeagues = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueList(templateId);
        if (tmLeagues == null)
        {
            return -1;
        }

        int maxIndex = -1;
        foreach (var tm in tmLeagues)
        {
            maxIndex = Mathf.Max(tm.league_index, maxIndex);
        }

        return maxIndex;
    }

    /// <summary>
    /// A league index of -1 means none was chosen, so the label names the template's highest league
    /// instead.
    /// </summary>
    private void UpdateSelectedLaegueName(int templateId, int leagueIndex)
    {
        if (leagueIndex == -1)
        {
            leagueIndex = GetMaxLeagueIndex(templateId);
        }

        lableLeagueSelect.text = LocalizeName.ColosseumLeagueName(templateId, leagueIndex, false);
    }

    /// <summary>
    /// Reads the result stored in ColosseumMng.RankingList and takes the page and league from it,
    /// not from the request. So a my-rank request sent with page 0 and league -1 ends up showing
    /// the real page and league. Rows beyond the returned entries are given null and show
    /// placeholders.
    /// </summary>
    private void UpdateRankingList(bool jumpMyrank)
    {
        ValidateButtons(true);

        var rankingInfoSet = GameMng.Inst.ColosseumMng.RankingList;
        if (rankingInfoSet == null)
        {
            return;
        }

        // ランキング内容
        displayPageIndex = rankingInfoSet.PageIndex;
        displayLeagueIndex = rankingInfoSet.LeagueIndex;

        // ボタンの表記を更新
        UpdateSelectedLaegueName(displayTemplateId, displayLeagueIndex);

        // パネル表示
        int dispIdx = 0;
        // myIdx records the row of the logged-in player. dispIdx ends up as the number of ranking
        // rows and is later raised to the total number of grid cells.
        int myIdx = -1;
        var z = rankingList.Select((v, i) => new { v, i });
        foreach (var l in z)
        {
            var i = l.i;
            var item = l.v;

            ZALDENEX.Net.RocColosseumRanking roc = null;
            if (i < rankingInfoSet.RankingList.Length)
            {
                roc = rankingInfoSet.RankingList[i];
                if (GameMng.Inst.PlayerInfo.PlayerID == rankingInfoSet.RankingList[i].PlayerId)
                {
                    myIdx = dispIdx;
                }
            }
            item.Init(roc, displayTemplateId, displayLeagueIndex, displayPageIndex);

            dispIdx++;
        }

        grid.gameObject.SetActive(true);
        grid.sorted = true;
        grid.repositionNow = true;
        grid.Reposition();
        draggablePanel.ResetPosition();

        // 自分の順位までスクロールさせる
        if (myIdx != -1 && jumpMyrank == true)
        {
            // The previous-page button is counted as one cell before the rows, which moves the
            // player's row down by one. A next-page button adds one more cell to the total.
            if (rankingInfoSet.PageIndex > 1)
            {
                ++myIdx;
                ++dispIdx;
            }
            if (rankingInfoSet.PageIndex < rankingInfoSet.PageMax)
            {
                ++dispIdx;
            }

            // Places the player's row in the middle of the visible area: cellHeight * myIdx - clip
            // height + clip height / 2 + cellHeight / 2. Example: cell 100, clip 600, myIdx 10
            // gives 1000 - 600 + 300 + 50 = 750.
            float position = grid.cellHeight * myIdx;
            position -= rankingListPanel.clipRange.w;
            position += (rankingListPanel.clipRange.w / 2.0f) + (grid.cellHeight / 2.0f);

            float max = grid.cellHeight * dispIdx - rankingListPanel.clipRange.w;

            // Clamps the offset so the list never scrolls past its last cell or above its first.
            // When the content is shorter than the view, max is negative and the second check sets
            // the offset to 0.
            if (position > max)
            {
                position = max;
            }
            if (position < 0)
            {
                position = 0.0f;
            }

            // The grid position was reset just before, so this offset is measured from the top of
            // the list.
            draggablePanel.MoveRelative(new Vector3(0.0f, position, 0.0f));
        }

        // The my-rank button is enabled only when the server reported a nonzero rank for the
        // player.
        DispMyRank(rankingInfoSet.PlayerRank != 0);

        // 左右ボタン制御
        DeleteMoveButtons();

        // Pages count from 1: a previous-page button exists from page 2 on, and a next-page button
        // exists while the page is below PageMax.
        if (rankingInfoSet.PageIndex > 1)
        {
            // 前へボタンを表示
            buttonPrev = CreateMoveButton(QUIListMove.EType.Prev, delegate() { OnPrevClick(); });
        }
        if (rankingInfoSet.PageIndex < rankingInfoSet.PageMax)
        {
            // 次へボタンを表示
            buttonNext = CreateMoveButton(QUIListMove.EType.Next, delegate() { OnNextClick(); });
        }
    }

    /// <summary>
    /// isDisplay marks the selected tab. It is drawn ON and disabled so it cannot be pressed again.
    /// </summary>
    private void ApplyButtonDisplay(GameObject go, bool isDisplay)
    {
        var btn = go.GetComponent<UIButton>();
        btn.isEnabled = !isDisplay;

        var sprite = go.transform.FindChild("Background").GetComponent<UISprite>();
        if (isDisplay)
        {
            sprite.spriteName = "Button_Tab_Ranking_ON";
        }
        else
        {
            sprite.spriteName = "Button_Tab_Ranking_OFF";
        }
    }

    /// <summary>
    /// The current tab shows a fixed tip. The past tab shows the arena count, which is templateId
    /// minus E_TEMPLATE_ID.ZERO, with an ordinal suffix chosen by its last digit. For example, a
    /// count of 22 gives "22" and TIME_SUFFIX followed by ORDINAL_NUMBER_02.
    /// </summary>
    private void UpdateTips(bool currentRanking, int templateId)
    {
        if (currentRanking)
        {
            labelUpdataTips.text = Localization.Localize("RANKING_TIPS_01");  // 次回の更新時刻
            return;
        }

        string count = (templateId - (int)(ColosseumDefine.E_TEMPLATE_ID.ZERO)).ToString();
        string arena = Localization.Localize("TIME_SUFFIX");
        string nodige = string.Empty;

        int _os_place = (templateId - (int)(ColosseumDefine.E_TEMPLATE_ID.ZERO)) % 10;
        switch (_os_place)
        {
            case 1:
            case 2:
            case 3:
                nodige = Localization.Localize("ORDINAL_NUMBER_0" + _os_place);
                break;

            default:
                nodige = Localization.Localize("ORDINAL_NUMBER_04");
                break;
        }

        labelUpdataTips.text = Localization.Localize("RANKING_TIPS_02", count, arena + nodige);
    }

    /// <summary>
    /// Starts the close animation. When the animation finishes, the callback set in Show calls
    /// Destroy.
    /// </summary>
    public void Dispose()
    {
        if (m_isClose)
        {
            return;
        }
        m_isClose = true;

        Dialog_DispAction da = gameObject.GetComponent<Dialog_DispAction>();
        da.Close();
    }

    private void onClose()
    {
        Dispose();
    }

    /// <summary>
    /// Opens the league picker for the arena shown by the active tab. Tapping a league reloads that
    /// league from page 1 on the same tab.
    /// </summary>
    private void OnLeagueSelectClick()
    {
        UIVariablLeagueWnd window = null;

        if (isCurrentRanking)
        {
            // 本日のリーグ選択
            window = UIVariablLeagueWnd.OpenVariableByTemplateId(ColosseumTemplateId);
        }
        else
        {
            // 過去ランキングリーグ選択
            window = UIVariablLeagueWnd.OpenVariableByTemplateId(BeforeColosseumTemplateId);
        }

        window.HeaderVisible = false;
        window.DidTap = (league) =>
        {
            DisplayUpdate(isCurrentRanking, (int)league, 1, false);
        };
    }

    private void UpdateDisplayStatus(bool newCurrentRanking, int leagueIndex, int pageIndex)
    {
        isCurrentRanking = newCurrentRanking;
        displayLeagueIndex = leagueIndex;
        displayPageIndex = pageIndex;
    }

    private void OnDisplayModeChangeClick()
    {
        // Switching tabs goes back to the default league and page 1.
        DisplayUpdate(!isCurrentRanking, -1, 1);
    }

    private void OnMyRankClick()
    {
        // Sends league -1 and page 0. jumpMyrank makes UpdateRankingList scroll to the player's
        // row.
        DisplayUpdate(isCurrentRanking, -1, 0, true);
    }

    private void OnNextClick()
    {
        // Neighbouring pages keep the current tab and league. The buttons that call these handlers
        // exist only when that page exists.
        DisplayUpdate(isCurrentRanking, displayLeagueIndex, displayPageIndex + 1, false);
    }

    private void OnPrevClick()
    {
        DisplayUpdate(isCurrentRanking, displayLeagueIndex, displayPageIndex - 1, false);
    }

    private void DispMyRank(bool disp)
    {
        buttonMyRank.SetEnable(disp);
    }
}
