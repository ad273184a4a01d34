/*
 * Clears list grids and reports when they are empty. ListClean records the grids and callback,
 * destroys every child at once through QuickListClearn, and enables the component so Update polls
 * each frame. Unity's Destroy takes effect at the end of the frame, so Update waits until every
 * non-null grid has no children. It then calls back once, clears its state and disables itself.
 * Awake starts the component disabled, so polling only runs after a clean is requested.
 */
using UnityEngine;
using System;

/// <summary>
/// リクエストパネルの消去(次回使用時に再生成するときの為に)
/// </summary>
public class ListPanelClearner : MonoBehaviour {
	
	private Action DidClearn;
	//対象配列
	UIGrid[] m_Grid = null;
	
	//-----------------------
	// PUBLIC
	//-----------------------
	/// <summary>
	/// 自身が持っている子オブジェクトのグリッドを消去する
	/// </summary>
	public void ChildClean ( System.Action didClean )
	{
		ListClean ( transform.GetComponentsInChildren<UIGrid>(true) , didClean);
	}	
	
	/// <summary>
	/// グリッドの子を消去し、完了時にコールバックする
	/// </summary>
	public void ListClean ( UIGrid grid , System.Action didClean )
	{
		UIGrid[] grids = new UIGrid[]{grid};
		ListClean ( grids , didClean );
	}
	
	/// <summary>
	/// グリッドの子を消去し、完了時にコールバックする
	/// </summary>
	public void ListClean ( UIGrid[] grids , Action didClean )
	{
		// Null or empty input calls back at once without polling. A second call made before
		// completion replaces the grids and callback, so the first callback is never called.
		if ( grids == null || grids.Length == 0 ){
			if ( didClean != null ) didClean ();
			return;
		}
		
		//対象配列を退避
		m_Grid = grids;
		
		//クリーンする
		QuickListClearn(m_Grid);
		
		//イベント登録
		DidClearn = didClean;
		
		//処理開始
		enabled = true;
	}		
	
	/// <summary>
	/// グリッドの子供の消去とリポジションを行なう
	/// </summary>
	public void QuickListClearn ( UIGrid grid )
	{
		if ( grid == null )	
			return;

		// Children are only queued for destruction, so childCount stays the same during the loop
		// and every child is visited.
		for ( int i=0;i<grid.transform.childCount;i++)
		{
			Destroy ( grid.transform.GetChild(i).gameObject );
		}
		grid.Reposition();	
	}
	
	public void QuickListClearn ( UIGrid[] grids )
	{
		if ( grids == null )
			return;
		
		foreach(UIGrid grid in grids)
		{
			QuickListClearn ( grid );
		}
	}

	//-------------------
	// MONO
	//-------------------
	void Awake () 
	{
		enabled = false;
	}
	
	void Update () 
	{
		// With nothing tracked, the callback still fires once and polling stops.
		if ( m_Grid == null )
		{
			if ( DidClearn != null ) DidClearn ();
			DidClearn = null;
			enabled = false;
			return;
		}
	
		// Null grids are ignored; one grid that still has a child keeps polling for another frame.
		foreach (UIGrid itr in m_Grid)
		{
			//子オブジェクトの数が０ではない間は処理確定
			if ( itr != null && itr.transform.childCount > 0 )
				return;
		}
		
		if ( DidClearn != null ) DidClearn ();
		m_Grid = null;
		DidClearn = null;
		enabled = false;
		return;
	}
}
