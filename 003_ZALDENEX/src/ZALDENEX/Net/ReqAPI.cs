/*
 * Defines request objects for trade and user-account server calls. Each class names its endpoint
 * through ApiName and carries its parameters as properties. Every class that declares parameters
 * builds on ReqApiBase in the same four steps: IsValid runs the base checks and then its own field
 * checks, ToPostData appends key=value pairs after the base's text, Pack appends field values
 * after the base's array, and Unpack reads them back from a shared cursor. Unpack reads by
 * position, so the field order in Pack and Unpack must match. A static extension turns a
 * NetCommandWebview value into a new webview request by using the value as an index into a table
 * of types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace ZALDENEX.Net
{
    /// <summary>
    /// [API]交換が完了していない配達（取引）をキャンセルする
    /// </summary>
    public class ReqApiTradeCancel : ReqApiBase
    {
		/// <summary>
		/// Both properties start at their defaults of 0 until assigned.
		/// </summary>
		public ReqApiTradeCancel()
		{
		}

		/// <summary>
		/// ApiName is the only member that tells this request apart from ReqApiTradeGain,
		/// ReqApiTradeGetInfo, ReqApiTradeRefuse and ReqApiTradeSetRead. Those classes carry the
		/// same two fields and serialize them the same way.
		/// </summary>
		public override string ApiName { get { return "trade_cancel"; } }
		/// <summary>
		/// Returns false here, as does every request class in this file.
		/// </summary>
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }


        /// <summary>
        /// Checks run in order and stop at the first failure, with the base rules first. Each
        /// numeric range passed is the full range of its type, so the bounds alone reject no value.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// Builds the form body. If the base returns nothing, target_player_id 42 and register_date
        /// 1000 give "target_player_id=42&amp;register_date=1000".
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            // The separator is added only when the base wrote something, so an empty base result
            // never leaves a leading "&".
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            // The long is written with its default ToString, with no grouping or padding, so 1000
            // becomes "1000".
            sb.Append("&register_date=" + register_date);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the positional array: the base values come first, then target_player_id, then
        /// register_date. Unpack must read them back in exactly this order.
        /// </summary>
        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            return _obj.ToArray();
        }

        /// <summary>
        /// count is shared by reference. base.Unpack moves it past the base slots, then each line
        /// reads one slot and post-increments. For example, if count is 3 after the base, the id
        /// comes from obj[3], the date from obj[4], and count ends at 5.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // Convert.ToInt32 accepts any convertible boxed number. A null slot becomes 0, and a
            // value outside the int range throws OverflowException.
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
        }
	}

    /// <summary>
    /// [API]交換完了
    /// </summary>
    public class ReqApiTradeEnd : ReqApiBase
    {
		public ReqApiTradeEnd()
		{
		}

		/// <summary>
		/// Completes a trade. Unlike the two-field trade requests, it also sends two CSV index
		/// lists.
		/// </summary>
		public override string ApiName { get { return "trade_end"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }

		/// <summary>
		/// 送り側のカードliから外したインデックスリスト(CSV)
		/// </summary>
		public string card_index_list_csv { get; set; }

		/// <summary>
		/// 送り側のカードliから外したインデックスリスト(CSV)
		/// </summary>
		public string entry_index_list_csv { get; set; }


        /// <summary>
        /// The two CSV strings are checked only after both numbers pass. Their order, card list
        /// before entry list, matches the order they are serialized in.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            if (!IsValid_string(card_index_list_csv, true)) { return false; }
            if (!IsValid_string(entry_index_list_csv, true)) { return false; }
            return true;
        }

        /// <summary>
        /// Writes four pairs in fixed order. The CSV strings are inserted as they stand, so a null
        /// list becomes an empty value such as "card_index_list_csv=&amp;entry_index_list_csv=...".
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&register_date=" + register_date);
            sb.Append("&card_index_list_csv=" + card_index_list_csv);
            sb.Append("&entry_index_list_csv=" + entry_index_list_csv);
            return sb.ToString();
        }

        /// <summary>
        /// Four slots follow the base slots: id, date, card CSV, entry CSV. This is the order
        /// Unpack reads them back.
        /// </summary>
        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            _obj.Add(card_index_list_csv);
            _obj.Add(entry_index_list_csv);
            return _obj.ToArray();
        }

        /// <summary>
        /// This method reads four slots starting wherever base.Unpack left count.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
            // The string slots are expected to hold byte arrays, which are decoded as UTF-8. If a
            // slot holds anything else, the as-cast yields null and GetString throws
            // ArgumentNullException.
            card_index_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            entry_index_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API]送られたユニットを獲得
    /// </summary>
    public class ReqApiTradeGain : ReqApiBase
    {
		public ReqApiTradeGain()
		{
		}

		/// <summary>
		/// Only this endpoint key separates this request from the other two-field trade requests;
		/// its fields and serialization are the same.
		/// </summary>
		public override string ApiName { get { return "trade_gain"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }


        /// <summary>
        /// Same two-step validation as trade_cancel: base rules first, then the id and the date.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// Produces "target_player_id=…&amp;register_date=…", prefixed by the base text and "&amp;"
        /// when the base wrote anything.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&register_date=" + register_date);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads the id and then the date, two slots in all, matching the order in Pack.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
        }
	}

    /// <summary>
    /// [API]取引の送受信情報を取得
    /// </summary>
    public class ReqApiTradeGetInfo : ReqApiBase
    {
		public ReqApiTradeGetInfo()
		{
		}

		/// <summary>
		/// Fetches trade info for one partner and start time. The request shape is identical to the
		/// other two-field trade requests.
		/// </summary>
		public override string ApiName { get { return "trade_get_info"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }


        /// <summary>
        /// Full-range bounds mean any rejection here comes from the base checks or from the
        /// helpers' own handling of the value.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// Same field order as Pack, so the form body and the packed array list the parameters
        /// alike.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&register_date=" + register_date);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            return _obj.ToArray();
        }

        /// <summary>
        /// count ends two slots past where base.Unpack left it.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
        }
	}

    /// <summary>
    /// [API]交換可能リストを取得
    /// </summary>
    public class ReqApiTradeGetList : ReqApiBase
    {
		/// <summary>
		/// Declares no parameters. Validation, post data, Pack and Unpack are whatever ReqApiBase
		/// provides, and only the endpoint key differs.
		/// </summary>
		public ReqApiTradeGetList()
		{
		}

		/// <summary>
		/// This class has no override other than ApiName and IsSync.
		/// </summary>
		public override string ApiName { get { return "trade_get_list"; } }
		public override bool IsSync { get { return false; } }
	}

    /// <summary>
    /// [API]交換を拒否する
    /// </summary>
    public class ReqApiTradeRefuse : ReqApiBase
    {
		public ReqApiTradeRefuse()
		{
		}

		/// <summary>
		/// Refusing a trade uses the same partner id and start time as cancelling or ending one.
		/// </summary>
		public override string ApiName { get { return "trade_refuse"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }


        /// <summary>
        /// Stops at the first failing rule: base, then id, then date.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// For example, with an empty base, id 7 and date 1500 give
        /// "target_player_id=7&amp;register_date=1500".
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&register_date=" + register_date);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            return _obj.ToArray();
        }

        /// <summary>
        /// A boxed long in the id slot converts as long as it fits in an int; otherwise it throws
        /// OverflowException.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
        }
	}

    /// <summary>
    /// [API]再送信を行う（アイテムのみ）
    /// </summary>
    public class ReqApiTradeResend : ReqApiBase
    {
		public ReqApiTradeResend()
		{
		}

		/// <summary>
		/// Resending takes the trade's id and date plus one send list and five receive lists, all
		/// as CSV strings.
		/// </summary>
		public override string ApiName { get { return "trade_resend"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }

		/// <summary>
		/// 送り側のインデックスリスト(CSV)
		/// </summary>
		public string send_card_index_list_csv { get; set; }

		/// <summary>
		/// 受け取り側の種別リスト(CSV)
		/// </summary>
		public string receive_type_list_csv { get; set; }

		/// <summary>
		/// 受け取り側のテンプレートIDリスト(CSV)
		/// </summary>
		public string receive_template_id_list_csv { get; set; }

		/// <summary>
		/// 受け取り側の値リスト(CSV)
		/// </summary>
		public string receive_value_list_csv { get; set; }

		/// <summary>
		/// 受け取り側のレベルリスト(CSV)
		/// </summary>
		public string receive_level_list_csv { get; set; }

		/// <summary>
		/// 受け取り側のパーソナリティリスト(CSV)
		/// </summary>
		public string receive_personality_list_csv { get; set; }


        /// <summary>
        /// Eight fields are checked after the base: the two numbers, then the six CSV strings in
        /// the order they are serialized. Any single failure makes the whole request invalid.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            if (!IsValid_string(send_card_index_list_csv, true)) { return false; }
            if (!IsValid_string(receive_type_list_csv, true)) { return false; }
            if (!IsValid_string(receive_template_id_list_csv, true)) { return false; }
            if (!IsValid_string(receive_value_list_csv, true)) { return false; }
            if (!IsValid_string(receive_level_list_csv, true)) { return false; }
            if (!IsValid_string(receive_personality_list_csv, true)) { return false; }
            return true;
        }

        /// <summary>
        /// Writes eight pairs in the order id, date, the send index list, then the receive type,
        /// template ID, value, level and personality lists. No value is escaped, so each CSV string
        /// appears in the body as given.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&register_date=" + register_date);
            sb.Append("&send_card_index_list_csv=" + send_card_index_list_csv);
            sb.Append("&receive_type_list_csv=" + receive_type_list_csv);
            sb.Append("&receive_template_id_list_csv=" + receive_template_id_list_csv);
            sb.Append("&receive_value_list_csv=" + receive_value_list_csv);
            sb.Append("&receive_level_list_csv=" + receive_level_list_csv);
            sb.Append("&receive_personality_list_csv=" + receive_personality_list_csv);
            return sb.ToString();
        }

        /// <summary>
        /// Eight slots follow the base slots, in the same order as ToPostData. Swapping any two
        /// receive lists here without doing the same in Unpack would put each list in the wrong
        /// property.
        /// </summary>
        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            _obj.Add(send_card_index_list_csv);
            _obj.Add(receive_type_list_csv);
            _obj.Add(receive_template_id_list_csv);
            _obj.Add(receive_value_list_csv);
            _obj.Add(receive_level_list_csv);
            _obj.Add(receive_personality_list_csv);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads two numbers, then six byte-array slots decoded as UTF-8. With count at 2 after the
        /// base, the personality list comes from obj[9], and count ends at 10.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
            send_card_index_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_type_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_template_id_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_value_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_level_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_personality_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API]プレイヤー名でプレイヤー検索
    /// </summary>
    public class ReqApiTradeSearch : ReqApiBase
    {
		public ReqApiTradeSearch()
		{
		}

		/// <summary>
		/// Looks players up by name, the only parameter of this trade request.
		/// </summary>
		public override string ApiName { get { return "trade_search"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// プレイヤー名
		/// </summary>
		public string player_name { get; set; }


        /// <summary>
        /// player_name goes through IsValid_string after the base rules, and nothing else is
        /// checked.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_string(player_name, true)) { return false; }
            return true;
        }

        /// <summary>
        /// The name is appended unchanged, for example "player_name=abc" when the base writes
        /// nothing.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("player_name=" + player_name);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(player_name);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads a single slot, which must hold a byte array; it is decoded as UTF-8 into
        /// player_name.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            player_name = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API]交換コマンド
    /// </summary>
    public class ReqApiTradeSend : ReqApiBase
    {
		public ReqApiTradeSend()
		{
		}

		/// <summary>
		/// Starts a trade. Unlike the other trade requests that carry a partner, it has no
		/// register_date, and it carries three send lists and five receive lists.
		/// </summary>
		public override string ApiName { get { return "trade_send"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 送り側の種別リスト(CSV)
		/// </summary>
		public string send_type_list_csv { get; set; }

		/// <summary>
		/// 送り側のインデックスリスト(CSV)
		/// </summary>
		public string send_index_list_csv { get; set; }

		/// <summary>
		/// 送り側の値リスト(CSV)
		/// </summary>
		public string send_value_list_csv { get; set; }

		/// <summary>
		/// 受け取り側の種別リスト(CSV)
		/// </summary>
		public string receive_type_list_csv { get; set; }

		/// <summary>
		/// 受け取り側のテンプレートIDリスト(CSV)
		/// </summary>
		public string receive_template_id_list_csv { get; set; }

		/// <summary>
		/// 受け取り側の値リスト(CSV)
		/// </summary>
		public string receive_value_list_csv { get; set; }

		/// <summary>
		/// 受け取り側のレベルリスト(CSV)
		/// </summary>
		public string receive_level_list_csv { get; set; }

		/// <summary>
		/// 受け取り側のパーソナリティリスト(CSV)
		/// </summary>
		public string receive_personality_list_csv { get; set; }


        /// <summary>
        /// Checks the id, then the three send lists, then the five receive lists, stopping at the
        /// first failure.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_string(send_type_list_csv, true)) { return false; }
            if (!IsValid_string(send_index_list_csv, true)) { return false; }
            if (!IsValid_string(send_value_list_csv, true)) { return false; }
            if (!IsValid_string(receive_type_list_csv, true)) { return false; }
            if (!IsValid_string(receive_template_id_list_csv, true)) { return false; }
            if (!IsValid_string(receive_value_list_csv, true)) { return false; }
            if (!IsValid_string(receive_level_list_csv, true)) { return false; }
            if (!IsValid_string(receive_personality_list_csv, true)) { return false; }
            return true;
        }

        /// <summary>
        /// The body has nine pairs in order: the id, send type, index and value, then receive type,
        /// template ID, value, level and personality.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&send_type_list_csv=" + send_type_list_csv);
            sb.Append("&send_index_list_csv=" + send_index_list_csv);
            sb.Append("&send_value_list_csv=" + send_value_list_csv);
            sb.Append("&receive_type_list_csv=" + receive_type_list_csv);
            sb.Append("&receive_template_id_list_csv=" + receive_template_id_list_csv);
            sb.Append("&receive_value_list_csv=" + receive_value_list_csv);
            sb.Append("&receive_level_list_csv=" + receive_level_list_csv);
            sb.Append("&receive_personality_list_csv=" + receive_personality_list_csv);
            return sb.ToString();
        }

        /// <summary>
        /// Nine slots follow the base slots. Because there is no date slot, the send type list sits
        /// directly after the id.
        /// </summary>
        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(send_type_list_csv);
            _obj.Add(send_index_list_csv);
            _obj.Add(send_value_list_csv);
            _obj.Add(receive_type_list_csv);
            _obj.Add(receive_template_id_list_csv);
            _obj.Add(receive_value_list_csv);
            _obj.Add(receive_level_list_csv);
            _obj.Add(receive_personality_list_csv);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads nine slots: the id through Convert.ToInt32 and eight UTF-8 strings from byte
        /// arrays. With count at 2 after the base, count ends at 11.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            send_type_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            send_index_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            send_value_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_type_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_template_id_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_value_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_level_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
            receive_personality_list_csv = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API]取引の結果を既読状態にする
    /// </summary>
    public class ReqApiTradeSetRead : ReqApiBase
    {
		public ReqApiTradeSetRead()
		{
		}

		/// <summary>
		/// Marks a trade result as read. It uses the same id and date pair as the other
		/// result-handling requests.
		/// </summary>
		public override string ApiName { get { return "trade_set_read"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// 取引相手のプレイヤーID
		/// </summary>
		public int target_player_id { get; set; }

		/// <summary>
		/// 取引が開始された時間 ※GetSummonableTradeで取得したregister_dateを指定します
		/// </summary>
		public long register_date { get; set; }


        /// <summary>
        /// Same rules as the other two-field trade requests: base, id, then date.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(target_player_id, true, int.MinValue, int.MaxValue)) { return false; }
            if (!IsValid_long(register_date, true, long.MinValue, long.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// The body's field order matches Pack's slot order.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("target_player_id=" + target_player_id);
            sb.Append("&register_date=" + register_date);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(target_player_id);
            _obj.Add(register_date);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads two slots: the id, then the date.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            target_player_id = Convert.ToInt32(obj[count++]);
            register_date = Convert.ToInt64(obj[count++]);
        }
	}

    /// <summary>
    /// [API]ダミーログイン
    /// </summary>
    public class ReqApiUserDummylogin : ReqApiBase
    {
		public ReqApiUserDummylogin()
		{
		}

		/// <summary>
		/// The dummy login sends only a device token.
		/// </summary>
		public override string ApiName { get { return "user_dummylogin"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// デバイストークン
		/// </summary>
		public string devicetoken { get; set; }


        /// <summary>
        /// Only the base rules run. devicetoken is never passed to IsValid_string here, so this
        /// method's result does not depend on it.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            return true;
        }

        /// <summary>
        /// A null devicetoken is concatenated as an empty string, which gives "devicetoken=".
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("devicetoken=" + devicetoken);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(devicetoken);
            return _obj.ToArray();
        }

        /// <summary>
        /// The token slot must hold a byte array, which is decoded as UTF-8.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            devicetoken = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API]ログイン
    /// </summary>
    public class ReqApiUserLogin : ReqApiBase
    {
		public ReqApiUserLogin()
		{
		}

		/// <summary>
		/// Login sends an account id and a device token, both as strings.
		/// </summary>
		public override string ApiName { get { return "user_login"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public string account_id { get; set; }

		/// <summary>
		/// デバイストークン
		/// </summary>
		public string devicetoken { get; set; }


        /// <summary>
        /// account_id is checked before devicetoken, and a failure in either makes the request
        /// invalid.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_string(account_id, true)) { return false; }
            if (!IsValid_string(devicetoken, true)) { return false; }
            return true;
        }

        /// <summary>
        /// Writes "account_id=…&amp;devicetoken=…" after the base text, in the same order Pack
        /// uses.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("account_id=" + account_id);
            sb.Append("&devicetoken=" + devicetoken);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(account_id);
            _obj.Add(devicetoken);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads two consecutive byte-array slots: the account id first, then the token.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            account_id = Encoding.UTF8.GetString(obj[count++] as byte[]);
            devicetoken = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API] PSNログイン
    /// </summary>
    public class ReqApiUserLoginPsn : ReqApiBase
    {
		public ReqApiUserLoginPsn()
		{
		}

		/// <summary>
		/// PSN login sends an account id and a ticket string in place of a device token.
		/// </summary>
		public override string ApiName { get { return "user_login_psn"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public string account_id { get; set; }

		/// <summary>
		/// PSNチケットのオブジェクトを文字列化したもの
		/// </summary>
		public string psn_ticket { get; set; }


        /// <summary>
        /// Both strings go through IsValid_string after the base rules, account_id first.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_string(account_id, true)) { return false; }
            if (!IsValid_string(psn_ticket, true)) { return false; }
            return true;
        }

        /// <summary>
        /// The ticket string is appended exactly as held, with no encoding step in this method.
        /// </summary>
        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("account_id=" + account_id);
            sb.Append("&psn_ticket=" + psn_ticket);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(account_id);
            _obj.Add(psn_ticket);
            return _obj.ToArray();
        }

        /// <summary>
        /// Two UTF-8 slots follow the base slots, in the order account_id, then psn_ticket.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            account_id = Encoding.UTF8.GetString(obj[count++] as byte[]);
            psn_ticket = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}

    /// <summary>
    /// [API]ユーザー誕生日設定
    /// </summary>
    public class ReqApiUserRegisterBirthDatetime : ReqApiBase
    {
		public ReqApiUserRegisterBirthDatetime()
		{
		}

		/// <summary>
		/// Sets the user's birth date, sent as a single int.
		/// </summary>
		public override string ApiName { get { return "user_register_birth_datetime"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// ユーザー誕生日
		/// </summary>
		public int birth_datetime { get; set; }


        /// <summary>
        /// Full-range bounds mean only the base rules and IsValid_int's own handling can reject the
        /// value.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(birth_datetime, true, int.MinValue, int.MaxValue)) { return false; }
            return true;
        }

        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            // The int is written in decimal form, for example "birth_datetime=20000101" if that is
            // the value held.
            sb.Append("birth_datetime=" + birth_datetime);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(birth_datetime);
            return _obj.ToArray();
        }

        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // Converts the slot to int; a null slot yields 0.
            birth_datetime = Convert.ToInt32(obj[count++]);
        }
	}

    /// <summary>
    /// [API]端末から通知してもらうデバイストークンを更新
    /// </summary>
    public class ReqApiUserUpdateDevicetoken : ReqApiBase
    {
		public ReqApiUserUpdateDevicetoken()
		{
		}

		/// <summary>
		/// Updates the device token stored for the user.
		/// </summary>
		public override string ApiName { get { return "user_update_devicetoken"; } }
		public override bool IsSync { get { return false; } }

		/// <summary>
		/// デバイストークン
		/// </summary>
		public string devicetoken { get; set; }


        /// <summary>
        /// Unlike the dummy login, this request runs devicetoken through IsValid_string.
        /// </summary>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_string(devicetoken, true)) { return false; }
            return true;
        }

        public override string ToPostData()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToPostData());
            if (sb.Length > 0) { sb.Append("&"); }
            sb.Append("devicetoken=" + devicetoken);
            return sb.ToString();
        }

        public override object[] Pack()
        {
            var _obj = new List<object>();
            _obj.AddRange(base.Pack());
            _obj.Add(devicetoken);
            return _obj.ToArray();
        }

        /// <summary>
        /// Reads one byte-array slot and decodes it as UTF-8.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            devicetoken = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
	}


	/// <summary>
	/// Maps webview commands to request instances.
	/// </summary>
	public static class NetCommandWebviewExtension
	{
		/// <summary>
		/// Each position pairs with the NetCommandWebview value of the same integer. Inserting,
		/// removing or reordering an entry shifts every later command onto a different request
		/// type. The table holds 30 types, at indexes 0 through 29.
		/// </summary>
		private static Type[] API_LIST =
		{
			typeof(ReqWebviewIndex),
			typeof(ReqWebviewOthers),
			typeof(ReqWebviewHistory),
			typeof(ReqWebviewInformation),
			typeof(ReqWebviewMaintenance),
			typeof(ReqWebviewLoginbonus),
			typeof(ReqWebviewSerialnumberList),
			typeof(ReqWebviewSerialnumberInfo),
			typeof(ReqWebviewInvite),
			typeof(ReqWebviewInviteCard),
			typeof(ReqWebviewInviteSelectSns),
			typeof(ReqWebviewInviteTweet),
			typeof(ReqWebviewInviteFeed),
			typeof(ReqWebviewTransferRegisterPassword),
			typeof(ReqWebviewColosseum),
			typeof(ReqWebviewColosseumLeague),
			typeof(ReqWebviewCampaign),
			typeof(ReqWebviewReport),
			typeof(ReqWebviewHelpTop),
			typeof(ReqWebviewHelpColosseumTop),
			typeof(ReqWebviewHelp),
			typeof(ReqWebviewReference),
			typeof(ReqWebviewCopyright),
			typeof(ReqWebviewFacebookLogin),
			typeof(ReqWebviewFacebookCallback),
			typeof(ReqWebviewTwitterLogin),
			typeof(ReqWebviewTwitterCallback),
			typeof(ReqWebviewError),
			typeof(ReqWebviewErrorMaintenance),
			typeof(ReqWebviewCensus),
		};

		/// <summary>
		/// Creates a fresh request object on every call, so two calls with the same command return
		/// distinct instances.
		/// </summary>
		public static ReqWebviewBase ToRequest(this NetCommandWebview cmd)
		{
			// The enum value is used directly as the array index. A value outside 0 to 29 throws
			// IndexOutOfRangeException. Activator.CreateInstance needs a public parameterless
			// constructor, and the cast throws InvalidCastException if the created object is not a
			// ReqWebviewBase.
			ReqWebviewBase req = (ReqWebviewBase)Activator.CreateInstance(API_LIST[(int)cmd]);
			// The new request receives the command that produced it before it is returned to the
			// caller.
			req.SetCommand(cmd);
			return req;
		}
	}
}
