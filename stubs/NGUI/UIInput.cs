// Replacement for NGUI 2.x UIInput (with isOpenKeyboard()): a text field shown through a label.
using UnityEngine;

/// <summary>
/// Text input: selecting it opens the on-screen keyboard where the device has one; <see cref="Submit"/> ends the entry, calls
/// <see cref="onSubmit"/> and sends <see cref="functionName"/> to <see cref="eventReceiver"/>.
/// </summary>
public class UIInput : MonoBehaviour
{
	/// <summary>
	/// Kind of on-screen keyboard.
	/// </summary>
	public enum KeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress,
	}

	public delegate void OnSubmit(string inputString);
	public delegate void DidSelect();

	public UILabel label;
	public int maxChars = 0;
	public string caratChar = "|";
	public KeyboardType type = KeyboardType.Default;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public OnSubmit onSubmit;
	public DidSelect didSelect;

	[SerializeField] string m_Text = string.Empty;
	string m_DefaultText = string.Empty;
	bool m_Selected = false;
	TouchScreenKeyboard m_Keyboard;

	/// <summary>
	/// Text entered (shown in the label, or the default text when empty).
	/// </summary>
	public string text
	{
		get { return m_Text; }
		set
		{
			m_Text = value ?? string.Empty;
			if (maxChars > 0 && m_Text.Length > maxChars)
			{
				m_Text = m_Text.Substring(0, maxChars);
			}
			UpdateLabel();
		}
	}

	/// <summary>
	/// Text the label shows while nothing is entered.
	/// </summary>
	public string defaultText
	{
		get { return m_DefaultText; }
		set
		{
			m_DefaultText = value ?? string.Empty;
			UpdateLabel();
		}
	}

	/// <summary>
	/// Whether the field has the focus; taking it opens the keyboard (where there is one) and calls <see cref="didSelect"/>.
	/// </summary>
	public bool selected
	{
		get { return m_Selected; }
		set
		{
			if (m_Selected == value)
			{
				return;
			}
			m_Selected = value;
			if (value)
			{
				m_Keyboard = TouchScreenKeyboard.isSupported ? TouchScreenKeyboard.Open(m_Text, (TouchScreenKeyboardType)(int)type) : null;
				if (didSelect != null)
				{
					didSelect();
				}
			}
			else
			{
				m_Keyboard = null;
			}
			UpdateLabel();
		}
	}

	/// <summary>
	/// True while the on-screen keyboard is open for this field.
	/// </summary>
	public bool isOpenKeyboard()
	{
		return m_Keyboard != null && !m_Keyboard.done;
	}

	protected void OnSelect(bool isSelected)
	{
		selected = isSelected;
	}

	/// <summary>
	/// Ends the entry with the given text: the field loses the focus and the submit handlers run.
	/// </summary>
	public void Submit(string inputString)
	{
		text = inputString;
		selected = false;
		if (onSubmit != null)
		{
			onSubmit(m_Text);
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, m_Text, SendMessageOptions.DontRequireReceiver);
		}
	}

	void UpdateLabel()
	{
		if (label == null)
		{
			return;
		}
		if (m_Text.Length == 0 && !m_Selected)
		{
			label.text = m_DefaultText;
		}
		else
		{
			label.text = m_Selected ? m_Text + caratChar : m_Text;
		}
	}
}
