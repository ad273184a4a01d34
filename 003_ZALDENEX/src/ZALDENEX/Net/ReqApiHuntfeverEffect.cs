/*
 * Sends a huntfever_effect request whose only payload is a list of hunt template IDs joined into
 * one comma-separated string. The list is validated as a single string, posted as a single form
 * field and packed into a single array slot. Nothing here splits the list or checks the individual
 * IDs, so their format is left entirely to the caller and the receiver.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [huntfever]
	/// ハンティングフィーバーの状態を指定する
	/// </summary>
	public class ReqApiHuntfeverEffect : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiHuntfeverEffect()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "huntfever_effect"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 有効にするハンティングテンプレートIDリスト
		/// CSVで指定。3360000,3340000など
		/// </summary>
		public string hunt_template_id_list_csv { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_string( hunt_template_id_list_csv, true ) )
			{
				return false;
			}
			return true;
		}
		public override string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );
			if ( sb.Length > 0 )
			{
				sb.Append( "&" );
			}
			// The list goes out unencoded as one pair, for example
			// "hunt_template_id_list_csv=3360000,3340000".
			sb.Append( "hunt_template_id_list_csv=" + hunt_template_id_list_csv );
			return sb.ToString();
		}
		/// <summary>
		/// バイナリシリアライズ化
		/// </summary>
		/// <returns>ObejectType配列</returns>
		public override object[] Pack()
		{
			List<object> objs = new List<object>();
			objs.AddRange( base.Pack() );
			objs.Add( hunt_template_id_list_csv );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// The slot is decoded as UTF-8 from a byte array; a slot of any other type becomes
			// null through "as" and makes GetString throw.
			hunt_template_id_list_csv = Encoding.UTF8.GetString( obj[count++] as byte[] );
		}
	}
}
