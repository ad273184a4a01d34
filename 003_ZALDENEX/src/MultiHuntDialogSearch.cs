/*
 * A search-conditions dialog with a leader-search tab and a room-search tab. Init builds the
 * operation name list (a localized first entry followed by each operation's name) and sets up the
 * popup lists, the player name field and the open/close wiring. Update trims the name to its
 * length and width limits, decides whether OK is enabled and dims the labels that lie under an
 * open popup. onSearch packs the selected operation ID, the name and the raw popup indices into a
 * search state for DoSearch. setSearchState can restore that same state into the controls. The tab
 * buttons only invoke DoChangeTab; the visible tab changes when changeTab is called.
 */
using UnityEngine;

/// <summary>
/// ダイアログ Search
/// </summary>
public class MultiHuntDialogSearch : IDialog_System
{

    #region Fields

    [SerializeField] Dialog_DispAction m_DialogDispAction;
    [SerializeField] GameObject m_ObjRootScale;
    [SerializeField] UIButtonMessage m_OKButtonMessage;
    [SerializeField] UISprite m_OKButtonBackSprite;
    [SerializeField] UISprite m_OKButtonTextSprite;
    [SerializeField] UIInput m_InputName;
    [SerializeField] UILabel m_UILabelName;
    [SerializeField] UILabel m_UILabelOperationName;
    [SerializeField] GameObject m_ObjTabReaderSearch;
    [SerializeField] GameObject m_ObjTabRoomSearch;
    [SerializeField] FixedMessageApply m_FriendFixedMessageApply;
    [SerializeField] FixedMessageApply m_TrendFixedMessageApply;
    [SerializeField] FixedMessageApply m_FriendLimitFixedMessageApply;
    [SerializeField] FixedMessageApply m_PasswordCheckFixedMessageApply;
    [SerializeField] UIPopupList m_FriendPopupList;
    [SerializeField] UIPopupList m_TrendPopupList;
    [SerializeField] UIPopupList m_FriendLimitPopupList;
    [SerializeField] UIPopupList m_PasswordPopupList;
    [SerializeField] UILabel m_UILabelOperation;
    [SerializeField] UILabel m_UILabelFriend;
    [SerializeField] UILabel m_UILabelPlayerName;
    [SerializeField] UILabel m_UILabelTrend;
    [SerializeField] UILabel m_UILabelFriendLimit;
    [SerializeField] UILabel m_UILabelPassword;
    // パラム
    private MultiPlayOperationInfo[] m_OperationInfoArray;
    /// <summary>
    /// Invoked by both tab buttons; the dialog does not switch tabs by itself.
    /// </summary>
    private System.Action m_DoChangeTab;
    private System.Action<SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState> m_DoSearch;
    // プルダウンリストの表示の状態一時格納領域
    private bool m_TrendPopupOpened = false;
    private bool m_FriendLimitPopupOpened = false;
    // 週構成プルダウンリスト　初期化後の文字列保存
    string[] m_OperationNameArray;
    // 選択した週構成ID
    int m_SelectedOperationID = 0;
    // タブ表示状態
    private bool m_TabReaderSearch = true;

    #endregion

    /// <summary>
    /// ダイアログ表示
    /// </summary>
    /// <param name="DoSearch">Do search.</param>
    public static MultiHuntDialogSearch Open(MultiPlayOperationInfo[] OperationInfoArray, string PlayerName, System.Action DoChangeTab, System.Action<SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState> DoSearch)
    {
        View_NowLoading.SharedInstance.ForceVisibleOff();

        var prefab = MCSceneAssets.Load("MultiHunt/Dialog/Dialog_Search") as GameObject;
        var obj = GameObject.Instantiate(prefab) as GameObject;
        var dialog = obj.GetComponent<MultiHuntDialogSearch>();
        dialog.Init(OperationInfoArray, PlayerName, DoChangeTab, DoSearch);
        return dialog;
    }

    /// <summary>
    /// Init the specified DoSearch.
    /// </summary>
    /// <param name="DoSearch">Do search.</param>
    public void Init(MultiPlayOperationInfo[] OperationInfoArray, string PlayerName, System.Action DoChangeTab, System.Action<SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState> DoSearch)
    {

        Init();
        m_UILabelOperation.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_105"));
        m_UILabelFriend.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_111"));
        m_UILabelPlayerName.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_110"));
        m_UILabelTrend.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_107"));
        m_UILabelFriendLimit.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_108"));
        m_UILabelPassword.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_109"));

        //-----------
        // 週間情報
        this.m_OperationInfoArray = OperationInfoArray;


        //-----------
        // 週間プルダウンリスト
        int OperationNum = m_OperationInfoArray.Length;
        // One extra slot because index 0 holds the localized default entry; 3 operations give 4
        // names, with operation i at i + 1.
        m_OperationNameArray = new string[OperationNum + 1];
        m_OperationNameArray[0] = Localization.Localize("MULTIPLAY_POPUP_106");
        for (int i = 0; i < OperationNum; ++i)
        {
            m_OperationNameArray[i + 1] = m_OperationInfoArray[i].OperationName;
        }


        //-----------
        // 検索条件　フレンド
        m_FriendFixedMessageApply.Init("MULTIPLAY_POPUP_FRIEND_LIST_", "000", 0);
        // The popup helpers are set up with prefix keys and a three-digit suffix format, the same
        // key form setSearchState rebuilds.
        m_TrendFixedMessageApply.Init("MULTIPLAY_POPUP_TREND_LIST_", "000", 0);
        m_FriendLimitFixedMessageApply.Init("MULTIPLAY_POPUP_FRIENDLIMIT_LIST_", "000", 0);
        m_PasswordCheckFixedMessageApply.Init("MULTIPLAY_POPUP_PASSWORD_LIST_", "000", 0);

        // A null player name becomes empty text.
        m_InputName.text = PlayerName == null ? string.Empty : PlayerName;

        //-----------
        // コールバック
        this.m_DoSearch = DoSearch;
        this.m_DoChangeTab = DoChangeTab;

        m_DialogDispAction.Init(this.m_ObjRootScale);
        // Nothing happens on open; Update enables OK from the current input.
        m_DialogDispAction.DidOpen = () =>
        {
        };
        m_DialogDispAction.DidClose = () =>
        {
            Destroy();
        };
        // OK starts disabled; Update decides its state from the next frame on.
        UIButtonExtension.SetEnable(m_OKButtonMessage, false);
        m_DialogDispAction.Open();
    }

    private void Update()
    {
        // Trims the name first, so the emptiness check below sees the trimmed text.
        checkNameTextLength();

        // On the leader tab, OK is disabled only when the name is empty and the friend popup is at
        // index 0; on the room tab, OK is always enabled.
        if (m_TabReaderSearch && m_InputName.text == string.Empty && m_FriendFixedMessageApply.Idx == 0)
        {
            UIButtonExtension.SetEnable(m_OKButtonMessage, false);
        }
        else
        {
            UIButtonExtension.SetEnable(m_OKButtonMessage, true);
        }
        // Keeps the OK text sprite in the same tint as its background.
        this.m_OKButtonTextSprite.color = m_OKButtonBackSprite.color;

        // While the trend popup is open, the two popups below it are dimmed to 0.25 grey; they are
        // restored to white when it closes.
        if (m_TrendPopupList.isOpen && !m_TrendPopupOpened)
        {
            const float disableColor = 0.25f;
            m_TrendPopupOpened = true;
            m_FriendLimitPopupList.textLabel.color = new Color(disableColor, disableColor, disableColor);
            m_PasswordPopupList.textLabel.color = new Color(disableColor, disableColor, disableColor);
        }
        if (!m_TrendPopupList.isOpen && m_TrendPopupOpened)
        {
            m_TrendPopupOpened = false;
            m_FriendLimitPopupList.textLabel.color = new Color(1, 1, 1);
            m_PasswordPopupList.textLabel.color = new Color(1, 1, 1);
        }

        // While the friend-limit popup is open, the password popup is dimmed, and it is restored
        // when that popup closes.
        if (m_FriendLimitPopupList.isOpen && !m_FriendLimitPopupOpened)
        {
            const float disableColor = 0.25f;
            m_FriendLimitPopupOpened = true;
            m_PasswordPopupList.textLabel.color = new Color(disableColor, disableColor, disableColor);
        }
        if (!m_FriendLimitPopupList.isOpen && m_FriendLimitPopupOpened)
        {
            m_FriendLimitPopupOpened = false;
            m_PasswordPopupList.textLabel.color = new Color(1, 1, 1);
        }
    }

    /// <summary>
    /// Enforces two limits in turn: a character count, then a rendered width. The width limit is
    /// the label's x scale times the letter limit; for example, a scale of 20 and a limit of 8
    /// allow a width of 160.
    /// </summary>
    private void checkNameTextLength()
    {
        float scaleX = m_UILabelName.transform.localScale.x;
        float MaxTextWidth = scaleX * TUINewRegister.NAME_MAX_ZENKAKU_LETTER_NUM;

        if (m_InputName.text.Length > TUINewRegister.NAME_MAX_STRINGLENGTH)
        {
            // Cuts the text to the maximum character count before the width is measured.
            m_InputName.text = m_InputName.text.Substring(0, TUINewRegister.NAME_MAX_STRINGLENGTH);
        }
        float TextWidth = m_UILabelName.GetTextWidth(m_InputName.text, false);
        string tempName = string.Empty;
        // The width loop runs only on non-empty text.
        if (!string.IsNullOrEmpty(m_InputName.text))
        {
            while (TextWidth > MaxTextWidth)
            {
                tempName = m_InputName.text;
                // Drops one trailing character per pass until the text fits.
                tempName = tempName.Substring(0, tempName.Length - 1);
                m_UILabelName.text = tempName;
                // Remeasures from the label after it has been given the shortened text.
                TextWidth = m_UILabelName.GetTextWidth(false);
                m_InputName.text = tempName;
            }
        }
    }

    /// <summary>
    /// Shows exactly one of the two tab roots.
    /// </summary>
    public void changeTab(bool TabSetReaderSearch)
    {
        m_TabReaderSearch = TabSetReaderSearch;
        if (m_TabReaderSearch == true)
        {
            m_ObjTabReaderSearch.SetActive(true);
            m_ObjTabRoomSearch.SetActive(false);
        }
        else
        {
            m_ObjTabReaderSearch.SetActive(false);
            m_ObjTabRoomSearch.SetActive(true);
        }
    }

    public void setSearchState(SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState state)
    {
        // OperationID 0 shows the default entry. Otherwise the operation with a matching
        // TemplateID is looked up, and if none matches, the label keeps its current text.
        if (state.OperationID != 0)
        {
            for (int i = 0; i < m_OperationInfoArray.Length; ++i)
            {
                if (state.OperationID == m_OperationInfoArray[i].TemplateID)
                {
                    m_UILabelOperationName.SetLavelWithScaling(m_OperationInfoArray[i].OperationName);
                    break;
                }
            }
        }
        else
        {
            m_UILabelOperationName.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_106"));
        }

        // The ID is stored even if no operation matched it above.
        m_SelectedOperationID = state.OperationID;
        // Each popup is selected by rebuilding its localized key: FriendIndex 2 gives
        // "MULTIPLAY_POPUP_FRIEND_LIST_002".
        m_FriendPopupList.selection = Localization.Localize("MULTIPLAY_POPUP_FRIEND_LIST_" + state.FriendIndex.ToString("000"));
        m_TrendPopupList.selection = Localization.Localize("MULTIPLAY_POPUP_TREND_LIST_" + state.TrendIndex.ToString("000"));
        m_FriendLimitPopupList.selection = Localization.Localize("MULTIPLAY_POPUP_FRIENDLIMIT_LIST_" + state.FriendLimitIndex.ToString("000"));
        m_PasswordPopupList.selection = Localization.Localize("MULTIPLAY_POPUP_PASSWORD_LIST_" + state.PasswordCheck.ToString("000"));
    }

    /// <summary>
    /// ダイアログ終了
    /// </summary>
    public override void Dispose()
    {
        // Makes Dispose run once.
        if (isClose) return;
        isClose = true;

        m_DialogDispAction.Close();
    }

    #region 破棄.
    private void Destroy()
    {
        m_DoChangeTab = null;
        // Drops both callbacks before the object is destroyed.
        m_DoSearch = null;
        GameObject.Destroy(this.gameObject);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    #endregion


    /// <summary>
    /// OKボタン
    /// </summary>
    private void onSearch()
    {
        if (isClose) return;
        IsEnableButton = false;

        // Uses the raw 0-based indices, the same form setSearchState reads back, so a state can be
        // stored and restored unchanged.
        SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState state = new SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState();

        state.OperationID = m_SelectedOperationID;
        state.PlayerName = m_InputName.text;
        state.FriendIndex = m_FriendFixedMessageApply.Idx;
        state.TrendIndex = m_TrendFixedMessageApply.Idx;
        state.FriendLimitIndex = m_FriendLimitFixedMessageApply.Idx;
        state.PasswordCheck = m_PasswordCheckFixedMessageApply.Idx;

        // The dialog closes even when no search callback was given.
        if (m_DoSearch != null)
        {
            m_DoSearch(state);
        }

        Dispose();
    }

    public void onClose()
    {
        if (isClose) return;
        IsEnableButton = false;

        Dispose();
    }

    // プルダウンを開く
    public void onPullDownOperation()
    {
        // The pulldown reports the chosen index to onSelectOperation.
        MultiHuntPullDownWindow.Open(onSelectOperation, null, m_OperationNameArray);
    }

    // 週構成を選択
    public void onSelectOperation(int index)
    {
        m_UILabelOperationName.SetLavelWithScaling(m_OperationNameArray[index]);
        // Index 0 means no particular operation (ID 0); index 2 maps to the TemplateID of
        // m_OperationInfoArray[1].
        if (index == 0)
        {
            m_SelectedOperationID = 0;
        }
        else
        {
            m_SelectedOperationID = m_OperationInfoArray[index - 1].TemplateID;
        }
    }

    // ルーム検索の切り替えボタンを押した
    private void onTabRoomSearch()
    {
        // The room-search button only notifies the owner through the callback.
        if (m_DoChangeTab != null)
        {
            m_DoChangeTab();
        }
    }

    // リーダー検索の切り替えボタンを押した
    private void onTabReaderSearch()
    {
        // The leader-search button calls the same callback as the room-search button.
        if (m_DoChangeTab != null)
        {
            m_DoChangeTab();
        }
    }
}
