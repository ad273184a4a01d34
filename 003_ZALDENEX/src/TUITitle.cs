/*
 * Holds title screen state: button handlers store the choice in PressBtn, and the game start
 * button is hidden once it is pressed.
 */
using UnityEngine;

public class TUITitle : MCView
{
	public enum EDisp
	{
		eNone,
		eBtn,
		eProgressBar,
	};

	public enum EPressBtn
	{
		eNone,              //	通常
		eGameStart,			//	GameStart
		eCacheClear,		//	Cache_Clear
		eHelp,              //  Help
	}
	public EPressBtn PressBtn
	{
		get;
		private set;
	}

	/// <summary>
	/// While this is true, BtnGameStart ignores presses. It is public so that other code can set it
	/// during a cache clear.
	/// </summary>
	public bool CacheClearPressed = false;

	[SerializeField]
	private UIButtonMessage m_ButtonGameStart;
	[SerializeField]
	private UIButtonMessage m_ButtonCacheClear;

	private Vector3 m_UndispPos = Vector3.zero;

	public void Init()
	{
		// Stores the starting position for Invalid; Valid moves the screen to the origin.
		this.m_UndispPos = this.gameObject.transform.localPosition;
		InitInternalLabel(false);
		// The buttons start hidden until DispBnt is called.
		DispNone();
	}

	public void Valid()
	{
		this.gameObject.transform.localPosition = Vector3.zero;
	}

	public void Invalid()
	{
		this.gameObject.transform.localPosition = m_UndispPos;
	}

	/// <summary>
	/// Buttonを非表示にする
	/// </summary>
	public void DispNone()
	{
		this.m_ButtonGameStart.gameObject.SetActive(false);
		this.m_ButtonCacheClear.gameObject.SetActive(false);
	}

	/// <summary>
	/// Buttonを表示にする与
	/// </summary>
	public void DispBnt()
	{
		this.m_ButtonGameStart.gameObject.SetActive(true);
		this.m_ButtonCacheClear.gameObject.SetActive(true);
		this.PressBtn = EPressBtn.eNone;
	}

	/// <summary>
	/// Button押下情報のリセット
	/// </summary>
	public void ResetBtn()
	{
		PressBtn = EPressBtn.eNone;
	}

	#region Button Callbacks

	private void BtnGameStart()
	{
		// キャッシュクリア情報を破棄完了前の時は処理しない
		if (CacheClearPressed)
		{
			return;
		}
		// Hides the buttons so that the start cannot be pressed twice.
		DispNone();
		PressBtn = EPressBtn.eGameStart;
	}
	private void BtnHelp()
	{
		PressBtn = EPressBtn.eHelp;
	}
	private void BtnCacheClear()
	{
		PressBtn = EPressBtn.eCacheClear;
	}
	#endregion
}
