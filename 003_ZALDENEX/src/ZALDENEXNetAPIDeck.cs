/*
 * Sends deck changes to the server and fetches the deck list. Deck contents go as two comma-joined
 * strings: the card ids and their slot positions 0..n-1. RequestDeckUpdateByType sends only when
 * the DeckInfo's isUpdate flag is set; it clears the flag first and sets it back on failure.
 * RequestDeckUpdateAndGetList chains that method for the field deck and then the arena deck.
 */
using UnityEngine;
using ZALDENEX.Net;

//-----------------------------------------
//デッキ機能
//-----------------------------------------
public class ZALDENEXNetAPIDeck
{
	//デッキリスト取得
	public void RequestDeckGetList( System.Action<bool> didLoad)
	{
		var request = NetCommand.REQ_API_DECK_GET_LIST.ToRequest() as ReqApiDeckGetList;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//デッキ更新
	public void RequestDeckUpdate(DeckInfo deckInfo, System.Action<bool> didLoad)
	{
		var request = NetCommand.REQ_API_DECK_UPDATE.ToRequest() as ReqApiDeckUpdate;
		request.deck_index = deckInfo.Index ;
		request.deck_name = ZALDENEXNetAPI.StringToUTF8Base64( deckInfo.DeckName ) ;
		request.deck_field = deckInfo.IsField == true ? 1 : 0 ;		//1:ON,0:OFF
		request.deck_colosseum = deckInfo.IsArena == true ? 1 : 0 ;	//1:ON,0:OFF
		// Positions are just each card's array index, so for three cards the request carries
		// positions 0,1,2 alongside their three ids.
		request.position_index_csv = ZALDENEXNetAPI.IdxAryToString( GetIdxAry( deckInfo.GetCardIDAry() ) ) ;	//カンマ区切りで送る必要がある
		request.card_index_csv = ZALDENEXNetAPI.IdxAryToString( deckInfo.GetCardIDAry() ) ;					//カンマ区切りで送る必要がある
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//デッキ名更新
	public void RequestDeckNameUpdate(DeckInfo deckInfo, System.Action<bool> didLoad)
	{
		var request = NetCommand.REQ_API_DECK_NAME_UPDATE.ToRequest() as ReqApiDeckNameUpdate;
		request.deck_index = deckInfo.Index ;
		request.deck_name = ZALDENEXNetAPI.StringToUTF8Base64( deckInfo.DeckName ) ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//こっちは変更されていないかの確認をしていない用デッキ更新
	public void RequestDeckUpdate(PlayerDeckInfo.EDeckType type , int[] idAry, System.Action<bool> didLoad)
	{
		var request = NetCommand.REQ_API_DECK_UPDATE.ToRequest() as ReqApiDeckUpdate;
		// This overload sends no deck name and no field or arena flags, only the index looked up
		// from the type plus the cards.
		request.deck_index = GameMng.Inst.PlayerInfo.Deck.getIndexByType( type ) ;
		request.position_index_csv = ZALDENEXNetAPI.IdxAryToString( GetIdxAry( idAry ) ) ;	//カンマ区切りで送る必要がある
		request.card_index_csv = ZALDENEXNetAPI.IdxAryToString( idAry ) ;					//カンマ区切りで送る必要がある
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//変更されたら要求後デッキ更新
	//type デッキの種類を指定
	//didLoad 呼ぶもとに処理を結果を返す型
	public void RequestDeckUpdateByType( PlayerDeckInfo.EDeckType type , System.Action<bool> didLoad )
	{
		DeckInfo deckInfo = GameMng.Inst.PlayerInfo.Deck.GetDeckByType( type ) ;

		//変更がない
		if( deckInfo.isUpdate == false )
		{
			didLoad( true ) ;
			return ;
		}

		//未更新のデータを更新したので、更新したよデータにしちゃいます
		deckInfo.isUpdate = false ;

		int[] idAry = deckInfo.GetCardIDAry() ;

		//もし、空にしたとき1つもいない時があるので
		if( idAry.Length <= 0 )
		{
			didLoad( true ) ;
			return ;
		}

		//更新するデッキの情報を保持します
		GameMng.Inst.PlayerInfo.Deck.UpdateType = type ;

		RequestDeckUpdate( type , idAry , 
			( bool success ) => 
			{
				//デッキの送信に失敗したら、未更新データとした状態として保存
				deckInfo.isUpdate = ( success == false ) ? true : false ;

				if( didLoad != null )
				{
					didLoad( success ) ;
				}
			} ) ;
	}

	//サーバー側にデッキの更新を促す
	public void RequestDeckUpdateAndGetList( System.Action<bool> didLoad )
	{
		//保存していたデッキの情報でサーバーとの整合性を整える	調整が必要なのは Field,Arena のみ
		ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdateByType( PlayerDeckInfo.EDeckType.eField , (bool success) =>
			{
				// The arena deck is sent only after the field deck succeeds; a field failure
				// reports false and leaves the arena deck untouched.
				if( success == true )
				{
					ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdateByType( PlayerDeckInfo.EDeckType.eArena , (bool success2) =>
						{
							didLoad( success2 ) ;
						} ) ;
				}
				else
				{
					didLoad( false ) ;
				}
			} ) ;
	}

	//通信に使うための数値配列
	private int[] GetIdxAry( int[] idAry )
	{
		// Builds 0..n-1 to match the card array's length; an empty input gives an empty array.
		int[] ret = new int[ idAry.Length ] ;

		//配列は通番の配列を送る必要がある。
		for( int i = 0 ; i < ret.Length ; i++ )
		{
			ret[i] = i ;
		}
		return ret ;
	}
}
