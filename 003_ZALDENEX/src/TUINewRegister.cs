/*
 * Runs the new-player registration screen. It has a name panel and an invite-code panel and
 * switches between them by fading out, moving the panels and fading back in. Button handlers only
 * record the pressed button in PressBtn. m_tweenflag blocks this while a switch runs, and it is
 * cleared together with PressBtn when the fade-in ends. Names are kept within 20 characters and
 * within a drawn width of ten times the label's x scale.
 */
using System;
using UnityEngine;

public class TUINewRegister : MCView
{
	[SerializeField]
	private UIInput m_nameInput;
	[SerializeField]
	private UILabel Label_Name;
	[SerializeField]
	private UILabel Label_Code;
	[SerializeField]
	private UILabel Label_PlayerName;
	[SerializeField]
	private TweenPosition NameInputTween;
	[SerializeField]
	private TweenPosition CodeInputTween;
	[SerializeField]
	private GameObject Button_Next;
	[SerializeField]
	private GameObject Button_Start_for_Review;

	private UIInfobar m_InfoBar;
	private bool m_tweenflag;

	public enum EPressBtn
	{
		eNone,
		eStart,
		eReturn,
	}

	public TUINewRegister.EPressBtn PressBtn
	{
		get;
		private set;
	}

	/// <summary>
	/// Position captured in Init; Invalid moves the screen back here, and Valid moves it to the
	/// origin.
	/// </summary>
	private Vector3 m_UndispPos = Vector3.zero;
	public static int NAME_MAX_ZENKAKU_LETTER_NUM = 10;
	public static int NAME_MAX_STRINGLENGTH = 20;

	public void Init(UIInfobar infoBar)
	{
		this.m_InfoBar = infoBar;
		this.m_UndispPos = this.transform.localPosition;
		// Replaces any serialized value with the UIInput on the name label's parent, so Init must
		// run before any name check.
		this.m_nameInput = Label_Name.transform.parent.GetComponent<UIInput>();
		this.m_nameInput.onSubmit = delegate(string inputText)
		{
			checkNameTextLength();
		};

		InitInternalPSP2Cursor();
	}

	public void Valid()
	{
		m_InfoBar.SetDisp(true, true);
		m_InfoBar.SetBntFunction(gameObject, "onReturn");
		m_InfoBar.transform.GetComponentInChildren<UIButton>().isEnabled = true;

		Label_Name.text = string.Empty;
		Label_Code.text = string.Empty;
		this.transform.localPosition = Vector3.zero;
	}

	public void Invalid()
	{
		m_InfoBar.SetDisp(false);
		this.transform.localPosition = m_UndispPos;
	}

	public void ResetBtn()
	{
		this.PressBtn = EPressBtn.eNone;
	}

	public string GetPlayerName()
	{
		return Label_Name.text;
	}

	public string GetInviteCode()
	{
		return Label_Code.text;
	}

	public bool IsIncludeUndispCode()
	{
		int cnt = Label_Name.GetUndispCodeNum();
		// True when the label reports any character it cannot display.
		return ((cnt > 0) ? true : false);
	}

	public void SetPlayerName(string NewName)
	{
		// The label also shows the input caret after the name.
		Label_Name.text = NewName + m_nameInput.caratChar;
		m_nameInput.text = NewName;
	}

	public void ApplyLoad()
	{
		ApplyChara();

		UILocalize[] locals = this.gameObject.GetComponentsInChildren<UILocalize>();
		foreach (UILocalize local in locals)
		{
			local.Localize();
		}
		Button_Next.SetActive(false);
	}

	public void ApplyChara()
	{
		CharaLoadApply charaComp = this.transform.FindChild("Chara_Dummy").GetComponent<CharaLoadApply>();
		charaComp.APLLY_LOCK = false;
	}

	private void Update()
	{
	}

	private void BtnStart()
	{
		if(!m_tweenflag)
		{
			PressBtn = EPressBtn.eStart;
		}
		checkNameTextLength();
	}

	public void onReturn()
	{
		if(!m_tweenflag)
		{
			PressBtn = EPressBtn.eReturn;
		}
	}

	public void ChangeToNameInput()
	{
		GraphicsMng.Inst.Fade.Out(0.3f);
		// The first handler runs when the fade-out ends. It starts the fade-in and adds a second
		// handler that clears PressBtn and m_tweenflag when the fade-in ends.
		GraphicsMng.Inst.Fade.DidEnd += () =>
		{
			// Change Disp Position
			GraphicsMng.Inst.Fade.In(0.3f);
			NameInputTween.transform.localPosition = new Vector3(0f,0f,0f);
			// The code panel is parked 635 units above centre; ChangeToCodeInput parks the name
			// panel 635 below instead.
			CodeInputTween.transform.localPosition = new Vector3(0f,635f,0f);
			m_InfoBar.SetInformation("RECENT_FIX_MESSAGE_029" , true);
			GraphicsMng.Inst.Fade.DidEnd += () =>
			{
				ResetBtn();
				m_tweenflag = false;
			};
		};
		// Set right away so that presses during the fade are not recorded.
		m_tweenflag = true;
	}

	public void ChangeToCodeInput()
	{
		GraphicsMng.Inst.Fade.Out(0.3f);
		GraphicsMng.Inst.Fade.DidEnd += () =>
		{
			// Change Disp Position
			GraphicsMng.Inst.Fade.In(0.3f);
			NameInputTween.transform.localPosition = new Vector3(0f,-635f,0f);
			CodeInputTween.transform.localPosition = new Vector3(0f,0f,0f);
			m_InfoBar.SetInformation("RECENT_FIX_MESSAGE_038", true);
			// Copies the entered name onto the code panel.
			Label_PlayerName.text = Label_Name.text;
			GraphicsMng.Inst.Fade.DidEnd += () =>
			{
				ResetBtn();
				m_tweenflag = false;
			};
		};
		m_tweenflag = true;
	}

	public void OnEndTween()
	{
		ResetBtn();
		m_tweenflag = false;
	}

	public void checkDispPositionForNameInput()
	{
		// Switches only when the name panel is off centre and no switch is running.
		if(NameInputTween.transform.localPosition.y != 0 && !m_tweenflag)
		{
			ChangeToNameInput();
		}
	}

	public void checkDispPositionForCodeInput()
	{
		if( CodeInputTween.transform.localPosition.y != 0 && !m_tweenflag)
		{
			ChangeToCodeInput();
		}
	}

	/// <summary>
	/// Edits the input in place. Example: with an x scale of 20 the width limit is 200. A name
	/// wider than that loses one character from its end at a time until its measured width is 200
	/// or less.
	/// </summary>
	private void checkNameTextLength()
	{
		float letterSize        = Label_Name.transform.localScale.x;
		float nameDecideMaxSize = letterSize * TUINewRegister.NAME_MAX_ZENKAKU_LETTER_NUM;

		// 20文字を超えた時
		if(m_nameInput.text.Length > TUINewRegister.NAME_MAX_STRINGLENGTH)
		{
			m_nameInput.text = m_nameInput.text.Substring(0, 20);
		}

		float nameSize = Label_Name.GetTextWidth(m_nameInput.text, false, UIFont.SymbolStyle.None);
		string newStr = string.Empty;
		if(!string.IsNullOrEmpty(m_nameInput.text))
		{
			while (nameSize > nameDecideMaxSize)
			{
				newStr = m_nameInput.text;
				newStr = newStr.Substring(0, newStr.Length-1);
				Label_Name.text = newStr;
				// Measures the label's own text, which was just set to the shortened string.
				nameSize = Label_Name.GetTextWidth(false, UIFont.SymbolStyle.None);
				m_nameInput.text = newStr;
			}
		}
	}

	/// <summary>
	/// Trims the same way but works on a copy and leaves the inputs untouched. Null gives null, and
	/// an empty string comes back unchanged.
	/// </summary>
	public string checkNameTextLength(string nameOrigin)
	{
		if (nameOrigin == null)
		{
			return null;
		}
		// 20文字を超えた時
		if (nameOrigin.Length > TUINewRegister.NAME_MAX_STRINGLENGTH)
		{
			nameOrigin = nameOrigin.Substring(0, 20);
		}

		float letterSize = Label_Name.transform.localScale.x;
		float nameDecideMaxSize = letterSize * TUINewRegister.NAME_MAX_ZENKAKU_LETTER_NUM;

		float nameSize = Label_Name.GetTextWidth(nameOrigin, false, UIFont.SymbolStyle.None);
		if (!String.IsNullOrEmpty(nameOrigin))
		{
			while (nameSize > nameDecideMaxSize)
			{
				nameOrigin = nameOrigin.Substring(0, nameOrigin.Length - 1);
				nameSize = Label_Name.GetTextWidth(nameOrigin, false, UIFont.SymbolStyle.None);
			}
		}

		return nameOrigin;
	}
}
