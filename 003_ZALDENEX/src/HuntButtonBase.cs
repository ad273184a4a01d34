/*
 * Abstract base for hunt-screen buttons. InitBase caches the current hunt scene and this object's
 * UIImageButton into protected fields, and SetButtonColor lights or dims the shoot-button sprite
 * assigned in the Inspector.
 */
#region fdefine_production
using UnityEngine;
#endregion // fdefine_production

public abstract class HuntButtonBase : MCView
{
	//========================================================================//
	//	変数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	Inspector 公開
	//------------------------------------------------------------------------//
	/// <summary>
	/// 射撃ボタン
	/// </summary>
	[SerializeField]
	protected UISlicedSprite		m_UIShootButton						= null;

	//------------------------------------------------------------------------//
	//	private 変数
	//------------------------------------------------------------------------//
	/// <summary>
	/// ハンターシーン
	/// </summary>
	protected SceneHunt				m_Scene								= null;
	/// <summary>
	/// ボタン
	/// </summary>
	protected UIImageButton			m_ImageBtn							= null;
	
	//========================================================================//
	//	関数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	Protected 関数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 初期化基底
	/// </summary>
	protected void	InitBase()
	{
		m_Scene		= GameMng.Inst.ThisScene<SceneHunt>();
		// Taken from this same object, so m_ImageBtn is set only when the object carries a
		// UIImageButton.
		m_ImageBtn	= gameObject.GetComponent<UIImageButton>();
	}

	/// <summary>
	/// ボタンカラー設定
	/// </summary>
	protected void	SetButtonColor( bool on )
	{
		// Only RGB changes and the sprite's alpha is kept. On is full white; off is 0.35 grey,
		// about a third of full brightness.
		Color setColor = m_UIShootButton.color;

		if ( on )
		{
			setColor.r	= 1.0f;
			setColor.g	= 1.0f;
			setColor.b	= 1.0f;
		}
		else
		{
			setColor.r	= 0.35f;
			setColor.g	= 0.35f;
			setColor.b	= 0.35f;
		}
			m_UIShootButton.color = setColor;
	}

	private void Start()
	{
	
	}
	
	private void Update()
	{
	
	}
}
