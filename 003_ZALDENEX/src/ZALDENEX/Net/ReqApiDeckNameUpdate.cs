/*
 * Carries an int deck_index and a string deck_name under the constant API name deck_name_update.
 * IsValid checks the base and then both fields with the true flag. ToPostData and Pack put
 * deck_index before deck_name after the base's data, and Unpack reads back the int and then the
 * UTF-8 string in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Update deck name
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiDeckNameUpdate : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiDeckNameUpdate()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "deck_name_update"; }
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

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			if ( !( IsValid_int( deck_index, true, int.MinValue, int.MaxValue ) ) ) { return false; }
			// The name goes through IsValid_string with the same true flag used for deck_index.
			if ( !( IsValid_string( deck_name, true ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// With an empty base the body starts at deck_index, e.g. deck_index=2&deck_name=Main.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "deck_index=" + deck_index );
			// The name is concatenated as it stands, so a null name leaves deck_name= empty.
			sb.Append( "&deck_name=" + deck_name );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			// The base entries come first, then the int and the string, which is the order Unpack
			// reads.
			list.AddRange( base.Pack() );

			list.Add( deck_index );
			list.Add( deck_name );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );

			deck_index = System.Convert.ToInt32( obj[count++] );
			// The name entry must be a byte array; any other type becomes null through as, and
			// GetString then throws ArgumentNullException.
			deck_name = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
