//==============================================================
/// <summary>
/// 装備情報管理クラス
/// </summary>
//==============================================================
public class PlayerEquipInfo
{
	/// <summary>
	/// Created by Init and set to null by Dispose, so every member needs Init first. Entries are
	/// found by a linear Find on EquipIndex.
	/// </summary>
	private System.Collections.Generic.List<EquipInfo> m_EquipInfoList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PlayerEquipInfo()
	{
	}

	//==============================================================
	// property
	//==============================================================
	public EquipInfo[] EquipItems
	{
		get
		{
			// Each read returns a new array, so later adds or removals don't appear in it, though
			// its EquipInfo objects are shared with the list.
			return m_EquipInfoList.ToArray();
		}
	}

	public int EquipItemsCount
	{
		get
		{
			return m_EquipInfoList.Count;
		}
	}

	/// <summary>
	/// This is true once 500 or more items are held; at 499 it is still false.
	/// </summary>
	public bool IsLimitEquipItems { get { return m_EquipInfoList.Count >= 500; } }

	//==============================================================
	// public
	//==============================================================
	public void Init()
	{
		m_EquipInfoList = new System.Collections.Generic.List<EquipInfo>();
	}

	//==============================================================
	/// <summary>
	/// 破棄
	/// </summary>
	//==============================================================
	public void Dispose()
	{
		m_EquipInfoList.Clear();
		m_EquipInfoList = null;
	}

	//==============================================================
	/// <summary>
	/// 装備カードを入れ替える
	/// </summary>
	/// <param name="equip">装備品情報</param>
	//==============================================================
	public void UpdateEquippedCard( EquipInfo equip )
	{
		// Matches by EquipIndex and copies only the equipped flag and card index from the
		// argument; an index not held changes nothing.
		EquipInfo ei = m_EquipInfoList.Find( item => item.EquipIndex == equip.EquipIndex );
		if ( ei != null ) {
			ei.UpdateEquippedCard( equip.IsEquippedCard, equip.EquippedCardIndex );
		}
	}

	//==============================================================
	/// <summary>
	/// 既読フラグを立てる
	/// </summary>
	/// <param name="equip">装備品情報</param>
	//==============================================================
	public void SetRead( EquipInfo equip )
	{
		SetRead( equip.EquipIndex);
	}

	//==============================================================
	/// <summary>
	/// 既読フラグを立てる
	/// </summary>
	/// <param name="equipIndex">装備品インデックス</param>
	//==============================================================
	public void SetRead( int equipIndex )
	{
		// Only the local EquipInfo changes and nothing is sent here; an unknown index is ignored.
		EquipInfo ei = m_EquipInfoList.Find( item => item.EquipIndex == equipIndex );
		if ( ei != null ) {
			ei.SetRead();
		}
	}

	//==============================================================
	/// <summary>
	/// お気に入りにする
	/// </summary>
	/// <param name="equip">装備品情報.</param>
	//==============================================================
	public void Favorite( EquipInfo equip )
	{
		Favorite( equip.EquipIndex );
	}

	//==============================================================
	/// <summary>
	/// お気に入りにする
	/// </summary>
	/// <param name="equipIndex">装備品インデックス.</param>
	//==============================================================
	public void Favorite( int equipIndex )
	{
		// Only the local EquipInfo changes; ReqFavorite later sends the items whose IsFavoriteDiff
		// is true.
		EquipInfo ei = m_EquipInfoList.Find( item => item.EquipIndex == equipIndex );
		if ( ei != null ) {
			ei.UpdateFavorite();
		}
	}

	public void ForcePurgeEquipByCardUID( int CardUID )
	{
		// Only the first item attached to that card UID is changed; it is set to not equipped with
		// card index -1.
		EquipInfo eq = m_EquipInfoList.Find( i => i.IsEquippedCard && i.EquippedCardIndex == CardUID );
		if ( eq != null ) {
			eq.ForceUpdateEquippedCardWithRoc( false, -1 );
		}
	}

	//==============================================================
	/// <summary>
	/// 情報を更新する
	/// </summary>
	/// <param name="rocEquip">RocEquip.</param>
	//==============================================================
	public void UpdateFrom( ZALDENEX.Net.RocEquip rocEquip )
	{
		// An existing entry is updated in place; an index not yet held is appended as a new item.
		EquipInfo ei = m_EquipInfoList.Find( item => item.EquipIndex == rocEquip.EquipIndex );
		if ( ei != null ) {
			ei.UpdateFrom( rocEquip, false );
		} else {
			AddEquip( new EquipInfo( rocEquip ) );
		}
	}

	//==============================================================
	/// <summary>
	/// 情報を更新する
	/// </summary>
	/// <param name="rocEquipList">RocEquipList.</param>
	//==============================================================
	public void UpdateFrom( ZALDENEX.Net.RocEquipList rocEquipList, bool isRemove )
	{
		// When isRemove is true, each listed item is deleted and unlinked from its card. When it
		// is false, the whole local list is discarded and rebuilt in server order.
		if ( isRemove ) {
			rmUpdateFrom( rocEquipList );
		} else {
			m_EquipInfoList.Clear();
			for ( int i = 0; i < rocEquipList.EquipList.Length; i++ ) {
				AddEquip( new EquipInfo( rocEquipList.EquipList[ i ] ) );
			}
		}
	}

	private void rmUpdateFrom( ZALDENEX.Net.RocEquip ro )
	{
		// A temporary EquipInfo built from the message supplies the EquipIndex and equipped card.
		// After the list entry is removed, it goes to the card collection's PurgeEquip, which
		// returns early unless it is marked as equipped; an index not held stops before that step.
		EquipInfo rmEquip = new EquipInfo( ro );
		int index = m_EquipInfoList.FindIndex(( EquipInfo info ) => {
				return ( info.EquipIndex == rmEquip.EquipIndex );
			} );

		// ないものは消せない
		if ( index == -1 ) {
			return;
		}

		m_EquipInfoList.RemoveAt( index );
		GameMng.Inst.PlayerInfo.Card.PurgeEquip( rmEquip );
	}

	private void rmUpdateFrom( ZALDENEX.Net.RocEquipList roList )
	{
		foreach ( ZALDENEX.Net.RocEquip ro in roList.EquipList ) {
			rmUpdateFrom( ro );
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocEquipLevelup rocEquipLevelup )
	{
		// The upgraded base items are updated or added first, then the kit item counts are
		// updated, then the sacrificed items are removed together with their card links.
		UpdateFrom( rocEquipLevelup.BaseEquipList );

		foreach ( ZALDENEX.Net.RocValueInfo newValue in rocEquipLevelup.LevelupKit ) {
			GameMng.Inst.PlayerInfo.Value.Item.UpdateFrom( newValue );
		}
		foreach ( ZALDENEX.Net.RocEquip remove in rocEquipLevelup.SacrificeEquipList ) {
			rmUpdateFrom( remove );
		}
		// GPを更新する
		GameMng.Inst.PlayerInfo.Value.UpdateFrom( rocEquipLevelup );
	}

	public void UpdateFrom( ZALDENEX.Net.RocEquip[] rocEquips )
	{
		// A null array changes nothing, so the callers below may pass lists the server left empty.
		if ( rocEquips == null ) {
			return;
		}

		foreach ( ZALDENEX.Net.RocEquip rocEquip in rocEquips ) {
			UpdateFrom( rocEquip );
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardScrap rocCardScrap )
	{
		UpdateFrom( rocCardScrap.EquipList );
	}

	public void UpdateFrom( ZALDENEX.Net.RocCardEquip rocCardEquip )
	{
		// Both EquipList and AnotherEquipList are merged in, each through the null-tolerant array
		// overload.
		UpdateFrom( rocCardEquip.EquipList );
		UpdateFrom( rocCardEquip.AnotherEquipList );
	}

	public void UpdateFrom( ZALDENEX.Net.RocMissionStep rocMissionStep )
	{
		UpdateFrom( rocMissionStep.EquipList );
	}

	//==============================================================
	/// <summary>
	/// 装備品インデックスより装備品情報を取得する
	/// </summary>
	/// <param name="equipIndex">装備品インデックス</param>
	//==============================================================
	public EquipInfo GetEquipByIndex( int equipIndex )
	{
		return m_EquipInfoList.Find( i => i.EquipIndex == equipIndex );
	}

	//==============================================================
	/// <summary>
	/// 装備品成型チュートリアルが可能がどうか
	/// </summary>
	/// <returns>可能: true, 不可能: false</returns>
	//==============================================================
	public bool IsEnabledEquipMixTutorial()
	{
		bool isEnabled = false;

		int restriction = GameMng.Inst.GetRestriction( ZALDENEX.Net.LevelDefine.HUNT_SHOT_INTERVAL );			// 伝説の武具を成形するには必要plvl
		// Collects the items flagged IsFusionSacrifice. The last check fails when every held item
		// is flagged: 3 items, all flagged, give 3 == 3 and the result is false.
		System.Collections.Generic.List<EquipInfo> fusionSacrificeList = m_EquipInfoList.FindAll( i => { bool fusionCheck = true; return i.IsFusionSacrifice == fusionCheck; } );

		// チュートリアル未完了、装備品強化が可能PLv、装備品が1個以上、伝説の武具でないものが1個以上
		isEnabled = !ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag( ZALDENEX.ETutorial.EquipGearMixing_First );			// チュートリアルまだ
		isEnabled &= GameMng.Inst.PlayerInfo.Level >= restriction;					// plv制限
		isEnabled &= EquipItemsCount > 0;			// 装備品あり
		isEnabled &= !( fusionSacrificeList.Count == EquipItemsCount );			// 伝説装備品だけ

		return isEnabled;
	}


	public void ReqEquipGetList( System.Action<bool> didEnd )
	{
		// On failure, ConnectRetryCheck decides. A true answer re-sends the whole request by
		// calling this method again, and false ends with didEnd(false); success ends with
		// didEnd(true). didEnd is called without a null check.
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipGetList(
			( bool success ) =>
			{
				if ( !success ) {
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( bool success2 ) =>
						{
							if ( success2 ) {
								this.ReqEquipGetList( didEnd );
							} else {
								didEnd( false );
							}
						} );
				} else {
					didEnd( success );
				}
			} );
	}

	//==============================================================
	/// <summary>
	/// 装備品破棄リクエスト
	/// </summary>
	/// <param name="equipIndexList">破棄したい装備品インデックスリスト.</param>
	/// <param name="didEnd">コールバック</param>
	//==============================================================
	private void ReqEquipDispose( int[] equipIndexList, System.Action<bool> didEnd )
	{
		// Same retry pattern as ReqEquipGetList, re-sending the same index array each time.
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipDispose(
			equipIndexList,
			( bool success ) =>
			{
				if ( !success ) {
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( bool success2 ) =>
						{
							if ( success2 ) {
								this.ReqEquipDispose( equipIndexList, didEnd );
							} else {
								didEnd( false );
							}
						} );
				} else {
					didEnd( success );
				}
			} );
	}

	public void RequestRemove( EquipInfo[] equips, System.Action<bool> didEnd )
	{
		// An empty array ends at once with true and sends nothing. Only EquipIndex values go into
		// the request, and the local list is not changed here.
		if ( equips.Length <= 0 ) {
			if ( didEnd != null ) {
				didEnd( true );
			}
			return;
		}

		int[] EquipIndexs = new int[ equips.Length ];
		for ( int i = 0; i < equips.Length; i++ ) {
			EquipIndexs[ i ] = equips[ i ].EquipIndex;
		}

		this.ReqEquipDispose( EquipIndexs, didEnd );
	}

	//==============================================================
	/// <summary>
	/// 装備レベルアップリクエスト
	/// </summary>
	/// <param name="info">レベルアップ要求情報.</param>
	/// <param name="didEnd">コールバック</param>
	//==============================================================
	public void ReqEquipLevelUp( EquipInfo.MixingReqInfo info, System.Action<bool> didEnd )
	{
		// The cost is computed once here. The private overload then retries with the same kit ID,
		// GP, material indexes and count rather than computing them again.
		EquipInfo.MixingCost costInfo = info.GetCost();

		ReqEquipLevelUp( info.BaseIndex, costInfo.useKitId, info.MaterialIndexes, costInfo.useMoney, costInfo.mixingNum, didEnd );
	}

	private void ReqEquipLevelUp( int equipIndex, int levelKitItemID, int[] sacrificeEquipIndexList, int needGP, int execLevelupNum, System.Action<bool> didEnd )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestLevelup(
			equipIndex,
			levelKitItemID,
			sacrificeEquipIndexList,
			needGP,
			execLevelupNum,
			( bool success ) =>
			{
				if ( !success ) {
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( bool success2 ) =>
						{
							if ( success2 ) {
								this.ReqEquipLevelUp( equipIndex, levelKitItemID, sacrificeEquipIndexList, needGP, execLevelupNum, didEnd );
							} else {
								didEnd( false );
							}
						} );
				} else {
					didEnd( success );
				}
			} );
	}

	//==============================================================
	/// <summary>
	/// 既読リクエスト
	/// </summary>
	/// <param name="didEnd">コールバック</param>
	//==============================================================
	public void ReqReading( System.Action<bool> didEnd )
	{
		// The list is gathered again on every call, including each retry; when nothing qualifies,
		// the callback gets true and no request is sent.
		int[] readings = GetReadingList();
		if ( readings.Length == 0 ) {
			didEnd( true );
			return;
		}

		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipIsNew(
			readings,
			( bool success ) =>
			{
				if ( !success ) {
					// When the retry is declined didEnd reports failure, as in the list, dispose
					// and level-up requests.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( bool success2 ) =>
						{
							if ( success2 ) {
								this.ReqReading( didEnd );
							} else {
								didEnd( false );
							}
						} );
				} else {
					didEnd( success );
				}
			} );
	}

	//==============================================================
	/// <summary>
	/// お気に入りリクエスト
	/// </summary>
	/// <param name="didEnd">コールバック</param>
	//==============================================================
	public void ReqFavorite( System.Action<bool> didEnd )
	{
		// Each retry gathers the list again; an empty list ends with true and sends no request.
		int[] favoriteList = GetFavoriteList();

		if ( favoriteList.Length == 0 ) {
			didEnd( true );
			return;
		}

		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipFavorite(
			favoriteList,
			( bool success ) =>
			{
				if ( !success ) {
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( bool success2 ) =>
						{
							if ( success2 ) {
								this.ReqFavorite( didEnd );
							} else {
								didEnd( false );
							}
						} );
				} else {
					didEnd( success );
				}
			} );
	}


	//==============================================================
	/// <summary>
	/// 装備品情報を追加する
	/// </summary>
	/// <param name="addEquip">装備品情報</param>
	//==============================================================
	private void AddEquip( EquipInfo addEquip )
	{
		// There is no duplicate check here: UpdateFrom(RocEquip) looks the index up first, and the
		// full reload clears the list before adding.
		m_EquipInfoList.Add( addEquip );
	}

	//==============================================================
	/// <summary>
	/// 装備品情報を配列で追加する
	/// </summary>
	/// <param name="addEquipArray">装備品配列情報</param>
	//==============================================================
	private void AddEquip( EquipInfo[] addEquipArray )
	{
		for ( int i = 0; i < addEquipArray.Length; i++ ) {
			AddEquip( addEquipArray[ i ] );
		}
	}

	//==============================================================
	/// <summary>
	/// 未読リストを取得する
	/// </summary>
	/// <returns>未読リスト.</returns>
	//==============================================================
	private int[] GetReadingList()
	{
		System.Collections.Generic.List<int> readingList = new System.Collections.Generic.List<int>();

		// Collects, in list order, the EquipIndex of each item whose IsRead() returns true.
		for ( int i = 0; i < m_EquipInfoList.Count; i++ ) {
			if ( m_EquipInfoList[ i ].IsRead() ) {
				readingList.Add( m_EquipInfoList[ i ].EquipIndex );
			}
		}

		return readingList.ToArray();
	}

	//==============================================================
	/// <summary>
	/// お気に入りリストを取得する
	/// </summary>
	/// <returns>お気に入りリスト.</returns>
	//==============================================================
	private int[] GetFavoriteList()
	{
		System.Collections.Generic.List<int> favoriteList = new System.Collections.Generic.List<int>();

		for ( int i = 0; i < m_EquipInfoList.Count; i++ ) {
			if ( m_EquipInfoList[ i ].IsFavoriteDiff() ) {
				favoriteList.Add( m_EquipInfoList[ i ].EquipIndex );
			}
		}

		return favoriteList.ToArray();
	}

}
