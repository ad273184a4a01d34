/*
 * Finds the UI_Mission_SystemWindow scene object, attaches MUISysWnd to it and initialises it.
 * SysWnd returns that component. Init throws if the scene object is absent, because AddComponent
 * is then called on null.
 */
using UnityEngine;

public class MUIWndMng
{
	MUISysWnd m_SysWnd;
	public MUISysWnd SysWnd{ get{ return m_SysWnd; } private set{} }

	//--------------------------------------------------------------------------------
	public void Init()
	{
		var obj = GameObject.Find( "UI_Mission_SystemWindow" );
		m_SysWnd = obj.AddComponent<MUISysWnd>();
		m_SysWnd.Init();
	}
	
	//--------------------------------------------------------------------------------
	void Start()
	{
	}

	//--------------------------------------------------------------------------------
	void Update()
	{
	}
}
