using System;
using UnityEngine;

/// <summary>
/// Ticker of the hunt log on the hunt selection: shows the log lines one after another; tapping
/// the shown line focuses its ground (didFocus).
/// </summary>
public class UIHuntLogCtrl : MonoBehaviour
{
	private const float LINE_TIME = 4.0f;

	private Action<int> m_DidFocus;
	private UILabel m_Label;
	private int m_Index = -1;
	private float m_Time;
	private bool m_IsPlay;

	public static UIHuntLogCtrl Open( Action<int> didFocus )
	{
		UIHuntLogCtrl ctrl = PrefabView.Open<UIHuntLogCtrl>( "HuntSelect/UIHuntLog" );
		ctrl.m_DidFocus	= didFocus;
		ctrl.m_Label	= ctrl.GetComponentInChildren<UILabel>();
		return ctrl;
	}

	public void PlayLog()
	{
		m_IsPlay	= true;
		m_Time		= LINE_TIME;
	}

	/// <summary>The line shown now, or null.</summary>
	public UIHuntLogModel.Line CurrentLine
	{
		get { return ( m_Index >= 0 && m_Index < UIHuntLogModel.Lines.Count ) ? UIHuntLogModel.Lines[m_Index] : null; }
	}

	private void Update()
	{
		if( !m_IsPlay || UIHuntLogModel.Lines.Count == 0 )
		{
			return;
		}
		m_Time += AppMng.DeltaTime;
		if( m_Time < LINE_TIME )
		{
			return;
		}
		m_Time	= 0f;
		m_Index	= ( m_Index + 1 ) % UIHuntLogModel.Lines.Count;
		UIHuntLogModel.Line line = CurrentLine;
		if( m_Label != null )
		{
			m_Label.text = Localization.Localize( "HUNT_SELECT_LOG_00", line.Name,
				Localization.Localize( "HUNT_FIELD_NAME_" + line.HuntTemplateId.ToString( "x" ) ), LocalizeName.CardName( line.CardTemplateId ) );
		}
	}

	/// <summary>Tap on the log (NGUI click).</summary>
	private void OnClick()
	{
		UIHuntLogModel.Line line = CurrentLine;
		if( line != null && m_DidFocus != null )
		{
			m_DidFocus( line.HuntTemplateId );
		}
	}
}
