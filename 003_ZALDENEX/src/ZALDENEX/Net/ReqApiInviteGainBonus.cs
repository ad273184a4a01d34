/*
 * Sends an invite_gain_bonus request carrying one invite code string. The code is validated as a
 * string after the base check, posted as a form pair and packed as the last slot. Unpack expects
 * that slot as UTF-8 bytes and decodes it from there.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [invite]
	/// 招待報酬取得
	/// </summary>
	public class ReqApiInviteGainBonus : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiInviteGainBonus()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "invite_gain_bonus"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 招待コード
		/// </summary>
		public string invitecode { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// A failing base check returns false before the invite code is checked.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_string( invitecode, true ) )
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
			// The code is appended verbatim, without percent-encoding; a null code produces
			// "invitecode=" with an empty value.
			sb.Append( "invitecode=" + invitecode );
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
			objs.Add( invitecode );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// The code is decoded as UTF-8 from a byte array; a slot that is not a byte array
			// makes GetString throw ArgumentNullException.
			invitecode = Encoding.UTF8.GetString( obj[count++] as byte[] );
		}
	}
}
