/*
 * Carries a purchase request made of item template id, quantity, receipt, signature and unit
 * price, under the constant API name coin_purchase_googleplay. IsValid runs the base checks and
 * then each field in turn, stopping at the first failure. The five values leave the object in two
 * ways: ToPostData appends them as form pairs after the base's pairs, and Pack appends them to the
 * base's object list. Unpack reads them back from an object array in that same order, so Pack and
 * Unpack must keep their field order in step.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Verify the purchase of item from GooglePlay and update the consumer's platinum coin count
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiCoinPurchaseGoogleplay : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiCoinPurchaseGoogleplay()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			// Constant key for this request; each request class in this group returns its own
			// string here.
			get { return "coin_purchase_googleplay"; }
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// 同期/非同期区分を返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public bool IsSync
		{
			// Constant false, so this request reports itself as not synchronous.
			get { return false; }
		}

		#region プロパティ

		/// <summary><param value="item_template_id">商品データID
		/// </param></summary> 
		public int item_template_id { get; set; }

		/// <summary><param value="quantity">数量
		/// </param></summary> 
		public int quantity { get; set; }

		/// <summary><param value="receipt">デバイスから取得した情報
		/// </param></summary> 
		public string receipt { get; set; }

		/// <summary><param value="signature">データの署名
		/// </param></summary> 
		public string signature { get; set; }

		/// <summary><param value="unitprice">単価
		/// </param></summary> 
		public int unitprice { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			// The base checks run first, and a failure there ends validation before any field is
			// looked at.
			if ( !base.IsValid() ) { return false; }

			// The bounds passed span the whole int range; what the true flag adds is decided
			// inside IsValid_int.
			if ( !( IsValid_int( item_template_id, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( quantity, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			// The receipt and signature go through the string check with the same true flag as the
			// ints.
			if ( !( IsValid_string( receipt, true ) ) ) { return false; }
			if ( !( IsValid_string( signature, true ) ) ) { return false; }
			if ( !( IsValid_int( unitprice, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			// The base pairs come first, so the fields of this class follow whatever the base
			// writes.
			sb.Append( base.ToPostData() );

			// The separator is added only when the base wrote something, so with an empty base the
			// body starts at item_template_id, e.g.
			// item_template_id=7&quantity=1&receipt=r&signature=s&unitprice=120.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "item_template_id=" + item_template_id );
			sb.Append( "&quantity=" + quantity );
			// String values are concatenated as they are, and a null receipt or signature yields
			// an empty value, as in receipt=.
			sb.Append( "&receipt=" + receipt );
			sb.Append( "&signature=" + signature );
			sb.Append( "&unitprice=" + unitprice );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base values lead the list, and the five fields follow in the order Unpack reads
			// them.
			list.AddRange( base.Pack() );

			list.Add( item_template_id );
			list.Add( quantity );
			list.Add( receipt );
			list.Add( signature );
			list.Add( unitprice );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// count is shared by ref with the base call, so the reads below start at whatever
			// position the base leaves it.
			base.Unpack( obj, ref count );

			// Each read takes obj[count] and then moves count on by one. Convert.ToInt32 turns a
			// null entry into 0 and throws OverflowException for a number outside the int range.
			item_template_id = System.Convert.ToInt32( obj[count++] );
			quantity = System.Convert.ToInt32( obj[count++] );
			// An entry that is not a byte[] makes the as cast yield null, and Encoding.GetString
			// then throws ArgumentNullException.
			receipt = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			signature = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			// After this line count sits just past the five fields, for any caller that keeps
			// reading the array.
			unitprice = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
