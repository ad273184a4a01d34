/*
 * Creates and drives the deck page's button menu, which is split into a deck-switch view and an
 * other-actions view backed by an index model. Open loads a language-specific prefab, instantiates
 * it and runs Init. Init seeds the model, passes the callbacks to both views, disables both tweens
 * and, while the tutorial is unfinished, disables every button. The position and alpha tweens
 * slide the menu in on first display and move it up or back down when edit mode changes. The
 * tutorial helpers enable one button at a time and wait for that view's tutorial-end delegate
 * before going on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// デッキページ/ボタンメニュー
/// </summary>
public class UIDeckTopMenu : MonoBehaviour
{
	/// <summary>
	/// Start offset for the first slide-in: 100 units to the right of the resting position at the
	/// origin.
	/// </summary>
	static readonly Vector3 INIT_POS = new Vector3(100.0f, 0.0f, 0.0f);
	/// <summary>
	/// Both edit-mode offsets are 800 units up, so leaving edit mode slides the menu down from
	/// where entering left it.
	/// </summary>
	static readonly Vector3 MOVE_UP_POS = new Vector3(0.0f, 800.0f, 0.0f);
	static readonly Vector3 MOVE_DOWN_POS = new Vector3(0.0f, 800.0f, 0.0f);

	/// <summary>
	/// 生成
	/// </summary>
	public static UIDeckTopMenu Open(int fieldIndex, int arenaIndex, Action<PlayerDeckInfo.EDeckType> callbackDeckSet, Action<bool> callbackStatus, Action callbackChangeMode, Action callbackAutoEdit)
	{
		string path = String.Empty;

		// Japanese uses the base prefab path; every other starting language uses the Eng variant.
		if( Localization.instance.StartingLanguage == NCLanguage.Japanese )
		{
			path = "DeckOrganize/UI_DeckTopMenu";
		}
		else
		{
			path = "DeckOrganize/Eng/UI_DeckTopMenu";
		}

		//Prefab取得
		GameObject go = Instantiate(MCSceneAssets.Load(path) as GameObject) as GameObject;
		
		// The prefab root must carry this component, since the result is used without a null
		// check.
		UIDeckTopMenu uiDeckTopMenu = go.GetComponent<UIDeckTopMenu>();
		uiDeckTopMenu.Init(fieldIndex, arenaIndex, callbackDeckSet, callbackStatus, callbackChangeMode, callbackAutoEdit);


		return uiDeckTopMenu;
	}

	public void Dispose()
	{
		_TweenPos = null;
		_TweenAlpha = null;

		if( _DeckView != null )
		{
			_DeckView.Dispose();
			_DeckView = null;
		}
		if( _OtherView != null )
		{
			_OtherView.Dispose();
			_OtherView = null;
		}

		_Model = null;
	}

	/// <summary>
	/// 最初の表示アニメーション
	/// </summary>
	public void PlayFirstTweenPosition(bool isEquip)
	{
		// Snaps to the start offset before playing, so the first frame isn't drawn at the previous
		// position.
		_TweenPos.transform.localPosition = INIT_POS;

		_TweenPos.from = INIT_POS;
		_TweenPos.to = Vector3.zero;
		_TweenPos.delay = 0.0f;
		_TweenPos.duration = 0.4f;
		_TweenPos.enabled = true;

		// Reset happens only when isEquip is true; otherwise Play runs without a reset.
		if( isEquip )
		{
			_TweenPos.Reset();
		}

		_TweenPos.Play( true );

		// Alpha rises from 0.4 to 1 over the same 0.4 seconds as the slide, so both tweens finish
		// together.
		_TweenAlpha.from = 0.4f;
		_TweenAlpha.to = 1.0f;
		_TweenAlpha.delay = 0.0f;
		_TweenAlpha.duration = 0.4f;
		if( isEquip )
		{
			_TweenAlpha.Reset();
		}
		_TweenAlpha.enabled = true;
		_TweenAlpha.Play( true );
	}

	/// <summary>
	/// デッキ編集モードへの切り替えアニメーション
	/// </summary>
	/// <param name="isEditMode">編集モードかどうか</param>
	public void PlayTweenEditPosition( bool isEditMode )
	{
		if( isEditMode )
		{
			_TweenPos.method = UITweener.Method.EaseOut;
			_TweenPos.from = Vector3.zero;
			_TweenPos.to = MOVE_UP_POS;
			// Entering edit mode waits 0.2 seconds and moves up over 0.9 seconds; leaving starts
			// at once and takes 0.8 seconds.
			_TweenPos.delay = 0.2f;
			_TweenPos.duration = 0.9f;
			_TweenPos.steeperCurves = false;
		}
		else
		{
			_TweenPos.method = UITweener.Method.EaseOut;
			_TweenPos.from = MOVE_DOWN_POS;
			_TweenPos.to = Vector3.zero;
			_TweenPos.delay = 0.0f;
			_TweenPos.duration = 0.8f;
			_TweenPos.steeperCurves = false;
		}

		_TweenPos.enabled = true;
		// Reset then Play restarts the tween from its from value on every switch.
		_TweenPos.Reset();
		_TweenPos.Play( true );
	}

	/// <summary>
	/// デッキ切り替えボタンの表示切替
	/// </summary>
	public void UpdateDeckSwitchButton(bool isFieldActive, bool isArenaActive)
	{
		_DeckView.UpdateFieldButton( isFieldActive );
		_DeckView.UpdateArenaButton( isArenaActive );
	}

	/// <summary>
	/// ボタン有効無効切り替え
	/// </summary>
	public void SetButtonEnabled( bool bEnabled )
	{
		_DeckView.SetEnableButton(UIDeckTopMenuDeckView.EButton.eAll, bEnabled);
		_OtherView.SetEnableButton(UIDeckTopMenuOtherView.EButton.eAll, bEnabled);
	}

	/// <summary>
	/// デッキインフォの更新
	/// </summary>
	public void UpdateDeckInfo(int fieldIndex, int arenaIndex)
	{
		// The model is updated first, so IsFieldUpdate and IsArenaUpdate answer for the indices
		// passed here.
		_Model.UpdateIndex( fieldIndex , arenaIndex );

		_DeckView.UpdatePrevIndex( _Model.IsFieldUpdate() , _Model.IsArenaUpdate() );
	}

	public void ShowFieldTutoral()
	{
		_OtherView.ShowTutoralArrow( true );
		_OtherView.SetEnableButton( UIDeckTopMenuOtherView.EButton.eAuto, true );
		// The field tutorial enables only the auto button. Its end delegate hides the arrow and
		// disables the button again, but it is not cleared afterwards.
		_OtherView._DidTutorialEnd = delegate
		{
			_OtherView.ShowTutoralArrow( false );
			_OtherView.SetEnableButton( UIDeckTopMenuOtherView.EButton.eAuto, false );
		};
	}

	public void ShowArenaTutoral()
	{
		// Runs the arena tutorial as two waits in sequence.
		StartCoroutine("ExecTutorial");
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Init(int fieldIndex, int arenaIndex,Action<PlayerDeckInfo.EDeckType> callbackDeckSet,Action<bool> callbackStatus,Action callbackChangeMode,Action callbackAutoEdit)
	{
		_Model.Init( fieldIndex, arenaIndex );

		_DeckView.Init( false, false, callbackDeckSet );
		_OtherView.Init(callbackStatus, callbackChangeMode, callbackAutoEdit);

		_TweenPos.enabled = false;

		_TweenAlpha.enabled = false;

		InitTutorial();
	}

	/// <summary>
	/// チュートリアルの初期化
	/// </summary>
	private void InitTutorial()
	{
		if( TutorialMng.Inst.IsEnd )
		{
			return;
		}

		_DeckView.SetEnableButton( UIDeckTopMenuDeckView.EButton.eAll, false );
		_OtherView.SetEnableButton( UIDeckTopMenuOtherView.EButton.eAll, false );

		_DeckView.ShowTutoralArrow( false );
		_OtherView.ShowTutoralArrow( false );
	}

	/// <summary>
	/// アリーナメニューへのチュートリアル
	/// </summary>
	IEnumerator ExecTutorial()
	{
		// Step one enables only the arena button. Its end delegate clears itself and ends the
		// first wait.
		_DeckView.ShowTutoralArrow( true );
		_DeckView.SetEnableButton( UIDeckTopMenuDeckView.EButton.eArena, true );
		_DeckView._DidTutorialEnd = delegate
		{
			_DeckView._DidTutorialEnd = null;
			_DeckView.ShowTutoralArrow( false );
			m_IsEvent = false;
		};
		// Set after the delegate is installed; the loop below polls it once per frame.
		m_IsEvent = true;

		while( m_IsEvent )
		{
			yield return null;
		}

		// Step two reuses m_IsEvent for the auto button, which is disabled again once its delegate
		// fires.
		_OtherView.ShowTutoralArrow( true );
		_OtherView.SetEnableButton( UIDeckTopMenuOtherView.EButton.eAuto, true );
		_OtherView._DidTutorialEnd = delegate
		{
			_OtherView.ShowTutoralArrow( false );
			m_IsEvent = false;
		};
		m_IsEvent = true;

		while( m_IsEvent )
		{
			yield return null;
		}

		_OtherView.SetEnableButton( UIDeckTopMenuOtherView.EButton.eAuto, false );
	}

	[SerializeField]
	UIDeckTopMenuDeckView _DeckView;
	[SerializeField]
	UIDeckTopMenuOtherView _OtherView;

	/// <summary>
	/// 位置アニメーションさせるコンポーネント
	/// </summary>
	[SerializeField]
	private TweenPosition _TweenPos;

	/// <summary>
	/// アルファアニメーションさせるコンポーネント
	/// </summary>
	[SerializeField]
	private TweenAlpha _TweenAlpha;

	/// <summary>
	/// Shared by ExecTutorial's two waits; it is true while a tutorial step awaits its end
	/// delegate.
	/// </summary>
	private bool m_IsEvent = false;

	UIDeckTopMenuModel _Model = new UIDeckTopMenuModel();
}
