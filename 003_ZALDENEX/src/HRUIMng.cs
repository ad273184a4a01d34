/*
 * Manages the hunt result screen UI on the UI_HuntResult object. Awake caches the bolt display and
 * the auto-sell button by child path, and Start hides both until the tutorial is done. Init,
 * called by the scene, builds the info bar, adds the result and card grid components to the panel
 * and hooks up the horizontal scrollbar. The auto-sell button toggles a config flag, animates
 * itself and slides the bolt panel, and the config is written to file when this component is
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class HRUIMng : MonoBehaviour
{
    private HRUIHuntResult					m_UIHuntResult;
    public HRUIHuntResult HuntResult { get { return m_UIHuntResult; } private set{} }

    private HRUICardGrid             		m_UICardGrid;
    public HRUICardGrid CardGrid { get { return m_UICardGrid; } private set{} }

    private UIInfobar 						m_UIInfobar;

    // BoltNum
    private GameObject  					m_GameObject_BoltNum;
    private UILabel     					m_UILabel_BoltNum;
    private UILabel     					m_UILabel_SellTotalNum;

    private GameObject  					m_GameObject_AutoSellBtn;
    private UIButtonMessage					m_UIBtnMsg_AutoSell;
    private Animator    					m_Animator_AutoSellBtn;
    private	TweenPosition					m_TweenPos_BoltNum;

    //--------------------------------------------
    public static HRUIMng Attach()
    {
		GameObject ui = GameObject.Find( "UI_HuntResult" );
		return (ui.AddComponent<HRUIMng>());
	}

	//--------------------------------------------
    private void Awake()
	{
        OnAwake_BoltNum();
        OnAwake_AutoSell();
	}

	//--------------------------------------------
	private void Start()
	{
        OnStart_BoltNum();
        OnStart_AutoSell();
	}

	//--------------------------------------------
	private void OnDestroy()
	{
        OnDestroy_AutoSell();
	}

	//--------------------------------------------
	public void Init( SceneHuntResult scene, CardInfo[] getList )
	{
		// A null list counts as no cards.
		int cardCount = getList != null ? getList.Length : 0;

		GameObject cam = GameObject.Find( "UI_HuntResult/Camera" );

		// インフォメーションバー
        {
	        m_UIInfobar = UIInfobar.Attach( scene.INFO_BAR, cam );
    	    m_UIInfobar.Init(true);
			m_UIInfobar.SetBntFunction(scene.gameObject,"BtnReturn_OnClick");
			m_UIInfobar.SetInformation("RECENT_FIX_MESSAGE_001",true);
		}

		GameObject panel = GameObject.Find( "UI_HuntResult/Camera/Anchor/Panel" );

		m_UIHuntResult = panel.AddComponent<HRUIHuntResult>();
		m_UIHuntResult.Init();

		m_UICardGrid = panel.AddComponent<HRUICardGrid>();
		m_UICardGrid.Init( scene, cardCount );
		m_UICardGrid.SetNEWCardAll(false);
		// Scrolling is enabled only when there are more than two cards.
		if( cardCount > 2 )
		{
			m_UICardGrid.SetScroll( false, true );
		}
		else
		{
			m_UICardGrid.SetScroll( false, false );
		}

		// スクロールバー
		UIScrollbarDisplay scrollbarDisp	= UIScrollbarDisplay.OpenHolizon();
		UIDraggablePanel dragPanel			= GameObject.Find( "UI_HuntResult/Camera/Anchor/Panel/CardSample" ).GetComponentInChildren<UIDraggablePanel>();
		scrollbarDisp.AttachDraggableSlider( dragPanel );

		// ポジションつぶれてるので・・・
		UIPanel uipanel			= scrollbarDisp.GetComponentInChildren<UIPanel>();
		// Sets the scrollbar panel's z position to -450 and keeps its x and y.
		uipanel.transform.localPosition	= new Vector3( uipanel.transform.localPosition.x, uipanel.transform.localPosition.y, -450 );
	}

	//--------------------------------------------
	public void SetNewCardMarker( bool[] isNewCard )
	{
        // Shows the new card text when any entry is true; an empty array hides it.
        bool isSetNewMarker = false;
        for (int i = 0; i < isNewCard.Length; i++)
        {
            if ( !isNewCard[i] ) continue;
            isSetNewMarker = true; break;
        }

        GameObject.Find("Popup_HuntResult/Text_NewGet").gameObject.SetActive(isSetNewMarker);
    }

	//--------------------------------------------
	public void StartEvent( int eventID, System.Action didEnd )
	{
		// The callback is added to DidClose alongside any handlers already there, rather than
		// replacing them.
		if( didEnd != null ){ EventStage.Inst.DidClose += didEnd; }
		EventStage.Inst.Open( eventID, EventStage.ECloseMode.eAuto );
	}

	public void InfoBarBtnValid()
	{
		m_UIInfobar.BtnValid();
	}

	public void InfoBarBtnInvalid()
	{
		m_UIInfobar.BtnInvalid();
	}

    //------------------------------------------------------------
    // BoltNum
    //------------------------------------------------------------
    private void OnAwake_BoltNum()
    {
        m_GameObject_BoltNum   = this.transform.FindChild("Camera/Anchor/Panel/BoltNum_Anchor").gameObject;
        m_UILabel_BoltNum      = this.transform.FindChild("Camera/Anchor/Panel/BoltNum_Anchor/BoltNum_Tween/BoltNum/Label_BoltNum").GetComponent<UILabel>();
        m_UILabel_SellTotalNum = this.transform.FindChild("Camera/Anchor/Panel/BoltNum_Anchor/BoltNum_Tween/SellResult/Label_BoltNum").GetComponent<UILabel>();
    }

    private void OnStart_BoltNum()
    {
        if( false == TutorialMng.Inst.IsEnd )
        {
            m_GameObject_BoltNum.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the player's current GP and the total sell money of the given cards. An empty array
    /// shows 0.
    /// </summary>
    public void SetBoltNum( CardInfo[] _sellCard )
    {
        m_UILabel_BoltNum.text = GameMng.Inst.PlayerInfo.Value.GP.ToString();

        int sellMoney = 0;
        foreach( CardInfo card in _sellCard )
        {
            sellMoney += new MergeCardInfo(card).SellRankMoney;
        }
        m_UILabel_SellTotalNum.text = sellMoney.ToString();
    }

    //------------------------------------------------------------
    // AutoSell
    //------------------------------------------------------------
    private void OnAwake_AutoSell()
    {
        // Only the SP variant of the auto-sell button is used: it is shown and the common one is
        // hidden.
        Transform anc_sp     = this.transform.FindChild("Camera/Anchor/Panel/Button_CardAutoSell_R_SP");
        Transform anc_common = this.transform.FindChild("Camera/Anchor/Panel/Button_CardAutoSell_R");

        anc_sp.gameObject.SetActive(true);
        anc_common.gameObject.SetActive(false);

        m_GameObject_AutoSellBtn   = anc_sp.gameObject;
        m_UIBtnMsg_AutoSell        = anc_sp.FindChild("Button_CardAutoSell_SP").GetComponent<UIButtonMessage>();
        m_Animator_AutoSellBtn     = anc_sp.FindChild("Button_CardAutoSell_SP/Button_CardAutoSell_SP").GetComponent<Animator>();
        m_TweenPos_BoltNum         = this.transform.FindChild("Camera/Anchor/Panel/BoltNum_Anchor/BoltNum_Tween").GetComponent<TweenPosition>();

        // Clicks on the button are sent to this object, where OnClick handles them.
        m_UIBtnMsg_AutoSell.target = this.gameObject;
    }

    private void OnStart_AutoSell()
    {
        if( false == TutorialMng.Inst.IsEnd )
        {
            m_GameObject_AutoSellBtn.SetActive(false);
            return;
        }

        this.PlayAnim_AutoSellBtn(true);
    }

    private void OnDestroy_AutoSell()
    {
        // Saves the auto-sell setting changed by OnClick.
        ZALDENEXApp.SharedInstance.LocalData.WriteToConfigFile();
    }

    //------------------
    bool bAutoSell
    {
        get { return ZALDENEXApp.SharedInstance.LocalData.Config.AutoSell == GameDefine.EConfigAutoSell.eOn; }
        set { ZALDENEXApp.SharedInstance.LocalData.Config.AutoSell = value ? GameDefine.EConfigAutoSell.eOn : GameDefine.EConfigAutoSell.eOff; }
    }

    //-------------------------------------
    void OnClick()
    {
        // Ignores clicks while WaitAnim_AutoSellBtn has the button disabled.
        if( m_UIBtnMsg_AutoSell.enabled == false ) return;

        // While the setting has never been chosen, a notice dialog is shown and disposed when OK
        // is pressed. The toggle still goes ahead.
        if( ZALDENEXApp.SharedInstance.LocalData.Config.AutoSell == GameDefine.EConfigAutoSell.eNone )
        {
            var _dialog = Dialog_SystemOk.Open( Localization.Localize("SYSTEMPOP_HUNT_RESULT_06"), true );
            _dialog.DidOk += ()=> _dialog.Dispose();
        }

        this.bAutoSell = !this.bAutoSell;

        this.PlayAnim_AutoSellBtn(false);
        StartCoroutine( this.WaitAnim_AutoSellBtn() );
    }

    //--------
    private	void PlayAnim_AutoSellBtn(bool bFirst)
    {
        var name = this.bAutoSell ? "PlayExtra" : "PlayUsual";
        if( bFirst ) name += "First";

        m_Animator_AutoSellBtn.Play( name );

        if( bFirst )
        {
            // On first display the panel is put straight at its end position, and the tween is
            // reset and disabled so no slide plays.
            m_TweenPos_BoltNum.transform.localPosition = this.bAutoSell ? m_TweenPos_BoltNum.to : m_TweenPos_BoltNum.from;
            m_TweenPos_BoltNum.Play( !this.bAutoSell );

            m_TweenPos_BoltNum.Reset();
            m_TweenPos_BoltNum.enabled = false;
        }
        else
        {
            // On later toggles the panel slides forward when turned on and in reverse when turned
            // off.
            m_TweenPos_BoltNum.Play( this.bAutoSell );
        }
    }

    /// <summary>
    /// Blocks further clicks for 0.25 seconds, so the toggle and its animation are not stacked.
    /// </summary>
    private System.Collections.IEnumerator WaitAnim_AutoSellBtn()
    {
        m_UIBtnMsg_AutoSell.enabled = false;
        yield return new WaitForSeconds( 0.25f );
        m_UIBtnMsg_AutoSell.enabled = true;
    }
}
