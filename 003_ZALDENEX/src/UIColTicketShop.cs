/*
 * Shows the colosseum ticket shop popup. Open saves the current cursor, instantiates the prefab
 * and gives the view the option panel, a new model and the buy handler. A purchase checks the
 * purchase cap, the holding cap and the coin balance, in that order. Then it asks for
 * confirmation, sends the consume request, and after the success dialog adds the purchased count
 * and refreshes the view. OnDestroy fires DidClose once and disposes the model and view.
 */
using UnityEngine;
using System;

public class UIColTicketShop : MonoBehaviour 
{
	[SerializeField] UIColTicketShopView _View;
	UIColTicketShopModel _Model;

	UIColosseumOption m_ColosseumOption;

	public Action DidClose;

	public static UIColTicketShop Open(UIColosseumOption ColosseumOption)
	{
		PSP2KeyInput.PushCurrentCursor();

		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Colosseum/UIColShop")) as GameObject;
		UIColTicketShop view = obj.GetComponent<UIColTicketShop>();
		view.Init(ColosseumOption);

		return view;
	}

	public void onClickClose() 
	{
		_View.onClickClose();
	}

	void Init(UIColosseumOption ColosseumOption)
	{
		m_ColosseumOption = ColosseumOption;

		_Model = new UIColTicketShopModel();

		_View.Init(m_ColosseumOption, _Model, OnBuyShop);
	}

	void OnDestroy()
	{
		if(DidClose != null) DidClose();
		DidClose = null;

		if(_Model != null)
		{
			_Model.Dispose();
			_Model = null;
		}

		if(_View != null)
		{
			_View.Dispose();
			_View = null;
		}
	}


	/// <summary>
	/// The first failing check wins; for example, a buy over both caps shows only the purchase-cap
	/// message.
	/// </summary>
	void OnBuyShop(ShopItemInfo itemInfo)
	{
		if(_Model.IsOverPurchaceMax(itemInfo.Value))
		{
			_View.ShowDialogOk("SYSTEMPOP_COLISEUM_SYSTEM_07", null);
		}
		else if(_Model.IsOverTicketMax(itemInfo.Value))
		{
			_View.ShowDialogOk("SYSTEMPOP_COLISEUM_SYSTEM_06", null);
		}
		else if(_Model.IsNotEnoughCoin(itemInfo.Price))
		{
			_View.ShowDialogYesNo("SYSTEMPOP_UI_RECOVER_BUY_02", OnComfirmCoinPurchace );
		}
		else
		{
			string message = _Model.GetPuchaceMessage(itemInfo);
			_View.ShowDialogYesNo(message, (isYes)=>
			{
				if(!isYes) return;
				_Model.ReqestCoinConsume(itemInfo, (isSuccess)=>
				{
					if(!isSuccess) return;
					
					_View.ShowDialogOk("SYSTEMPOP_COLISEUM_SYSTEM_05", ()=>
					{
						_Model.AddColTicketPurchase(itemInfo.Value);
						_View.UpdateView();
					});
				});
			});
		}
	}

	void OnComfirmCoinPurchace(bool isYes)
	{
		// Choosing yes on the coin-shortage dialog moves to the payment scene.
		if(isYes) AppMng.Inst.SetNextScene(Define.EScene.ePay, 0.3f, 0.1f, 0.3f, null, false );
	}
}
