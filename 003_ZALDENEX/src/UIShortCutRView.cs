/*
 * Draws the right-hand shortcut menu from a UIShortCutRModel. Init sets the anchor camera and
 * records the slide tween's endpoints. It also sets the present and mail badges, lays out the team
 * and exit buttons, and disables the buttons during the main tutorial. StartTween slides the menu
 * in or out by swapping those endpoints. IsAnim stays true until the tween calls onAnimEnd.
 */
using UnityEngine;

/// <summary>
/// ビュー
/// </summary>
public class UIShortCutRView : MCView
{
	[SerializeField]
	UIAnchor				_Anchor					= null;

	/// <summary>
	/// アニメーション中か
	/// </summary>
	public bool IsAnim
	{
		get;
		private set;
	}

	/// <summary>
	/// チームボタンのオブジェクト
	/// </summary>
	[SerializeField] private GameObject			_TeamButtonObject	= null;

	private enum EState
	{
		eNone,
		eHide,
		eAppear,
	}

	/// <summary>
	/// The state starts at eNone, so the first StartTween plays in either direction.
	/// </summary>
	private EState	m_State					= EState.eNone;
	private Vector3 m_TpFrom				= Vector3.zero;
	private Vector3 m_TpTo					= Vector3.zero;

	public void Init(UIShortCutRModel model, Camera cam)
	{
		InitInternalLabel(false);
		InitInternalSprite();
		InitInternalButton(false);

		// カメラ設定
		_Anchor.uiCamera	= cam;

		TweenPosition tp	= transform.GetComponentInChildren<TweenPosition>();
		tp.eventReceiver	= gameObject;
		tp.callWhenFinished	= "onAnimEnd";

		// 初期位置
		m_TpFrom			= tp.from;
		m_TpTo				= tp.to;

		// プレゼント
		SetCount(Labels["Label_PresentNo"], Sprites["Present_Batch"], model.PresentCount);

		// メッセージ
		SetCount(Labels["Label_MailNo"], Sprites["Mail_Batch"], model.MessageCount);

		// Buttonの初期設定
		SetButton(model);

		// チュートリアル中は押せないように
		SetButtonEnabled(!model.IsMainTutorial);
	}

	/// <summary>
	/// 表示スタート
	/// </summary>
	public void StartTween(bool isDisp)
	{
		EState stNext		= (isDisp == true ) ? EState.eAppear : EState.eHide;
		// A repeat request for the current direction is ignored, even while the tween is still
		// moving.
		if (m_State == stNext)
		{
			return;
		}

		m_State				= stNext;

		TweenPosition tp	= transform.GetComponentInChildren<TweenPosition>();
		tp.enabled			= true;

		// Showing plays from → to; hiding plays to → from.
		tp.from				= (isDisp == true ) ? m_TpFrom : m_TpTo;
		tp.to				= (isDisp == true ) ? m_TpTo : m_TpFrom;

		tp.Reset();
		tp.Play(true);

		IsAnim				= true;
	}

	/// <summary>
	/// ボタンの有効無効
	/// </summary>
	public void SetButtonEnabled(bool isEnabled)
	{
		foreach (UIButtonMessage btn in Buttons.Values)
		{
			// Buttons with no UIButton are skipped.
			UIButton button = btn.gameObject.GetComponent<UIButton>();
			if (button == null)
			{
				continue;
			}

			button.SetEnable(isEnabled);
		}
	}

	/// <summary>
	/// カウント設定
	/// </summary>
	private void SetCount(UILabel label, UISprite sprite, int num)
	{
		// The count is capped for display, so 150 shows "99". A count of 0 or below hides both the
		// label and the badge.
		label.text				= Mathf.Min(num, 99).ToString();
		label.gameObject.SetActive((num > 0));
		sprite.gameObject.SetActive((num > 0));
	}

	/// <summary>
	/// チームボタンの表示設定
	/// </summary>
	private void SetButton(UIShortCutRModel model)
	{
		// チームボタンの表示設定
		Buttons[ "Button_Team" ].gameObject.SetActive( model.IsOpenTeam );

		if( model.IsOpenTeam )
		{
			// メインのデコレーションの表示・非表示設定
			Sprites[ "Team_Batch" ].enabled = ! model.IsEndTeamTutorial || model.IsTeamInfomark();
			
			// どちらか見えてれば、バッチ表示
			Sprites[ "Team_Batch_Ex" ].enabled = ! model.IsEndTeamTutorial || model.IsTeamInfomark();
		}

		// 戻るボタンの表示設定
		Buttons[ "Button_Exit" ].gameObject.SetActive( model.IsMission );

		// ミッション以外なら終了
		if( model.IsMission == false)
		{
			return;
		}

		// チームが開いてない時
		if( model.IsOpenTeam == false )
		{
			// 戻るボタンを、チーム表示場所へ移動
			Buttons[ "Button_Exit" ].gameObject.transform.localPosition = this._TeamButtonObject.transform.localPosition;
		}
	}

	/// <summary>
	/// アニメーション終了イベント
	/// </summary>
	private void onAnimEnd()
	{
		// The tween calls this by name through callWhenFinished, which ends the IsAnim period.
		IsAnim = false;
	}
}
