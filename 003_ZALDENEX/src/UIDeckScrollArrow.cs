/*
 * Shows or hides a set of arrow sprites and drives their alpha tweens in two phases. The first
 * phase is a single fade from 0 to 1 over 0.8 seconds; when it finishes, a ping-pong pulse between
 * 1 and 0.5 takes over. Init only configures the first phase and hides the arrows; it does not
 * enable or play the tweens.
 */
using UnityEngine;

/// <summary>
/// 左右矢印
/// </summary>
public class UIDeckScrollArrow : MonoBehaviour {



	///////////////////////////////////////////////////////////////////
	// メソッド
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		InitTween();
		ShowArrow( false );
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		if( _UISpriteArrow != null )
		{
			for( int i = 0; i < _UISpriteArrow.Length; i++ )
			{
				_UISpriteArrow[i] = null;
			}
			_UISpriteArrow = null;
		}

		if( _TweenAlpha != null )
		{
			for( int i = 0; i < _TweenAlpha.Length; i++ )
			{
				_TweenAlpha[i] = null;
			}
			_TweenAlpha = null;
		}
	}

	/// <summary>
	/// 矢印の表示切替
	/// </summary>
	/// <param name="isShow">表示するかしないか</param>
	public void ShowArrow(bool isShow)
	{
		// Must not be called after Dispose, because Dispose nulls the array this loop walks.
		foreach( UISprite arrow in _UISpriteArrow )
		{
			arrow.gameObject.SetActive( isShow );
		}
	}



	///////////////////////////////////////////////////////////////////
	// プライベート関数
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// TweenAlpha の初期化
	/// </summary>
	private void InitTween()
	{
		foreach( TweenAlpha tweenAlpha in _TweenAlpha )
		{
			tweenAlpha.method	= UITweener.Method.EaseIn;
			tweenAlpha.style	= UITweener.Style.Once;
			tweenAlpha.delay	= 0.0f;
			tweenAlpha.from 	= 0.0f;
			tweenAlpha.to 		= 1.0f;
			tweenAlpha.duration = 0.8f;
			// The tween reports completion by sending the named message to this object, which is
			// how OnFinishedInit is reached.
			tweenAlpha.eventReceiver = this.gameObject;
			tweenAlpha.callWhenFinished = "OnFinishedInit";
		}
	}

	/// <summary>
	/// TweenAlpha の初期化終了
	/// </summary>
	private void OnFinishedInit()
	{
		foreach( TweenAlpha tweenAlpha in _TweenAlpha )
		{
			tweenAlpha.method	= UITweener.Method.EaseIn;
			tweenAlpha.style	= UITweener.Style.PingPong;
			tweenAlpha.delay	= 0.0f;
			tweenAlpha.from 	= 1.0f;
			tweenAlpha.to 		= 0.5f;
			tweenAlpha.duration = 0.8f;
			tweenAlpha.eventReceiver = this.gameObject;
			// Clearing the message name keeps the pulse tween from invoking OnFinishedInit again.
			tweenAlpha.callWhenFinished = "";
			tweenAlpha.enabled = true;
			// Reset before Play, so the pulse starts from 1 rather than from wherever the fade
			// left the tween.
			tweenAlpha.Reset();
			tweenAlpha.Play( true );
		}
	}



	///////////////////////////////////////////////////////////////////
	/// 変数
	///////////////////////////////////////////////////////////////////

	[SerializeField]
	private UISprite[]	_UISpriteArrow;

	[SerializeField]
	private TweenAlpha[] _TweenAlpha;

}
