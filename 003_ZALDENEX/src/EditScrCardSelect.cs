using System;
using UnityEngine;

public class EditScrCardSelect : MCView, IDisposable
{
    /// <summary>
    /// タップキャンセル最低限
    /// </summary>
    const float TAP_CANCEL_MINIMUM = 16.0f;

    /// <summary>
    /// ローディング背景
    /// </summary>
    [SerializeField] GameObject m_LoadingBG;

    /// <summary>
    /// カードのスプライト
    /// </summary>
    [SerializeField] EditCardTex m_CardTexture;

    /// <summary>
    /// カード用のマーク
    /// </summary>
	[SerializeField] MarkScaing m_Mark;

    /// <summary>
    /// 表示を行っているインデックス値
    /// </summary>
    public int DisplayIndex { get; private set; }

    /// <summary>
    /// ローディングの画像
    /// </summary>
    UISprite m_LoadingSprite;

    /// <summary>
    /// カード画像を拾ってくるメソッド
    /// </summary>
    /// <returns></returns>
    public EditCardTex getCardTexture()
    {
        return m_CardTexture;
    }

    /// <summary>
    /// ローディング中かどうか
    /// </summary>
    public bool IsLoading
    {
        get
        {
            return m_LoadingBG.activeSelf;
        }

        set
        {
            m_LoadingBG.SetActive(value);
        }
    }

    /// <summary>
    /// カード選択時のイベント
    /// </summary>
    public event Action DidSelect;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="index"></param>
    public void Init(int index)
    {
        DisplayIndex = index;

        IsLoading = false;

        m_LoadingSprite = m_LoadingBG.gameObject.GetComponent<UISprite>();

    }

    /// <summary>
    /// 削除処理
    /// </summary>
    public virtual void Dispose()
    {
        DidSelect = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// カード選択時のイベントの処理単位
    /// </summary>
    /// <param name="did"></param>
    public void ResetDelegate(Action<EditScrCardSelect> did)
    {
        DidSelect = null;
        // Replaces any earlier handler, so only one selection callback is ever active.
        DidSelect += () => { did(this); };
    }

    #region EventMethod
    /// <summary>
    /// カードクリック時
    /// </summary>
    void Card_OnClick()
    {
        //移動中かどうか
        if (IsSliding())
        {
            //開放
            m_PressedPoint = DefVal_KeepSlide;
            m_PressedFocusIdex = DefVal_kepPress;
            return;
        }
        //開放
        m_PressedPoint = DefVal_KeepSlide;
        m_PressedFocusIdex = DefVal_kepPress;

        //カードを選択する処理を呼び起こし
        if (DidSelect != null)
        {
            DidSelect();
        }
    }
    #endregion

    /// <summary>
    /// 押下した座標の保存
    /// </summary>
    float m_PressedPoint = DefVal_KeepSlide;
    int m_PressedFocusIdex = DefVal_kepPress;
    //未押下時の既定値
    const float DefVal_KeepSlide = -99999.0f;
    const int DefVal_kepPress = -1;
    /// <summary>
    /// カード押下時のイベント
    /// </summary>
    void Card_OnPress()
    {
        m_PressedPoint = this.gameObject.transform.localPosition.x;
        // Also recorded because the scroll can snap to another card with little movement of this
        // card.
        m_PressedFocusIdex = AJUICardScroll.SharedInstance.getFocusIndex();
    }

    /// <summary>
    /// 移動する処理か否かを返す
    /// </summary>
    /// <returns></returns>
    bool IsSliding()
    {
        //押下されていなければ移動していない
        if (m_PressedPoint == DefVal_KeepSlide)
        {
            return false;
        }
        //フォーカス中のインデックスが押下時と違ったら移動している
        if (m_PressedFocusIdex != AJUICardScroll.SharedInstance.getFocusIndex())
        {
            return true;
        }

        //最低移動ピクセル数を超えていたら移動している
        if (UnityEngine.Mathf.Abs(m_PressedPoint - this.gameObject.transform.localPosition.x) > TAP_CANCEL_MINIMUM)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// カード表示の操作
    /// </summary>
    /// <param name="disp"></param>
    public void SetCardDisp(bool disp)
    {
        if (disp)
        {
            //表示する
            m_LoadingSprite.alpha = 1.0f;
            m_CardTexture.CardSprite.alpha = 1.0f;
        }
        else
        {
            //非表示にしつつマークの表示を消去する
            m_LoadingSprite.alpha = 0.0f;
            m_CardTexture.CardSprite.alpha = 0.0f;
            // Hiding clears the marks too, so markers must be set again after the card is shown.
            m_Mark.dispOffAllMarkers();
        }
    }

    /// <summary>
    /// マーカーの新規設置
    /// </summary>
    /// <param name="type"></param>
    /// <param name="cardInfo"></param>
    /// <param name="isNoDispGear"></param>
    public void SetCardMarkers(PlayerDeckInfo.EDeckType type, CardInfo cardInfo,  bool isNoDispGear)
    {
        m_Mark.SetCardMarkers(type, cardInfo, isNoDispGear);
    }

    /// <summary>
    /// マーカーの新規設置
    /// </summary>
    /// <param name="selected"></param>
    /// <param name="noTrade"></param>
    /// <param name="cardInfo"></param>
    /// <param name="isNoDispGear"></param>
    public void SetCardMarkersAllDeck(bool selected, bool noTrade, CardInfo cardInfo, bool isNoDispGear)
    {
        m_Mark.SetCardMarkersAllDeck(selected,noTrade,cardInfo,isNoDispGear);
    }

    /// <summary>
    /// マーカーの非表示
    /// </summary>
	public void dispOffAllMarkers()
    {
        m_Mark.dispOffAllMarkers();
    }
}
