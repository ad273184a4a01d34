using UnityEngine;

/// <summary>
/// 制限時間の進行表示
/// </summary>
public class UIFProgressTimer : IUIFProgressText
{
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(int index)
	{
		// Only takes a layout slot; the time text is drawn by MUITimeLimit.
		InitIndex(index);
		this.enabled	= false;
	}
	
	void Start(){}
	
	void Update()
	{
	}
}
