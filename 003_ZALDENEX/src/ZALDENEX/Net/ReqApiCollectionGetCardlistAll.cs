/*
 * Carries a single int, not_bonus_issue, under the constant API name collection_get_cardlist_all,
 * with no page number. IsValid checks the base and then that int with a false flag. ToPostData,
 * Pack and Unpack each place the field right after the base's data.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Collective Unit Get (All) 
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiCollectionGetCardlistAll : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiCollectionGetCardlistAll()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "collection_get_cardlist_all"; }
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

			// This passes false as the flag and the full int range as bounds, the same as the
			// not_bonus_issue check in the paged list request.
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

			// With an empty base the body is only the one pair, e.g. not_bonus_issue=1 with no
			// leading ampersand.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "not_bonus_issue=" + not_bonus_issue );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			list.AddRange( base.Pack() );

			// This is the only entry after the base's values, and Unpack reads it at the same
			// position.
			list.Add( not_bonus_issue );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );

			// It is read from the position the base leaves count at, and a null entry converts to
			// 0.
			not_bonus_issue = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
