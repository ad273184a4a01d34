using System;
using UnityEngine;

/// <summary>
/// Login campaign bonus of the title: shows the present the campaign gave (its message and
/// contents). Any button counts as done (PressBtn); BtnReset lets it be pressed again.
/// </summary>
public class TUILoginCampaign : MCView
{
	public enum EPressBtn
	{
		eNone,
		eOK,
	}

	public EPressBtn PressBtn { get; private set; }

	private PresentInfo m_Present;

	/// <summary>
	/// present: the campaign's present (may be null); didReady is called when it can be shown.
	/// </summary>
	public void Init( ZALDENEX.Net.RocPresentInfo present, Action didReady )
	{
		InitInternalLabel();
		InitInternalButton();
		m_Present	= ( present != null ) ? new PresentInfo( present ) : null;
		PressBtn	= EPressBtn.eNone;
		gameObject.SetActive( false );
		if( didReady != null )
		{
			didReady();
		}
	}

	public void DispBonus()
	{
		gameObject.SetActive( true );
		if( m_Present == null )
		{
			return;
		}
		UILabel label;
		if( Labels.TryGetValue( "Label_Title", out label ) )
		{
			label.text = m_Present.presentTitle;
		}
		if( Labels.TryGetValue( "Label_Message", out label ) )
		{
			label.text = m_Present.presentMessage;
		}
		if( Labels.TryGetValue( "Label_Item", out label ) && m_Present.ContentsNum > 0 )
		{
			PresentContentInfo content = m_Present.contents[0];
			label.text = content.Name + " " + content.Num;
		}
	}

	public void BtnReset()
	{
		PressBtn = EPressBtn.eNone;
	}

	private void Btn_OK()
	{
		PressBtn = EPressBtn.eOK;
	}
}
