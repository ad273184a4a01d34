/*
 * One deck row in the deck select list: shows the deck's card frames and name and decides whether
 * its use button is enabled. init checks its arguments and stores the deck, index, rule and select
 * callback. It then styles a frame for each card by its special type, hides the unused slots and
 * tests the deck against the colosseum rule. The icon sprites are left disabled here;
 * UIColDeckSelect gets them through getSpriteArray and fills them once atlases load. OnSelectDeck
 * reports the stored index back through the callback.
 */
using UnityEngine;

public class UIColDeckSelectPanel : MCView
{
    // ================================================================================
    // member variables
    // ================================================================================
    [SerializeField]
    private UISprite[] m_cardIcon;
    [SerializeField]
    private UISprite[] m_frameSprite;
    [SerializeField]
    private GameObject m_ObjForUnusable;
    [SerializeField]
    private GameObject m_ObjForUse;
    [SerializeField]
    private UILabel m_DeckNameLabel;
    [SerializeField]
    private UIButton m_useButton;

    private DeckInfo m_Deck;
    private int m_index;
    private ColosseumRuleInfo.RuleDetail m_rule;
    private System.Action<int> m_didSelect;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="rule">コロシアムルール</param>
    /// <param name="deck">デッキ情報</param>
    /// <param name="index">デッキ番号</param>
    /// <param name="didSelect">選択時の処理</param>
    public void init(ColosseumRuleInfo.RuleDetail rule, DeckInfo deck, int index, System.Action<int> didSelect)
    {
        // Any failed check returns before anything is stored, so the panel keeps no deck and no
        // callback.
        if (m_cardIcon == null)
        {
            return;
        }

        // データがなければ終了
        if (deck == null)
        {
            return;
        }

        if (null == didSelect)
        {
            return;
        }

        m_Deck = deck;
        m_index = index;
        m_rule = rule;
        m_didSelect = didSelect;

        // デッキに登録されているカードID配列を取得
        int[] cardIDsAry = deck.GetCardIDAry();

        // カード画像適応
        int i = 0;
        // Assumes m_cardIcon and m_frameSprite each have at least as many entries as the deck has
        // cards.
        for (i = 0; i < cardIDsAry.Length; i++)
        {
            // Icons start hidden; UIColDeckSelect enables them once an atlas is applied.
            m_cardIcon[i].enabled = false;
            m_frameSprite[i].enabled = true;

            switch (GameMng.Inst.PlayerInfo.Card.GetCardByID(cardIDsAry[i]).BaseCard.Special) {
                case CardDefine.ESpecial.eStrong:
                    m_frameSprite[i].spriteName = "CardFrame_Virulent"; 
                    break;
                case CardDefine.ESpecial.eMightiy:
                    m_frameSprite[i].spriteName = "CardFrame_Pestilent"; 
                    break;
                default:
                    m_frameSprite[i].spriteName = "CardFrame_Normal" ; 
                    break;
            }
        }
        // 足りない分のカードは消す
        for (; i < m_frameSprite.Length; i++)
        {
            m_cardIcon[i].enabled = false;
            m_frameSprite[i].enabled = false;
        }


        
        // デッキのエントリーチェック
        bool isEntry = true;
        var cards = new System.Collections.Generic.List<CardInfo>();

        // カード個別のエントリーチェック
        for(int l = 0 ; l < cardIDsAry.Length; ++l)
        {
            var card = GameMng.Inst.PlayerInfo.Card.GetCardByID(cardIDsAry[l]);
            if(! rule.IsEntry(card, cards))
            {
                isEntry = false;
                break;
            }
            cards.Add(card);
        }

        // デッキのカードの数チェック
        if ( !rule.CheckDeckCardNum(m_Deck))
        {
            isEntry = false;
        }
        
        // デッキやオブジェクトの有効化
        m_ObjForUse.SetActive(false);
        m_ObjForUnusable.SetActive(false);
        // An empty deck disables the button without showing either overlay.
        if (cardIDsAry.Length < 1)
        {
            m_useButton.SetEnable(false);
            // デッキがない場合は処理終了
        }
        else
        {
            // エントリー出来ない時は、デッキが使用不可
            if (isEntry)
            {
                m_useButton.SetEnable(true);
            }
            else
            {
                m_ObjForUnusable.SetActive(true);
                m_useButton.SetEnable(false);
            }

            // 使用中のパネルはタッチ不可
            if (GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex == index)
            {
                m_ObjForUse.SetActive(true);
                m_useButton.SetEnable(false);
            }
        }
        

        // Reached in every case that passed the argument checks, including an empty deck.
        m_DeckNameLabel.SetLavelWithScaling(deck.DeckName);
    }

    public UISprite[] getSpriteArray()
    {
        return m_cardIcon;
    }

    //panelを選択したとき
    private void OnSelectDeck()
    {
        m_didSelect(m_index);
    }

}
