using UnityEngine;

/// <summary>
/// Types a message out a few characters at a time for the event and tutorial texts. The speed
/// follows the message speed of the config (0..100); a skip text shows everything at once.
/// </summary>
public class EventTextCounter
{
	/// <summary>
	/// Characters a second at message speed 0 and at 100.
	/// </summary>
	private const float CHARS_PER_SEC_MIN = 10f;
	private const float CHARS_PER_SEC_MAX = 60f;

	private string m_Text;
	private float m_Count;

	/// <summary>
	/// isSkip true shows the whole text from the first Update.
	/// </summary>
	public EventTextCounter( string text, bool isSkip )
	{
		m_Text = ( text == null ) ? "" : text;
		m_Count = isSkip ? m_Text.Length : 0f;
	}

	/// <summary>
	/// True once every character is shown.
	/// </summary>
	public bool IsEnd
	{
		get { return m_Count >= m_Text.Length; }
	}

	/// <summary>
	/// Advances by one frame; returns false once the whole text is shown.
	/// </summary>
	public bool Update()
	{
		if( IsEnd )
		{
			return false;
		}
		float ratio = ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpdRatio;
		m_Count += Mathf.Lerp( CHARS_PER_SEC_MIN, CHARS_PER_SEC_MAX, ratio ) * AppMng.DeltaTime;
		return true;
	}

	/// <summary>
	/// The whole text.
	/// </summary>
	public string GetTextAll()
	{
		return m_Text;
	}

	/// <summary>
	/// The part of the text shown so far.
	/// </summary>
	public string GetText()
	{
		int length = Mathf.Min( (int)m_Count, m_Text.Length );
		return m_Text.Substring( 0, length );
	}
}
