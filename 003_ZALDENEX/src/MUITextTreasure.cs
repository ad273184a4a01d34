using System;
using UnityEngine;

/// <summary>
/// Text of the treasure event ("you found ..."), typed out; a tap anywhere is passed on through
/// DidTap (the first tap usually skips the typing).
/// </summary>
public class MUITextTreasure : MonoBehaviour
{
	public event Action DidTap;

	private UILabel m_Label;
	private EventTextCounter m_Counter;

	public static MUITextTreasure Open()
	{
		MUITextTreasure result = PrefabView.Open<MUITextTreasure>( "Mission/UITextTreasure" );
		GameObject obj = result.gameObject;
		result.m_Label = obj.GetComponentInChildren<UILabel>();
		result.m_Counter = new EventTextCounter( ( result.m_Label != null ) ? result.m_Label.text : "", false );
		return result;
	}

	/// <summary>
	/// Shows the whole text at once.
	/// </summary>
	public void animationForceEnd()
	{
		if( m_Label != null )
		{
			m_Counter = new EventTextCounter( m_Counter.GetTextAll(), true );
			m_Counter.Update();
			m_Label.text = m_Counter.GetText();
		}
	}

	public void Dispose()
	{
		DidTap = null;
		Destroy( gameObject );
	}

	private void Update()
	{
		if( m_Label != null && m_Counter.Update() )
		{
			m_Label.text = m_Counter.GetText();
		}
		if( AppMng.Inst.InputMng.IsDown() && DidTap != null )
		{
			// Handlers added during the call (the next tap's) wait for the next tap.
			Action didTap = DidTap;
			DidTap = null;
			didTap();
		}
	}
}
