/*
 * Carries three ints, colosseum_template_id, league_index and deck_index, under the constant API
 * name colosseum_select_deck. IsValid runs the base checks and then the three ints in turn with
 * the true flag, returning false at the first one that fails. ToPostData, Pack and Unpack each
 * handle the fields in the same order after the base's data, which keeps the packed array and the
 * read positions aligned.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Select the deck to use in the Coliseum
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiColosseumSelectDeck : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiColosseumSelectDeck()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "colosseum_select_deck"; }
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

		/// <summary><param value="deck_index">デッキ番号
		/// </param></summary> 
		public int deck_index { get; set; }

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
			// deck_index gets full-range bounds like the other two.
			if ( !( IsValid_int( deck_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// Only a non-empty base gets the separator; with an empty base the body is
			// colosseum_template_id=2&league_index=1&deck_index=0.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "colosseum_template_id=" + colosseum_template_id );
			sb.Append( "&league_index=" + league_index );
			sb.Append( "&deck_index=" + deck_index );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base's values must come first because Unpack reads the base part before these
			// three.
			list.AddRange( base.Pack() );

			list.Add( colosseum_template_id );
			list.Add( league_index );
			list.Add( deck_index );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// count is shared by ref with the base call, so the fields below start where it ends.
			base.Unpack( obj, ref count );

			colosseum_template_id = System.Convert.ToInt32( obj[count++] );
			league_index = System.Convert.ToInt32( obj[count++] );
			// Convert.ToInt32 maps a null entry to 0 here as well.
			deck_index = System.Convert.ToInt32( obj[count++] );
		}

		#endregion
	}
}
