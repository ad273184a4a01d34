/*
 * Runs the status, mode-change and auto-edit buttons of the top menu. It stores two values:
 * whether the status display is on, and which edit mode is selected. Each click toggles its value
 * and then calls the matching callback from Init; the status callback gets the new flag, and the
 * other two callbacks get no argument. In card mode _EquipChangeButton is shown, and in equip mode
 * _DeckEditButton.
 */
using System;
using UnityEngine;

public class UIDeckTopMenuOtherView : UIDeckBase
{
	//============================
	//
	//	<<< Definition >>>
	//
	//============================
	public enum EButton
	{
		eStatus = 0,
		eEquip,

		eAuto,

		/// <summary>
		/// Loop bound in SetEnableButton, which covers status, equip and auto (0 to 2).
		/// </summary>
		eAll,
		eMax
	}

	//============================
	//
	//	<<< Field >>>
	//
	//============================
	// ボタン
	[SerializeField] GameObject	_DeckEditButton	= null;
	[SerializeField] GameObject	_EquipChangeButton	= null;
	[SerializeField] UIButton 	_UIButtonStatus		= null;
	[SerializeField] UIButton 	_UIButtonEquip		= null;
	[SerializeField] UIButton 	_UIButtonAuto		= null;

	/// <summary>
	/// When set, it is called after the auto-edit callback.
	/// </summary>
	public Action _DidTutorialEnd	= null;

	/// <summary>
	/// Starts false, so the first status press sends true.
	/// </summary>
	bool m_IsDisplayStatus = false;
	/// <summary>
	/// Starts in card mode, which matches the buttons Init shows.
	/// </summary>
	UIDeckTop.EEditMode m_SelectMode = UIDeckTop.EEditMode.eCard;
	Action<bool> m_DidStatusClick = null;
	Action m_DidChangeModeClick = null;
	Action m_DidAutoClick = null;

	GameObject m_TutorialArrow	= null;

	//============================
	//
	//	<<< Property >>>
	//
	//============================
	private UIButton this[EButton key]
	{
		get{
			switch(key){
			case EButton.eStatus:	return this._UIButtonStatus;
			case EButton.eEquip:	return this._UIButtonEquip;
			case EButton.eAuto:		return this._UIButtonAuto;
			default:				return null;
			}
		}
	}

	//============================
	//
	//	<<< Method >>>
	//
	//============================
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( Action<bool> didStatusClick, Action didChangeModeClick, Action didAutoClick )
	{
		// Sets the buttons for card mode; m_SelectMode itself is not changed here.
		_DeckEditButton.SetActive( false );
		_EquipChangeButton.SetActive( true );
		m_DidStatusClick = didStatusClick;
		m_DidChangeModeClick = didChangeModeClick;
		m_DidAutoClick = didAutoClick;
	}


	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		_DeckEditButton = null;
		_EquipChangeButton = null;
		_UIButtonStatus = null;
		_UIButtonEquip = null;
		_UIButtonAuto = null;

		m_DidStatusClick = null;
		m_DidChangeModeClick = null;
		m_DidAutoClick = null;

		_DidTutorialEnd = null;

		m_TutorialArrow	= null;

	}

	/// <summary>
	/// ボタンのEnabledを設定
	/// </summary>
	public void SetEnableButton( EButton key, bool bEnabled )
	{
		if( key == EButton.eAll )
		{
			for( int i=0; i<(int)EButton.eAll; i++ )
			{
				UIButtonExtension.SetEnable( this[(EButton)i], bEnabled );
				SetButtonColor( this[(EButton)i], bEnabled );
			}
		}
		else
		{
			UIButtonExtension.SetEnable( this[key], bEnabled );
			SetButtonColor( this[key], bEnabled );
		}
	}

	/// <summary>
	/// 矢印を表示
	/// </summary>
	public void ShowTutoralArrow(bool bEnabled)
	{
		// Loaded and parented on the first call only; later calls just show or hide it.
		if( m_TutorialArrow == null ){
			m_TutorialArrow = GameObject.Instantiate( MCSceneAssets.Load("DeckOrganize/Tutorial/Icon_Triangle_AutoButton") as GameObject ) as GameObject;
			ParentChild.MakeParentChild( this.gameObject, m_TutorialArrow );
			m_TutorialArrow.SetActive (bEnabled);
		}else{
			m_TutorialArrow.SetActive (bEnabled);
		}
	}

	//============================
	//
	//	<<< EventListener >>>
	//
	//============================
	//---------------------------
	// ボタンイベント
	//---------------------------
	// ステータスボタンイベント
	void OnClick_Status()
	{
		m_IsDisplayStatus = !m_IsDisplayStatus;
		if( m_DidStatusClick != null ){
			m_DidStatusClick( m_IsDisplayStatus );
		}
	}


	// カードモード変更ボタンイベント
	void OnClick_ModeChange()
	{
		// Any value other than eCard goes back to card mode.
		switch( this.m_SelectMode ){
		case UIDeckTop.EEditMode.eCard:
			m_SelectMode = UIDeckTop.EEditMode.eEquip;
			break;
		case UIDeckTop.EEditMode.eEquip:
		default:
			m_SelectMode = UIDeckTop.EEditMode.eCard;
			break;
		}

		_DeckEditButton.SetActive( m_SelectMode == UIDeckTop.EEditMode.eEquip );
		_EquipChangeButton.SetActive( m_SelectMode == UIDeckTop.EEditMode.eCard );

		// The new mode is not passed to the callback.
		if( m_DidChangeModeClick != null )
			m_DidChangeModeClick ();

	}

	/// <summary>
	/// デッキの自動編成を行う
	/// </summary>
	void OnClick_AutoEdit()
	{
		if( m_DidAutoClick != null ){
			m_DidAutoClick();
		}

		// Runs after the auto-edit callback.
		if (_DidTutorialEnd != null) {
			_DidTutorialEnd ();
		}
	}
}
