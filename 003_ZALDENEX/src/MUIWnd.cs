/*
 * A tap-to-close text popup. Open instantiates the prefab, sets its label and disables its button.
 * Update keeps key input on layer 100 and, once m_Timer reports done, enables the button and turns
 * itself off. A tap reaches onTap, which raises DidEnter. Dispose clears the listener, destroys
 * the popup and sets the key layer back to 0.
 */
using UnityEngine;

public class MUIWnd : MonoBehaviour ,System.IDisposable
{
	UIButtonMessage m_Btn;
	/// <summary>
	/// The button stays disabled until this timer (0.5f) runs out, so a tap made just as the popup
	/// opens cannot close it.
	/// </summary>
	Timer m_Timer = new Timer( false, 0.5f );
	public System.Action DidEnter;

	//--------------------------------------------------------------------------------
	public static MUIWnd Open( string text )
	{
		GameObject obj = GameObject.Instantiate( MCSceneAssets.Load( "Mission/MUIWnd" ) ) as GameObject;
		MUIWnd wnd = obj.AddComponent<MUIWnd>();
		wnd.Init( text );
		return wnd;
	}
	
	//--------------------------------------------------------------------------------
	public void Dispose()
	{
		DidEnter = null;
		GameObject.Destroy( this.gameObject );
		PSP2KeyInput.SetCurrentLayerID( 0 );
	}

	//--------------------------------------------------------------------------------
	public void SetText( string text )
	{
		transform.GetComponentInChildren<UILabel>().text = text;
	}

	//--------------------------------------------------------------------------------
	public string Format( object arg1, object arg2 = null, object arg3  = null, object arg4  = null )
	{
		UILabel label = transform.GetComponentInChildren<UILabel>();
		// Missing arguments are passed as null and format as empty text. The label is overwritten
		// with the result, so its placeholders can be filled only once.
		label.text = string.Format( label.text, arg1, arg2, arg3, arg4 );
		return label.text;
	}

	//--------------------------------------------------------------------------------
	void Init( string text )
	{
		SetText( text );
		m_Btn = transform.GetComponentInChildren<UIButtonMessage>();
		m_Btn.enabled = false;
	}

	//--------------------------------------------------------------------------------
	void Start()
	{
	}
	
	//--------------------------------------------------------------------------------
	void Update()
	{
		PSP2KeyInput.SetCurrentLayerID( 100 );
		
		if( m_Timer.Update() )
		{
			m_Btn.enabled = true;
			enabled = false;
		}
	}
	
	//--------------------------------------------------------------------------------
	void onTap()
	{
		if( DidEnter != null )
		{
			DidEnter();	
		}
	}
}
