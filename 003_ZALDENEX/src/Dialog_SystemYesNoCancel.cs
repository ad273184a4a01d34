using UnityEngine;
using System;

/// <summary>
/// A system question with Yes, No and Cancel buttons; the back key stands for Cancel.
/// </summary>
public class Dialog_SystemYesNoCancel : Dialog_SystemBase
{
	public Action DidCancel;

	/// <summary>
	/// Cancel was tapped (or the back key stands for it).
	/// </summary>
	public void DidTapCancel()
	{
		Tap(DidCancel);
	}

	void onCancel()
	{
		DidTapCancel();
	}
}
