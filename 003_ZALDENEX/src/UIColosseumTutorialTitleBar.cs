/*
 * Colosseum tutorial title bar. Create clones the prefab, parents it under the given object and
 * initializes it. SetTitle shows or hides the time-limit anchor and the Text_Holding sprite
 * together.
 */
using UnityEngine;

public class UIColosseumTutorialTitleBar : MonoBehaviour
{
	#region variables
	private bool m_Init;										// 初期処理フラグ
	private GameObject m_TimeLimitAnchor;						// コロシアム残り時間
	private UISprite m_UISprite_TextHolding;					// 地点名欄
	#endregion variables

	#region public method
	public static UIColosseumTutorialTitleBar Create( GameObject parent )
	{
		GameObject go = GameObject.Instantiate( Resources.Load( "Scene/Colosseum/UI_Tutorial_WindowColosseumTitle" ) ) as GameObject;
		ParentChild.MakeParentChild( parent, go );
		UIColosseumTutorialTitleBar titleBar = go.AddComponent<UIColosseumTutorialTitleBar>();

		titleBar.Init();
		return titleBar;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// Init runs from Create and again from Start, and this flag makes the second call a no-op.
		if( m_Init ){
			return;
		}

		m_TimeLimitAnchor = this.transform.FindChild( "TimeLimit_Anchor" ).gameObject;
		m_UISprite_TextHolding = this.transform.FindChild( "Text_Holding" ).gameObject.GetComponent<UISprite>();
		
		m_Init = true;
	}

	/// <summary>
	/// 表示設定（制限時間と、地点名一括）
	/// </summary>
	/// <param name="disp">表示フラグ</param>
	public void SetTitle( bool disp )
	{
		// Needs Init to have cached both references first.
		m_TimeLimitAnchor.SetActive( disp );
		m_UISprite_TextHolding.enabled = disp;
	}
	#endregion public method

	#region private method
	// Use this for initialization
	void Start ()
	{
		// Covers components that were added without going through Create.
		Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	#endregion private method
}
