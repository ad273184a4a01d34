/*
 * Carries one csv string, equip_index_csv, under the constant API name equip_dispose. IsValid runs
 * the base checks and then that string with the true flag. ToPostData writes it as the first pair
 * after the base's pairs, and Pack and Unpack place it right after the base's entries.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Equipment sacrifice API
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiEquipDispose : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiEquipDispose()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "equip_dispose"; }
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

		/// <summary><param value="equip_index_csv">削除対象の装備品の装備品NO.csv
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

			// The csv is checked as one string, and its separate entries are not looked at here.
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

			// With an empty base the body is only the csv pair, e.g. equip_index_csv=3,8,12.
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

			// The csv goes in as one string entry and is not split into its numbers.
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

			// It is read at the position the shared count holds after the base call; an entry that
			// is not a byte[] makes GetString throw ArgumentNullException.
			equip_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
