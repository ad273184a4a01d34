/*
 * Asynchronous "colosseum_league" request carrying colosseum_template_id, league_index, account_id
 * and interimreward after the base fields. The four appear in one order in the query, in Pack and
 * in Unpack, so reordering any of them means changing all three. The added int checks span the
 * full int range and accept any value, and account_id is not checked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewColosseumLeague : ReqWebviewBase
    {
        public ReqWebviewColosseumLeague() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "colosseum_league"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // コロッセオテンプレートID。
        public int colosseum_template_id { get; set; }
        // リーグ情報インデックス。
        public int league_index { get; set; }
        // アカウントID。
        public string account_id { get; set; }
        // 現在掲示している順位報酬。
        public int interimreward { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // コロッセオテンプレートID。
            if (!IsValid_int(colosseum_template_id, true, int.MinValue, int.MaxValue)) return false;

            // リーグ情報インデックス。
            if (!IsValid_int(league_index, true, int.MinValue, int.MaxValue)) return false;

            // 現在掲示している順位報酬。
            if (!IsValid_int(interimreward, false, int.MinValue, int.MaxValue)) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // '&' joins the base query. interimreward is written even when it was never set, as
            // "&interimreward=0", and a null account_id gives "&account_id=".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // コロッセオテンプレートID。
            sb.Append("colosseum_template_id=" + colosseum_template_id);
            // リーグ情報インデックス。
            sb.Append("&league_index=" + league_index);
            // アカウントID。
            sb.Append("&account_id=" + account_id);
            // 現在掲示している順位報酬。
            sb.Append("&interimreward=" + interimreward);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// Indices 20 to 23 hold colosseum_template_id, league_index, account_id and
			// interimreward. At index 22 Unpack decodes a byte[] as UTF-8.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // コロッセオテンプレートID。
            list.Add(colosseum_template_id);
            // リーグ情報インデックス。
            list.Add(league_index);
            // アカウントID。
            list.Add(account_id);
            // 現在掲示している順位報酬。
            list.Add(interimreward);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // コロッセオテンプレートID。
            colosseum_template_id = Convert.ToInt32(obj[count++]);
            // リーグ情報インデックス。
            league_index = Convert.ToInt32(obj[count++]);
            // アカウントID。
            account_id = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // 現在掲示している順位報酬。
            interimreward = Convert.ToInt32(obj[count++]);
        }

    }
}
