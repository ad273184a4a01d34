/*
 * Defines one request type per webview endpoint, each extending ReqWebviewBase, naming its
 * endpoint through ApiName and reporting IsSync as false. Each type that has its own fields builds
 * on the base in the same way. IsValid runs the base check before its own field checks. ToURLQuery
 * and, where overridden, ToPostData start from the base text and append name=value pairs. Pack
 * appends fields after the base's slots, and Unpack reads them back through a shared ref cursor in
 * the same order, so Pack and Unpack must be edited together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace ZALDENEX.Net
{
    /// <summary>
    /// Request for the "invite" endpoint that carries one integer, invite_template_id, in the URL
    /// query and in the packed form.
    /// </summary>
    public class ReqWebviewInvite : ReqWebviewBase
    {
        public ReqWebviewInvite() : base()
        {
        }

        public override string ApiName { get { return "invite"; } }
        public override bool IsSync { get { return false; } }

        public int invite_template_id { get; set; }

        /// <summary>
        /// Stops at the first failing check, so the base rules are applied before
        /// invite_template_id, which is passed to IsValid_int with isRequired set to true.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(invite_template_id, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts from the base query and appends this type's pair. If the base returns nothing and
        /// the id is 5, the result is "?invite_template_id=5"; if the base returns "x=1", the
        /// result is "x=1&amp;invite_template_id=5".
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            // The separator depends on whether the base wrote anything: "&" joins onto existing
            // text, and "?" opens the query when this is the first pair.
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("invite_template_id=" + invite_template_id);
            return buf.ToString();
        }
        /// <summary>
        /// Puts the base slots first and then invite_template_id as a boxed int, so Unpack can find
        /// it by position.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(invite_template_id);
            return list.ToArray();
        }
        /// <summary>
        /// The count cursor is shared with the base. If the base consumes k slots, the id is read
        /// from obj[k] and count ends at k + 1.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // Convert.ToInt32 accepts any convertible numeric box. It yields 0 for a null slot and
            // throws for values out of int range or for types it cannot convert.
            invite_template_id = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "invite_card" that sends two required integers, invite_template_id and
    /// card_template_id, in both the query and the packed form.
    /// </summary>
    public class ReqWebviewInviteCard : ReqWebviewBase
    {
        public ReqWebviewInviteCard() : base()
        {
        }

        public override string ApiName { get { return "invite_card"; } }
        public override bool IsSync { get { return false; } }

        public int invite_template_id { get; set; }
        public int card_template_id { get; set; }

        /// <summary>
        /// Both ids go through IsValid_int with isRequired true, and the first failure returns
        /// false without checking the rest.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(invite_template_id, isRequired: true) == false) {
                return false;
            }
            if (IsValid_int(card_template_id, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            // Only the first appended pair needs the "&" or "?" decision; later pairs carry their
            // own leading "&".
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("invite_template_id=" + invite_template_id);
            // The pair order here is invite_template_id then card_template_id, the same order Pack
            // writes.
            buf.Append("&card_template_id=" + card_template_id);
            return buf.ToString();
        }
        /// <summary>
        /// Slot order after the base is invite_template_id, then card_template_id, and Unpack
        /// depends on exactly this order.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(invite_template_id);
            list.Add(card_template_id);
            return list.ToArray();
        }
        /// <summary>
        /// With k base slots, invite_template_id comes from obj[k] and card_template_id from
        /// obj[k+1], leaving count at k + 2.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            invite_template_id = Convert.ToInt32(obj[count++]);
            card_template_id = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "invite_feed". The id travels in the URL query, while message and the two submit
    /// values travel in the post body. All four fields are packed.
    /// </summary>
    public class ReqWebviewInviteFeed : ReqWebviewBase
    {
        public ReqWebviewInviteFeed() : base()
        {
        }

        public override string ApiName { get { return "invite_feed"; } }
        public override bool IsSync { get { return false; } }

        public int invite_template_id { get; set; }
        public string message { get; set; }
        public string submit_feed { get; set; }
        public string submit_logout { get; set; }

        /// <summary>
        /// Only invite_template_id is checked here; message, submit_feed and submit_logout pass
        /// through IsValid untested.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(invite_template_id, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("invite_template_id=" + invite_template_id);
            return buf.ToString();
        }
        /// <summary>
        /// Builds the body rather than a URL, so no "?" is added. "&amp;" is used only when the
        /// base body is non-empty, and otherwise the body starts directly with "message=".
        /// </summary>
        public override string ToPostData()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToPostData());
            if (buf.Length > 0) {
                buf.Append("&");
            }
            // The message is percent-escaped with Uri.EscapeDataString, and a null message is sent
            // as an empty value instead of throwing.
            buf.Append("message=" + Uri.EscapeDataString(message ?? ""));
            // The submit values are concatenated as they are. A null value becomes an empty value,
            // because C# string concatenation treats null as "".
            buf.Append("&submit_feed=" + submit_feed);
            buf.Append("&submit_logout=" + submit_logout);
            return buf.ToString();
        }
        /// <summary>
        /// Slot order after the base is the id, message, submit_feed, then submit_logout. Strings
        /// are added as string objects here.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(invite_template_id);
            list.Add(message);
            list.Add(submit_feed);
            list.Add(submit_logout);
            return list.ToArray();
        }
        /// <summary>
        /// String slots are read back as byte arrays decoded with UTF-8. If a slot is not a byte[],
        /// the "as" cast yields null and Encoding.GetString throws ArgumentNullException.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            invite_template_id = Convert.ToInt32(obj[count++]);
            message = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            submit_feed = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            submit_logout = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
    }

    /// <summary>
    /// Request for "invite_select_sns". It has the same single required invite_template_id as
    /// ReqWebviewInvite and the same query and packing layout.
    /// </summary>
    public class ReqWebviewInviteSelectSns : ReqWebviewBase
    {
        public ReqWebviewInviteSelectSns() : base()
        {
        }

        public override string ApiName { get { return "invite_select_sns"; } }
        public override bool IsSync { get { return false; } }

        public int invite_template_id { get; set; }

        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(invite_template_id, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For example, with a base query of "a=b" and an id of 3, this returns
        /// "a=b&amp;invite_template_id=3".
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("invite_template_id=" + invite_template_id);
            return buf.ToString();
        }
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(invite_template_id);
            return list.ToArray();
        }
        /// <summary>
        /// Reads one int after the base slots, advancing count by one.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            invite_template_id = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "invite_tweet". invite_template_id goes in the URL query, and status and the two
    /// submit values go in the post body.
    /// </summary>
    public class ReqWebviewInviteTweet : ReqWebviewBase
    {
        public ReqWebviewInviteTweet() : base()
        {
        }

        public override string ApiName { get { return "invite_tweet"; } }
        public override bool IsSync { get { return false; } }

        public int invite_template_id { get; set; }
        public string status { get; set; }
        public string submit_tweet { get; set; }
        public string submit_logout { get; set; }

        /// <summary>
        /// Validation covers the base and invite_template_id only; the three string fields are not
        /// checked.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(invite_template_id, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("invite_template_id=" + invite_template_id);
            return buf.ToString();
        }
        /// <summary>
        /// The body is joined to the base body with "&amp;" only when the base wrote something, and
        /// it always starts with the status pair.
        /// </summary>
        public override string ToPostData()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToPostData());
            if (buf.Length > 0) {
                buf.Append("&");
            }
            // Unlike message in ReqWebviewInviteFeed, status is appended without
            // Uri.EscapeDataString, so the value is written into the body exactly as held, and a
            // null status gives "status=".
            buf.Append("status=" + status);
            buf.Append("&submit_tweet=" + submit_tweet);
            buf.Append("&submit_logout=" + submit_logout);
            return buf.ToString();
        }
        /// <summary>
        /// Slot order after the base is the id, status, submit_tweet, then submit_logout, and it
        /// must match Unpack below.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(invite_template_id);
            list.Add(status);
            list.Add(submit_tweet);
            list.Add(submit_logout);
            return list.ToArray();
        }
        /// <summary>
        /// Reads the int first and then three UTF-8 byte-array slots, so count advances by four
        /// past the base slots.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            invite_template_id = Convert.ToInt32(obj[count++]);
            status = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            submit_tweet = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            submit_logout = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
    }

    /// <summary>
    /// Request for "loginbonus" that puts account_id and loginbonus_template_id in the URL query
    /// and in the packed form.
    /// </summary>
    public class ReqWebviewLoginbonus : ReqWebviewBase
    {
        public ReqWebviewLoginbonus() : base()
        {
        }

        public override string ApiName { get { return "loginbonus"; } }
        public override bool IsSync { get { return false; } }

        public string account_id { get; set; }
        public int loginbonus_template_id { get; set; }

        /// <summary>
        /// Only loginbonus_template_id is checked, with isRequired false; account_id is sent
        /// without any check here.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(loginbonus_template_id, isRequired: false) == false) {
                return false;
            }
            return true;
        }

        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            // A null account_id is written as "account_id=" with an empty value, and its text is
            // appended without escaping.
            buf.Append("account_id=" + account_id);
            buf.Append("&loginbonus_template_id=" + loginbonus_template_id);
            return buf.ToString();
        }
        /// <summary>
        /// Here the string comes before the int, which is the reverse of the invite types, and
        /// Unpack mirrors this order.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(account_id);
            list.Add(loginbonus_template_id);
            return list.ToArray();
        }
        /// <summary>
        /// Decodes account_id from a byte array at obj[count] before converting the next slot to
        /// the int.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            account_id = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            loginbonus_template_id = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "maintenance" carrying an index, which is validated with isRequired true.
    /// </summary>
    public class ReqWebviewMaintenance : ReqWebviewBase
    {
        public ReqWebviewMaintenance() : base()
        {
        }

        public override string ApiName { get { return "maintenance"; } }
        public override bool IsSync { get { return false; } }

        public int index { get; set; }

        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(index, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An index of 2 with an empty base query gives "?index=2".
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("index=" + index);
            return buf.ToString();
        }
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(index);
            return list.ToArray();
        }
        /// <summary>
        /// Consumes one slot after the base.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            index = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "others" with no fields of its own, so validation, query, body and packing all
    /// come from ReqWebviewBase.
    /// </summary>
    public class ReqWebviewOthers : ReqWebviewBase
    {
        public ReqWebviewOthers() : base()
        {
        }

        public override string ApiName { get { return "others"; } }
        public override bool IsSync { get { return false; } }

    }

    /// <summary>
    /// Request for "reference" carrying an integer from_close that is checked with isRequired
    /// false.
    /// </summary>
    public class ReqWebviewReference : ReqWebviewBase
    {
        public ReqWebviewReference() : base()
        {
        }

        public override string ApiName { get { return "reference"; } }
        public override bool IsSync { get { return false; } }

        public int from_close { get; set; }

        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(from_close, isRequired: false) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// from_close is always appended, including when it is 0, because an int has no unset
        /// state.
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("from_close=" + from_close);
            return buf.ToString();
        }
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(from_close);
            return list.ToArray();
        }
        /// <summary>
        /// Reads from_close as the single slot after the base.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            from_close = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "report". Its layout matches ReqWebviewMaintenance, except that index is checked
    /// with isRequired false.
    /// </summary>
    public class ReqWebviewReport : ReqWebviewBase
    {
        public ReqWebviewReport() : base()
        {
        }

        public override string ApiName { get { return "report"; } }
        public override bool IsSync { get { return false; } }

        public int index { get; set; }

        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(index, isRequired: false) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The index pair is always written; with index 0 and an empty base query, the result is
        /// "?index=0".
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("index=" + index);
            return buf.ToString();
        }
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(index);
            return list.ToArray();
        }
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            index = Convert.ToInt32(obj[count++]);
        }
    }

    /// <summary>
    /// Request for "serialnumber_info". The template id goes in the URL query, and the serial
    /// number and its submit value go in the post body.
    /// </summary>
    public class ReqWebviewSerialnumberInfo : ReqWebviewBase
    {
        public ReqWebviewSerialnumberInfo() : base()
        {
        }

        public override string ApiName { get { return "serialnumber_info"; } }
        public override bool IsSync { get { return false; } }

        public int serialnumber_template_id { get; set; }
        public string serialnumber { get; set; }
        public string submit_serialnumber { get; set; }

        /// <summary>
        /// Only serialnumber_template_id is validated; serialnumber and submit_serialnumber are not
        /// checked before sending.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_int(serialnumber_template_id, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("serialnumber_template_id=" + serialnumber_template_id);
            return buf.ToString();
        }
        /// <summary>
        /// The body starts with the serialnumber pair, preceded by "&amp;" only when the base body
        /// is non-empty.
        /// </summary>
        public override string ToPostData()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToPostData());
            if (buf.Length > 0) {
                buf.Append("&");
            }
            // serialnumber is appended as held, without Uri.EscapeDataString, and a null gives an
            // empty value.
            buf.Append("serialnumber=" + serialnumber);
            buf.Append("&submit_serialnumber=" + submit_serialnumber);
            return buf.ToString();
        }
        /// <summary>
        /// Slot order after the base is the int id, then serialnumber, then submit_serialnumber.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(serialnumber_template_id);
            list.Add(serialnumber);
            list.Add(submit_serialnumber);
            return list.ToArray();
        }
        /// <summary>
        /// Reads one int and two UTF-8 byte-array slots, advancing count by three past the base.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            serialnumber_template_id = Convert.ToInt32(obj[count++]);
            serialnumber = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            submit_serialnumber = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
    }

    /// <summary>
    /// Request for "serialnumber_list" with no fields of its own; all request behaviour comes from
    /// the base.
    /// </summary>
    public class ReqWebviewSerialnumberList : ReqWebviewBase
    {
        public ReqWebviewSerialnumberList() : base()
        {
        }

        public override string ApiName { get { return "serialnumber_list"; } }
        public override bool IsSync { get { return false; } }

    }

    /// <summary>
    /// Request for "transfer_register_password". It does not override ToURLQuery, so the URL query
    /// is whatever the base produces, and the password travels only in the post body.
    /// </summary>
    public class ReqWebviewTransferRegisterPassword : ReqWebviewBase
    {
        public ReqWebviewTransferRegisterPassword() : base()
        {
        }

        public override string ApiName { get { return "transfer_register_password"; } }
        public override bool IsSync { get { return false; } }

        public string password { get; set; }
        public string submit_register { get; set; }

        /// <summary>
        /// Adds no checks beyond the base, so a null or empty password still passes.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins to the base body with "&amp;" when the base wrote something, then writes the
        /// password and submit pairs.
        /// </summary>
        public override string ToPostData()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToPostData());
            if (buf.Length > 0) {
                buf.Append("&");
            }
            // The password is percent-escaped, and null is sent as an empty value; submit_register
            // on the next line is appended without escaping.
            buf.Append("password=" + Uri.EscapeDataString(password ?? ""));
            buf.Append("&submit_register=" + submit_register);
            return buf.ToString();
        }
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(password);
            list.Add(submit_register);
            return list.ToArray();
        }
        /// <summary>
        /// Reads password and then submit_register as UTF-8 byte arrays, matching the order in
        /// Pack.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            password = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            submit_register = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
    }

    /// <summary>
    /// Request for "twitter_callback" carrying six string fields in the URL query and in the packed
    /// form.
    /// </summary>
    public class ReqWebviewTwitterCallback : ReqWebviewBase
    {
        public ReqWebviewTwitterCallback() : base()
        {
        }

        public override string ApiName { get { return "twitter_callback"; } }
        public override bool IsSync { get { return false; } }

        public string callback_name { get; set; }
        public string callback_params { get; set; }
        public string return_name { get; set; }
        public string return_params { get; set; }
        public string oauth_token { get; set; }
        public string oauth_verifier { get; set; }

        /// <summary>
        /// Four of the six strings go through IsValid_string with isRequired true. oauth_token and
        /// oauth_verifier are not checked but are still written to the query and packed.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_string(callback_name, isRequired: true) == false) {
                return false;
            }
            if (IsValid_string(callback_params, isRequired: true) == false) {
                return false;
            }
            if (IsValid_string(return_name, isRequired: true) == false) {
                return false;
            }
            if (IsValid_string(return_params, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// All six pairs are appended without escaping, in declaration order. A null oauth_token,
        /// for example, produces "&amp;oauth_token=" with an empty value.
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("callback_name=" + callback_name);
            buf.Append("&callback_params=" + callback_params);
            buf.Append("&return_name=" + return_name);
            buf.Append("&return_params=" + return_params);
            buf.Append("&oauth_token=" + oauth_token);
            buf.Append("&oauth_verifier=" + oauth_verifier);
            return buf.ToString();
        }
        /// <summary>
        /// Slot order after the base follows the declaration order, so changing one list requires
        /// changing Unpack the same way.
        /// </summary>
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(callback_name);
            list.Add(callback_params);
            list.Add(return_name);
            list.Add(return_params);
            list.Add(oauth_token);
            list.Add(oauth_verifier);
            return list.ToArray();
        }
        /// <summary>
        /// Each of the six slots must hold a byte[]. Any other type makes the "as" cast yield null
        /// and GetString throw, which stops the read part way through with count already advanced.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            callback_name = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            callback_params = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            return_name = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            return_params = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            oauth_token = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            oauth_verifier = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
    }

    /// <summary>
    /// Request for "twitter_login" that carries the four callback and return strings of
    /// ReqWebviewTwitterCallback, without the oauth fields.
    /// </summary>
    public class ReqWebviewTwitterLogin : ReqWebviewBase
    {
        public ReqWebviewTwitterLogin() : base()
        {
        }

        public override string ApiName { get { return "twitter_login"; } }
        public override bool IsSync { get { return false; } }

        public string callback_name { get; set; }
        public string callback_params { get; set; }
        public string return_name { get; set; }
        public string return_params { get; set; }

        /// <summary>
        /// All four strings are checked with isRequired true, in the same order they are declared.
        /// </summary>
        public override bool IsValid()
        {
            if (base.IsValid() == false) {
                return false;
            }
            if (IsValid_string(callback_name, isRequired: true) == false) {
                return false;
            }
            if (IsValid_string(callback_params, isRequired: true) == false) {
                return false;
            }
            if (IsValid_string(return_name, isRequired: true) == false) {
                return false;
            }
            if (IsValid_string(return_params, isRequired: true) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the four pairs in declaration order after the base query, using the same "&amp;"
        /// or "?" rule as the other types.
        /// </summary>
        public override string ToURLQuery()
        {
            var buf = new StringBuilder();
            buf.Append(base.ToURLQuery());
            if (buf.Length > 0) {
                buf.Append("&");
            } else {
                buf.Append("?");
            }
            buf.Append("callback_name=" + callback_name);
            buf.Append("&callback_params=" + callback_params);
            buf.Append("&return_name=" + return_name);
            buf.Append("&return_params=" + return_params);
            return buf.ToString();
        }
        public override object[] Pack()
        {
            var list = new List<object>();
            list.AddRange(base.Pack());
            list.Add(callback_name);
            list.Add(callback_params);
            list.Add(return_name);
            list.Add(return_params);
            return list.ToArray();
        }
        /// <summary>
        /// Reads four UTF-8 byte-array slots after the base, leaving count four past where the base
        /// stopped.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            callback_name = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            callback_params = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            return_name = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
            return_params = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }
    }
}
