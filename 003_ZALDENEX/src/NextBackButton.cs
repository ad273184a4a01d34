using System;
using UnityEngine;

/// <summary>
/// The paging button at either end of a list: tapped, it runs the action that shows the next or
/// the previous page.
/// </summary>
public class NextBackButton : MonoBehaviour
{
	/// <summary>
	/// Which end of the list the button stands at.
	/// </summary>
	public enum ButtonMode
	{
		Back,
		Next,
	}

	public ButtonMode Mode;

	/// <summary>
	/// Run when the button is tapped.
	/// </summary>
	public Action OnEnterAction;

	private void OnClick()
	{
		if (OnEnterAction != null)
		{
			OnEnterAction();
		}
	}
}
