/*
 * Builds a mission_enter request from a mission scenario ID and a room number. Both integers are
 * validated after the base, appended as form pairs, and packed after the base slots in the order
 * scenario then room. Unpack reads them back in that order using the shared count cursor.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [mission]
	/// ミッションへ入室
	/// </summary>
	public class ReqApiMissionEnter : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMissionEnter()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "mission_enter"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// ミッションID
		/// 接続中サーバーマスターhunt.csvに記述されているIDを指定
		/// </summary>
		public int mission_scenario_id { get; set; }
		/// <summary>
		/// ルーム番号
		/// ユーザが望むミッション開始時刻から、5分以内の最も近いルーム番号を指定する
		/// </summary>
		public int room_index { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// A failing base check returns false before either mission field is examined.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( mission_scenario_id, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// room_index gets the full int range as its bounds, so the bounds do not enforce the
			// documented rule of the closest room within five minutes; the caller must pick that
			// room.
			if ( ! IsValid_int( room_index, true, int.MinValue, int.MaxValue ) )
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
			// With empty base data, scenario 200 and room 3, the output is
			// "mission_scenario_id=200&room_index=3".
			sb.Append( "mission_scenario_id=" + mission_scenario_id );
			sb.Append( "&room_index=" + room_index );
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
			objs.Add( mission_scenario_id );
			objs.Add( room_index );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Scenario first, then room, matching the two Add calls in Pack; reversing them would
			// swap the two values.
			mission_scenario_id = System.Convert.ToInt32( obj[count++] );
			room_index = System.Convert.ToInt32( obj[count++] );
		}
	}
}
