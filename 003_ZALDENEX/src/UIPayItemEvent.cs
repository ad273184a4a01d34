/*
 * Shows the coin-purchase bonus item event: the next reward, the next-purchase figure, the banner
 * and the time left. Init reads the event's template, reward list and next index from the player's
 * bonus event data. It finds the reward whose bonus_index equals that index, then shows either
 * that reward or the issued state when there is none. The icon atlas is initialized on the first
 * Init only, and Update keeps the time label current while the item event is active.
 */
using UnityEngine;

public class UIPayItemEvent : MCView {

	[SerializeField]private GameObject			m_IssuedItemObject;

	[SerializeField]private GameObject			m_textBG1;
	[SerializeField]private GameObject			m_textBG2;
	[SerializeField]private UILabel				m_LabelNextText;
	[SerializeField]private UILabel				m_LabelNextCoinNum;
	[SerializeField]private UILabel				m_LabelLeftTime;
	[SerializeField]private Color 				normalColor = Color.yellow;
	[SerializeField]private Color 				warningColor = Color.red;
	[SerializeField]private int					fontColorWarningStartHour;
	[SerializeField]private UILabel 			m_LabelItameName;
	[SerializeField]private UILabel 			m_LabelItameNum;
	[SerializeField]private UISprite			Item_Dummy=null;
	[SerializeField]private UISprite			Card_Dummy=null;
	[SerializeField]private UIPayEventSignBoard	m_SignBoard;
	
	ZALDENEX.Net.Tm_bonus_item_list[] m_itemlist;
	int m_nextItemIndex;
	
	/// <summary>
	/// Set at the end of the first Init; later calls skip m_Atlas.Init.
	/// </summary>
	bool m_initialized = false;
	
	ItemIconAtlas m_Atlas = new ItemIconAtlas();
	
	//------------------------------------------------------------------------

	public void Init(){
		
		int TemPlateId = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemTemplateId;
		
		m_itemlist = ZALDENEXApp.SharedInstance.ParamManager.GetTmBonusItemAry(TemPlateId);
		m_nextItemIndex = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemNextIndex;

		
		string bannerUrl = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemEventImgURL;
		// The banner loads only when the URL is neither null nor empty.
		if( bannerUrl!=null && bannerUrl!=string.Empty )
			m_SignBoard.Init( bannerUrl );
		
		ZALDENEX.Net.Tm_bonus_item_list nextItem = null;
		// Linear search; with no entry matching the next index, or a coin-type match below, the
		// issued state is shown instead.
		for( int i=0; i<m_itemlist.Length; i++ )
		{
			if( m_itemlist[i].bonus_index == m_nextItemIndex ){
				nextItem=m_itemlist[i];
				break;
			}
		}
		
				
		if( nextItem != null )
		{
			if( nextItem.present_type == (int)ENPresentType.Coin )
			{
				//コインイベント付与の場合は終了とみなして次がないようにする
				nextItem = null;
			}
		}
		
		
		
		if( nextItem != null )
		{
			
			m_LabelNextText.enabled = true;
			m_LabelNextCoinNum.enabled = true;

			m_IssuedItemObject.SetActive( false );
			
			m_textBG1.SetActive( true );
			m_textBG2.SetActive( true );
			
			m_LabelNextText.text = Localization.Localize("PAY_BONUS_EVENT_05");//"次の付与まで、";
			m_LabelNextCoinNum.text = string.Format(Localization.Localize("PAY_BONUS_EVENT_06"), GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemNextPurchase );// "コインを購入してください";
			
			m_LabelItameName.gameObject.SetActive( true );
			m_LabelItameName.SetLavelWithScaling( PresentName.GetName( nextItem.present_type , nextItem.present_template_id ) );
			
			m_LabelItameNum.gameObject.SetActive( true );
			if( nextItem.present_type == (int)ENPresentType.Card )
			{
				// GlueWater and Shopkit show a quantity of 1 whatever present_value holds; only
				// Card passes its template id, and every other type passes -1.
				m_LabelItameNum.text = PresentName.GetQuantity( nextItem.present_type , (nextItem.present_type == (int)ENPresentType.GlueWater || nextItem.present_type == (int)ENPresentType.Shopkit)? 1:nextItem.present_value , nextItem.present_template_id );
			}
			else
			{
				m_LabelItameNum.text = PresentName.GetQuantity( nextItem.present_type , (nextItem.present_type == (int)ENPresentType.GlueWater || nextItem.present_type == (int)ENPresentType.Shopkit)? 1:nextItem.present_value , -1 );
			}
			
			if( !this.m_initialized )
			{
				// On the first Init the sprite is set from the atlas callback, once loading
				// finishes; later Inits set it at once.
				m_Atlas.Init( () => {
					setIconSprite ( nextItem );
				});
			}
			else
			{
				setIconSprite ( nextItem );
			}
		}
		else
		{
			
			
			m_IssuedItemObject.SetActive( true );

			m_LabelNextText.enabled = false;
			m_LabelNextCoinNum.enabled = false;
			
			m_textBG1.SetActive( false );
			m_textBG2.SetActive( false );
			
			m_LabelItameName.gameObject.SetActive( false );
			
			m_LabelItameNum.gameObject.SetActive( false );
			
			
			Item_Dummy.gameObject.SetActive( false );
			Card_Dummy.gameObject.SetActive( false );
			
			if( !this.m_initialized )
			{
				// The atlas is still initialized on the first Init when no reward is shown.
				m_Atlas.Init( null );
			}
		}

		
		SetItemTimeLimit();
		this.m_initialized = true;
		
	}
	
	void setIconSprite( ZALDENEX.Net.Tm_bonus_item_list nextItem )
	{
		m_Atlas.SetSprite( Item_Dummy , Card_Dummy , nextItem.present_type , nextItem.present_template_id , CardResourceDefine.ESpriteType.eIcon );
	}
	
	void SetItemTimeLimit()
	{
		
		m_LabelLeftTime.text = GameMng.Inst.PlayerInfo.CoinBonusEvent.SetItemTimeLimitText( Localization.Localize("PAY_BONUS_EVENT_07") );		
		
		// Same threshold rule as the coin timer: at least fontColorWarningStartHour hours left
		// keeps normalColor.
		if( GameMng.Inst.PlayerInfo.CoinBonusEvent.getItemLeftHour() >= fontColorWarningStartHour )
		{
			m_LabelLeftTime.color = normalColor;
		}
		else
		{			
			m_LabelLeftTime.color = warningColor;
		}			
		
	}
	
	
	
	void Update()
	{
		if( GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventItemActive )
		{
			SetItemTimeLimit();
		}
	}
	
	//------------------------------------


	void OnTapInfoButton()
	{
		// Passes the reward list and next index read in the last Init.
		UIPayItemEventList.Open( m_Atlas , m_itemlist , m_nextItemIndex );
	}
	
}
