/*
 * Shows or hides a text strip made of two background sprites and one label, found by child name.
 * Init must run before Disp, because Disp uses the cached components.
 */
using UnityEngine;

public class QUIDetailText : MonoBehaviour
{
	private	UISprite	m_Under1;		//!< @brief 背景
	private	UISprite	m_Under2;		//!< @brief 背景2
	private UILabel		m_Label;		//!< @brief 報酬受け取り用

	/*!
	 * @brief 初期化
	 */
	public void Init()
	{
		// UIの検索＆取得
		m_Under1	= transform.FindChild( "m_undertext_00" ).gameObject.GetComponent< UISprite >();
		m_Under2	= transform.FindChild( "m_undertext_01" ).gameObject.GetComponent< UISprite >();
		// The lookups fail if any of the three named children is missing.
		m_Label		= transform.FindChild( "Text_ReciveOrder" ).gameObject.GetComponent< UILabel >();
	}

	/*!
	 * @brief 表示設定
	 */
	public void	Disp( bool disp ,string str )
	{
		if( disp )
		{
			m_Under1.enabled	= true;
			m_Under2.enabled	= true;
			m_Label.enabled		= true;
			m_Label.text		= str;
		}
		else
		{
			// Hiding leaves the label's text as it was, so showing it again needs a new string.
			m_Under1.enabled	= false;
			m_Under2.enabled	= false;
			m_Label.enabled		= false;
		}
	}
}
