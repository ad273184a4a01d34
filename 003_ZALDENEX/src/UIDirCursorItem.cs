/// <summary>
/// アイテムギミック:アイテム方向カーソル
/// </summary>

using UnityEngine;

/// <summary>
/// Unlike the other cursors, this is a scene component found under the Sight panel, and its sprites
/// are set in the inspector.
/// </summary>
public class UIDirCursorItem : MCView 
{
	/// <summary>
	/// 通常状態のアトラススプライト
	/// </summary>
	[SerializeField]
	UISprite m_UISprite_Normal;

	/// <summary>
	/// 敵に見つかる範囲内のスプライト(赤色)
	/// </summary>
	[SerializeField]
	UISprite m_UISprite_Break;

	/// <summary>
	/// インスタンスを作成
	/// </summary>
	/// <returns></returns>
	public static UIDirCursorItem Create()
	{
		// Assumes exactly one instance under this path; if none is found, Init throws.
		GameObject go = GameObject.Find("UIHunt/UICamera/Anchor/Panel/Sight");
		UIDirCursorItem itemCursorView = go.GetComponentInChildren<UIDirCursorItem>();
		
		itemCursorView.Init ();
		
		return itemCursorView;
	}

	/// <summary>
	/// カーソルの更新
	/// </summary>
	/// <param name="disp">Enabled.</param>
	/// <param name="elrAngZ">Elr ang z.</param>
	/// <param name="isBreak">Is break.</param>
	public void Exec(bool disp, float elrAngZ, bool isBreak)
	{
		// When hidden, both sprites are disabled and the rotation is left as it was.
		if (disp)
		{
			Vector3 elrAng = this.transform.localEulerAngles;
			elrAng.z = elrAngZ;
			this.transform.localEulerAngles = elrAng;
			m_UISprite_Normal.enabled = !isBreak;
			m_UISprite_Break.enabled = isBreak;
		}
		else
		{
			m_UISprite_Normal.enabled = false;
			m_UISprite_Break.enabled = false;
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Starts with the far sprite and the red one off.
	/// </summary>
	void Init()
	{
		m_UISprite_Break.enabled = false;
		m_UISprite_Normal.spriteName = "cursor_far";
	}
}
