/*
 * Carries one csv string, equip_index_csv, under the constant API name equip_favorite. IsValid
 * checks the base and then the csv with the true flag. ToPostData, Pack and Unpack each put the
 * csv directly after the base's data.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Favorites
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiEquipFavorite : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiEquipFavorite()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "equip_favorite"; }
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

			// Only the csv string as a whole is checked, not each number inside it.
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

			// No separator is written for an empty base, so the body may be just
			// equip_index_csv=5,6.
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
			// The base entries come first, so Unpack finds the csv after reading the base part.
			list.AddRange( base.Pack() );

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

			// The csv is decoded from a UTF-8 byte array at the shared count position.
			equip_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
