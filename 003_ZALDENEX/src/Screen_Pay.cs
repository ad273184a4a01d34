/*
 * Pay screen view. Init sets up the info bar, return button, coin label and character tween, and
 * shows or hides the coin bonus labels. CreateList, called by Purchase_Android once store details
 * arrive, builds one list item per product and plays the signboard tween. That tween's event
 * popup, when closed, sets up the bonus item panel. Update refreshes the coin count every frame,
 * and the remaining-time label as well while the coin bonus event is active.
 */
using UnityEngine;
using ElbeRix.Unity;
using ZALDENEX;
using System.Collections.Generic;

public class Screen_Pay : MCView
{

	static public Screen_Pay SharedInstance { get; private set; }

	[SerializeField]private CoinInfoPopup coinInfoPopupPrefab;
	[SerializeField]private GameObject viewCoinInfoPopupButton;
	[SerializeField]private GameObject descriptionDialogPrefab;

	[SerializeField]private UILabel m_LabelCoinBonus;
	[SerializeField]private UILabel m_LabelCoinBonusCount;
	[SerializeField]private UILabel m_LabelCoinBonusLeftTime;
	[SerializeField]private GameObject m_OtokuTextBG;
	/// <summary>
	/// Time label color: normalColor while at least fontColorWarningStartHour hours remain,
	/// warningColor below that.
	/// </summary>
	[SerializeField]private Color normalColor = Color.white;
	[SerializeField]private Color warningColor = Color.red;
	[SerializeField]private int fontColorWarningStartHour;
	
	[SerializeField]private GameObject m_CoinEventObject;
	[SerializeField]private GameObject m_CharaAnchorObject;
	[SerializeField]private UIPayItemEvent m_UIPayItemEvent;

	/// <summary>
	/// Null until CreateList runs; reDrawListItemPayCoin checks for that.
	/// </summary>
	private ListItem_PayCoin[] m_listItemPayCoinArray;
	
	public bool IsLoadedProductList { get; private set; }

	GameObject m_MoneyBalance;
	UILabel m_Coin;

	TweenPosition m_Tp;

	public bool m_popup = true; 

	public void Init (ScenePay scene,bool isOverTwenty)
	{

		InitInternalButton (false);



		// The coin info popup button is destroyed on each Init.
		Destroy( this.viewCoinInfoPopupButton);

		SoundMng.Inst.BGM.Play (SoundDefine.BGM.City);
		var infobar = UIInfobar.Attach (scene.INFO_BAR, scene.UIBase);
		infobar.Init (true);
		// The info bar's return button is wired to BtnReturn by method name, passed as a string.
		infobar.SetBntFunction (this.gameObject, "BtnReturn");

		var fade = GraphicsMng.Inst.Fade;
		// The info bar message is set only when the fade ends.
		fade.DidEnd += () => { infobar.SetInformation("RECENT_FIX_MESSAGE_013",true); };

		//-------

		m_MoneyBalance = GameObject.Find ("MoneyBalance");
		m_MoneyBalance.SetActive (false);

		m_Coin = this.transform.Find ("MoneyNum/Label_coin").GetComponent<UILabel> ();
		m_Tp = transform.Find ("Chara_Anchor/chara01").GetComponent<TweenPosition> ();
		// Kept off until PlayTween, so the character does not move before the list has been built.
		m_Tp.enabled = false;

		setCoinBonusEventCoinInfo();
	}
	
	public void CreateList(List<IabSkuDetails> productList, System.Action<IabSkuDetails> requestPaymentStart,System.Action didCancelledDialog)
	{
		var listItemPrefab = MCSceneAssets.Load<GameObject> ("Pay/ListItem_Coin");
		var list_obj = this.transform.FindChild ("CoinVendor/List_Coin/Grid").gameObject;
		m_listItemPayCoinArray = new ListItem_PayCoin[productList.Count];
		for (var i = 0; i < productList.Count; ++i ) {
			GameObject obj = MCUIManager.CreateChild (list_obj, listItemPrefab);
			var item = obj.GetComponent<ListItem_PayCoin> ();
			// Item i gets index i in productList order, which Purchase_Android has already sorted
			// by view_priority.
			item.Init(i, productList[i], requestPaymentStart, didCancelledDialog);
			m_listItemPayCoinArray[i] = item;
		}
		list_obj.GetComponent<UIGrid>().sorted = true;
		list_obj.GetComponent<UIGrid>().repositionNow = true;

		PlayTween ();
	}

	public void SetEnableCoinDetailButton( bool bEnabled )
	{
	}

	public void SetPayLimit( int payLimit ) 
	{
	}

	public void setCoinBonusEventCoinInfo()
	{
		if( GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive )
		{
			m_LabelCoinBonusLeftTime.gameObject.SetActive( true );
			m_LabelCoinBonus.gameObject.SetActive( true );
			m_LabelCoinBonusCount.gameObject.SetActive( true );
			m_OtokuTextBG.SetActive( true );
			
			SetCoinTimeLimit();
			
			m_LabelCoinBonus.text = Localization.Localize("PAY_BONUS_EVENT_02");
			// PAY_BONUS_EVENT_04 is a format string filled with the remaining bonus count.
			m_LabelCoinBonusCount.text = string.Format( Localization.Localize("PAY_BONUS_EVENT_04"), GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventCoinLeftCount );
		}
		else
		{
			m_LabelCoinBonusLeftTime.gameObject.SetActive( false );
			m_LabelCoinBonus.gameObject.SetActive( false );
			m_LabelCoinBonusCount.gameObject.SetActive( false );
			m_OtokuTextBG.SetActive( false );
		}
	}

	public void RequestUserRegisterBirthDatetime( int birthDayType, System.Action didEnd)
	{
		// didEnd runs only when the server accepts; on failure the callback is dropped, so the
		// caller's flow stops there.
		ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestUserRegisterBirthDatetime( birthDayType, success => {
			if( success )
			{
				didEnd();

			}
		});
	}

	void Update()
	{
		// m_Coin is found in Init, so frames before Init do nothing.
		if (m_Coin == null) {
			return;
		}
		m_Coin.text = string.Format ("{0}", GameMng.Inst.PlayerInfo.Value.Coin );
		if( GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive )
		{
			SetCoinTimeLimit();
		}

	}
	
	
	void SetCoinTimeLimit(){
		
		m_LabelCoinBonusLeftTime.text = GameMng.Inst.PlayerInfo.CoinBonusEvent.SetCoinTimeLimitText( Localization.Localize("PAY_BONUS_EVENT_01") );		
		
		// Example: with fontColorWarningStartHour 6, 6 hours left stays normalColor and 5 turns
		// warningColor.
		if( GameMng.Inst.PlayerInfo.CoinBonusEvent.getCoinLeftHour() >= fontColorWarningStartHour )
		{
			m_LabelCoinBonusLeftTime.color = normalColor;
		}
		else
		{			
			m_LabelCoinBonusLeftTime.color = warningColor;
		}			
		
	}
	
	void BtnReturn()
	{
		AppMng.Inst.SetNextScene (AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f);
	}

	/// <summary>
	/// コインアイテムイベント 看板移動演出
	/// </summary>
	void PlayTween ()
	{
		m_Tp.enabled = true;
		m_Tp.Reset ();
		m_Tp.Play (true);
		var eventSimpleInfo = new EventSimpleInfo ("ICON_NAME_0f000002", "PAY_LIST_EVENT_00", string.Empty, false, 1 , EventStageDefine.EPos.eLeft);
		var uiEvent = UIEvent.Open (eventSimpleInfo, true);
		// The bonus item panel is first set up only after this event popup closes.
		uiEvent.DidClose += () => {
			setBonusItemEventInfo();
		};
	}
	
	public void setBonusItemEventInfo()
	{
		// The item event panel and the character anchor replace each other: exactly one of them is
		// active.
		if( GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventItemActive )
		{
			m_CharaAnchorObject.SetActive( false );
			m_CoinEventObject.SetActive( true );
			
			m_UIPayItemEvent.Init();
		}
		else
		{
			m_CharaAnchorObject.SetActive( true );
			m_CoinEventObject.SetActive( false );
		}
	}

	/// <summary>
	/// Called after each purchase, so every list item redraws its coin bonus label.
	/// </summary>
	public void reDrawListItemPayCoin()
	{
		if( m_listItemPayCoinArray != null )
		{
			for( int i=0; i<m_listItemPayCoinArray.Length; i++ )
			{
				m_listItemPayCoinArray[i].setLabelCoinBonus();
			}
		}
	}

	void Awake()
	{
		// The last instance to wake owns SharedInstance; it is cleared when this view is
		// destroyed.
		SharedInstance = this;	
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		SharedInstance = null;
	}
	public void EnablePopup(bool popup)
	{
		this.m_popup = popup;
	}
}
