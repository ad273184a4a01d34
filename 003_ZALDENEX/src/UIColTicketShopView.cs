/*
 * Colosseum ticket shop dialog: shows the coin count and purchase limit from a
 * UIColTicketShopModel and hosts a UIRecoverShopList whose purchases go to the caller's
 * didBuyTicket. It also offers OK and yes/no dialogs. Init wires the open and close animation so
 * list buttons respond only after opening finishes, and the view destroys itself when it closes.
 * UpdateView re-reads the model into the labels, the option screen's ticket count and the list
 * state. onClickClose is ignored until the buttons are enabled, and it disables them before
 * starting the close.
 */
using UnityEngine;
using System;

public class UIColTicketShopView : MCView {

	// ================================================================================
	// serialize members
	// ================================================================================
    [SerializeField]
    private Dialog_DispAction _Action;

    [SerializeField]
    private UIRecoverShopList _ShopList;

	// ================================================================================
	// variables
	// ================================================================================
    private	UIColosseumOption   m_ColosseumOption = null;
    private UIColTicketShopModel m_Model;

#region Open and Close
    public void Init(UIColosseumOption colosseumOption,
                     UIColTicketShopModel model,
                     Action<ShopItemInfo> didBuyTicket)
    {
        //Tween用
        InitInternalLabel (false);

        m_ColosseumOption = colosseumOption;
        m_Model = model;

		Labels["Label_num"].text = m_Model.Coin.ToString();

		//LimitBuyCountが-1のものは無制限
		if (m_Model.IsNoTicketLimit) {
			Labels["Label_Limit"].enabled = false;
			Labels["Label_LimitWord"].enabled = false;
		} else {
			Labels["Label_Limit"].enabled = true;
			Labels["Label_LimitWord"].enabled = true;
			Labels["Label_Limit"].text = m_Model.LimitBuyCount.ToString();
            Labels["Label_LimitWord"].SetLavelWithScaling(Localization.Localize("COLOSSEUM_PLAYER_STATUS_03"));
		}

        // List buttons stay off until the open animation's DidOpen fires.
        _ShopList.isBtnEnable = false;
        _ShopList.DidBuy = didBuyTicket;

        _Action.Init();
        // 開くのが終わったらリストのボタンを触れるようにする
        _Action.DidOpen = ()=>
        {
            _ShopList.isBtnEnable = true;
        };
        // 閉じ始めたアニメーションでこのDispAction自体を削除する
        _Action.DidClose = ()=>
        {
            Dispose();
        };

        // 最後にアニメーションを開始
        _Action.Open();
    }

    /// <summary>
    /// Clears the animation and list callbacks and drops both references before destroying the
    /// object; afterward _Action and _ShopList are null.
    /// </summary>
    public void Dispose()
    {
        if (_Action != null)
        {
            _Action.DidClose = null;
            _Action.DidOpen  = null;
            _Action = null;
        }

        if (_ShopList != null)
        {
            _ShopList.DidBuy = null;
            _ShopList = null;
        }

        UnityEngine.GameObject.Destroy(this.gameObject);
    }
#endregion
    
    /// <summary>
    /// Requires Init to have run, since it reads m_Model and calls m_ColosseumOption without
    /// checks.
    /// </summary>
    public void UpdateView()
	{
		m_ColosseumOption.setTicketNum(m_Model.ArenaTicket);
		Labels["Label_num"].text     = m_Model.Coin.ToString();
		Labels["Label_Limit"].text   = m_Model.LimitBuyCount.ToString();

		_ShopList.UpdateState ();
	}

    /// <summary>
    /// The dialog is disposed before didClose runs.
    /// </summary>
    public void ShowDialogOk(string message, Action didClose = null)
    {
        var dialog = Dialog_SystemOk.Open(message, dontUseCommonAssetBundle:true, playAnim:true, disableFooter:true);
        dialog.DidOk += () =>
        {
            dialog.Dispose();
            if (didClose != null)
            {
                didClose();
            }
        };
    }

#region ダイアログ
    /// <summary>
    /// didClose receives true for yes and false for no, and in both cases only after the dialog is
    /// disposed.
    /// </summary>
    public void ShowDialogYesNo(string message, Action<bool> didClose = null)
    {
        var dialog = Dialog_SystemYesNo.Open(message, true, true);
        dialog.DidYes += () =>
        {
            dialog.Dispose();
            
            if (didClose != null)
            {
                didClose(true);
            }
        };
        dialog.DidNo += () =>
        {
            dialog.Dispose();

            if (didClose != null)
            {
                didClose(false);
            }
        };
    }
#endregion

    // ================================================================================
    // public methods
    // ================================================================================
	public void  onClickClose()
	{
        if (! _ShopList.isBtnEnable)
        {
            return;
        }
        _ShopList.isBtnEnable = false;

		_Action.Close ();
	}
}
