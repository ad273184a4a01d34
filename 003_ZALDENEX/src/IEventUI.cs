/*
 * Base for event UI views: Init points every UIAnchor under the object at the given camera, so
 * anchored parts lay out against it.
 */
using UnityEngine;

/// <summary>
/// イベントUIの基底
/// </summary>
public class IEventUI : MCView
{
	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Init(Camera anchorTarget)
	{
		// カメラ設定
		UIAnchor[]	anchors	= transform.GetComponentsInChildren<UIAnchor>();
		foreach(UIAnchor anchor in anchors)
		{
			anchor.uiCamera	= anchorTarget;
		}
	}

	void Start(){}
	void Update(){}
}
