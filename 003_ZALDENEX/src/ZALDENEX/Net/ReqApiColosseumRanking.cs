/*
 * Carries a ranking page request of three ints, colosseum_template_id, league_index and
 * page_index, under the constant API name colosseum_ranking. IsValid checks the base first and
 * then the three ints with the true flag and full-range bounds. ToPostData writes them after the
 * base's form pairs. Pack appends them after the base's entries in the order Unpack reads them
 * back.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Get colossus ranking
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiColosseumRanking : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiColosseumRanking()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "colosseum_ranking"; }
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

		/// <summary><param value="colosseum_template_id">闘技場テンプレートID
		/// </param></summary> 
		public int colosseum_template_id { get; set; }

		/// <summary><param value="league_index">所属リーグ番号(1～)
		/// </param></summary> 
		public int league_index { get; set; }

		/// <summary><param value="page_index">ページ番号(1～)
		/// </param></summary> 
		public int page_index { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			if ( !( IsValid_int( colosseum_template_id, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( league_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			// page_index is checked with the same full-range bounds as the ids, so the bounds
			// alone do not hold it to 1 or more.
			if ( !( IsValid_int( page_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// The leading ampersand is skipped for an empty base, e.g.
			// colosseum_template_id=2&league_index=1&page_index=3.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "colosseum_template_id=" + colosseum_template_id );
			sb.Append( "&league_index=" + league_index );
			sb.Append( "&page_index=" + page_index );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base values lead, and the three ints follow in the order Unpack expects.
			list.AddRange( base.Pack() );

			list.Add( colosseum_template_id );
			list.Add( league_index );
			list.Add( page_index );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// Reading resumes at the count the base call leaves behind, shared through ref.
			base.Unpack( obj, ref count );

			colosseum_template_id = System.Convert.ToInt32( obj[count++] );
			league_index = System.Convert.ToInt32( obj[count++] );
			// A non-numeric string entry would make Convert.ToInt32 throw FormatException.
			page_index = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
