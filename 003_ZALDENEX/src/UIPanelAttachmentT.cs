using UnityEngine;

/// <summary>
/// アタッチメントログ表示を行うためのクラス
/// </summary>
public class UIPanelAttachmentT : UIPanelAttachmentS
{
	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init(AttachmentInfo info, ItemIconAtlas atlas)
	{	
		base.Init( info, atlas );
		// Buttons are collected only after the base labels and sprites are set up.
		InitInternalButton();
	}
	
	/// <summary>
	/// 削除処理の無効化
	/// </summary>
	public void SetDelete( bool isDelete )
	{
		// Shows or hides every button on the panel together.
		foreach(UIButtonMessage comp in Buttons.Values)
		{
			comp.gameObject.SetActive( isDelete );
		}
	}
	
}
