using UnityEngine;
using System;

/// <summary>
/// What the OK, Yes/No and Yes/No/Cancel system dialogs share: a localised message that can take
/// format arguments, the open and close animation, the footer lock while open, and an event when
/// the dialog is gone.
/// </summary>
public abstract class Dialog_SystemBase : IDialog_System
{
	/// <summary>
	/// Raised when the dialog object is destroyed.
	/// </summary>
	public event Action OnDestroyEvent;

	string m_BaseMessage = string.Empty;
	bool m_DisableFooter = false;
	Dialog_DispAction m_DispAction = null;

	/// <summary>
	/// The text shown.
	/// </summary>
	public string Message { get; private set; }

	/// <summary>
	/// Shows message (a localisation key or plain text), animated when playAnim, and locks the
	/// footer while open when disableFooter.
	/// </summary>
	protected void Setup(string message, bool playAnim, bool disableFooter)
	{
		Init();
		View_NowLoading.SharedInstance.ForceVisibleOff();

		m_BaseMessage = Localization.Localize(message);
		SetMessage(m_BaseMessage);

		m_DisableFooter = disableFooter && UIFooter.SharedInstance != null;
		if (m_DisableFooter) UIFooter.SharedInstance.SetEnableCtrl(false);

		if (playAnim)
		{
			m_DispAction = gameObject.GetComponent<Dialog_DispAction>();
			if (m_DispAction == null) m_DispAction = gameObject.AddComponent<Dialog_DispAction>();
			m_DispAction.Init(gameObject);
			m_DispAction.DidOpen = () => { IsEnableButton = true; };
			m_DispAction.DidClose = () => { Destroy(gameObject); };
			IsEnableButton = false;
			m_DispAction.Open();
		}
	}

	/// <summary>
	/// Puts args into the message's {0}, {1}... places.
	/// </summary>
	public void Format(params object[] args)
	{
		SetMessage(string.Format(m_BaseMessage, args));
	}

	/// <summary>
	/// Applies (or drops) the line-break rules for characters that may not start or end a line.
	/// </summary>
	public void EnableProhibision(bool enable)
	{
		UILabel label = GetComponentInChildren<UILabel>();
		if (label == null) return;
		label._isProhibision = enable;
		label.text = Message;
	}

	void SetMessage(string text)
	{
		Message = text;
		UILabel label = GetComponentInChildren<UILabel>();
		if (label != null) label.text = text;
	}

	/// <summary>
	/// Closes the dialog, with its animation when it has one.
	/// </summary>
	public override void Dispose()
	{
		if (isClose) return;
		isClose = true;
		IsEnableButton = false;
		if (m_DispAction != null)
		{
			m_DispAction.Close();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Runs the callback of a tapped button; without one the dialog just closes.
	/// </summary>
	protected void Tap(Action callback)
	{
		if (isClose) return;
		if (callback != null)
		{
			callback();
		}
		else
		{
			Dispose();
		}
	}

	protected override void OnDestroy()
	{
		if (m_DisableFooter && UIFooter.SharedInstance != null) UIFooter.SharedInstance.SetEnableCtrl(true);
		if (OnDestroyEvent != null) OnDestroyEvent();
		OnDestroyEvent = null;
		base.OnDestroy();
	}
}
