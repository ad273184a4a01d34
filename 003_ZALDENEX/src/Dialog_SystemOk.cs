using UnityEngine;
using System;

/// <summary>
/// A system message with one OK button.
/// </summary>
public class Dialog_SystemOk : Dialog_SystemBase
{
	/// <summary>
	/// Called when OK is tapped; the caller disposes the dialog.
	/// </summary>
	public Action DidOk;

	public static Dialog_SystemOk Open(string message, bool dontUseCommonAssetBundle = false, bool playAnim = true, bool disableFooter = true)
	{
		Dialog_SystemOk dialog = CreateDialog<Dialog_SystemOk>("Dialog_SystemOk", dontUseCommonAssetBundle);
		dialog.Setup(message, playAnim, disableFooter);
		return dialog;
	}

	/// <summary>
	/// OK was tapped (or the back key stands for it).
	/// </summary>
	public void DidTapOk()
	{
		Tap(DidOk);
	}

	/// <summary>
	/// Message of the OK button.
	/// </summary>
	void onOk()
	{
		DidTapOk();
	}
}
