/*
 * Carries an order request made of a string online_id, an int issuer_id and a string ticket, under
 * the constant API name coin_purchase_psn. IsValid checks the base first and then the three fields
 * in order, stopping at the first false. ToPostData and Pack each put the base's data first and
 * the three fields after it. Unpack reads the fields back from the array in that same order.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Verify the purchase of item from PSN and update the consumer's platinum coin count
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiCoinPurchasePsn : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiCoinPurchasePsn()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "coin_purchase_psn"; }
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// 同期/非同期区分を返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public bool IsSync
		{
			get { return false; }
		}

		#region プロパティ

		/// <summary><param value="online_id">PSNのオンラインID
		/// </param></summary> 
		public string online_id { get; set; }

		/// <summary><param value="issuer_id">order_idのissuer_id(Unity/PS4購入ID)
		/// </param></summary> 
		public int issuer_id { get; set; }

		/// <summary><param value="ticket">チケット
		/// </param></summary> 
		public string ticket { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// The two strings and the int use the same true flag, and the bounds given for the int
			// span the full int range.
			if ( !( IsValid_string( online_id, true ) ) ) { return false; }
			if ( !( IsValid_int( issuer_id, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_string( ticket, true ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// online_id opens the body when the base writes nothing, e.g.
			// online_id=abc&issuer_id=4&ticket=t.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "online_id=" + online_id );
			sb.Append( "&issuer_id=" + issuer_id );
			// A null ticket leaves ticket= with an empty value, because string concatenation
			// treats null as empty.
			sb.Append( "&ticket=" + ticket );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The entry order after the base is online_id, issuer_id, ticket, which matches
			// Unpack.
			list.AddRange( base.Pack() );

			list.Add( online_id );
			list.Add( issuer_id );
			list.Add( ticket );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// The base reads its own entries first through the shared ref count.
			base.Unpack( obj, ref count );

			// Strings arrive as UTF-8 byte arrays. An entry of any other type becomes null through
			// as, and GetString then throws ArgumentNullException.
			online_id = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			// Convert.ToInt32 turns a null entry into 0.
			issuer_id = System.Convert.ToInt32( obj[count++] );
			ticket = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
