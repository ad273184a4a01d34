/*
 * Builds the hunt_retry_cancel request from a hunt_id and a retry_token string. IsValid checks
 * both after the base. ToPostData writes two query pairs, Pack adds both after the base array, and
 * Unpack reads the id and then decodes the token from a UTF-8 byte array, in the same order as
 * Pack.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. リトライキャンセル
    /// </summary>
    public class ReqApiHuntRetryCancel : ReqApiBase
    {
        /// <summary>
        /// hunt_id starts at 0 and retry_token at null, which ToPostData writes as "retry_token="
        /// with an empty value.
        /// </summary>
        public ReqApiHuntRetryCancel() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "hunt_retry_cancel"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// ハント登録ID
        /// </summary>
        public int hunt_id { get; set; }

        /// <summary>
        /// リトライ承認トークン
        /// </summary>
        public string retry_token { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.hunt_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // The token is checked as a string after the id, and the first failing check returns
            // false.
            if (!IsValid_string(this.retry_token, true)) { return false; }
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
            // The separator is added only after non-empty base text. With an empty base and a
            // token "t", the output is "hunt_id=0&retry_token=t".
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("hunt_id=" + this.hunt_id);
            postData.Append("&retry_token=" + this.retry_token);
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
            lst.Add(this.hunt_id);
            lst.Add(this.retry_token);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            this.hunt_id = Convert.ToInt32(obj[count++]);
            // The token element must be a byte array. Otherwise 'as' yields null and GetString
            // throws ArgumentNullException, and count has already moved past that element.
            this.retry_token = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

        #endregion
    }
}
