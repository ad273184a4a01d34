/*
 * Drives the three ability buttons of a card detail panel. SetAbility fills each button's label
 * from a CardInfo and enables only the slots the card actually has. Each DispAbility handler opens
 * an AbilityInfoWnd for its slot; those handlers read m_card, which only SetAbility assigns.
 * m_isWindow is raised when a window opens and lowered by that window's DidClose callback, so
 * getIsWindow tells callers whether an ability window is still showing.
 */
using UnityEngine;


public class EditDetailAbility : MonoBehaviour {

	private CardInfo m_card;
	/// <summary>
	/// Three slots: index 0 to 2 matches the child buttons Button_Ability_1 to _3 and the labels
	/// tx_ability0 to tx_ability2.
	/// </summary>
	private UIButtonMessage[] m_dispAbilityButton = new UIButtonMessage[3];
	private bool m_isWindow = false;
	
	// Use this for initialization
	void Start () {
		this.m_dispAbilityButton[0] = this.transform.FindChild("Button_Ability_1").GetComponent<UIButtonMessage>();
		this.m_dispAbilityButton[1] = this.transform.FindChild("Button_Ability_2").GetComponent<UIButtonMessage>();
		this.m_dispAbilityButton[2] = this.transform.FindChild("Button_Ability_3").GetComponent<UIButtonMessage>();

		// Every slot starts disabled until SetAbility decides which ones hold an ability.
		this.m_dispAbilityButton[0].SetEnable( false );
		this.m_dispAbilityButton[1].SetEnable( false );
		this.m_dispAbilityButton[2].SetEnable( false );
	}
	
	// Ability1ボタンイベント
	public void DispAbility1()
	{
		this.m_isWindow = true;

		// Each handler passes its slot index, so button 1 shows ability 0.
		AbilityInfoWnd wnd = AbilityInfoWnd.Open( m_card.CardAbility.GetAbility(0) );
		// ウィンドウが閉じた時の処理
		wnd.DidClose += delegate(){ m_isWindow = false; };
	}
	
	// Ability2ボタンイベント
	public void DispAbility2()
	{
		this.m_isWindow = true;

		AbilityInfoWnd wnd = AbilityInfoWnd.Open( m_card.CardAbility.GetAbility(1) );
		// ウィンドウが閉じた時の処理
		wnd.DidClose += delegate(){ m_isWindow = false; };
	}
	
	// Ability3ボタンイベント
	public void DispAbility3()
	{
		this.m_isWindow = true;

		AbilityInfoWnd wnd = AbilityInfoWnd.Open( m_card.CardAbility.GetAbility(2) );
		// ウィンドウが閉じた時の処理
		wnd.DidClose += delegate(){ m_isWindow = false; };
	}

	/// <summary>
	/// 切り替わり先のカードの内容を手持ちカードで表示するようにする
	/// </summary>
	public void SetAbility(CardInfo card)
	{
		m_card = card;

		// Each slot takes one of three looks. With no card, it shows a gray empty label. An index
		// below GetAbilityNum shows the ability name with the button enabled. Any further index
		// shows the gray localized placeholder with the button disabled. For example, a card with
		// two abilities enables slots 0 and 1 and greys out slot 2.
		for( int i = 0; i < 3; ++i )
		{
			if( card == null )
			{
				this.SetText(	this.m_dispAbilityButton[i].gameObject,
								"tx_ability"+i.ToString(),
								ColorLabel.GetColorText( ColorLabel.EColor.eGray, string.Empty ) );

				this.m_dispAbilityButton[i].SetEnable( false );
				// Background and button_Ability_StutasNO are always set opposite each other, so
				// each slot shows one of the two.
				this.m_dispAbilityButton[i].transform.FindChild("Background").gameObject.SetActive( false );
				this.m_dispAbilityButton[i].transform.FindChild("button_Ability_StutasNO").gameObject.SetActive( true );
			} else
			if( i < card.CardAbility.GetAbilityNum() )
			{
				this.SetText(	this.m_dispAbilityButton[i].gameObject,
								"tx_ability"+i.ToString(),
								card.CardAbility.GetAbility(i).Name );

				this.m_dispAbilityButton[i].SetEnable( true );
				this.m_dispAbilityButton[i].transform.FindChild("Background").gameObject.SetActive( true );
				this.m_dispAbilityButton[i].transform.FindChild("button_Ability_StutasNO").gameObject.SetActive( false );
			}
			else
			{
				// カード内容以下の文言
				this.SetText(	this.m_dispAbilityButton[i].gameObject,
								"tx_ability"+i.ToString(),
								ColorLabel.GetColorText( ColorLabel.EColor.eGray, Localization.Localize("ABILITY_NAME_3ffffffffff") ) );

				this.m_dispAbilityButton[i].SetEnable( false );
				this.m_dispAbilityButton[i].transform.FindChild("Background").gameObject.SetActive( false );
				this.m_dispAbilityButton[i].transform.FindChild("button_Ability_StutasNO").gameObject.SetActive( true );
			}
		}
	}


	/// <summary>
	/// 表示の切替 
	/// </summary>
	public void SetDisp(bool bDisp)
	{
		for( int i = 0; i < 3; ++i )
		{
			GameObject gmobj = this.transform.FindChild("tx_ability"+i.ToString()).gameObject;
			// Only the UILabel component is toggled; the label's GameObject stays active.
			gmobj.GetComponent<UILabel>().enabled = bDisp;
		}
	}



	public bool getIsWindow() {
		return m_isWindow;
	}

	/// <summary>
	/// ラベルかえ
	/// </summary>
	private void SetText(GameObject parent, string childObjName, string text)
	{
		UILabel ChildLabel = parent.transform.FindChild(childObjName).GetComponent<UILabel>();
		ChildLabel.SetLavelWithScaling( text );
	}


	/// <summary>
	/// ボタンを押せないように（スクロール対策）
	/// </summary>
	public void SetButtonEnable(bool enable)
	{
		for ( int i = 0 ; i < 3 ; i++ ) {
			if ( m_dispAbilityButton[i] != null ) {
				// Only the BoxCollider is switched, so touches stop while the buttons stay
				// visible. The null check covers calls made before Start has filled the array.
				m_dispAbilityButton[i].gameObject.GetComponent<BoxCollider>().enabled = enable;
			}
		}
	}

}
