/*
 * One footer button: it wraps its UIButton for enabling and drives a badge object and a ticket
 * label. The same _Batch object serves as both the info mark and the ticket badge, so whichever of
 * SetInfomark or SetTicketNum runs last decides whether it is visible.
 */
using UnityEngine;

public class UIFooterButton : MCView
{
    [SerializeField]
    private GameObject _Batch = null;

    private UIButton _Button;

    //--------------------------------------------------------------
    // 公開メソッド
    //--------------------------------------------------------------

    public void Init(bool isTutorial)
    {
        this.InitInternalButton();
        this.InitInternalSprite();
        this.InitInternalLabel();

        this._Button = this.gameObject.GetComponent<UIButton>();

        // During the tutorial the button starts disabled; the view then applies the tutorial's
        // per-button rules.
        this.SetButtonEnabled(!isTutorial);

        this.SetTicketEnable(false);
    }

    public void Dispose()
    {
        this._Batch = null;
    }

    public void SetButtonEnabled(bool isEnabled)
    {
        this._Button.SetEnable(isEnabled);
    }

    public void SetInfomark(bool isBatch)
    {
        if ( _Batch == null) return;
        _Batch.SetActive(isBatch);
    }

    public void SetTicketNum(int ticketNum)
    {
        // Buttons without ticket parts are skipped.
        if ( Sprites["Text_Tickets"] == null || Labels["Label_BatchNO"] == null ) return;

        // The badge and ticket sprite show only for counts above 0, while the label text is
        // updated every time.
        this.SetTicketEnable(ticketNum > 0);

        Labels["Label_BatchNO"].text = ticketNum.ToString();
    }

    //--------------------------------------------------------------
    // 非公開メソッド
    //--------------------------------------------------------------

    private void SetTicketEnable(bool bEnable)
    {
        if( _Batch == null || Sprites["Text_Tickets"] == null ) return;
        
        _Batch.SetActive(bEnable);
        Sprites["Text_Tickets"].enabled = bEnable;
    }
}
