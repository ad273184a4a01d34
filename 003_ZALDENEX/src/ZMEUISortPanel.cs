/// <summary>
/// ソートウィンドウ用パネル.
/// </summary>
public class ZMEUISortPanel : MCView
{
	/// <summary>
	/// Passed back unchanged as the sort index of the chosen entry.
	/// </summary>
	private int m_Index;

	/// <summary>
	/// Sent when the DidSelect event.
	/// </summary>
	public event System.Action<int, string> DidSelect;

	/// <summary>
	/// コンポーネントを初期化.
	/// </summary>
	public void Init()
	{
		InitInternalSprite();
		var sep = gameObject.name.Split('_');
		// The panel's index comes from the leading number of its object name before the first
		// underscore, so names must start with an integer.
		m_Index = int.Parse(sep[0]);
	}

	/// <summary>
	/// 選択.
	/// </summary>
	void onSelect()
	{
		if (DidSelect != null)
			DidSelect(m_Index, Sprites["Sprite"].spriteName + "_S");
	}
}
