/*
 * Builds the hunt_end request, which reports one finished hunt: an id, per-hunt counters, three
 * template or campaign ids, a timer value and six CSV strings. IsValid checks seventeen of the
 * fields after the base. ToPostData writes all nineteen as query pairs, and Pack lists all
 * nineteen after the base data. Unpack reads them back in the same order from the shared count
 * index, decoding the six strings from UTF-8 byte arrays, so adding or moving a field means
 * changing ToPostData, Pack and Unpack together.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. ハント終了
    /// </summary>
    public class ReqApiHuntEnd : ReqApiBase
    {
        /// <summary>
        /// Every int starts at 0 and every CSV string at null. ToPostData writes a null CSV as an
        /// empty value, for example "card_index_list_csv=&amp;count_missshot=0".
        /// </summary>
        public ReqApiHuntEnd() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "hunt_end"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// ハント登録ID
        /// </summary>
        public int hunt_id { get; set; }

        /// <summary>
        /// 遂行時所持カードID(CSV形式)
        /// </summary>
        public string card_index_list_csv { get; set; }

        /// <summary>
        /// ミスショット数
        /// </summary>
        public int count_missshot { get; set; }

        /// <summary>
        /// ダメージ数
        /// </summary>
        public int count_damage { get; set; }

        /// <summary>
        /// ギミック数
        /// </summary>
        public int count_gimmick { get; set; }

        /// <summary>
        /// 10秒獲得数
        /// </summary>
        public int count_10sec { get; set; }

        /// <summary>
        /// 破壊数
        /// </summary>
        public int count_break { get; set; }

        /// <summary>
        /// クエストテンプレートID
        /// </summary>
        public int quest_template_id { get; set; }

        /// <summary>
        /// キャンペーンテンプレートID
        /// </summary>
        public int campaign_template_id { get; set; }

        /// <summary>
        /// キャンペーンクエストID
        /// </summary>
        public int campaign_quest_id { get; set; }

        /// <summary>
        /// 高速リロードの回数
        /// </summary>
        public int count_quickreload { get; set; }

        /// <summary>
        /// 時間追加の回数
        /// </summary>
        public int count_addtime { get; set; }

        /// <summary>
        /// ドラム停止箇所(CSV形式)
        /// </summary>
        public string drum_stop_list_csv { get; set; }

        /// <summary>
        /// 各ターンの成否(CSV形式)
        /// </summary>
        public string result_type_list_csv { get; set; }

        /// <summary>
        /// 各ターンのステータス(CSV形式)
        /// </summary>
        public string result_status_list_csv { get; set; }

        /// <summary>
        /// ハントタイマーの値(終了時のもの)
        /// </summary>
        public int hunt_timer { get; set; }

        /// <summary>
        /// タイマー取得の履歴(CSV形式)
        /// </summary>
        public string get_timer_list_csv { get; set; }

        /// <summary>
        /// ボム数
        /// </summary>
        public int count_bom { get; set; }

        /// <summary>
        /// 支給したロットインデックス(CSV形式)
        /// </summary>
        public string supply_lot_index_list_csv { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            // Checks run in field order and return false at the first failure, so a bad hunt_id
            // hides any problems in later fields.
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.hunt_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_string(this.card_index_list_csv, true)) { return false; }
            if (!IsValid_int(this.count_missshot, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.count_damage, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.count_gimmick, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.count_10sec, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.count_break, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // These three ids pass false as the second argument, where every other check in this
            // method passes true.
            if (!IsValid_int(this.quest_template_id, false, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.campaign_template_id, false, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.campaign_quest_id, false, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.count_quickreload, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.count_addtime, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // The CSV fields are checked only as strings here; their contents are not split or
            // parsed.
            if (!IsValid_string(this.result_type_list_csv, true)) { return false; }
            if (!IsValid_string(this.result_status_list_csv, true)) { return false; }
            if (!IsValid_int(this.hunt_timer, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_string(this.get_timer_list_csv, true)) { return false; }
            if (!IsValid_int(this.count_bom, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// HTTPのPOST形式に変換する.
        /// </summary>
        /// <returns>HTTPのPOST形式</returns>
        public override string ToPostData()
        {
            StringBuilder postData = new StringBuilder();
            postData.Append(base.ToPostData());
            // The '&' before hunt_id is added only after non-empty base text, and each later pair
            // carries its own leading '&'. So the nineteen pairs always come out joined by single
            // separators.
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("hunt_id=" + this.hunt_id);
            postData.Append("&card_index_list_csv=" + this.card_index_list_csv);
            postData.Append("&count_missshot=" + this.count_missshot);
            postData.Append("&count_damage=" + this.count_damage);
            postData.Append("&count_gimmick=" + this.count_gimmick);
            postData.Append("&count_10sec=" + this.count_10sec);
            postData.Append("&count_break=" + this.count_break);
            postData.Append("&quest_template_id=" + this.quest_template_id);
            postData.Append("&campaign_template_id=" + this.campaign_template_id);
            postData.Append("&campaign_quest_id=" + this.campaign_quest_id);
            postData.Append("&count_quickreload=" + this.count_quickreload);
            postData.Append("&count_addtime=" + this.count_addtime);
            postData.Append("&drum_stop_list_csv=" + this.drum_stop_list_csv);
            postData.Append("&result_type_list_csv=" + this.result_type_list_csv);
            postData.Append("&result_status_list_csv=" + this.result_status_list_csv);
            postData.Append("&hunt_timer=" + this.hunt_timer);
            postData.Append("&get_timer_list_csv=" + this.get_timer_list_csv);
            postData.Append("&count_bom=" + this.count_bom);
            postData.Append("&supply_lot_index_list_csv=" + this.supply_lot_index_list_csv);
            return postData.ToString();
        }

        /// <summary>
        /// (送信用) META情報を除いたデータをパッキングする.
        /// </summary>
        /// <returns>データの配列</returns>
        public override object[] Pack()
        {
            List<object> lst = new List<object>();
            lst.AddRange(base.Pack());
            // The base elements come first and the nineteen fields follow in the same order as the
            // query pairs. Unpack relies on exactly this order.
            lst.Add(this.hunt_id);
            lst.Add(this.card_index_list_csv);
            lst.Add(this.count_missshot);
            lst.Add(this.count_damage);
            lst.Add(this.count_gimmick);
            lst.Add(this.count_10sec);
            lst.Add(this.count_break);
            lst.Add(this.quest_template_id);
            lst.Add(this.campaign_template_id);
            lst.Add(this.campaign_quest_id);
            lst.Add(this.count_quickreload);
            lst.Add(this.count_addtime);
            lst.Add(this.drum_stop_list_csv);
            lst.Add(this.result_type_list_csv);
            lst.Add(this.result_status_list_csv);
            lst.Add(this.hunt_timer);
            lst.Add(this.get_timer_list_csv);
            lst.Add(this.count_bom);
            lst.Add(this.supply_lot_index_list_csv);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // Each read takes obj[count] and then increments count. From a base end index of 10,
            // these reads use elements 10 to 28 and leave count at 29.
            this.hunt_id = Convert.ToInt32(obj[count++]);
            // The six CSV fields are read as UTF-8 byte arrays. A non-byte-array element makes
            // 'as' return null and GetString throw ArgumentNullException.
            this.card_index_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            this.count_missshot = Convert.ToInt32(obj[count++]);
            this.count_damage = Convert.ToInt32(obj[count++]);
            this.count_gimmick = Convert.ToInt32(obj[count++]);
            this.count_10sec = Convert.ToInt32(obj[count++]);
            this.count_break = Convert.ToInt32(obj[count++]);
            // For every int read here, Convert.ToInt32 returns 0 for a null element and throws
            // OverflowException for a boxed long outside the int range.
            this.quest_template_id = Convert.ToInt32(obj[count++]);
            this.campaign_template_id = Convert.ToInt32(obj[count++]);
            this.campaign_quest_id = Convert.ToInt32(obj[count++]);
            this.count_quickreload = Convert.ToInt32(obj[count++]);
            this.count_addtime = Convert.ToInt32(obj[count++]);
            this.drum_stop_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            this.result_type_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            this.result_status_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            this.hunt_timer = Convert.ToInt32(obj[count++]);
            this.get_timer_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            this.count_bom = Convert.ToInt32(obj[count++]);
            // This is the last element consumed, so count ends one past it, ready for any further
            // reader.
            this.supply_lot_index_list_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

        #endregion
    }
}
