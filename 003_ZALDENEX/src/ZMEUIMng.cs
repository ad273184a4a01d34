/*
 * Sets up the merge and empower screen's sub-panels and switches which of them are visible as the
 * scene's mode or sub-mode changes. Init looks up the scene, wires the info bar, initialises each
 * panel, finds the sacrifice list in the hierarchy and creates the tutorial, then hides
 * everything. Every SetScene call first hides all temporary UI through SetDispDisable and then
 * turns on only the pieces for the chosen mode, so each mode starts from a blank display.
 * m_PrevType carries the merge or redeath type from the sacrifice-selection sub-modes to the
 * confirm sub-mode. The two events let other code react to the status panel that SetDispMerge or
 * SetDispSelectEmpower opened.
 */
using UnityEngine;
using System;

public class ZMEUIMng : MonoBehaviour 
{
	/// <summary>
	/// These four are assigned in the inspector; the next three are created with the object, and
	/// the rest stay null until Init.
	/// </summary>
	[SerializeField]private ZMEUIOutlineMng		m_UIOutlineMng;
	[SerializeField]private ZMEUIButton			m_UIButton;
	[SerializeField]private ZMEUIMergecost		m_UIMergecost;
	[SerializeField]private ZMEUISell			m_UISell;

	private ZMEUIStatusMng							m_UIStatusMng = new ZMEUIStatusMng();
	private ZMEUICocktailList						m_UICocktailList = new ZMEUICocktailList();
	private ZMEUISortList							m_UISortList = new ZMEUISortList();
	private SceneZombieMergeEmpower					m_Scene;
	private ZMEUISacrificeList						m_UISacrificeList;
	private ZMEUITutorial							m_UITutorial;
	private UIInfobar								m_Infobar;
	private ZMEUIAbilityReset						m_UIAbilityReset;

	/// <summary>
	/// Written only by the sacrifice-selection displays and read by SetDispMergeConfirm; it stays
	/// eNone if a confirm screen is shown before any selection.
	/// </summary>
	private ZombieMergeDefine.EType m_PrevType = ZombieMergeDefine.EType.eNone;

	/// <summary>
	/// Raised with the MUIStatus returned when the large or empower status panel opens; the null
	/// checks make having no subscribers harmless.
	/// </summary>
	public event Action<MUIStatus> DidOpenUIStatusEvent_L;
	public event Action<MUIStatus> DidOpenUIStatusEvent_Empower;

	public ZMEUIStatusMng StatusMng
	{
		get{ return m_UIStatusMng; }
	}
	public ZMEUIOutlineMng OutlineMng
	{
		get{ return m_UIOutlineMng; }
	}
	public ZMEUIButton Button
	{
		get{ return m_UIButton; }
	}
	public ZMEUICocktailList CocktailList
	{
		get{ return m_UICocktailList; }
	}
	public ZMEUISortList SortList
	{
		get{ return m_UISortList; }
	}
	public ZMEUIMergecost Mergecost
	{
		get{ return m_UIMergecost; }
	}
	public ZMEUISacrificeList SacrificeList
	{
		get{ return m_UISacrificeList; }
	}
	public ZMEUISell Sell
	{
		get{ return m_UISell; }
	}
	public ZMEUIAbilityReset AbilityReset
	{
		get{ return m_UIAbilityReset; }
	}

	public ZMEUITutorial Tutorial
	{
		get{ return m_UITutorial; }
	}

	/// <summary>
	/// Reflects only the sell panel's popup, not any other window.
	/// </summary>
	public bool IsPopUpOpen
	{
		get{ return m_UISell.IsPopUpOpen; }
	}

	/// <summary>
	/// ボタンが押されているかどうか
	/// </summary>
	public bool IsButtonPress
	{
		get{ return m_UIButton.IsButtonPress; }
	}

	public void Init( MergeCardInfo mergeCard, int cardMax)
	{
		// The scene must be fetched first because the info bar and status setup below both use it.
		m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();

		// 情報ボタンの初期化
		m_Infobar = UIInfobar.Attach( m_Scene.INFO_BAR, gameObject );
		m_Infobar.Init( true );
		// The Back button is bound by method name to the scene's object, so renaming that scene
		// method silently breaks it.
		m_Infobar.SetBntFunction( m_Scene.gameObject, "BtnReturn_OnClick" );

		// UIステータス
		m_UIStatusMng.Init( mergeCard, m_Scene );

		// カードアウトライン
		m_UIOutlineMng.Init( 0, cardMax, mergeCard.ExpRatio, mergeCard.ReincarnatePointRatio );

		// 下部ボタンバー
		m_UIButton.Init();

		// カクテルリスト
		m_UICocktailList.Init();

		// ソートリスト
		m_UISortList.Init();

		// 下部コスト詳細
		m_UIMergecost.Init();

		// 素材リスト
		m_UISacrificeList = transform.FindChild("Camera/Panel/SacrificeList").gameObject.GetComponent<ZMEUISacrificeList>();
		// The sacrifice list is located by the path Camera/Panel/SacrificeList rather than
		// serialized, so that child must exist before Init runs.
		m_UISacrificeList.Init( m_Scene );
		// 転生可能なら選択sだけボタンを表示.
		if ( mergeCard.IsEnableRedeath ){
			m_UISacrificeList.SetButton( true );
		}else {
			m_UISacrificeList.SetButton( mergeCard.IsLevelMax );
		}
        
		// 売却ウィンドウ
		m_UISell.Init();

		// チュートリアル
		m_UITutorial = ZMEUITutorial.Create();

		// 一時UIをOFF
		SetDispDisable();
	}

	/// <summary>
	/// 現在のシーンモードにあったUIを表示
	/// </summary>
	public void SetScene( ZombieMergeDefine.EMode mode )
	{
		// 一時UIをOFF
		SetDispDisable();

		// Modes other than merge and sell leave every temporary panel hidden.
		switch( mode )
		{
		case ZombieMergeDefine.EMode.eMerge:
			SetDispMerge();
			break;
		case ZombieMergeDefine.EMode.eSell:
			SetDispSell();
			break;
		default:
			break;
		}
	}

	public void SetScene( ZombieMergeDefine.ESubMode subMode )
	{
		// 一時UIをOFF
		SetDispDisable();

		// Sub-modes not listed here fall through with everything hidden.
		switch( subMode )
		{
		case ZombieMergeDefine.ESubMode.eSelectMerge:
			SetDispSelectMerge();
			break;
		case ZombieMergeDefine.ESubMode.eSelectReDeath:
			SetDispSelectReDeath();
			break;
		case ZombieMergeDefine.ESubMode.eSelectEmpower:
			SetDispSelectEmpower();
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
			SetDispSelectSacrifice_Single( ZombieMergeDefine.EType.eMerge );
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
			SetDispSelectSacrifice_Single( ZombieMergeDefine.EType.eReDeath );
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
			SetDispSelectSacrifice_Multi( ZombieMergeDefine.EType.eMerge );
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
			SetDispSelectSacrifice_Multi( ZombieMergeDefine.EType.eReDeath );
			break;
		case ZombieMergeDefine.ESubMode.eMergeConfirm:
			SetDispMergeConfirm( ZombieMergeDefine.EType.eMerge );
			break;
		case ZombieMergeDefine.ESubMode.eReDeathConfirm:
			SetDispMergeConfirm( ZombieMergeDefine.EType.eReDeath );
			break;
		case ZombieMergeDefine.ESubMode.eAbirityReset:
			SetAbirityReset();
			break;
		}
	}


	/// <summary>
	/// アビリティリセットウィンドウ表示
	/// </summary>
	private void SetAbirityReset()
	{
		// Opened through a static call; the static Close in SetDispDisable shuts it on the next
		// SetScene.
		m_UIAbilityReset = ZMEUIAbilityReset.Open();
	}

	/// <summary>
	/// インフォメーションバーに表示する文言を設定
	/// </summary>
	/// <param name="key"></param>
	public void SetInformation( string key )
	{
		m_Infobar.SetInformation( key, true );
	}

	/// <summary>
	/// インフォメーションバーにのBackボタンを有効に
	/// </summary>
	public void SetInfobarValid()
	{
		m_Infobar.BtnValid();
	}

	/// <summary>
	/// インフォメーションバーにのBackボタンを無効に
	/// </summary>
	public void SetInfobarInvalid()
	{
		m_Infobar.BtnInvalid();
	}

	/// <summary>
	/// 一時UIをすべて初期化
	/// </summary>
	private void SetDispDisable()
	{
		// Hides every piece, also clearing the cocktail popup, zeroing the sacrifice count and
		// closing the ability-reset window.
		m_UIStatusMng.SetDispAll( false, false );
		m_UIOutlineMng.SetDispAll( false );
		m_UIButton.SetDisplay( false );
		m_UICocktailList.SetDisp( false );
		m_UICocktailList.SetPopup( false, null, null );
		m_UISortList.SetDisp( false );
		m_UIMergecost.SetDisplay( false, ZombieMergeDefine.EType.eNone, false );
		m_UISacrificeList.SetDisp( false );
		m_UISacrificeList.SetDispSelect( false );
		m_UISacrificeList.SetNumber( false, 0 );
		m_UISell.SetDisplay( false );

		ZMEUIAbilityReset.Close();
	}

	private void SetDispMerge()
	{
		var target = m_UIStatusMng.SetDisp_L( true );
		if (DidOpenUIStatusEvent_L != null) { DidOpenUIStatusEvent_L(target);}
		m_UIButton.SetDisplay( true );
	}

	private void SetDispSell()
	{
		// Unlike the sacrifice displays, the sell display passes true as the second status flag.
		m_UIStatusMng.SetDisp_s( true, true );
		m_UIOutlineMng.Outline_Select.SetDispCard( false );
		m_UISell.SetDisplay( true );
	}

	private void SetDispSelectMerge()
	{
		m_UIOutlineMng.Outline_Base.SetDispCard( true );
		m_UISacrificeList.SetDisp( true );
		m_UISacrificeList.SetDispSelect( true );
		m_UISacrificeList.SetDispSacrificeCard( false );
		m_UIMergecost.SetDisplay( true, ZombieMergeDefine.EType.eMerge, false );
		m_UIMergecost.SetDisplaySelectBtn( true );
		m_UIMergecost.SetDisplayExecBtn( false );
		m_UIMergecost.SetEnableSelectBtn( true );
	}

	private void SetDispSelectReDeath()
	{
		m_UIOutlineMng.Outline_ReDeath.SetDispCard( true );
		m_UISacrificeList.SetDisp( true );
		m_UISacrificeList.SetDispSelect( true );
		m_UISacrificeList.SetDispSacrificeCard( false );
		m_UIMergecost.SetDisplay( true, ZombieMergeDefine.EType.eReDeath, false );
		m_UIMergecost.SetDisplaySelectBtn( true );
		m_UIMergecost.SetDisplayExecBtn( false );	
		m_UIMergecost.SetEnableSelectBtn( true );
	}

	private void SetDispSelectEmpower()
	{
		var target = m_UIStatusMng.SetDisp_Empower( true );
		if (DidOpenUIStatusEvent_Empower != null) { DidOpenUIStatusEvent_Empower(target);}
		m_UICocktailList.SetDisp( true );
	}

	/// <summary>
	/// Single selection hides the select button, while the multi version below shows it.
	/// </summary>
	private void SetDispSelectSacrifice_Single( ZombieMergeDefine.EType type )
	{
		m_UIStatusMng.SetDisp_s( true, false );
		m_UIOutlineMng.Outline_Select.SetDispCard( false );
		m_UIMergecost.SetDisplay( true, type, true );
		m_UIMergecost.SetDisplaySelectBtn( false );
		m_UIMergecost.SetDisplayExecBtn( false );

		// Remembered so the following confirm screen shows costs for the same type.
		m_PrevType = type;
	}

	private void SetDispSelectSacrifice_Multi( ZombieMergeDefine.EType type )
	{
		m_UIStatusMng.SetDisp_s( true, false );
		m_UIOutlineMng.Outline_Select.SetDispCard( false );
		m_UIMergecost.SetDisplay( true, type, true );
		m_UIMergecost.SetDisplaySelectBtn( true );
		m_UIMergecost.SetDisplayExecBtn( false );

		// While the tutorial is unfinished the select button is shown but disabled.
		if( !TutorialMng.Inst.IsEnd )
		{
			m_UIMergecost.SetEnableSelectBtn( false );
		}
		else
		{
			m_UIMergecost.SetEnableSelectBtn( true );
		}

		m_PrevType = type;
	}

	/// <summary>
	/// The outline follows the type argument, but the cost display uses m_PrevType; e.g.
	/// eReDeathConfirm after eSelectSacrificeReDeath_Multi gives eReDeath for both.
	/// </summary>
	private void SetDispMergeConfirm( ZombieMergeDefine.EType type )
	{
		switch( type )
		{
		case ZombieMergeDefine.EType.eMerge:
			m_UIOutlineMng.Outline_Base.SetDispCard( true );
			break;
		case ZombieMergeDefine.EType.eReDeath:
			m_UIOutlineMng.Outline_ReDeath.SetDispCard( true );
			break;
		default:
			break;
		}
		m_UISacrificeList.SetDisp( true );
		m_UISacrificeList.SetDispSelect( false );
		m_UIMergecost.SetDisplay( true, m_PrevType, false );
		m_UIMergecost.SetDisplaySelectBtn( false );
		m_UIMergecost.SetDisplayExecBtn( true );

		// The execute button stays disabled until the tutorial ends.
		if( !TutorialMng.Inst.IsEnd )
		{
			m_UIMergecost.SetEnableExecBtn( false );
		}
		else
		{
			m_UIMergecost.SetEnableExecBtn( true );
		}
	}
}
