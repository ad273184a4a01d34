/*
 * Carries three ints, colosseum_template_id, league_index and session_index, under the constant
 * API name colosseum_battle. IsValid checks the base and then each int with the true flag and
 * full-range bounds, stopping at the first failure. ToPostData writes the three as form pairs
 * after the base's pairs. Pack appends them after the base entries and Unpack reads them back in
 * the same order, so the two lists must change together.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Battle: Get opponent information and perform matches. 
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiColosseumBattle : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiColosseumBattle()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "colosseum_battle"; }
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

		/// <summary><param value="session_index">セッション番号
		/// </param></summary> 
		public int session_index { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// The bounds here are int.MinValue and int.MaxValue, so no narrower numeric range is
			// passed for these ids.
			if ( !( IsValid_int( colosseum_template_id, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( league_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( session_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// An ampersand joins the base's pairs to these only when the base wrote something.
			// With an empty base the body is just
			// colosseum_template_id=2&league_index=1&session_index=5.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "colosseum_template_id=" + colosseum_template_id );
			sb.Append( "&league_index=" + league_index );
			sb.Append( "&session_index=" + session_index );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base entries come first, then template id, league index and session index.
			list.AddRange( base.Pack() );

			list.Add( colosseum_template_id );
			list.Add( league_index );
			list.Add( session_index );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// count is shared by ref, so the three reads begin where the base call leaves off.
			base.Unpack( obj, ref count );

			colosseum_template_id = System.Convert.ToInt32( obj[count++] );
			league_index = System.Convert.ToInt32( obj[count++] );
			// After this read, count has moved three places past the base's entries.
			session_index = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
