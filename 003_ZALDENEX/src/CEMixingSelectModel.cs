/*
 * Holds the mixing state for one base item: the candidate materials, up to five chosen materials,
 * and the cost. The cost is computed from the base's cost table, the player's kit and how many
 * materials are chosen. UpdateBaseEquip resets all of this and must run before the other members,
 * since the cost table and kit come from it. Every change to the selection recalculates the cost,
 * and the model also sorts the candidates and decides whether a mix may start.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALDENEX.Net;

// 合成メニューのモデル
public class CEMixingSelectModel : MonoBehaviour
{
    const int MixingItemLimit = 5;

	List<EquipInfo> m_useInfoList = new List<EquipInfo>();
	List<EquipInfo> m_Equips = new List<EquipInfo>();
	Tm_equip_levelup_list m_CostTable;
	ItemInfo m_ItemKit;
	EquipInfo.MixingCost m_CostInfo;

	public EquipInfo BaseInfo { get; private set; }
	public List<EquipInfo> SelectedEquips { get { return m_useInfoList; } }

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="baseEquip">ベースとなる装備</param>
	public void Init( EquipInfo baseEquip )
	{
		UpdateBaseEquip( baseEquip );
	}

	public void UpdateBaseEquip( EquipInfo baseEquip )
	{
		BaseInfo = baseEquip;
		m_CostTable = BaseInfo.GetMixingCost();
		// The kit may be null if the player holds none, and IsMixing then returns false.
		m_ItemKit = GameMng.Inst.PlayerInfo.Value.Item.FindItem( m_CostTable.equip_levelup_kit_id );
		// Changing the base drops every chosen material before the candidates and cost are
		// rebuilt.
		m_useInfoList.Clear();
		UpdateEquipMaterialList( BaseInfo );
		UpdateCost();
	}

	/// <summary>
	/// 素材リストの更新
	/// </summary>
	/// <param name="baseEquip">ベースとなるアイテム</param>
	public void UpdateEquipMaterialList( EquipInfo baseEquip )
	{
		m_Equips.Clear();

		// A null, fusion-sacrifice or max-level base leaves the candidate list empty.
		if( baseEquip == null ) {
			return;
		}
		if( baseEquip.IsFusionSacrifice ) {
			return;
		}
		if( baseEquip.IsLevelMax ) {
			return;
		}

		EquipInfo[] equips = GameMng.Inst.PlayerInfo.Equip.EquipItems;
		foreach( var item in equips ) {
			if( baseEquip.IsMixing( item ) ) {
				m_Equips.Add( item );
			}
		}
	}

	/// <summary>
	/// 可能なら素材アイテムを追加する
	/// </summary>
	/// <param name="item">素材</param>
	/// <param name="isAdd">追加有無</param>
	public void AddItem( EquipInfo item, bool isAdd )
	{
        if (item == null)
		{
			return;
		}

		// さりげなく新着管理
		GameMng.Inst.PlayerInfo.Equip.SetRead( item );

		// The item is marked read even when it is not added.
		if( !isAdd )
		{
			return;
		}

        // At the limit the most recently added material is replaced. With five chosen, adding a
        // sixth drops the fifth and appends the new one, so the count stays at 5.
        if (m_useInfoList.Count >= MixingItemLimit)
		{
			m_useInfoList.RemoveAt( m_useInfoList.Count - 1 );
		}

		m_useInfoList.Add( item );
		UpdateCost();
	}

	/// <summary>
	/// 可能なら素材アイテムを削除する
	/// </summary>
	/// <param name="item">素材</param>
	/// <param name="isRemove">削除有無</param>
	public void RemoveItem( EquipInfo item, bool isRemove )
	{
		if( !isRemove )
		{
			return;
		}

		// Matching is by EquipIndex, so every entry with that index is removed. The cost is
		// recalculated only if something was removed.
		int num = m_useInfoList.RemoveAll( (info) => info.EquipIndex == item.EquipIndex );
		if( num > 0 ) {
			UpdateCost();
		}
	}

	/// <summary>
	/// 合成コストを返す
	/// </summary>
	public EquipInfo.MixingCost GetCost()
	{
		return m_CostInfo;
	}

	public EquipInfo.MixingReqInfo GetRequestInfo()
	{
		return BaseInfo.GenerateMixingReqInfo( SelectedEquips );
	}

	private void UpdateCost()
	{
		m_CostInfo.Update( m_CostTable, m_ItemKit, m_useInfoList.Count );
	}

	public bool IsSelected( EquipInfo item )
	{
		// Matching is by EquipIndex rather than by object, so a different object for the same item
		// still counts as selected.
		int index = m_useInfoList.FindIndex( info => info.EquipIndex == item.EquipIndex );
		return index != -1;
	}

	/// <summary>
	/// 合成可能
	/// </summary>
	public bool IsMixing()
	{
		// 素材おかしい
		if( m_useInfoList.Count == 0 ) {
			return false;
		}
		// お金がたりない
		if( GameMng.Inst.PlayerInfo.Value.GP < m_CostInfo.useMoney ) {
			return false;
		}
		// つかキットが無い
		if( m_ItemKit == null ) {
			return false;
		}
		// 必要なつかキットがたりない
		if( m_CostInfo.useKitNum > m_ItemKit.Item_Count ) {
			return false;
		}

		return true;
	}

	public EquipInfo FindEquip( int equipIndex )
	{
		// Only candidates are searched, so any item that cannot currently be used returns null.
		return m_Equips.Find( info => info.EquipIndex == equipIndex );
	}


	public List<EquipInfo> GetMixingMaterialList()
	{
		var list = new List<EquipInfo>();
		list.AddRange( m_Equips );

		return GetMixingMaterialList( list );
	}

	public EquipInfo[] GetMixingMaterialArray()
	{
		List<EquipInfo> list = GetMixingMaterialList();
		
		return list.ToArray();
	}

	/// <summary>
	/// Fusion-sacrifice items come first, ordered by ascending FusionSacrificeLimit, and the other
	/// items follow. Ties in either group fall back to SortRule_Common.
	/// </summary>
	private List<EquipInfo> GetMixingMaterialList( List<EquipInfo> source )
	{
		List<EquipInfo> list = new List<EquipInfo>();
		List<EquipInfo> fusionList = source.FindAll( item => item.IsFusionSacrifice );
		List<EquipInfo> equipList = source.FindAll( item => !item.IsFusionSacrifice );
		fusionList.Sort( (left, right) => {
			if( left.EquipIndex == right.EquipIndex ) { return 0; }

			if( left.FusionSacrificeLimit != right.FusionSacrificeLimit ) {
				return left.FusionSacrificeLimit < right.FusionSacrificeLimit ? -1 : 1;
			}

			return SortRule_Common( left, right );
		} );
		equipList.Sort( SortRule_Common );

		list.AddRange( fusionList );
		foreach( var item in equipList ) {
			list.Add( item );
		}

		return list;
	}

	/// <summary>
	/// Lower level comes first, and at equal level the newer RegisterDate comes first: two level-3
	/// items dated 10 and 20 are ordered 20, then 10.
	/// </summary>
	private int SortRule_Common( EquipInfo left, EquipInfo right )
	{
		if( left.EquipIndex == right.EquipIndex ) { return 0; }

		if( left.Level != right.Level ) {
			return left.Level < right.Level ? -1 : 1;
		}

		if( left.RegisterDate != right.RegisterDate ) {
			return left.RegisterDate > right.RegisterDate ? -1 : 1;
		}

		return 0;
	}

	void Awake() { this.enabled = false; }
	void Start() { }
	void Update() { }
}
