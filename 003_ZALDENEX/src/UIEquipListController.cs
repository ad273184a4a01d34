/*
 * Connects an equipment list model to its view. The view reports selections, sort changes and
 * filter changes through callbacks. The controller applies each one to the model, pushes the
 * model's display list and selection back to the view, then raises DidSelect with the selected
 * array, the last focused equip and a flag. Init must run first, because it stores DidSelect and
 * initializes the model before the view reads the model's display list. Mode and maximum selection
 * count come from serialized fields.
 */
using System;
using UnityEngine;
using static EquipDefine;

public class UIEquipListController : MonoBehaviour
{
	[SerializeField] private ESelectedMode	m_Mode;				//!< 選択可能枚数.
	[SerializeField] private UIEquipListModel	m_Model;								//!< モデルクラス.
	[SerializeField] private UIEquipListView	m_View;								//!< ビュークラス.
	[SerializeField] private int			m_maxSelectCount = -1;					//!< 複数選択する時の最大値.
	[SerializeField] private bool			_IsDefaultSelect = true;				//!< 初期時にカーソルON状態なのかどうか.
	[SerializeField] private bool			_IsSelectedOnFilter = false;			//!< フィルター切替時に選択状態を初期化するかどうか.

	/// <summary>
	/// Null until Init; every raise checks for null.
	/// </summary>
	private Action<EquipInfo[], EquipInfo, bool>	DidSelect;				//!< 装備を選択したときに呼ばれるイベント. bool = 決定ボタンが押されたかどうか.

// public.
////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// カーソル制御中かどうか.
	/// </summary>
	public bool	isControllCursor
	{
		get{return m_View != null ? m_View.isControllCursor : false;}
	}

	/// <summary>
	/// 単一選択かどうか.
	/// </summary>
	private bool isSingleSelect
	{
		get{return m_Mode == ESelectedMode.eSingle;}
	}


	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(int cardIndexID = -1, Action<EquipInfo[], EquipInfo> didSelect = null, Action<Action<PSP2CursorBase, bool>> didLinkUpdate_Right = null, Action<Action<PSP2CursorBase, bool>> didLinkUpdate_Left = null)
	{
		// Adapts a two-argument callback by dropping the decision flag; a null didSelect becomes a
		// no-op.
		Init(cardIndexID, (selects, focus, isDecision) => {if(didSelect != null){didSelect(selects, focus);}}, didLinkUpdate_Right, didLinkUpdate_Left);
	}
	
	/// <summary>
	/// 初期化処理.
	/// </summary>
	public void Init(int cardIndexID, Action<EquipInfo[], EquipInfo, bool> didSelect, Action<Action<PSP2CursorBase, bool>> didLinkUpdate_Right = null, Action<Action<PSP2CursorBase, bool>> didLinkUpdate_Left = null)
	{
		DidSelect = didSelect;
		m_Model.Init(m_Mode, cardIndexID, m_maxSelectCount);
		// When _IsDefaultSelect is false, -1 is converted to uint in the default unchecked context
		// and becomes uint.MaxValue, which is passed instead of 0.
		m_View.Init(m_Model.GetDisplayEquips(), (uint)(_IsDefaultSelect ? 0 : -1), m_Model.GetSelectBaseCard(), callbackSelectEquip, callbackSort, callbackFilter, didLinkUpdate_Right, didLinkUpdate_Left);
	}
	
	/// <summary>
	/// ソート時の処理.
	/// </summary>
	private void callbackSort(int sortType)
	{
		m_Model.UpdateSort( (ESortType)sortType );
		m_View.UpdatePanelList( m_Model.GetDisplayEquips() );
		// A sort never counts as a decision, so the flag is false.
		m_View.UpdateSelectedIcon( m_Model.GetSelectedEquips(), m_Model.GetLastFocusEquip(true), false );

		if(DidSelect != null){
			DidSelect( m_Model.GetSelectedArray(), m_Model.GetLastFocusEquip(true), false );
		}
	}
	
	/// <summary>
	/// フィルター時の処理.
	/// </summary>
	private void callbackFilter(int filterType)
	{
		m_Model.UpdateFilter(isSingleSelect, (EFilterType)filterType);
		m_View.UpdatePanelList( m_Model.GetDisplayEquips() );
		// コントロールカーソルの時は表示タイミングをCursorCustomのRepositionListenerで設定する.
		m_View.UpdateSelectedIcon( m_Model.GetSelectedEquips(), m_Model.GetLastFocusEquip(true), !isControllCursor );

		if(DidSelect != null){
			// The flag sent after filtering comes from _IsSelectedOnFilter, not from a user
			// decision.
			DidSelect( m_Model.GetSelectedArray(), m_Model.GetLastFocusEquip(true), _IsSelectedOnFilter );
		}
	}
	
	/// <summary>
	/// 選択時の処理.
	/// </summary>
	private void callbackSelectEquip(int equipIndex, bool isDecision)
	{
		// The model updates its selection first, so the icons and the callback both read the new
		// state.
		m_Model.SetSelectedEquip(equipIndex, isDecision);
		m_View.UpdateSelectedIcon( m_Model.GetSelectedEquips(), m_Model.GetLastFocusEquip(true), false );

		if(DidSelect != null){
			DidSelect( m_Model.GetSelectedArray(), m_Model.GetLastFocusEquip(true), isDecision );
		}
	}

	/// <summary>
	/// 外部より、装備情報を更新させる.
	/// </summary>
	public void UpdateEquipInfo(bool isKeepSelected = false)
	{
		// The flag tells the model whether to keep the current selection while it reloads the
		// equipment.
		m_Model.UpdateEquipInfo(isKeepSelected);
		m_View.UpdatePanelList( m_Model.GetDisplayEquips() );
		m_View.UpdateSelectedIcon( m_Model.GetSelectedEquips(), m_Model.GetLastFocusEquip(true), true );

		if(DidSelect != null){
			DidSelect( m_Model.GetSelectedArray(), m_Model.GetLastFocusEquip(true), false );
		}
	}
	
	/// <summary>
	/// お気に入り登録.
	/// </summary>
	public void OnFavorite()
	{
		// Only the icons are refreshed; DidSelect is not raised after a favorite change.
		m_Model.UpdateFavorite_forSelected();
		m_View.UpdateSelectedIcon( m_Model.GetSelectedEquips(), m_Model.GetLastFocusEquip(true), false );
	}
	
	/// <summary>
	/// 選択中の装備を取得する.
	/// </summary>
	public EquipInfo GetSelectedEquip()
	{
		return m_Model.GetSelectedEquipBase();
	}
	
	/// <summary>
	/// 選択中の装備を取得する(複数選択時).
	/// </summary>
	public EquipInfo[] GetSelectedEquips()
	{
		return m_Model.GetSelectedArray();
	}

	public void UpdateCursorLink_Right()
	{
		m_View.UpdateCursorLink_Right();
	}
	
	public void UpdateCursorLink_Left()
	{
		m_View.UpdateCursorLink_Left();
	}

// mono.
////////////////////////////////////////////////////////////////////////////////

	void Start()
	{

	}

	void Update()
	{
	}
}
