/*
 * Shows the deck icons and slot number for a card's markers, and counter-scales them when the
 * parent card is shrunk. Init hides every sprite, snaps each one to pixel-perfect size and stores
 * the rest position used by resetTrasform and scalingTransform. setDeckMark and setDeckIcon both
 * hide all four sprites first, then enable only what applies.
 */
using UnityEngine;

public class MarkScaingDeckIcon : MonoBehaviour
{
	bool m_bInit = false;
    /// <summary>
    /// フィールドデッキのアイコン
    /// </summary>
    [SerializeField] UISprite m_IconField;
    /// <summary>
    /// コロシアムデッキのアイコン
    /// </summary>
    [SerializeField] UISprite m_IconColosseum;
    /// <summary>
    /// その他のデッキのアイコン
    /// </summary>
    [SerializeField] UISprite m_IconDeck;
    /// <summary>
    /// デッキ内の位置番号
    /// </summary>
    [SerializeField] UISprite m_MarkNum;

    Vector3 m_DefaultPos = new Vector3();

	public void Init()
	{
		if(m_bInit){return;}
		m_bInit = true;

		dispOffDeckIcon();

		m_IconField.MakePixelPerfect();
		m_IconColosseum.MakePixelPerfect();
		m_IconDeck.MakePixelPerfect();
		m_MarkNum.MakePixelPerfect();

		m_DefaultPos = transform.localPosition;
	}

	public void dispOffDeckIcon()
	{
		m_IconField.enabled = false;
		m_IconColosseum.enabled = false;
		m_IconDeck.enabled = false;
		m_MarkNum.enabled = false;
	}

	public bool setDeckMark(CardInfo cardInfo)
	{
		int index_field   = GameMng.Inst.PlayerInfo.Deck.FieldDeck.SeekCard(cardInfo);
		int index_arena   = GameMng.Inst.PlayerInfo.Deck.ArenaDeck.SeekCard(cardInfo);
		
		dispOffDeckIcon();

		float xpos = 0.0f;
		bool ret = false;
        // Only slots 0 to 9 count for the field and arena decks.
        if (index_field >= 0 && index_field < 10)
        {
			m_IconField.alpha = 1.0f;
            m_IconField.enabled = true;
            // Each shown icon shifts the next one 38 units right; the field icon keeps its own
            // position. Example: with field and arena both shown, arena sits at 38 and the
            // other-deck icon at 76.
            xpos = xpos + 38.0f;
            ret = true;
        }

        if (index_arena >= 0 && index_arena < 10)
        {
			m_IconColosseum.alpha = 1.0f;
            m_IconColosseum.enabled = true;
			m_IconColosseum.transform.localPosition = new Vector3(xpos,0.0f,0.0f);
            xpos = xpos + 38.0f;
            ret = true;
        }

		if(GameMng.Inst.PlayerInfo.Deck.IsIncludeNoSetDeck(cardInfo))
		{
			m_IconDeck.alpha = 1.0f;
			m_IconDeck.enabled = true;
			m_IconDeck.transform.localPosition = new Vector3(xpos,0.0f,0.0f);
			ret = true;
		}
		// True when at least one icon is shown; MarkScaing uses this to turn scaling on.
		return ret;
	}

    /// <summary>
    /// デッキアイコンの設定
    /// </summary>
    /// <param name="type"></param>
    /// <param name="deckPosition"></param>
    public void setDeckIcon(PlayerDeckInfo.EDeckType type, int deckPosition)
    {
        dispOffDeckIcon();

        //場にいたら番号の設定
        if (deckPosition >= 0 && deckPosition < 10)
        {
            //番号は1から始まるので1を加算する
            m_MarkNum.alpha = 1.0f;
            m_MarkNum.enabled = true;
            // Slot numbers are 1-based and two digits: position 0 gives "card_icon_number_01" and
            // position 9 gives "card_icon_number_10".
            m_MarkNum.spriteName = "card_icon_number_" + (deckPosition + 1).ToString("00");
        }
        else
        {
            //場にいなければ表示しない
            m_MarkNum.enabled = false;
        }
    }

	/// <summary>
	/// サイズ変更値を通常値にする
	/// </summary>
    public void resetTrasform()
	{
		transform.localScale = Vector3.one;
		transform.localPosition = m_DefaultPos;
	}

	/// <summary>
	/// デッキアイコンのサイズを求める
	/// </summary>
	/// <param name="scale"></param>
    public void scalingTransform(float scale)
	{
        //親のスケールを打ち消して等倍で表示する
		transform.localScale = new Vector3(1.0f / scale,1.0f / scale,1.0f);
        // x moves further out as the scale drops. At scale 0.5, x becomes 1.5 times the default
        // and localScale becomes 2.
        transform.localPosition = new Vector3(m_DefaultPos.x + m_DefaultPos.x * (1.0f - scale), m_DefaultPos.y, m_DefaultPos.z);

    }
}
