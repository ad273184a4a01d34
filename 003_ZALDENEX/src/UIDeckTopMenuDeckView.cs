/*
 * Runs the field and arena deck-type buttons of the top menu. Each type has a normal button object
 * and an active object that is shown instead when the focused deck is set for that type. Init
 * picks the object to show from the starting state without animating. UpdateFieldButton and
 * UpdateArenaButton play a short scale tween only when the state differs from the remembered
 * m_IsPrev flags, and the tween's finish handler decides which object stays visible. A click
 * reports its deck type to the Init callback; an arena click also calls _DidTutorialEnd when it is
 * set.
 */
using System;
using UnityEngine;

public class UIDeckTopMenuDeckView : UIDeckBase
{
	//============================
	//
	//	<<< Definition >>>
	//
	//============================
	public enum EButton
	{
		eField = 0,
		eArena,

		/// <summary>
		/// eAll is the loop bound in SetEnableButton, so eField and eArena must stay before it.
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
	[SerializeField] GameObject _FieldButton	= null;
	[SerializeField] GameObject _ArenaButton	= null;
	[SerializeField] UIImageButton _UIButtonField	= null;
	[SerializeField] UIImageButton _UIButtonArena	= null;


	// 選択中のデッキのボタン
	[SerializeField] GameObject _ActiveFieldButton	= null;
	[SerializeField] GameObject _ActiveArenaButton	= null;
	[SerializeField] TweenScale _ActiveFieldTween	= null;
	[SerializeField] TweenScale _ActiveArenaTween	= null;
	/// <summary>
	/// While set, an arena click calls it and UpdateArenaButton does nothing.
	/// </summary>
	public Action _DidTutorialEnd = null;


	/// <summary>
	/// The active object grows from scale 1 to 1.2 when a deck becomes active and shrinks back when
	/// it stops being active.
	/// </summary>
	readonly Vector3 button_ScaleNormal = new Vector3(1f,1f,1f);
	readonly Vector3 button_ScaleLarge = new Vector3(1.2f,1.2f,1.2f);


	/// <summary>
	/// Last applied state; an update with the same value returns early, so no tween restarts.
	/// </summary>
	bool m_IsPrevField = false;
	bool m_IsPrevArena = false;
	Action<PlayerDeckInfo.EDeckType> m_DidClick = null;

	GameObject m_TutorialArrow	= null;

	//============================
	//
	//	<<< Property >>>
	//
	//============================
	private UIImageButton this[EButton key]
	{
		// Only eField and eArena map to buttons; any other key gives null.
		get{
			switch(key){
			case EButton.eField:	return this._UIButtonField;
			case EButton.eArena:	return this._UIButtonArena;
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
	public void Init( bool isFieldDeck, bool isArenaDeck, Action<PlayerDeckInfo.EDeckType> didClick )
	{
		m_DidClick = didClick;
		_FieldButton.SetActive(!isFieldDeck);
		_ActiveFieldButton.SetActive(isFieldDeck);
		_ArenaButton.SetActive(!isArenaDeck);
		_ActiveArenaButton.SetActive(isArenaDeck);

		// Tweens stay off until an update changes the state, so the first display has no
		// animation.
		_ActiveFieldTween.enabled = false;
		_ActiveArenaTween.enabled = false;
	}


	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		_FieldButton = null;
		_ArenaButton = null;
		_UIButtonField = null;
		_UIButtonArena = null;
		_ActiveFieldButton = null;
		_ActiveArenaButton = null;
		_ActiveFieldTween = null;
		_ActiveArenaTween = null;
		_DidTutorialEnd = null;

		m_DidClick = null;

		m_TutorialArrow = null;
	}


	/// <summary>
	/// フィールド選択中のボタンの表示を切り替える
	/// </summary>
	public void UpdateFieldButton( bool isFieldDeck )
	{
		if( m_IsPrevField == isFieldDeck )
			return;

		Vector3 vFrom = button_ScaleNormal;
		Vector3 vTo = button_ScaleLarge;
		// The tween calls this handler by name when it finishes: onFinishActiveField keeps the
		// active object, and onFinishNotActiveField switches back to the normal button.
		string method = "onFinishActiveField";

		if( isFieldDeck == false ){
			vFrom = button_ScaleLarge;
			vTo = button_ScaleNormal;
			method = "onFinishNotActiveField";
		}

		// The active object is shown during the tween in both directions; the normal button comes
		// back only after the 0.1 s shrink ends.
		_FieldButton.SetActive(false);
		_ActiveFieldButton.SetActive(true);
		_ActiveFieldTween.from = vFrom;
		_ActiveFieldTween.to = vTo;
		_ActiveFieldTween.eventReceiver = this.gameObject;
		_ActiveFieldTween.duration = 0.1f;
		_ActiveFieldTween.enabled = true;

		_ActiveFieldTween.Reset();
		_ActiveFieldTween.Play(true);

		_ActiveFieldTween.callWhenFinished = method;
		m_IsPrevField = isFieldDeck;
	}


	/// <summary>
	/// アリーナ選択中のボタンの表示を切り替える
	/// </summary>
	public void UpdateArenaButton( bool isArenaDeck )
	{
		if( m_IsPrevArena == isArenaDeck )
			return;

		// While the tutorial callback is set, the arena button is not animated and m_IsPrevArena
		// is not updated.
		if( _DidTutorialEnd != null )
			return;

		Vector3 vFrom = button_ScaleNormal;
		Vector3 vTo = button_ScaleLarge;
		string method = "onFinishActiveArena";

		if( isArenaDeck == false ){
			vFrom = button_ScaleLarge;
			vTo = button_ScaleNormal;
			method = "onFinishNotActiveArena";
		}

		_ArenaButton.SetActive(false);
		_ActiveArenaButton.SetActive(true);
		_ActiveArenaTween.from = vFrom;
		_ActiveArenaTween.to = vTo;
		_ActiveArenaTween.eventReceiver = this.gameObject;
		_ActiveArenaTween.duration = 0.1f;
		_ActiveArenaTween.enabled = true;

		_ActiveArenaTween.Reset();
		_ActiveArenaTween.Play(true);

		_ActiveArenaTween.callWhenFinished = method;
		m_IsPrevArena = isArenaDeck;
	}

	/// <summary>
	/// 現在選択しているデッキの状態を渡す
	/// </summary>
	public void UpdatePrevIndex( bool isField,bool isArena )
	{
		// Only true values are stored. For example, (false, true) sets m_IsPrevArena and leaves
		// m_IsPrevField unchanged.
		if( isField )
			m_IsPrevField = isField;

		if( isArena )
			m_IsPrevArena = isArena;
	}

	/// <summary>
	/// ボタンのEnabledを設定
	/// </summary>
	public void SetEnableButton( EButton key, bool bEnabled )
	{
		if( key == EButton.eAll )
		{
			// Covers every key below eAll: field (0) and arena (1).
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
		// The arrow prefab is loaded and parented on the first call only; later calls just show or
		// hide it.
		if( m_TutorialArrow == null ){
			m_TutorialArrow = GameObject.Instantiate( MCSceneAssets.Load("DeckOrganize/Tutorial/Icon_Triangle_ArenaButton") as GameObject ) as GameObject;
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
	// デッキボタン(フィールド)イベント
	void OnClick_Field()
	{
		_FieldButton.SetActive(false);
		_ActiveFieldButton.SetActive(true);
		// The clicked button shows large at once and its tween stops, so a tween still running
		// can't undo the new state.
		_ActiveFieldButton.transform.localScale = button_ScaleLarge;
		_ActiveFieldTween.enabled = false;

		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3027, false, false );

		if( m_DidClick != null )
			m_DidClick( PlayerDeckInfo.EDeckType.eField );
	}


	// デッキボタン(収録)イベント
	void OnClick_Arena()
	{
		_ArenaButton.SetActive(false);
		_ActiveArenaButton.SetActive(true);
		_ActiveArenaButton.transform.localScale = button_ScaleLarge;
		_ActiveArenaTween.enabled = false;
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3027, false, false );

		// The tutorial callback runs before the deck-type callback.
		if( _DidTutorialEnd != null ){
			_DidTutorialEnd();
		}
		if( m_DidClick != null )
			m_DidClick( PlayerDeckInfo.EDeckType.eArena );

	}

	/// <summary>
	/// Tween finish handlers, called by name through callWhenFinished.
	/// </summary>
	void onFinishActiveField()
	{
		_FieldButton.SetActive(false);
		_ActiveFieldButton.SetActive(true);
	}

	void onFinishNotActiveField()
	{
		_FieldButton.SetActive(true);
		_ActiveFieldButton.SetActive(false);
	}

	void onFinishActiveArena()
	{
		_ArenaButton.SetActive(false);
		_ActiveArenaButton.SetActive(true);
	}

	void onFinishNotActiveArena()
	{
		_ArenaButton.SetActive(true);
		_ActiveArenaButton.SetActive(false);
	}
}
