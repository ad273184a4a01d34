/*
 * Fills a base slot and a fixed set of material slots, then re-lays them out across frames in a
 * coroutine. The component's enabled flag acts as a busy lock, so updates that overlap a running
 * layout are dropped. It also links the last visible slot for cursor movement and passes the first
 * and last visible slots to an outside callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CEMixingListView : MonoBehaviour
{
	[SerializeField]
	private CEMixingListItem _BaseItem;
	[SerializeField]
	private List<CEMixingListItem> _Items;
	[SerializeField]
	private UIDraggablePanel _DragPanel;
	[SerializeField]
	private UIGrid _Grid;

	private int m_SelectedNum;

	public void Init( ref EquipInfo baseEquip )
	{
		// The base slot gets index 7, while material slots are numbered from 0 in list order.
		_BaseItem.Init( baseEquip, 7 );
		int i = 0;
		foreach( var item in _Items )
		{
			item.Init( null, i++ );
		}
		_Grid.repositionNow = true;
	}

	public void UpdateBase( EquipInfo equip )
	{
		_BaseItem.SetInfo( equip );
	}

	public void UpdateSelected( EquipInfo[] equips, System.Action didUpdate = null )
	{
		// While a layout coroutine runs the component is disabled, so a call arriving then is
		// ignored completely, and its didUpdate callback never fires.
		if( !this.enabled ) {
			return;
		}

		this.enabled = false;
		StartCoroutine( RepositionClip( equips, didUpdate ) );
	}

	private IEnumerator RepositionClip( EquipInfo[] equips, System.Action didUpdate )
	{
		// 選択アイテム数が減る場合
		bool isRemove = equips.Length < m_SelectedNum;
		// This path is taken only when the selection shrinks, for example from 3 items to 2. The
		// panel is hidden for one frame so the new position applies before the clip is reset to y
		// = 0.
		if( isRemove ) {
			_DragPanel.repositionClipping = true;
			float prevAlpha = _DragPanel.panel.alpha;
			_DragPanel.panel.alpha = 0.0f;
			yield return 0;	// Positionを反映させる
			var pos = _DragPanel.transform.localPosition;
			_DragPanel.transform.localPosition = new Vector3( pos.x, 0, pos.z );	// Clippingをリセットする
			_DragPanel.panel.alpha = prevAlpha;
		}

		CEMixingListItem item = null;
		int idx = 0;
		// Equips beyond the slot count are not shown, and slots beyond the equip count are cleared
		// with null.
		while( idx < equips.Length && idx < _Items.Count ) {
			item = _Items[ idx ];
			item.SetInfo( equips[ idx ] );

			idx++;
		}

		while( idx < _Items.Count ) {
			_Items[ idx ].SetInfo( null );
			idx++;
		}

		if( !isRemove ) {
			_Grid.repositionNow = true;
			yield return 0;
		}

		// The count is stored only after the slots are filled, so the next call compares against
		// this update.
		m_SelectedNum = equips.Length;

		this.enabled = true;

		if( didUpdate != null ) {
			didUpdate();
		}
	}

	public void UpdateLink( System.Action<PSP2CursorBase, bool> UpdateLink_Right )
	{
		List<CEMixingListItem> itemList = _Items.FindAll( (item) => item.gameObject.activeSelf );

		if( itemList.Count == 0 ) {
			UpdateLink_Right( null, true );	// 外部リンク用（ベースアイテムをカーソルが飛んでいく問題の回避）
			return;
		}

		int lastIndex = itemList.Count - 1;
		var parent   = itemList[ lastIndex ];
		var prev     = lastIndex > 0        ? itemList[ lastIndex - 1 ] : null;
		var next     = lastIndex + 1 < itemList.Count ? itemList[ lastIndex + 1 ] : null;

		if( prev != null ) {
			prev.UpdateLinked_Down( parent );
		}
		parent.UpdateLinked( prev, next );

		UpdateLink_Right( parent._CursorBase, false );
		UpdateLink_Right( itemList[ 0 ]._CursorBase, true );
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}
}
