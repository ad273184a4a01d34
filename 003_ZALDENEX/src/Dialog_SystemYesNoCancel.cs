using UnityEngine;
using System;

/// <summary>
/// A system question with Yes, No and Cancel buttons.
/// </summary>
public class Dialog_SystemYesNoCancel : Dialog_SystemBase
{
	public Action DidYes;
	public Action DidNo;
	public Action DidCancel;

	public static Dialog_SystemYesNoCancel Open(string message, bool dontUseCommonAssetBundle = false, bool playAnim = true, bool disableFooter = true)
	{
		Dialog_SystemYesNoCancel dialog = CreateDialog<Dialog_SystemYesNoCancel>("Dialog_SystemYesNoCancel", dontUseCommonAssetBundle);
		dialog.Setup(message, playAnim, disableFooter);
		return dialog;
	}

	/// <summary>
	/// Cancel was tapped (or the back key stands for it).
	/// </summary>
	public void DidTapCancel()
	{
		Tap(DidCancel);
	}

	void onYes()
	{
		Tap(DidYes);
	}

	void onNo()
	{
		Tap(DidNo);
	}

	void onCancel()
	{
		DidTapCancel();
	}
}
