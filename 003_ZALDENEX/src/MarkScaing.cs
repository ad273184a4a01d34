/*
 * Shows a card's markers: gear, deck slot number or deck icons, the selected and no-trade labels,
 * and the resurrected mark. It also keeps them at unscaled size while the card is shrunk. The two
 * SetCardMarkers methods decide which markers show and set m_bUpdate. Each frame, Update reads
 * this transform's x scale: below 1 it makes the deck icon and resurrected mark counter-scale and
 * shift, otherwise it resets them. Init runs lazily on the first marker call and records the base
 * scale and position those calculations use.
 */
using UnityEngine;

public class MarkScaing : MonoBehaviour
{
	/// <summary>
    /// サイズ変化の処理を更新するか否か
    /// </summary>
    bool m_bUpdate = false;
	/// <summary>
    /// 初期値が入力されたかどうか
    /// </summary>
	bool m_bInit = false;

	/// <summary>
	/// Alpha is written here, and MarkScaingText.Update copies it to its sprite each frame.
	/// </summary>
	[SerializeField] MarkScaingText  m_SpriteSelectedScript;
	[SerializeField] MarkScaingText  m_SpriteNoTradeScript;

    /// <summary>
    /// 蘇生済みマーク
    /// </summary>
	[SerializeField] UISprite m_SpriteReDeathMark;

    /// <summary>
    /// 蘇生済みマークのサイズ
    /// </summary>
    Vector3 m_reDeathMarkBaseScale = new Vector3();

    /// <summary>
    /// Rest position recorded in Init. While the card is scaled, its y is replaced by an
    /// interpolated value.
    /// </summary>
    Vector3 m_reDeathMarkBasePosition = new Vector3();
    /// <summary>
    /// 等倍時の蘇生済みマークのY位置
    /// </summary>
    [SerializeField] float reDeathRepositionY;

    /// <summary>
    /// 蘇生済みマークの透過度
    /// </summary>
	float m_ReDeathMarkAlpha = 0.0f;

	[SerializeField] MarkScaingDeckIcon m_DeckIcon;
	[SerializeField] MarkScaingGear m_Gear;

    /// <summary>
    /// 初期化処理
    /// </summary>
	void Init()
	{
        
		if(m_bInit){return; }
		// Set before the SetCardMarkers call below, so that call's own !m_bInit check does not
		// re-enter Init.
		m_bInit = true;

        //サイズ初期設定
        m_reDeathMarkBaseScale = m_SpriteReDeathMark.transform.localScale;
        m_reDeathMarkBasePosition = m_SpriteReDeathMark.transform.localPosition;

        //子オブジェクトの透過度を初期化し、デッキアイコンを初期化する
        m_SpriteSelectedScript.alpha = 0.0f;
		m_SpriteNoTradeScript.alpha = 0.0f;

        m_DeckIcon.Init();
		// Starts with no card, which hides the gear and the deck number.
		SetCardMarkers(PlayerDeckInfo.EDeckType.eField,null,true);
	}

	/// <summary>
	/// The resurrected mark's alpha is applied every frame, even when scaling updates are off.
	/// </summary>
	void Update()
	{
        //蘇生済みマークの透過度を更新
		m_SpriteReDeathMark.alpha = m_ReDeathMarkAlpha;

		if(!m_bUpdate){return;}
        //transformのサイズにより、子オブジェクトのサイズを求める。
		float orgXScale = transform.localScale.x;

		// At an x scale of 1 or more, the markers simply return to their base transform.
		if(orgXScale < 1f)
		{
            //スケールの最低値0.345から1までを0から1に置き換えて位置を補間する
            m_DeckIcon.scalingTransform(orgXScale);

            //蘇生済みマークの等倍を設定しつつ設置の位置も設定する。
            m_SpriteReDeathMark.transform.localScale = new Vector3(m_reDeathMarkBaseScale.x / orgXScale, m_reDeathMarkBaseScale.y / orgXScale, 1.0f);
            // Y moves from the base y at scale 0.345 to reDeathRepositionY at scale 1, because
            // 1.5267175 is about 1/(1-0.345). Example: at scale 0.5 the factor is 0.155*1.5267 ≈
            // 0.237 of the way, and the mark's scale becomes base/0.5, twice the base.
            m_SpriteReDeathMark.transform.localPosition = new Vector3(m_reDeathMarkBasePosition.x, m_reDeathMarkBasePosition.y + ((reDeathRepositionY - m_reDeathMarkBasePosition.y) * ((orgXScale - 0.345f) * 1.5267175f)), m_reDeathMarkBasePosition.z);
		}
		else	//等倍以上の場合
		{
            //サイズ調整を通常まで戻す
			ResetTrasform();
		}
	}

    //-------------------------------------------

    /// <summary>
    /// 特定の場面に移動するカードのマークを出す
    /// </summary>
    /// <param name="type"></param>
    /// <param name="cardInfo"></param>
    /// <param name="isNoDispGear"></param>
    public void SetCardMarkers(PlayerDeckInfo.EDeckType type, CardInfo cardInfo, bool isNoDispGear)
    {
		if(!m_bInit)
		{
			Init();
		}

        // The deck being edited takes priority; the deck for type is used only when there is no
        // edit deck.
        DeckInfo d = GameMng.Inst.PlayerInfo.Deck.EditDeck;
        if (d == null)
        {
            d = GameMng.Inst.PlayerInfo.Deck.GetDeckByType(type);
        }

        int position = -1;
        int reincarnate = 0;
        if (cardInfo != null)
        {
            // Assumes d is not null at this point.
            position = d.SeekCard(cardInfo);
            reincarnate = cardInfo.ReincarnateCount;
        }
        // Slots 0 to 9 count as placed, and only then does Update rescale, unless the resurrected
        // mark turns scaling on below.
        m_bUpdate = (position >= 0 && position < 10);
		
        //輝士武装
		m_Gear.setGearIcon(cardInfo,isNoDispGear);

		m_DeckIcon.setDeckIcon(type,position);

        if (reincarnate != 0)
        {
            m_ReDeathMarkAlpha = 1.0f;
            m_SpriteReDeathMark.gameObject.SetActive(true);
			// Any nonzero ReincarnateCount forces scaling updates on, so the mark stays at
			// unscaled size.
			m_bUpdate = true;
        }
        else
        {
            m_ReDeathMarkAlpha = 0.0f;
        }
    }

    /// <summary>
    /// すべてのデッキを参照しカードのマークを出す
    /// </summary>
    /// <param name="selected"></param>
    /// <param name="noTrade"></param>
    /// <param name="cardInfo"></param>
    /// <param name="isNoDispGear"></param>
    public void SetCardMarkersAllDeck(bool selected, bool noTrade ,CardInfo cardInfo, bool isNoDispGear)
    {
        if(!m_bInit)
        {
            Init();
        }

        //輝士武装
        m_Gear.setGearIcon(cardInfo, isNoDispGear);
		
		// Scaling updates run when at least one deck icon is shown.
		m_bUpdate = m_DeckIcon.setDeckMark(cardInfo);        

        int reincarnate = 0;
        if (cardInfo == null)
        {
            // A null card clears both labels, whatever the arguments say.
            noTrade = false;
            selected = false;
        }
        else
        {
            reincarnate = cardInfo.ReincarnateCount;
        }

        if(noTrade)
        {
			m_SpriteNoTradeScript.alpha=1.0f;
			m_SpriteNoTradeScript.gameObject.SetActive(true);
        }
        else
        {
            m_SpriteNoTradeScript.alpha = 0.0f;
        }
        if(selected)
        {
			m_SpriteSelectedScript.alpha=1.0f;
            m_SpriteSelectedScript.gameObject.SetActive(true);
        }
        else
        {
            m_SpriteSelectedScript.alpha = 0.0f;
        }
        if (reincarnate != 0)
        {
            m_SpriteReDeathMark.gameObject.SetActive(true);
            m_ReDeathMarkAlpha = 1.0f;
			m_bUpdate = true;
        }
        else
        {
            m_ReDeathMarkAlpha = 0.0f;
        }
    }

    /// <summary>
    /// マークにまつわるスプライトを非表示にする
    /// </summary>
    public void dispOffAllMarkers()
	{
		m_Gear.dispOffGearIcon();
		m_DeckIcon.dispOffDeckIcon();
        // Only the alpha is cleared; the resurrected mark's GameObject keeps its active state.
        m_ReDeathMarkAlpha = 0.0f;
		m_SpriteSelectedScript.alpha = 0.0f;
		m_SpriteNoTradeScript.alpha = 0.0f;
	}

    /// <summary>
    /// サイズと位置を通常に戻す
    /// </summary>
    void ResetTrasform()
	{
        //デッキアイコンを通常に戻す
		m_DeckIcon.resetTrasform();

        //蘇生済みマークを通常に戻す
        m_SpriteReDeathMark.transform.localScale = m_reDeathMarkBaseScale;
        // This is the same y that the interpolation in Update reaches at scale 1.
        m_SpriteReDeathMark.transform.localPosition = new Vector3(m_reDeathMarkBasePosition.x,reDeathRepositionY,m_reDeathMarkBasePosition.z);
	}
}
