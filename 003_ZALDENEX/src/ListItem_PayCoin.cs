/*
 * Drives one entry in the coin purchase list. Init stores the store product and the two callbacks,
 * names the object, fills the title, price and bonus labels, and wires the buy button to
 * DidTapPay. On a tap, DidTapPay looks up the pack's coin count from the shop list, checks it
 * against the coin ceiling, then either asks for a plain yes/no confirmation or, for players of a
 * limited BirthDayType, checks the monthly spending limit before showing an attention popup. Yes
 * runs the payment-start callback with this product, and No runs the cancel callback.
 */
using System;
using ZALDENEX;
using UnityEngine;
using ZALDENEX.Net;



//==============================================================================
/** コイン購入リストのアイテム
*/
//==============================================================================
public class ListItem_PayCoin : MCView
{
	[SerializeField]
	UILabel m_Label_Name = null;
	[SerializeField]
	UILabel m_Label_En = null;
	[SerializeField]
	UILabel m_LabelCoinBonus = null;
	[SerializeField]
	UILabel Label_OmakeSub = null;
	
	/// <summary>
	/// Set in Init; DidTapPay and setLabelCoinBonus both read its Sku, so Init must run before
	/// either.
	/// </summary>
	IabSkuDetails m_Product = null;
	Action<IabSkuDetails> m_RequestPaymentStart = null;
	Action m_DidCancelledDialog = null;

	//==================================================
	/** アイテムの初期化
	*/
	public void Init(int idx, IabSkuDetails product, Action<IabSkuDetails> requestPaymentStart, Action didCancelledDialog)
	{
		m_Product = product;
		m_RequestPaymentStart = requestPaymentStart;
		m_DidCancelledDialog = didCancelledDialog;

		// 共通処理
		InitCommon(idx, product.Title, product.Price_);
	}

	//==================================================
	/** 購入ボタン押下
	*/
	public void DidTapPay()
	{
		// Stays 0 when no shop entry matches this product's SKU.
		int CoinNum = 0;//コイン数
		ZALDENEX.Net.Tm_android_shop_list_list[] tmList = Purchase_Android.GetGoogleInfoList ();
		for (int i = 0; i < tmList.Length; i++) {
			
			// The match is a substring test: the entry's android_id only has to appear somewhere
			// inside the SKU, and the first such entry wins.
			if (m_Product.Sku.IndexOf (tmList [i].android_id) >= 0) {
				CoinNum = tmList [i].coin_0;
				break;
			}
			
		}

		if((GameMng.Inst.PlayerInfo.Value.Coin + CoinNum) > int.MaxValue)
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open("PAY_OVER_CAUTION",true,true,true);
			dialog.DidOk += ()=>{  
                dialog.Dispose();
                Screen_Pay.SharedInstance.SetEnableCoinDetailButton(true);
            };
			
			return;
		}
		
		
		// BirthDayType is cast straight to the pay-type enum; its value also indexes
		// ScenePay.i_PayLimit below.
		ScenePay.EPayType eType = (ScenePay.EPayType)GameMng.Inst.PlayerInfo.BirthDayType;
		
		if(eType == ScenePay.EPayType.eNoLimit)
		{	
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(  Localization.instance.Get("PAY_LIST_ITEM_BUY_CON") ,true,true,false);
			dialog.DidYes += ()=>{  dialog.Dispose();
                if( m_RequestPaymentStart != null )
				    m_RequestPaymentStart(m_Product); };
			dialog.DidNo += ()=>{  dialog.Dispose();
				if( m_DidCancelledDialog != null )
					m_DidCancelledDialog(); };
		}
		else
		{
			int nowPrice = 0;
			// If the price string does not parse, TryParse leaves nowPrice at 0, so only the
			// amount already spent this month is checked.
			int.TryParse(m_Product.PriceValue_,out nowPrice);
			
			int nNowMonth = GameMng.Inst.PlayerInfo.Value.PurchaceMonth;
			int nMonth    = ScenePay.i_PayLimit[(int)eType];
			// The purchase is refused when it would take the month's total past the limit: 4000
			// already spent plus a 1200 price against a 5000 limit gives 5200, so the limit dialog
			// opens.
			if(nNowMonth + nowPrice	> nMonth)
			{
				Dialog_SystemOk dialog = Dialog_SystemOk.Open("AGE_RIFICATION_LIMIT",true,true,true);
				dialog.DidOk += ()=>{  dialog.Dispose();
                    Screen_Pay.SharedInstance.SetEnableCoinDetailButton(true);
                };

				return;
			}
			
			UIPopUpAttention ui = UIPopUpAttention.Open();
			
			// Both handlers re-enable the coin detail button; only the No handler disposes the
			// popup.
			ui.DidYes += ()=>{   if( m_RequestPaymentStart != null )
							        m_RequestPaymentStart(m_Product);
                                Screen_Pay.SharedInstance.SetEnableCoinDetailButton(true);
                            };
			ui.DidNo += ()=>{   ui.Dispose();
							   if( m_DidCancelledDialog != null )
								m_DidCancelledDialog();
                                Screen_Pay.SharedInstance.SetEnableCoinDetailButton(true);
                            };
		}
	}

	//==================================================
	/** 共通処理
	*/
	void InitCommon(int idx, string title, string price)
	{
		// Names count down from 99, so index 0 gives "99" and index 5 gives "94".
		gameObject.name = (99 - idx).ToString("00");

		InitInternalButton(false);

		m_Label_Name.text = title;
		m_Label_En.text = price;
		setLabelCoinBonus();

		// The button calls DidTapPay by method name on this object, so renaming that method breaks
		// the buy button.
		Buttons["Button_Buy"].target = gameObject;
		Buttons["Button_Buy"].functionName = "DidTapPay";
	}
	//組み込みコインボーナスイベントラベルの設置

	//LabelCoinBonusに対してコインボーナスイベント示唆の文言を適用
	public void setLabelCoinBonus(){

		// Both bonus labels start hidden; Label_OmakeSub is never shown again in this class.
		m_LabelCoinBonus.gameObject.SetActive (false);
		Label_OmakeSub.gameObject.SetActive (false);

		if(GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive == true){

			//コインパックのテンプレリストからterget_bonus_coin_idを参照して、イベント対象のアイテムに対しボーナスコイン数を設定する
			//対象は、GetGoogleInfoList

            ZALDENEX.Net.Tm_bonus_coin_android_list[] ary = ZALDENEXApp.SharedInstance.ParamManager.GetTmAndroidCoinListAry(GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventCoinTemplateId);//フロート通貨追加特例対応

			// Only the first template entry whose android_id appears in the SKU sets the text; if
			// none match, the label stays hidden.
			for(int i=0;i<ary.Length;i++){
				if (m_Product.Sku.IndexOf (ary [i].android_id) >= 0) {
					m_LabelCoinBonus.gameObject.SetActive (true);
					// StartingLanguage 0 uses bonus_coin_0 and any other language uses
					// bonus_coin_1.
					if (Localization.instance.StartingLanguage == 0) {
						m_LabelCoinBonus.text = string.Format (Localization.Localize ("PAY_BONUS_EVENT_03"), ary [i].bonus_coin_0);
					} else {
						m_LabelCoinBonus.text = string.Format (Localization.Localize ("PAY_BONUS_EVENT_03"), ary [i].bonus_coin_1);
					}

					break;
				}
			}
		}

	}
}
