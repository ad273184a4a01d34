/*
 * Holds the state of one merge session: mode, sub-mode and type, the base card, the sacrifice card
 * IDs, the ability list and the reincarnation points. It also wraps the network requests the
 * session sends. Init() sets an empty sacrifice list and the merge/return modes, Reset empties the
 * sacrifices and drops the ability list, and Dispose nulls everything and calls Final on the
 * ability list. The reincarnation requests resend themselves through ConnectRetryCheck when they
 * fail. After a successful prepare, any equipment on the sacrifice cards is removed.
 */
using System;
using UnityEngine;

using ZALDENEX.Net;



// マージ用の情報
public class ZombieMergeInfo
{
	private ZombieMergeDefine.EMode				m_Mode				= ZombieMergeDefine.EMode.eMerge;	// 現在のモード(マージ/デッキ/売却)
	/// <summary>
	/// Starts as eReturn, the same value that the parameterless Init sets.
	/// </summary>
	private ZombieMergeDefine.ESubMode			m_SubMode			= ZombieMergeDefine.ESubMode.eReturn;// 現在のサブモード
	/// <summary>
	/// Stays eNone until Init sets it to eMerge.
	/// </summary>
	private ZombieMergeDefine.EType				m_Type				= ZombieMergeDefine.EType.eNone;	// 現在行われているタイプ
	private MergeCardInfo						m_CardInfo;			// ベースカード
	/// <summary>
	/// Holds unique card IDs, which ForcePurgeEquipInSacrificeList passes to
	/// ForcePurgeEquipByCardUID.
	/// </summary>
	private int[]								m_SacrificeList;	// 生贄リスト
	private ZMRAbilityList						m_AbilityList;		// アビリティリスト

	private int				m_ReDeathPoint			= 0;		// 輪廻ポイント
	private float			m_ReDeathPointRatio		= 0.0f;		// 輪廻ポイント比



	// プロパティ
	public ZombieMergeDefine.EMode		Mode			{ get{ return this.m_Mode;				}set{ this.m_Mode = value; }}	// モード
	public ZombieMergeDefine.ESubMode	SubMode			{ get{ return this.m_SubMode;			}set{ this.m_SubMode = value; }}// サブモード
	public ZombieMergeDefine.EType		Type			{ get{ return this.m_Type;				}set{ this.m_Type = value; }}	// タイプ
	public MergeCardInfo				Card			{ get{ return this.m_CardInfo;			}set{ this.m_CardInfo = value; }}// ベースカード
	public int[]						SacrificeList	{ get{ return this.m_SacrificeList;		}private set{ this.m_SacrificeList = value; }}// 生贄カードリスト
	/// <summary>
	/// Reports 0 instead of throwing once Dispose has nulled the list.
	/// </summary>
	public int							SacrificeNum	{ get{ return ( this.SacrificeList == null )? 0 : this.SacrificeList.Length; } }// 生贄カードリストの数
	public ZMRAbilityList				AbilityList		{ get{ return this.m_AbilityList;		}}				// アビリティリスト
	/// <summary>
	/// Card must be set before this is read. For example, 100 points against a MaxReincarnatePoint
	/// of 100 gives true.
	/// </summary>
	public bool							IsReDeath		{ get{ return ( this.m_ReDeathPoint >= this.m_CardInfo.MaxReincarnatePoint); } }// 輪廻可能？
	public int							ReDeathPoint	{ get{ return this.m_ReDeathPoint;		} }				// 輪廻ポイント
	public float						ReDeathPointRatio{ get{ return this.m_ReDeathPointRatio; }}				// 輪廻ポイント比



    // 生成
	public void	Init()
	{
		this.m_SacrificeList = new int[0];
		// The two-argument overload leaves the sacrifice list untouched, so only this overload
		// resets it.
		this.Init( ZombieMergeDefine.EMode.eMerge, ZombieMergeDefine.ESubMode.eReturn );
	}
	public void	Init( ZombieMergeDefine.EMode eMode, ZombieMergeDefine.ESubMode eSubMode )
	{
		this.Mode		= eMode;
		this.SubMode	= eSubMode;
		this.Type		= ZombieMergeDefine.EType.eMerge;
	}

    // 消滅
	public void Dispose()
	{
		this.m_CardInfo = null;

		this.m_SacrificeList = null;

		if( this.m_AbilityList != null )
		{
			// Only Dispose calls Final; Reset and SetAbilityList drop the old list without calling
			// it.
			this.m_AbilityList.Final();
			this.m_AbilityList = null;
		}
	}

    // リセット
	public void Reset()
	{
		this.SetSacrificeList( new int[0] );	// 生贄リスト
		this.m_AbilityList = null;				// ゾンビアビリティリスト
	}

    // ゾンビアビリティリスト設定
    public void SetAbilityList(ZMRAbilityList list)
    {
		this.m_AbilityList = list;				// ゾンビアビリティリスト
    }

	// 生贄リスト設定
	public void SetSacrificeList( int[] sacrificeList )
	{
		this.m_SacrificeList = sacrificeList;
	}



    // 輪廻ポイント
	public void SetReDeathData( int reDeathPoint , float reDeathPointRatio )
	{
		this.m_ReDeathPoint			= reDeathPoint;
		this.m_ReDeathPointRatio	= reDeathPointRatio;
	}



    // カードの生贄合成処理
	public void AddExp()
	{
		// Passes the whole current sacrifice list to the base card, so Card must already be set.
		this.Card.AddExp( SacrificeList );
	}



	// ゾンビアビリティ変更
	public void RequestItemConsumeGem( CocktailDefine.EStatus status, int itemIdx, int useNum, int uniqueCardID, int deleteAbilitySlot, System.Action< bool > didEnd )
	{
		// There is no retry here; the server result goes straight to didEnd, including false.
		ZALDENEXNetManager.SharedInstance.NetAPI.Item.RequestItemConsumeGem( status, itemIdx, useNum, uniqueCardID, deleteAbilitySlot, 
			( success ) =>
			{ 
				didEnd.Invoke( success );
			});
	}

	// 輪廻演出の下準備
	public void RequestCardReincarnatPrepare( int uniqueCardID, int[] sacrificeIdAry, System.Action< bool > didEnd )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardReincarnatPrepare( uniqueCardID, sacrificeIdAry,
			( success ) =>
			{ 
				// didEnd runs before the purge, and the purge walks this object's SacrificeList,
				// not the sacrificeIdAry argument.
				if( success )
				{
					didEnd.Invoke( success );
					ForcePurgeEquipInSacrificeList();
				}
				else
				{
					// The retry ignores success2 and resends the same arguments, and didEnd is
					// only called on success, so this method never reports false.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( success2 ) =>
					{ 
						RequestCardReincarnatPrepare( uniqueCardID, sacrificeIdAry, didEnd );
					});
				}
			});
	}

	public void RequestCardReincarnat( int uniqueCardID, System.Action< bool > didEnd )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardReincarnat( uniqueCardID,
			( success ) =>
			{ 
				if( success )
				{
					didEnd.Invoke( success );
				}
				else
				{
					// This uses the same retry pattern as the prepare request: success2 is ignored
					// and didEnd only fires on success.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( ( success2 ) =>
					{ 
						RequestCardReincarnat( uniqueCardID, didEnd );
					});
				}
			});
	}
	
	// マージ時に生贄にしたものを装備中にしていたら装備解除させる
	public void ForcePurgeEquipInSacrificeList()
	{
		// An empty list makes no calls; a null list, as after Dispose, throws on Length.
		for( int i = 0; i < SacrificeList.Length; ++i )
		{
			GameMng.Inst.PlayerInfo.Equip.ForcePurgeEquipByCardUID( SacrificeList[ i ] );
		}
	}
}
