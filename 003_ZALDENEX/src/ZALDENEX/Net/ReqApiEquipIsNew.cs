/*
 * Carries one csv string, equip_index_csv, under the constant API name equip_is_new. After the
 * base checks, IsValid checks the csv with the true flag. ToPostData, Pack and Unpack each handle
 * it directly after the base's data.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// New offer end
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiEquipIsNew : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiEquipIsNew()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "equip_is_new"; }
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

		/// <summary><param value="equip_index_csv">装備品No.csv
		/// </param></summary> 
		public string equip_index_csv { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// The csv as a whole is the only field checked.
			if ( !( IsValid_string( equip_index_csv, true ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// An empty base yields a body of just the csv pair, e.g. equip_index_csv=4.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "equip_index_csv=" + equip_index_csv );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			list.AddRange( base.Pack() );

			// The single entry follows the base's entries, which is where Unpack reads it.
			list.Add( equip_index_csv );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );

			// A null entry or one that is not a byte[] makes GetString throw
			// ArgumentNullException.
			equip_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
