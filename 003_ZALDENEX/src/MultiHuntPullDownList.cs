/*
 * Drives one selectable phrase in the multiplayer hunt chat pull-down. Init removes the
 * auto-layout panel, parents and names the item, and shows the given text. onChat reports the
 * phrase index to the didChat callback, and setButtonEnable turns clicking on or off.
 */
using UnityEngine;
using System;



/// <summary>
/// マルチ狩り のチャットリスト要素
/// </summary>
public class MultiHuntPullDownList : MonoBehaviour
{
	/// <summary> メッセージラベル </summary>
	[SerializeField]
	private UILabel				m_Label;
	[SerializeField]
	private UIButtonMessage		m_LabelMessage;
	
	// 引数1:メッセージのインデックス
	private Action<int>			m_didChat;

	// インデックス
	private int					m_Index = -1;


	/// <summary>
	/// 初期化
	/// 仮設定
	/// </summary>
	public void Init( int			 Idx,
					  string		 word,
	                  GameObject	 parent,
	                  Action<int>	 didChat )
	{
		// 先にオートレイアウトを外す
		UIPanel l_panel = this.transform.GetComponent<UIPanel>();
		
		if ( l_panel != null )
		{
			Destroy( l_panel );
		}
		
		m_Index		= Idx;
		m_didChat	= didChat;

		// 名前の再設定
		this.gameObject.name = "Word" + m_Index.ToString( "0000" );
		
		// 親オブジェクトの場所指定
		this.gameObject.transform.parent		= parent.transform;
		this.gameObject.transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
		this.gameObject.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );

		
		// ラベル
		m_Label.SetLavelWithScaling( word );

		return;
	}

	
	
	/// <summary>
	/// メッセージの選択ウィンドウを開く
	/// </summary>
	private void onChat()
	{
		if ( m_didChat != null )
		{
			// Sends the index given to Init, not the phrase text.
			m_didChat( m_Index );
		}
	}
	

	
	/// <summary>
	/// OnDestry
	/// </summary>
	private void OnDestroy()
	{
		m_didChat	= null;
	}


    public void setButtonEnable( bool enable )
    {
        if( enable != false )
        {
            // The UIButtonMessage is switched together with the label colour: orange while the
            // phrase can be clicked, grey while it cannot.
            m_LabelMessage.enabled = true;

            m_Label.color = new Color( 1.0f, 0.5f, 0.0f, 1.0f );
        }
        else
        {
            m_LabelMessage.enabled = false;

            m_Label.color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
        }
    }
}
