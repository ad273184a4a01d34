/*
 * Carries a full deck record under the constant API name deck_update: deck_index, deck_name,
 * deck_field, deck_colosseum, and two csv strings for positions and card numbers. IsValid checks
 * the base and then four of the six fields, namely the index, name, field and colosseum values,
 * and does not check the two csv strings. ToPostData, Pack and Unpack each take the six fields in
 * the same order after the base's data, so a field added or moved in one must be moved in the
 * others.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Update deck data
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiDeckUpdate : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiDeckUpdate()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "deck_update"; }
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

		/// <summary><param value="deck_index">デッキ番号
		/// </param></summary> 
		public int deck_index { get; set; }

		/// <summary><param value="deck_name">デッキ名
		/// </param></summary> 
		public string deck_name { get; set; }

		/// <summary><param value="deck_field">場所分け
		/// </param></summary> 
		public int deck_field { get; set; }

		/// <summary><param value="deck_colosseum">闘技場で使用するデッキ
		/// </param></summary> 
		public int deck_colosseum { get; set; }

		/// <summary><param value="position_index_csv">カード位置csv
		/// </param></summary> 
		public string position_index_csv { get; set; }

		/// <summary><param value="card_index_csv">カード番号csv
		/// </param></summary> 
		public string card_index_csv { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// The checks stop at the first false, and the ints get full int range bounds.
			if ( !( IsValid_int( deck_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_string( deck_name, true ) ) ) { return false; }
			if ( !( IsValid_int( deck_field, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			if ( !( IsValid_int( deck_colosseum, true, int.MinValue, int.MaxValue ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// With an empty base the body opens at deck_index, e.g.
			// deck_index=1&deck_name=A&deck_field=0&deck_colosseum=1&position_index_csv=0,1&card_index_csv=10,11.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "deck_index=" + deck_index );
			sb.Append( "&deck_name=" + deck_name );
			sb.Append( "&deck_field=" + deck_field );
			sb.Append( "&deck_colosseum=" + deck_colosseum );
			// A null csv string leaves its key with an empty value, as in position_index_csv=.
			sb.Append( "&position_index_csv=" + position_index_csv );
			sb.Append( "&card_index_csv=" + card_index_csv );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The entry order after the base is index, name, field, colosseum, positions, cards,
			// and Unpack depends on it.
			list.AddRange( base.Pack() );

			list.Add( deck_index );
			list.Add( deck_name );
			list.Add( deck_field );
			list.Add( deck_colosseum );
			// A null csv string is added as a null entry.
			list.Add( position_index_csv );
			list.Add( card_index_csv );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			// The six reads start wherever the shared count stands after the base call.
			base.Unpack( obj, ref count );

			deck_index = System.Convert.ToInt32( obj[count++] );
			deck_name = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			deck_field = System.Convert.ToInt32( obj[count++] );
			deck_colosseum = System.Convert.ToInt32( obj[count++] );
			// The two csv strings are decoded from UTF-8 byte arrays. An entry of another type
			// becomes null through as and makes GetString throw ArgumentNullException.
			position_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			card_index_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
