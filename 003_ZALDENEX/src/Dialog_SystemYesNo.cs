using UnityEngine;
using System;

/// <summary>
/// A system question with Yes and No buttons. The Yes button can be shown as another action
/// (buy, cheer, ...).
/// </summary>
public class Dialog_SystemYesNo : Dialog_SystemBase
{
	/// <summary>
	/// What the Yes button shows.
	/// </summary>
	public enum ButtonType
	{
		YesNo,
		Buy,
		Cheer,
		EquipLimit,
	}

	public Action DidYes;
	public Action DidNo;

	public ButtonType CurrentButtonType { get; private set; }

	/// <summary>
	/// True while a Yes/No dialog is open.
	/// </summary>
	public static bool Exists { get { return AppMng.DialogControl != null && AppMng.DialogControl.Exists<Dialog_SystemYesNo>(); } }

	public static Dialog_SystemYesNo Open(string message, bool dontUseCommonAssetBundle = false, bool playAnim = true, bool disableFooter = true)
	{
		Dialog_SystemYesNo dialog = CreateDialog<Dialog_SystemYesNo>("Dialog_SystemYesNo", dontUseCommonAssetBundle);
		dialog.Setup(message, playAnim, disableFooter);
		return dialog;
	}

	/// <summary>
	/// Shows the Yes button as type: the button sprite named after the type is the one shown.
	/// </summary>
	public void switchButton(ButtonType type)
	{
		CurrentButtonType = type;
		foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
		{
			foreach (ButtonType t in Enum.GetValues(typeof(ButtonType)))
			{
				if (sprite.gameObject.name == "Button_" + t) sprite.gameObject.SetActive(t == type);
			}
		}
	}

	public void DidTapYes()
	{
		Tap(DidYes);
	}

	/// <summary>
	/// No was tapped (or the back key stands for it).
	/// </summary>
	public void DidTapNo()
	{
		Tap(DidNo);
	}

	void onYes()
	{
		DidTapYes();
	}

	void onNo()
	{
		DidTapNo();
	}
}
