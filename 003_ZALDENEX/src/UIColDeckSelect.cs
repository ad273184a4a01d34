/*
 * Builds a scrollable list of the player's decks for choosing the colosseum deck, with one panel
 * per deck, and closes itself once a choice is saved. Open instantiates the prefab and calls Init.
 * Init starts the dialog's open animation and takes the rule and ID of the first joined league. It
 * then creates the panels, groups their icon sprites by card template so each template's atlas is
 * loaded once, and scrolls toward the current arena deck. A panel click goes through selectDeck,
 * which waits for the grade screen's CheckState before changeDeck checks card usage and sends the
 * select request. On success the arena deck index is stored, the dialog closes and the deck-name
 * callback runs; the dialog's close handler destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIColDeckSelect : MCView , System.IDisposable
{
    [SerializeField]
    private UIGrid m_grid;
    [SerializeField]
    private UIDraggablePanel m_drag;
    [SerializeField]
    private UIPanel m_panel;
    [SerializeField]
    private GameObject m_panelPrefab;
    [SerializeField]
    private Dialog_DispAction m_dispAction;
    [SerializeField]
    private GameObject m_RootScaleObject;

    private DeckInfo[] m_Deck;
    /// <summary>
    /// Display index of the joined league, used only to fetch its rule; if no league is joined it
    /// keeps its previous value (0 on a fresh instance).
    /// </summary>
    private int m_ligueIndex;
    /// <summary>
    /// League Index sent with the select-deck request; it follows the same rule as m_ligueIndex
    /// when no league is joined.
    /// </summary>
    private int m_ligueID;
    /// <summary>
    /// Optional callback set through setDecNameAction; it runs after a successful deck change.
    /// </summary>
    private System.Action m_setDeckName;
    private UIColosseumGrade m_UIColosseumGrade;
    /// <summary>
    /// Parallel lists: entry k of cardSpriteList holds every icon sprite that shows the template ID
    /// at entry k of lordCardIDList.
    /// </summary>
    private List<int> lordCardIDList = new List<int>();
    private List<List<UISprite>> cardSpriteList = new List<List<UISprite>>();

    
    // ================================================================================
    // static public methods
    // ================================================================================
    public static UIColDeckSelect Open(UIColosseumGrade UIColosseumGrade)
    {
        var go = Instantiate(MCSceneAssets.Load("Colosseum/UIColDeckSelect")) as GameObject;
        var ret = go.GetComponent<UIColDeckSelect>();
        ret.Init(UIColosseumGrade);
        return ret;
    }


    /// <summary>
    /// Destroys the whole view; the dialog's DidClose handler set in Init calls it.
    /// </summary>
    public void Dispose()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void setDecNameAction(System.Action setDeckName)
    {
        m_setDeckName = setDeckName;
    }

    public void Init(UIColosseumGrade UIColosseumGrade)
    {   
        m_UIColosseumGrade = UIColosseumGrade;
        m_dispAction.Init(m_RootScaleObject);
        m_dispAction.DidOpen  = () =>
        {
        };
        // Any close of the dialog, including the one from onClickClose, ends by destroying this
        // view.
        m_dispAction.DidClose = () =>
        {
            Dispose();
        };
        m_dispAction.Open ();

        // Positions in this array are the deck numbers sent to the server and compared with
        // ArenaDeckIndex.
        m_Deck = GameMng.Inst.PlayerInfo.Deck.DeckList;
        
        // 配置カード一覧初期化
        lordCardIDList.Clear();
        // Both lists are cleared together so a repeated Init does not mix the groups from an
        // earlier build.
        cardSpriteList.Clear();

        // コロシアムルール用
        ColosseumRuleInfo.RuleDetail rule = null;
        
        // 登録されているコロシアムを設定
        for (int i=0; i<GameMng.Inst.ColosseumMng.GetLeagueNum(); i++)
        {
            // The loop stops at the first joined league; if none is joined, rule stays null and is
            // passed as null to every panel.
            if (GameMng.Inst.ColosseumMng.GetLeagueInfoByIdx (i).IsJoin ())
            {
				m_ligueIndex = i;
                m_ligueID = GameMng.Inst.ColosseumMng.GetLeagueInfoByIdx (i).Index;
                // コロシアムルール設定
                rule = GameMng.Inst.ColosseumMng.ActiveInfo.GetRuleAtDisplayIdx(m_ligueIndex);
				break;
            }
        }

        for (int i=0; i<m_Deck.Length; i++)
        {
            GameObject obj = Instantiate(m_panelPrefab) as GameObject;
            // Parenting first and then resetting local position and scale lets the grid place the
            // panel at its own scale.
            obj.transform.parent = m_grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // 最初のパネルに、4個しかない UIPanel がついているので、予め破棄する
            var up = obj.GetComponent<UIPanel>();
            if (null != up) {
                Destroy(up);
            }

            // オブジェクトに番号付け
            obj.name = obj.name + "_" + i;

            // printの設定
            UIColDeckSelectPanel com = obj.GetComponent<UIColDeckSelectPanel>();
            // The panel stores i and passes it back to selectDeck when clicked.
            com.init(rule, m_Deck[i], i, selectDeck);
            // Must run after com.init, whose frame setup is separate from these icon sprites; the
            // sprites are only filled in the loop below.
            stockCardIcon(m_Deck[i], com.getSpriteArray());
        }

        // 設定カード画像読み込み
        for (int i = 0; i < lordCardIDList.Count; i++) {
            // One atlas load per distinct template, applied to every sprite that shows it.
            setCardSprite(cardSpriteList[i], lordCardIDList[i]);
        }

        // グリッドでリポジショニング
        m_grid.sorted = true;
        m_grid.Reposition();
        //画面のリセット
        m_drag.ResetPosition();
        //現在利用しているデッキが中央に表示されるように移動量を計算して移動
        float relativeMove_Yaxis = m_grid.cellHeight * GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex - m_panel.clipRange.w;
        relativeMove_Yaxis += m_panel.clipRange.w / 2f + m_grid.cellHeight / 2f;
        float relativeMax_Yaxis = m_grid.cellHeight * m_Deck.Length - m_panel.clipRange.w;

        // Caps the move at the total list height minus the visible height so the list is not
        // scrolled past its end.
        if (relativeMove_Yaxis > relativeMax_Yaxis)
        {
            relativeMove_Yaxis = relativeMax_Yaxis;
        }

        //リストより上になった際の移動量制限
        if (relativeMove_Yaxis < 0)
        {
            relativeMove_Yaxis = 0;
        }
        
        m_drag.MoveRelative(new Vector3(0,relativeMove_Yaxis,0));
    }

    /// <summary>
    /// For each card slot j, looks up the card's template ID and appends spritesArray[j] to that
    /// template's group, starting a new group the first time the template is seen. spritesArray
    /// needs at least as many entries as the deck has cards. Example: templates [7, 7, 3] give
    /// lordCardIDList [7, 3] and groups [[s0, s1], [s2]].
    /// </summary>
    private void stockCardIcon(DeckInfo deck, UISprite[] spritesArray) {

        int[] cardIDsAry = deck.GetCardIDAry();

        for (int j = 0; j < cardIDsAry.Length; j++)
        {
            // カードIDからテンプレートIDを取得 
            int templateID = GameMng.Inst.PlayerInfo.Card.GetCardByID(cardIDsAry[j]).BaseCard.TemplateID;

            // 配置カード検索
            int k;
            for (k = 0; k < lordCardIDList.Count; k++) {
                if (lordCardIDList[k] == templateID) {
                    cardSpriteList[k].Add(spritesArray[j]);
                    break;
                }
            }
            // 未配置の場合は配置カードリストに登録
            if (k == lordCardIDList.Count) {
                lordCardIDList.Add(templateID);
                cardSpriteList.Add(new List<UISprite>() { spritesArray[j], });
            }
        }
    }

    /// <summary>
    /// カード画像の反映
    /// </summary>
    /// <param name="cardID">カードID</param>
    private void setCardSprite(List<UISprite> cardArray, int cardID) {
        // カードIDからカードのテンプレートIDに変更
        int templateID = cardID;

        // カードのリソースデータを取得
        CardResourceData data = CardResources.GetResourceData(templateID);
        // Computed once and shared by every sprite in the group.
        string spriteName = data.GetSlicedName(CardResourceDefine.ESpriteType.eIcon);

        // スプライトの取得
        ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(
            CardResourceDefine.ESpriteType.eIcon,
            data.FileName,
            atlas =>
            {
                for (int i = 0; i < cardArray.Count; i++) {
                    UISprite targetSprite = cardArray[i];

                    // カードが無い場合は表示を消して終了する
                    if (targetSprite == null ||targetSprite.gameObject == null || atlas == null)
                    {
                        if (targetSprite != null)
                        {
                            targetSprite.enabled = false;
                        }
                        return;
                    }

                    // 表示リセット
                    targetSprite.enabled = true;

                    // カード画像適応
                    targetSprite.atlas = atlas;
                    targetSprite.spriteName = spriteName;
                }
            });
    }

    /// <summary>
    /// The deck change runs only through CheckState's first callback; null is passed for the
    /// second.
    /// </summary>
    private void selectDeck(int index)
    {
        m_UIColosseumGrade.CheckState (() => changeDeck(index), null);
    }

    /// <summary>
    /// A deck holding any card that ColosseumMng reports as in use is refused with an OK dialog.
    /// Otherwise the request is sent; on failure nothing changes and the list stays open.
    /// </summary>
    private void changeDeck(int index)
    {
        // 他者が使用中のカードがあれば変更できない
        if (CheckOtherUserUse(m_Deck[index]))
        {
            // ポップアップ（他者が使用しているのでデッキを変更できない）
            Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("SYSTEMPOP_COLISEUM_SYSTEM_04"), dontUseCommonAssetBundle:true, playAnim:true, disableFooter:true);
            dialog.DidOk += dialog.Dispose;
            return;
        }

        ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumSelectDeck(GameMng.Inst.ColosseumMng.TemplateID, m_ligueID, index,
            (success) => {
                if (success)
                {
                    //デッキ決定音
                    SoundMng.Inst.SE.Play(SoundDefine.SE.SND3027);
                    
                    // 選んだ番号を保持して終了
                    GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex = index;
                    onClickClose();

                    //ここで再セットプレイヤーのデッキ名をセットする
                    if (null != m_setDeckName)
                    {
                        m_setDeckName();
                    }
                }
            });
    }

    private void onClickClose()
    {
        m_dispAction.Close();
    }

    /// <summary>
    /// 対象となるデッキに他人がひとつでも使用していたらtrue
    /// </summary>
    /// <returns></returns>
    private bool CheckOtherUserUse(DeckInfo deck)
    {
        for(int i = 0; i< deck.DeckNum;++i)
        {
            CardInfo se_card = deck.GetCardByIdx(i);
            if(GameMng.Inst.ColosseumMng.IsUsedCard(se_card))
            {
                return true;
            }
        }
        return false;
    }
}
