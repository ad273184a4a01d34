/*
 * Enables or disables MEUIListPanel components every frame according to each panel's vertical
 * position relative to this object's scroll offset, so only rows near the visible area stay
 * active. Init collects the panels under the grid and disables all but the first four. Update does
 * nothing until Init has run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MEUIListManager : MonoBehaviour 
{
	private static readonly int LIST_Y = 105;
	private static readonly int BOTTOM = 480;

	List<MEUIListPanel> menuList; //枠配列
	[SerializeField]
	UIGrid grid;
	
	int margin	= LIST_Y;
	int margin_top	= LIST_Y/2;


	#region Private

	private void Update()
	{
		if( menuList == null ) { return; }
		CheckEnable();
	}

	public void Init()
	{
		MEUIListPanel[] panels = grid.GetComponentsInChildren<MEUIListPanel>();
		int 				cnt		= 0;
		menuList = new List<MEUIListPanel>();
		foreach( MEUIListPanel p in panels )
		{
			menuList.Add( p );
			cnt	++;
			if( cnt > 4 )
			{
				p.enabled	= false;
			}
		}
		
	}
	#endregion //End Private

	#region Private

	private void CheckEnable()
	{
		// With four or fewer panels, Init disabled none, so the check is skipped.
		if( menuList.Count < 5 ) { return; }

		foreach (MEUIListPanel n in menuList)
		{
			if( n == null ) { continue; }
			
			//表示範囲内のパネルのみ有効にする
			
			if(Mathf.Floor(-this.transform.localPosition.y) - BOTTOM	- margin <= n.gameObject.transform.localPosition.y
			&& Mathf.Floor(-this.transform.localPosition.y) + margin	+ margin_top >= n.gameObject.transform.localPosition.y)
			{
				// A panel is enabled when its y lies within [s - 480 - 105, s + 105 + 52], where s
				// is this object's negated local y, floored. For example, s = 200 gives -385 to
				// 357.
				n.enabled = true;
			}
			else
			{
				n.enabled = false;
			}
			
		}
	}
	#endregion //End Private
}
