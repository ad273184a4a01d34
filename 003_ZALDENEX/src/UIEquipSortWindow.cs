using System;
using UnityEngine;

/// <summary>
/// Sort choice of the equipment list: one button per EquipDefine.ESortType (in child order).
/// DidSelect gets the chosen sort; onClose (close button or back key) closes without a choice.
/// </summary>
public class UIEquipSortWindow : MonoBehaviour
{
	public Action<EquipDefine.ESortType> DidSelect;
	public Action DidClose;

	[SerializeField]
	private UIButton[] m_SortButtons = new UIButton[0];

	public EquipDefine.ESortType Current { get; private set; }

	public static UIEquipSortWindow Open( EquipDefine.ESortType current )
	{
		GameObject prefab = MCSceneAssets.Load( "Equip/UIEquipSortWindow" ) as GameObject;
		GameObject obj = prefab != null ? (GameObject)Instantiate( prefab ) : new GameObject( "UIEquipSortWindow" );
		UIEquipSortWindow wnd = obj.GetComponent<UIEquipSortWindow>() ?? obj.AddComponent<UIEquipSortWindow>();
		wnd.Current = current;
		wnd.UpdateButtons();
		return wnd;
	}

	private void UpdateButtons()
	{
		for( int i = 0; i < m_SortButtons.Length; i++ )
		{
			if( m_SortButtons[i] != null )
			{
				// The current sort is shown pressed (disabled).
				UIButtonExtension.SetEnable( m_SortButtons[i], i != (int)Current );
			}
		}
	}

	/// <summary>Button handler: the sort index comes from which button sent it.</summary>
	public void onSort( GameObject sender )
	{
		int index = Array.FindIndex( m_SortButtons, b => b != null && b.gameObject == sender );
		if( index >= 0 && index < (int)EquipDefine.ESortType.eMax )
		{
			Select( (EquipDefine.ESortType)index );
		}
	}

	public void Select( EquipDefine.ESortType sort )
	{
		Current = sort;
		Action<EquipDefine.ESortType> didSelect = DidSelect;
		Close();
		if( didSelect != null )
		{
			didSelect( sort );
		}
	}

	/// <summary>Closes without choosing (also the back key).</summary>
	public void onClose()
	{
		Action didClose = DidClose;
		Close();
		if( didClose != null )
		{
			didClose();
		}
	}

	private void Close()
	{
		DidSelect = null;
		DidClose = null;
		if( this != null && gameObject != null )
		{
			Destroy( gameObject );
		}
	}
}
