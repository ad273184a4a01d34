/*
 * Carries two ints, colosseum_template_id and league_index, under the constant API name
 * colosseum_join. IsValid runs the base checks and then both ints with the true flag. ToPostData
 * and Pack each put these two after the base's data, and Unpack reads them back in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Entry request for Coliseum
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiColosseumJoin : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiColosseumJoin()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "colosseum_join"; }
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

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// Both ints get the full int range as bounds.
			if ( !( IsValid_int( colosseum_template_id, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( league_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// Without base pairs the body begins at colosseum_template_id, e.g.
			// colosseum_template_id=2&league_index=1.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "colosseum_template_id=" + colosseum_template_id );
			sb.Append( "&league_index=" + league_index );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base entries come first so that Unpack, after the base's own reads, finds the
			// template id next.
			list.AddRange( base.Pack() );

			list.Add( colosseum_template_id );
			list.Add( league_index );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );

			// Convert.ToInt32 returns 0 for a null entry and throws OverflowException for a number
			// beyond the int range.
			colosseum_template_id = System.Convert.ToInt32( obj[count++] );
			league_index = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
