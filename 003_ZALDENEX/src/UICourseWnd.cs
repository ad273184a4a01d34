/*
 * Course-selection window. Open instantiates the prefab and returns this component, or, until the
 * tutorial ends, destroys it and returns the UICourseWndTutorial component instead. Init picks the
 * normal-course and special-course sprite groups by mode and routes button messages to private
 * handlers that raise DidFree, DidNormal or DidSpecial. Buttons stay disabled until the open
 * animation completes. When the display action finishes closing, Destroy clears the events, runs
 * the base cleanup and destroys the object.
 */
using System;
using UnityEngine;

public class UICourseWnd : UICourseWndBase
{
	public enum ENormalMode
	{
		eNone,
		eFree,
		eTicket
	}

	public enum ESpecialMode
	{
		eNone,
		ePoint,
		eFirst,
		eTicket
	}

	[SerializeField]
	private GameObject _ScaleObj;

	public event Action DidFree;

	public event Action DidNormal;

	public event Action DidSpecial;

	public static UICourseWnd Open(GameObject prefab)
	{
		PSP2KeyInput.PushCurrentCursor();
		GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
		UICourseWnd result;
		if (GameMng.Inst.TutorialMng.IsEnd)
		{
			result = gameObject.GetComponent<UICourseWnd>();
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject.GetComponent<UICourseWnd>());
			result = gameObject.GetComponent<UICourseWndTutorial>();
		}
		return result;
	}

	public void Close()
	{
		onClose();
	}

	public void Init(ENormalMode norm, ESpecialMode spec)
	{
		InitInternalButton(true);
		InitInternalSprite();
		InitInternalLabel(false);
		InitInternalPSP2Cursor();
		SetBtn(true);
		BtnInit(norm, spec);
		// Ticket counts start at zero; callers that know the real counts call SetTicket again
		// after Init.
		SetTicket(0, 0, 0);
		// Button messages stay off while the open animation plays, so clicks during it are
		// ignored; DidOpenedWindow turns them back on.
		foreach (UIButtonMessage value in Buttons.Values)
		{
			value.SetEnable(false);
		}
		Dialog_DispAction dialog_DispAction = base.gameObject.GetComponent<Dialog_DispAction>();
		dialog_DispAction.Init(_ScaleObj);
		dialog_DispAction.DidOpen = DidOpenedWindow;
		// The window is destroyed only after the display action's close sequence has finished, not
		// when onClose is called.
		dialog_DispAction.DidClose = delegate
		{
			Destroy();
		};
		dialog_DispAction.Open();
	}

	protected virtual void DidOpenedWindow()
	{
		foreach (UIButtonMessage value in Buttons.Values)
		{
			value.SetEnable(true);
		}
	}

	public virtual bool IsTutorial()
	{
		return false;
	}

	public virtual void SetTicket(int normNum, int spNum, int coinNum)
	{
		Labels["Label_N"].text = PresentName.GetQuantity(4, normNum, -1);
		Labels["Label_SP"].text = PresentName.GetQuantity(5, spNum, -1);
		Labels["Label_Coin"].text = PresentName.GetQuantity(8, coinNum, -1);
	}

	/// <summary>
	/// Clearing the events drops subscriber references, so no handler fires or stays reachable
	/// after the object is destroyed.
	/// </summary>
	private void Destroy()
	{
		DidFree = null;
		DidNormal = null;
		DidSpecial = null;
		base.Destroy();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Buttons reach their handlers by name through target and functionName. Each string must
	/// therefore match a method on this game object; "onClose" and "onRare" are not defined in this
	/// class.
	/// </summary>
	protected virtual void BtnInit(ENormalMode norm, ESpecialMode spec)
	{
		Buttons["Button_Close"].target = base.gameObject;
		Buttons["Button_Close"].functionName = "onClose";
		string empty = string.Empty;
		// eFree shows the NF sprites and routes the normal button to onFree. eNone and eTicket
		// both show the NT sprites and route it to onNormal. Any other value leaves functionName
		// as the empty string.
		switch (norm)
		{
		case ENormalMode.eFree:
			Sprites["Text_1dey1pieceNF"].enabled = true;
			Sprites["Text_NomalTicketNF"].enabled = true;
			Sprites["NomalTicketNT"].enabled = false;
			Sprites["Text_1dey1pieceNT"].enabled = false;
			Sprites["Text_NomalTicketNT"].enabled = false;
			empty = "onFree";
			break;
		case ENormalMode.eNone:
		case ENormalMode.eTicket:
			Sprites["Text_1dey1pieceNF"].enabled = false;
			Sprites["Text_NomalTicketNF"].enabled = false;
			Sprites["NomalTicketNT"].enabled = true;
			Sprites["Text_1dey1pieceNT"].enabled = true;
			Sprites["Text_NomalTicketNT"].enabled = true;
			empty = "onNormal";
			break;
		}
		Buttons["Button_NomalCourse"].target = base.gameObject;
		Buttons["Button_NomalCourse"].functionName = empty;
		// ePoint shows the S group, eFirst the SF group, and eNone or eTicket the ST group, with
		// each case hiding the other two. The special button goes to onSpecial whatever the mode.
		switch (spec)
		{
		case ESpecialMode.ePoint:
			Sprites["Icon_coinS"].enabled = true;
			Sprites["Text_1dey1pieceS"].enabled = true;
			Sprites["Text_SpeciallTicketS"].enabled = true;
			Sprites["Icon_coinSF"].enabled = false;
			Sprites["Text_1dey1pieceSF"].enabled = false;
			Sprites["Text_SpeciallTicketSF"].enabled = false;
			Sprites["SpecialTicketST"].enabled = false;
			Sprites["Text_1dey1pieceST"].enabled = false;
			Sprites["Text_SpeciallTicketST"].enabled = false;
			break;
		case ESpecialMode.eFirst:
			Sprites["Icon_coinS"].enabled = false;
			Sprites["Text_1dey1pieceS"].enabled = false;
			Sprites["Text_SpeciallTicketS"].enabled = false;
			Sprites["Icon_coinSF"].enabled = true;
			Sprites["Text_1dey1pieceSF"].enabled = true;
			Sprites["Text_SpeciallTicketSF"].enabled = true;
			Sprites["SpecialTicketST"].enabled = false;
			Sprites["Text_1dey1pieceST"].enabled = false;
			Sprites["Text_SpeciallTicketST"].enabled = false;
			break;
		case ESpecialMode.eNone:
		case ESpecialMode.eTicket:
			Sprites["Icon_coinS"].enabled = false;
			Sprites["Text_1dey1pieceS"].enabled = false;
			Sprites["Text_SpeciallTicketS"].enabled = false;
			Sprites["Icon_coinSF"].enabled = false;
			Sprites["Text_1dey1pieceSF"].enabled = false;
			Sprites["Text_SpeciallTicketSF"].enabled = false;
			Sprites["SpecialTicketST"].enabled = true;
			Sprites["Text_1dey1pieceST"].enabled = true;
			Sprites["Text_SpeciallTicketST"].enabled = true;
			break;
		}
		Buttons["Button_SpecialCourse"].target = base.gameObject;
		Buttons["Button_SpecialCourse"].functionName = "onSpecial";
		Buttons["Button_ZombieKakunin"].target = base.gameObject;
		Buttons["Button_ZombieKakunin"].functionName = "onRare";
	}

	/// <summary>
	/// The null check lets a button be pressed when no one has subscribed; nothing happens then.
	/// </summary>
	private void onFree()
	{
		if (this.DidFree != null)
		{
			this.DidFree();
		}
	}

	private void onNormal()
	{
		if (this.DidNormal != null)
		{
			this.DidNormal();
		}
	}

	private void onSpecial()
	{
		if (this.DidSpecial != null)
		{
			this.DidSpecial();
		}
	}

	private void DestroyWindow()
	{
		Destroy();
	}
}
