/*
 * Shows mission system messages through a single MUIWnd popup. Disp localizes a key (or takes raw
 * text), opens the popup, and closes it through UnDisp when the popup reports a tap. m_Step is
 * eDisp while a popup is shown and eWait otherwise. Format and UnDisp find the popup by searching
 * the scene rather than using the one Disp opened.
 */
using UnityEngine;

public class MUISysWnd : MonoBehaviour
{
	public enum EStep
	{	
		eWait = 0,
		eDisp,
		eTouch,
	};
	
	
	EStep m_Step = EStep.eWait;
	string m_Text = string.Empty;
	public string Text{ get{ return m_Text; } }

	//--------------------------------------------------------------------------------
	public void Init()
	{
		// Init hides every child object and then removes any popup left in the scene.
		for( int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild(i).gameObject.SetActive( false );
		}

		UnDisp();
	}
	
	//--------------------------------------------------------------------------------
	public void Disp( string text, bool isKey = true )
	{
		m_Text = isKey ? Localization.Localize( text ) : text;
		MUIWnd wnd  = MUIWnd.Open( m_Text );
		wnd.DidEnter += delegate()
		{
			UnDisp();
		};
		m_Step = EStep.eDisp;
	}

	//--------------------------------------------------------------------------------
	public void Disp( string key1, string key2, string connect = "\n" )
	{
		// Both keys are localized here and joined with connect (a newline by default). The result
		// is passed with isKey false so it is not localized a second time.
		string text = Localization.Localize(key1) + connect + Localization.Localize(key2);
		Disp( text, false );
	}

	//--------------------------------------------------------------------------------
	public void Format( string arg1, string arg2 = "", string arg3 = "", string arg4  = "" )
	{
		MUIWnd wnd = GameObject.FindObjectOfType<MUIWnd>();
		if( wnd == null ){ return; }
		// The popup's current label text is used as the format string, and the formatted result
		// becomes the cached Text.
		m_Text = wnd.Format( arg1, arg2, arg3, arg4 );
	}
	
	//--------------------------------------------------------------------------------
	public void UnDisp()
	{
		MUIWnd wnd = GameObject.FindObjectOfType<MUIWnd>();
		if( wnd != null )
		{
			wnd.Dispose();
		}
		
		m_Text = string.Empty;
		m_Step = EStep.eWait;
	}

	//--------------------------------------------------------------------------------
	public bool IsDisp()
	{
		return m_Step == EStep.eWait;
	}

	//--------------------------------------------------------------------------------
	void Start()
	{
		// The component is disabled on start, so Update never runs and all work goes through the
		// public calls.
		enabled = false;
	}

	//--------------------------------------------------------------------------------
	void Update()
	{
	}
}
