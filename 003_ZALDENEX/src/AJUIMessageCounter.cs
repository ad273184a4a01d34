using UnityEngine;

/// <summary>
/// Text input with a character counter: keeps the input's text, clamps it to the maximum length,
/// and shows "used/max" on the counter label. Placed under an input object (its parent's name tells
/// which field it is, e.g. "Input01_Name").
/// </summary>
public class AJUIMessageCounter : MonoBehaviour
{
	[SerializeField]
	private UIInput m_Input;

	/// <summary>Label showing "used/max"; optional.</summary>
	[SerializeField]
	private UILabel m_CounterLabel;

	/// <summary>Largest number of characters; 0 takes the input's maxChars (0 there means no limit).</summary>
	[SerializeField]
	private int m_MaxLength;

	private string m_LastText;

	/// <summary>The text typed so far (empty when there is no input).</summary>
	public string Text
	{
		get
		{
			UIInput input = Input;
			if( input == null || input.text == null )
			{
				return string.Empty;
			}
			return input.text;
		}
		set
		{
			UIInput input = Input;
			if( input != null )
			{
				input.text = Clamp( value );
			}
			UpdateCounter();
		}
	}

	/// <summary>Largest number of characters (0: no limit).</summary>
	public int MaxLength
	{
		get
		{
			if( m_MaxLength > 0 )
			{
				return m_MaxLength;
			}
			UIInput input = Input;
			return input != null ? input.maxChars : 0;
		}
		set { m_MaxLength = value; UpdateCounter(); }
	}

	private UIInput Input
	{
		get
		{
			if( m_Input == null )
			{
				m_Input = GetComponent<UIInput>();
				if( m_Input == null && transform.parent != null )
				{
					m_Input = transform.parent.GetComponentInChildren<UIInput>();
				}
			}
			return m_Input;
		}
	}

	private void Start()
	{
		UpdateCounter();
	}

	private void Update()
	{
		string text = Text;
		if( text == m_LastText )
		{
			return;
		}
		string clamped = Clamp( text );
		if( clamped != text && Input != null )
		{
			Input.text = clamped;
		}
		UpdateCounter();
	}

	private string Clamp( string text )
	{
		if( text == null )
		{
			return string.Empty;
		}
		int max = MaxLength;
		return ( max > 0 && text.Length > max ) ? text.Substring( 0, max ) : text;
	}

	private void UpdateCounter()
	{
		m_LastText = Text;
		if( m_CounterLabel == null )
		{
			return;
		}
		int max = MaxLength;
		m_CounterLabel.text = max > 0 ? m_LastText.Length + "/" + max : m_LastText.Length.ToString();
	}
}
