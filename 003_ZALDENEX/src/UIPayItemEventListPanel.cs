/*
 * One row in the coin bonus reward list. Create instantiates the row prefab under the given grid
 * and calls Init, which sets the issued marker, the ordinal label, the reward name, the quantity
 * and the icon. The owning list may later overwrite the number label with setNumberTextOnlyOnece
 * or setNumberTextOnlyLoop.
 */
using UnityEngine;

public class UIPayItemEventListPanel : MCView {
	[SerializeField]
	private GameObject				m_issuedObject;
	[SerializeField]
	private UILabel					m_LabelNumber;
	[SerializeField]
	private UILabel					m_LabelItemNumber;
	[SerializeField]
	private UILabel					m_LabelItemName;
	[SerializeField]
	private UISprite				Item_Dummy;
	[SerializeField]
	private UISprite				Card_Dummy;

	public static UIPayItemEventListPanel	Create( GameObject grid,  ItemIconAtlas atlas, ZALDENEX.Net.Tm_bonus_item_list bonusitem, int index, bool completed ) {
		GameObject	newObj	= (GameObject)Instantiate( MCSceneAssets.Load( "Pay/CoinItem_List" ) );
		// Assigning transform.parent keeps the world position, so the prefab's local position is
		// saved first and restored afterwards.
		Vector3	tmp = newObj.transform.localPosition;
		newObj.transform.parent         = grid.transform;
		newObj.transform.localPosition  = tmp;
		newObj.transform.localScale     = Vector3.one;
		// 名前を数字に直せないのでindexを付けておくとあとで確認しやすい
		newObj.name	+= index.ToString("000");
		var freeItemPanel	= newObj.GetComponent<UIPayItemEventListPanel>();
		freeItemPanel.Init( atlas, bonusitem, index, completed );
		return freeItemPanel;
	}
	
	// 情報を設定
	private void	Init( ItemIconAtlas atlas, ZALDENEX.Net.Tm_bonus_item_list bonusitem, int index, bool completed ) {
		// その他の初期化設定　(下にスクロールするので値設定)
		if( ! completed ) {
			// The issued marker is visible only when completed is true.
			m_issuedObject.SetActive( false );
		}
		else {
			m_issuedObject.SetActive( true );
		}
		
		// 表示文字列
		if( bonusitem.bonus_index != 0 ) {
			// Numbered rewards use key 10 and the box row (bonus_index 0) uses key 11. Both are
			// formatted with the ordinal of index.
			m_LabelNumber.text = string.Format( Localization.Localize( "PAY_BONUS_EVENT_10" ), UILabel.numberToStringWithOrdinal( index ) );
		}
		else {
			m_LabelNumber.text = string.Format( Localization.Localize( "PAY_BONUS_EVENT_11" ), UILabel.numberToStringWithOrdinal( index ) );
		}
		m_LabelItemName.gameObject.SetActive( true );
		m_LabelItemName.SetLavelWithScaling	( PresentName.GetName(
				bonusitem.present_type,
				bonusitem.present_template_id
			) );
		m_LabelItemNumber.gameObject.SetActive( true );
		// Only type 2 passes the template id to GetQuantity; every other type passes -1. In this
		// branch the type is always 2, so present_value is passed as the amount.
		if( bonusitem.present_type == 2 ) {		// カードのみ
			m_LabelItemNumber.text	= PresentName.GetQuantity( bonusitem.present_type,
					(( bonusitem.present_type == 1 | bonusitem.present_type == 12 ) ? 1 : bonusitem.present_value),
					bonusitem.present_template_id );
		}
		else {
			// Types 1 and 12 always show a quantity of 1. Other types show present_value.
			m_LabelItemNumber.text	= PresentName.GetQuantity( bonusitem.present_type,
					(( bonusitem.present_type == 1 | bonusitem.present_type == 12 ) ? 1 : bonusitem.present_value),
					-1 );
		}
		
		// アイテム画像取得設定
		setIconSprite( atlas, bonusitem );
	}
	
	// アイテム画像取得設定
	void	setIconSprite(ItemIconAtlas atlas, ZALDENEX.Net.Tm_bonus_item_list nextItem) {
		atlas.SetSprite( Item_Dummy, Card_Dummy, nextItem.present_type, nextItem.present_template_id, CardResourceDefine.ESpriteType.eIcon);
	}
	
	// 最終の文言
	public void	setNumberTextOnlyOnece() {
		m_LabelNumber.text = Localization.Localize( "PAY_BONUS_EVENT_09" );
	}
	public void setNumberTextOnlyLoop() {
		int bonusItemTemplateId	= GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemTemplateId;
		ZALDENEX.Net.Tm_bonus_item_event_list	tmEvent = ZALDENEXApp.SharedInstance.ParamManager.GetTmBonusItemEvent( bonusItemTemplateId );
		// The loop text is filled with interval_coin from the event master record, which is looked
		// up by the player's current bonus event template id.
		m_LabelNumber.text = string.Format( Localization.Localize( "PAY_BONUS_EVENT_08" ), tmEvent.interval_coin );
	}
}
