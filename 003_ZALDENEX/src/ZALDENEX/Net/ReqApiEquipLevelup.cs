/*
 * Builds the equip_levelup request. Callers fill five properties, and IsValid checks them after
 * the base checks. The same values are then written either as a POST query string by ToPostData or
 * as an object array by Pack. Unpack reverses Pack: it reads the base part first, then the five
 * values in the same order, from a shared index that it advances. The field order in Pack and
 * Unpack must stay identical, because only position ties an array element to a property.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. 装備レベルアップ
    /// </summary>
    public class ReqApiEquipLevelup : ReqApiBase
    {
        /// <summary>
        /// Every property keeps its default, so the ints are 0 and sacrifice_equip_index_csv is
        /// null until set. ToPostData writes that null as an empty value, giving
        /// "sacrifice_equip_index_csv=&amp;need_gp=0".
        /// </summary>
        public ReqApiEquipLevelup() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "equip_levelup"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 対象の装備ID
        /// </summary>
        public int base_equip_index { get; set; }

        /// <summary>
        /// 経験値付与に使用するアイテムID
        /// </summary>
        public int levelup_kit_item_index { get; set; }

        /// <summary>
        /// 経験値付与に使用する装備ID
        /// </summary>
        public string sacrifice_equip_index_csv { get; set; }

        /// <summary>
        /// 必要GP
        /// </summary>
        public int need_gp { get; set; }

        /// <summary>
        /// 強化実行回数
        /// </summary>
        public int exec_levelup_num { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            // Checks run in order and the first failing one returns false, so later fields are not
            // examined. The int bounds given here span every int value.
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.base_equip_index, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.levelup_kit_item_index, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_string(this.sacrifice_equip_index_csv, true)) { return false; }
            if (!IsValid_int(this.need_gp, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.exec_levelup_num, true, Int32.MinValue, Int32.MaxValue)) { return false; }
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
            // The separator is added only when the base wrote something, so the query never starts
            // with '&'.
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("base_equip_index=" + this.base_equip_index);
            postData.Append("&levelup_kit_item_index=" + this.levelup_kit_item_index);
            postData.Append("&sacrifice_equip_index_csv=" + this.sacrifice_equip_index_csv);
            postData.Append("&need_gp=" + this.need_gp);
            postData.Append("&exec_levelup_num=" + this.exec_levelup_num);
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
            lst.Add(this.base_equip_index);
            lst.Add(this.levelup_kit_item_index);
            lst.Add(this.sacrifice_equip_index_csv);
            lst.Add(this.need_gp);
            lst.Add(this.exec_levelup_num);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // count is the shared read position: each read uses it and then moves it on by one, so
            // here it advances by exactly five past where the base left it. Convert.ToInt32 throws
            // OverflowException for a boxed long outside the int range.
            this.base_equip_index = Convert.ToInt32(obj[count++]);
            this.levelup_kit_item_index = Convert.ToInt32(obj[count++]);
            // This element is read as a UTF-8 byte array. If it is any other type, 'as' yields
            // null and GetString throws ArgumentNullException.
            this.sacrifice_equip_index_csv = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            this.need_gp = Convert.ToInt32(obj[count++]);
            this.exec_levelup_num = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
