/*
 * Carries a purchase request of item template id, quantity, receipt and unit price, with no
 * signature field, under the constant API name coin_purchase_ios. IsValid runs the base checks and
 * then the four fields in order, returning false at the first failure. ToPostData writes the
 * fields as form pairs after the base's pairs, while Pack and Unpack carry them through an object
 * array, so the order in Pack has to match the order Unpack reads.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Verify the purchase of item from ITunes and update the consumer's platinum coin count
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiCoinPurchaseIos : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiCoinPurchaseIos()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "coin_purchase_ios"; }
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

		/// <summary><param value="item_template_id">商品データID
		/// </param></summary> 
		public int item_template_id { get; set; }

		/// <summary><param value="quantity">数量
		/// </param></summary> 
		public int quantity { get; set; }

		/// <summary><param value="receipt">デバイスから取得した情報
		/// </param></summary> 
		public string receipt { get; set; }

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
			// The field checks run only after the base checks pass.
			if ( !base.IsValid() ) { return false; }

			// The bounds given run from int.MinValue to int.MaxValue, so they exclude no int; any
			// further rule tied to the true flag lives in IsValid_int.
			if ( !( IsValid_int( item_template_id, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( quantity, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_string( receipt, true ) ) ) { return false; }
			if ( !( IsValid_int( unitprice, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// With an empty base no leading separator is written, which gives for example
			// item_template_id=3&quantity=2&receipt=r&unitprice=100.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "item_template_id=" + item_template_id );
			sb.Append( "&quantity=" + quantity );
			// A null receipt concatenates as nothing, which leaves receipt= in the body.
			sb.Append( "&receipt=" + receipt );
			sb.Append( "&unitprice=" + unitprice );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base entries come first, and the four fields follow in the order Unpack consumes
			// them.
			list.AddRange( base.Pack() );

			list.Add( item_template_id );
			list.Add( quantity );
			list.Add( receipt );
			list.Add( unitprice );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// count is shared by ref, so the reads below start where the base call leaves it.
			base.Unpack( obj, ref count );

			item_template_id = System.Convert.ToInt32( obj[count++] );
			quantity = System.Convert.ToInt32( obj[count++] );
			// If the entry is not a byte array, the as cast gives null and Encoding.GetString
			// throws ArgumentNullException.
			receipt = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			// Convert.ToInt32 maps a null entry to 0 and throws OverflowException for a number
			// outside the int range.
			unitprice = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
