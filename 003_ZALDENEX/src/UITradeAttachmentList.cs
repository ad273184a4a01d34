/*
 * Renders attachment entries into a draggable grid. Init adds the ListPanelClearner and finds the
 * grid, and must run before RemakeList. RemakeList clears the grid, creates one prefab per entry
 * named obj_0, obj_1 and so on, repositions the grid and resets the scroll. Each entry's remove
 * action reports its own AttachmentInfo through DidRemove.
 */
using UnityEngine;
using System;

public class UITradeAttachmentList : MonoBehaviour
{
	public Action<AttachmentInfo>	DidRemove;
	public Action<GameObject[]>		DidCreateListEvent;
	
	bool m_isDelete;


	public UIGrid Grid{ get; private set; }



	public void Init( bool isDelete = false )
	{
		gameObject.AddComponent<ListPanelClearner>();
		m_isDelete = isDelete;
		Grid = GetComponentInChildren<UIGrid>();
	}


	public void Dispose()
	{
		UIPanelAttachmentT[] results = GetComponentsInChildren<UIPanelAttachmentT>();
		
		foreach( UIPanelAttachmentT result in results )
		{
			result.Dispose();
		}
		
		DidRemove = null;
	}


	public void RemakeList( AttachmentInfo[] list, ItemIconAtlas atlas )
	{
		GetComponent<ListPanelClearner>().ListClean( Grid, () => CreateList( list, atlas ) );
	}


	private void CreateList( AttachmentInfo[] list, ItemIconAtlas atlas )
	{
		// A null or empty list leaves the cleared grid with no entries and no repositioning.
		if( list == null || list.Length == 0 ){ return; }
		
		UIDraggablePanel panel = GetComponent<UIDraggablePanel>();
		UIGrid	  grid = Grid;
		
		GameObject prefab = MCSceneAssets.Load<GameObject>( AccessDefine.PrefabRoot + "UIAcAttachmentS" );
		GameObject Obj  = null;
		
		for( int i = 0; i < list.Length; i++ )
		{
			Obj = GameObject.Instantiate<GameObject>( prefab );
			Obj.transform.parent 		= grid.transform;
			Obj.transform.localPosition = Vector3.zero;
			Obj.transform.localScale 	= Vector3.one;
			Obj.gameObject.name			= "obj_" + i.ToString();
			SetComponet( Obj, list[ i ], atlas );
		}
		
		grid.sorted = true;
		grid.Reposition();
		panel.ResetPosition();
	}


	private void SetComponet( GameObject obj, AttachmentInfo info, ItemIconAtlas atlas )
	{
		// Only the T panel component is used, so the S panel component is removed from the
		// instance.
		Destroy( obj.GetComponent<UIPanelAttachmentS>() );

		UIPanelAttachmentT panel = obj.GetComponent<UIPanelAttachmentT>();
		panel.Init( info, atlas );
		panel.SetDelete( m_isDelete );
		// The lambda captures this call's info, so each entry reports the attachment it shows.
		panel.DidRemove = () =>
		{
			if( DidRemove != null ){ DidRemove( info ); }
		};
	}


	void OnDestroy()
	{
		DidRemove = null;
	}
}
