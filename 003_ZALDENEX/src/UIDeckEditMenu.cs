/*
 * Holds cursor targets for the deck edit menu buttons and runs the menu's entry animation, which
 * Init stops by disabling its TweenPosition.
 */
using UnityEngine;

public class UIDeckEditMenu : MonoBehaviour {

	public PSP2CursorBase	CursorField;
	public PSP2CursorBase	CursorColosseum;
	public PSP2CursorBase	CursorCardChange;
	public PSP2CursorBase	CursorGearEquip;
	public PSP2CursorBase	CursorStatus;
	public PSP2CursorBase	CursorAutoEdit;

	public void Init()
	{
		// 標準位置に戻しておく
		TweenPosition posAnim = this.gameObject.GetComponent<TweenPosition>();
		posAnim.enabled = false;
	}

	/// <summary>
	/// 開始アニメ再生
	/// </summary>
	public void PlayStartAnim()
	{
		TweenPosition posAnim = this.gameObject.GetComponent<TweenPosition>();
		// The alpha fade reuses the tween's delay and duration so fade and slide stay in step.
		TweenAnim.AlphaIn( this.gameObject, posAnim.delay, posAnim.duration );
		posAnim.enabled = true;
		posAnim.Reset();
		posAnim.Play( true );
	}
}
