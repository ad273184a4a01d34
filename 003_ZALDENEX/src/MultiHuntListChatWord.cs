/*
 * A chat-word list entry: Init parents it under a given object, names it by index, shows the word
 * and stores a callback, which onChat calls with that index; setButtonEnable turns the button on
 * or off and tints the label to match.
 */
using System;
using UnityEngine;

public class MultiHuntListChatWord : MonoBehaviour
{
	[SerializeField] private UILabel m_LabelChat;
	[SerializeField] private UIButtonMessage m_LabelMessage;

	private Action<int> m_didChat;

	/// <summary>
	/// Stays -1 until Init runs, so onChat before Init reports -1.
	/// </summary>
	private int m_Index = -1;

	public void Init( int Idx, string word, GameObject parent, Action<int> didChat )
	{
		UIPanel panel = transform.GetComponent<UIPanel>();
		if( panel != null )
		{
			Destroy( panel );
		}

		m_Index = Idx;
		m_didChat = didChat;

		// Zero-padded to four digits, e.g. index 7 gives "Word0007".
		name = "Word" + m_Index.ToString( "0000" );

		gameObject.transform.parent = parent.transform;
		gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

		m_LabelChat.SetLavelWithScaling( word );
	}

	private void onChat()
	{
		if( m_didChat != null )
		{
			m_didChat(m_Index);
		}
	}

	private void OnDestroy()
	{
		m_didChat = null;
	}

	public void setButtonEnable( bool enable )
	{
		if( enable == true )
		{
			m_LabelMessage.enabled = true;
			m_LabelChat.color = new Color( 1.0f, 0.5f, 0.0f, 1.0f );
		}
		else
		{
			m_LabelMessage.enabled = false;
			m_LabelChat.color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
		}
	}
}
