/*
 * Sends equipment requests to the server: list, sell, level up, new flag and favorite. Index lists
 * are turned into comma-joined strings by IdxAryToString. Every callback gets true only when the
 * response is not an error.
 */
using UnityEngine;
using ZALDENEX.Net;

//-----------------------------------------
//装備品機能
//-----------------------------------------
public class ZALDENEXNetAPIEquip
{
	//装備リスト取得
	public void RequestEquipGetList( System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_EQUIP_GET_LIST.ToRequest() as ReqApiEquipGetList;
		request.ConnectToServer(res =>
		{
			didLoad(!res.IsError);
		});
	}

	//装備売却
	public void RequestEquipDispose( int[] equipIndexList, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_EQUIP_DISPOSE.ToRequest() as ReqApiEquipDispose;
		request.equip_index_csv = ZALDENEXNetAPI.IdxAryToString( equipIndexList );

		request.ConnectToServer(res =>
		{
			didLoad(!res.IsError);
		});
	}

	//! 装備強化
	public void RequestLevelup( int equipIndex, int levelKitItemID, int[] sacrificeEquipIndexList, int needGP, int execLevelupNum, System.Action<bool> didLoad)
	{
		var request = NetCommand.REQ_API_EQUIP_LEVELUP.ToRequest() as ReqApiEquipLevelup;
		request.base_equip_index = equipIndex ;
		request.levelup_kit_item_index = levelKitItemID ;
		// The base equipment, kit item, consumed equipment, GP cost and run count all come from
		// the caller; this method only forwards them.
		request.sacrifice_equip_index_csv = ZALDENEXNetAPI.IdxAryToString( sacrificeEquipIndexList ) ;
		request.need_gp = needGP ;
		request.exec_levelup_num = execLevelupNum ;
		request.ConnectToServer(res =>
		{
			didLoad(!res.IsError);
		});
	}

	//装備新着フラグ
	public void RequestEquipIsNew( int[] equipIndexList, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_EQUIP_IS_NEW.ToRequest() as ReqApiEquipIsNew;
		// Like selling and favorites, this sends the listed indexes as one comma-joined string.
		request.equip_index_csv = ZALDENEXNetAPI.IdxAryToString( equipIndexList );

		request.ConnectToServer(res =>
		{
			didLoad(!res.IsError);
		});
	}

	//お気に入り登録・解除
	public void RequestEquipFavorite( int[] equipIndexList, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_EQUIP_FAVORITE.ToRequest() as ReqApiEquipFavorite;
		request.equip_index_csv = ZALDENEXNetAPI.IdxAryToString( equipIndexList );

		request.ConnectToServer(res =>
		{
			didLoad(!res.IsError);
		});
	}
}
