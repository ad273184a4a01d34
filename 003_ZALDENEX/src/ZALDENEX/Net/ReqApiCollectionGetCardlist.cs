/*
 * Carries a paged list request with a page number and a not_bonus_issue int, under the constant
 * API name collection_get_cardlist. IsValid checks the base and then both ints, passing true for
 * page and false for not_bonus_issue to IsValid_int. ToPostData writes page and then
 * not_bonus_issue after the base's pairs, and Pack appends them in that order for Unpack to read
 * back.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Collective Unit Get
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiCollectionGetCardlist : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiCollectionGetCardlist()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "collection_get_cardlist"; }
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

		/// <summary><param value="page">ページ番号(1～)
		/// </param></summary> 
		public int page { get; set; }

		/// <summary><param value="not_bonus_issue">発行対象フラグ
		/// </param></summary> 
		public int not_bonus_issue { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// The bounds passed here are the full int range; the flag is true, unlike the check on
			// the next line.
			if ( !( IsValid_int( page, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			// Unlike page, this field passes false as the flag argument; what that changes is
			// decided in IsValid_int.
			if ( !( IsValid_int( not_bonus_issue, false, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// With an empty base, the body is "page=1&not_bonus_issue=0".
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "page=" + page );
			sb.Append( "&not_bonus_issue=" + not_bonus_issue );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base entries lead, and page then not_bonus_issue follow, which is the order
			// Unpack expects.
			list.AddRange( base.Pack() );

			list.Add( page );
			list.Add( not_bonus_issue );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// count is shared by ref, so the two ints are read from where the base call leaves it.
			base.Unpack( obj, ref count );

			// Each Convert.ToInt32 read also moves count on by one, so after both reads count sits
			// two past where the base left it.
			page = System.Convert.ToInt32( obj[count++] );
			not_bonus_issue = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
