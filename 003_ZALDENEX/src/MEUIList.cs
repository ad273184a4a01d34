/*
 * Builds one page of the medal shop list. CreateList destroys the previous page's objects, creates
 * up to 25 rows from MedalMng.MedalItems starting at m_PageIndex × 25, and adds Prev and Next move
 * rows when earlier or later items exist. The move rows' click handlers change m_PageIndex and
 * rebuild the list. UpdateList requests the shop list again and rebuilds only on success.
 * SetDisplay moves the list on or off screen.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MEUIList : MCView 
{
	#region paramater
	/// <summary>
	/// Number of items per page. It is also handed to each QUIListMove.
	/// </summary>
	private const int MAX_PER_LINE = 25;
	private const string NAME_PANEL_LIST = "PanelList";

	[SerializeField]
	private UIGrid m_Grid;

	[SerializeField]
	private UIDraggablePanel m_ListBase = null;

	private bool m_Init = false;
	private int m_PageIndex = 0;

	/// <summary>
	/// Tween
	/// </summary>
	[SerializeField]
	private TweenPosition	m_tween = null;

	private MEUIListManager m_listMng = null;

	/// <summary>
	/// Holds every row and move object that CreateList and CreateListMove create, so the next
	/// rebuild can destroy them all.
	/// </summary>
	private ArrayList m_ListArray = new ArrayList();

	#endregion //End parameter

	#region public
	public void Init()
	{
		if( m_Init ) { return; }
		if( m_listMng == null )
		{
			m_listMng = GetComponentInChildren<MEUIListManager>();
		}
		CreateList();

		m_Init = true;
	}


	public void UpdateList( bool isResetPage = false )
	{
		GameMng.Inst.MedalMng.ReqMedalGetMedalShopList( ( bool success ) => {
			if( success )
			{
				CreateList( isResetPage );
			}
		} );
	}

	public IEnumerator SetDisplay( bool isDisplay = false )
	{
		if( isDisplay )
		{
			// Shown at x = 0 and hidden at x = -10000, with only a 0.1 z difference between from
			// and to. The coroutine just starts the tween and yields once.
			m_tween.to = new Vector3( 0f, 0f, -60f );
			m_tween.from = new Vector3( 0f, 0f, -60.1f );
			m_tween.Reset();
			m_tween.enabled = true;
			m_tween.Play( true );
		}
		else
		{
			m_tween.to = new Vector3( -10000f, 0f, -60f );
			m_tween.from = new Vector3( -10000f, 0f, -60.1f );
			m_tween.Reset();
			m_tween.enabled = true;
			m_tween.Play( true );
		}
		yield return null;
	}
	#endregion //End public


	#region Private

	private void CreateList( bool isResetPage = false )
	{
		foreach( GameObject listObj in m_ListArray )
		{
			// Destroy takes effect at the end of the frame, so the objects are detached first;
			// otherwise they would still be under the grid when Reposition runs below.
			listObj.transform.parent = null;
			listObj.SetActive( false );
			GameObject.Destroy( listObj );
		}

		m_ListArray.Clear();
		m_Grid.maxPerLine = 0;

		System.GC.Collect( 1 );

		if( isResetPage )
		{
			m_PageIndex = 0;
		}

		if( m_PageIndex > 0 )
		{
			CreateListMove( QUIListMove.EType.Prev );
		}

		int start = 0;

		if( m_PageIndex > 0 )
		{
			// Example: page 2 gives start = 50 and end = min(count, 75), so with 60 items it shows
			// items 50 to 59.
			start = MAX_PER_LINE * m_PageIndex;		// 戻る分だけ進める
		}

		int itemCount = GameMng.Inst.MedalMng.MedalItemsCount;
		int end = Mathf.Min( itemCount, MAX_PER_LINE + start );


		var prefab = MCSceneAssets.Load("Medal/List/MEUIItemList") as GameObject;
		GameObject obj = null;

		for( int i = start; i < end; i ++ )
		{
			obj = (GameObject)Instantiate( prefab );
			ParentChild.MakeParentChild( m_Grid.gameObject, obj );

			obj.name = NAME_PANEL_LIST + i.ToString( "000" );
			m_ListArray.Add( obj );
			MEUIListPanel info = obj.GetComponent< MEUIListPanel >();

			info.Init( GameMng.Inst.MedalMng.MedalItems[ i ] );

		}

		// A Next row is added only when items remain past this page. With 60 items, page 1 checks
		// 60 > 50 and adds one; page 2 checks 60 > 75 and does not.
		if( itemCount > MAX_PER_LINE * ( m_PageIndex + 1 ) )
		{
			CreateListMove( QUIListMove.EType.Next );
		}

		if( m_listMng != null )
		{
			m_listMng.Init();
		}

		m_Grid.sorted = true;
		m_Grid.Reposition();

		m_ListBase.ResetPosition();
	}

	private GameObject CreateListMove( QUIListMove.EType type )
	{
		GameObject obj = (GameObject)Instantiate( MCSceneAssets.Load("Medal/List/MedalList_Move") );
		ParentChild.MakeParentChild(m_Grid.gameObject, obj);
		
		QUIListMove move = obj.GetComponent< QUIListMove >();
		move.Init( type, MAX_PER_LINE );

		if( type == QUIListMove.EType.Prev )
		{
			move.DidClick =  new System.Action( onPrevPage );
		}
		else
		{
			move.DidClick =  new System.Action( onNextPage );
		}
		m_ListArray.Add( obj );
		return ( obj );
	}

	void onPrevPage()
	{
		// Page moves rebuild without resetting the page; only UpdateList(true) returns to page 0.
		m_PageIndex --;
		CreateList();
	}

	void onNextPage()
	{
		m_PageIndex ++;
		CreateList();
	}

	#endregion //End Private
}
