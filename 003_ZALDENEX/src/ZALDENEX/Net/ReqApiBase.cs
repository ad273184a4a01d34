/*
 * Describes one web API request as a set of common numeric parameters plus virtual hooks that
 * derived request types override to add their own fields. A request is checked with IsValid,
 * turned into an ampersand-joined POST body by ToPostData, and flattened to or rebuilt from an
 * object array with Pack and Unpack, which must walk the fields in the same order. Derived types
 * extend each of these by calling the base version first and appending their own fields after it.
 * A static table keyed by type name keeps the next 22:00 reset time per request type, so an
 * UpdateNextTime on one instance is picked up by later instances of the same type through the
 * constructor.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using ElbeRix.Unity;

namespace ZALDENEX.Net
{
    /// <summary>
    /// Web ApiのベースClass.
    /// </summary>
    public class ReqApiBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiBase()
        {
            // 日付のリセット情報は型名をKeyにして管理。
            if (m_nextTimeList.ContainsKey(GetType().Name))
            {
                // Reuses the reset time stored by an earlier UpdateNextTime on any instance of the
                // same type. If none was stored, NextTime stays 0, which IsDailyReset treats as
                // already passed for any server time above 0.
                NextTime = m_nextTimeList[GetType().Name];
            }
        }

        /// <summary>
        /// Shared by all request types and instances. The key is the simple type name from
        /// GetType().Name, without namespace, and the value is the last NextTime computed for that
        /// type. It is private, and only UpdateNextTime writes to it.
        /// </summary>
        private static Dictionary<string, ulong> m_nextTimeList = new Dictionary<string, ulong>();

        //-------------------------------------------
        // properties.
        //-------------------------------------------

        public int debug { get; set; }
        public int player_id { get; set; }
        /// <summary>
        /// The uint fields from param_game through app are written as-is by ToPostData and Pack.
        /// IsValid accepts any value for them.
        /// </summary>
        public uint param_game { get; set; }
        public uint param_other { get; set; }
        public uint abundle_card { get; set; }
        public uint abundle_map { get; set; }
        public uint abundle_itemicon { get; set; }
        public uint abundle_model { get; set; }
        public uint abundle_battleeffect { get; set; }
        public uint abundle_chara { get; set; }
        public uint abundle_charaicon { get; set; }
        public uint abundle_silhouetteicon { get; set; }
        public uint abundle_attributeicon { get; set; }
        public uint abundle_banner { get; set; }
        public uint eventdata { get; set; }
        public uint localize { get; set; }
        public uint media_movie { get; set; }
        public uint app { get; set; }
        /// <summary>
        /// Must be 1, 2 or 3 for IsValid to pass, so the default of 0 fails validation.
        /// </summary>
        public int os { get; set; }
        public int session_id { get; set; }


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public virtual bool IsValid()
        {
            // Checks run in field order and stop at the first failure. Every field except os is
            // checked against its type's full range, so with these arguments the base check can
            // fail only when os is outside 1..3.
            if (!IsValid_int(debug, false))
            {
                return false;
            }
            if (!IsValid_int(player_id, true))
            {
                return false;
            }
            if (!IsValid_uint(param_game, true))
            {
                return false;
            }
            if (!IsValid_uint(param_other, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_card, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_map, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_itemicon, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_model, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_battleeffect, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_chara, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_charaicon, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_silhouetteicon, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_attributeicon, true))
            {
                return false;
            }
            if (!IsValid_uint(abundle_banner, true))
            {
                return false;
            }
            if (!IsValid_uint(eventdata, true))
            {
                return false;
            }
            if (!IsValid_uint(localize, true))
            {
                return false;
            }
            if (!IsValid_uint(media_movie, true))
            {
                return false;
            }
            if (!IsValid_uint(app, true))
            {
                return false;
            }
            // Inclusive bounds: os = 1 and os = 3 pass, while os = 0 or os = 4 return false here.
            if (!IsValid_int(os, true, 1, 3))
            {
                return false;
            }
            if (!IsValid_int(session_id, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// POST時のクエリを文字列で取得.
        /// </summary>
        /// <returns>クエリ文字列.</returns>
        public virtual string ToURLQuery()
        {
            // Nothing is appended, so the base query string is always empty and request fields
            // travel only in the POST body from ToPostData.
            StringBuilder sb = new StringBuilder();

            return sb.ToString();
        }

        /// <summary>
        /// POST時のデータを文字列で取得.
        /// </summary>
        /// <returns>POSTデータ文字列.</returns>
        public virtual string ToPostData()
        {
            StringBuilder sb = new StringBuilder();

            // The body starts with debug= and has no leading ampersand, so it is never empty.
            // Derived classes rely on this when they add their own '&'. Values are plain numbers,
            // so no URL escaping is applied. With default values the result starts
            // "debug=0&player_id=0&param_game=0" and ends "&os=0&session_id=0".
            sb.Append("debug=" + this.debug);
            sb.Append("&player_id=" + this.player_id);
            sb.Append("&param_game=" + this.param_game);
            sb.Append("&param_other=" + this.param_other);
            sb.Append("&abundle_card=" + this.abundle_card);
            sb.Append("&abundle_map=" + this.abundle_map);
            sb.Append("&abundle_itemicon=" + this.abundle_itemicon);
            sb.Append("&abundle_model=" + this.abundle_model);
            sb.Append("&abundle_battleeffect=" + this.abundle_battleeffect);
            sb.Append("&abundle_chara=" + this.abundle_chara);
            sb.Append("&abundle_charaicon=" + this.abundle_charaicon);
            sb.Append("&abundle_silhouetteicon=" + this.abundle_silhouetteicon);
            sb.Append("&abundle_attributeicon=" + this.abundle_attributeicon);
            sb.Append("&abundle_banner=" + this.abundle_banner);
            sb.Append("&eventdata=" + this.eventdata);
            sb.Append("&localize=" + this.localize);
            sb.Append("&media_movie=" + this.media_movie);
            sb.Append("&app=" + this.app);
            sb.Append("&os=" + this.os);
            sb.Append("&session_id=" + this.session_id);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public virtual object[] Pack()
        {
            // This order is the one Unpack reads back. It holds 20 entries at indices 0 to 19,
            // with int and uint values boxed as their own types.
            List<object> data = new List<object>();

            data.Add(debug);
            data.Add(player_id);
            data.Add(param_game);
            data.Add(param_other);
            data.Add(abundle_card);
            data.Add(abundle_map);
            data.Add(abundle_itemicon);
            data.Add(abundle_model);
            data.Add(abundle_battleeffect);
            data.Add(abundle_chara);
            data.Add(abundle_charaicon);
            data.Add(abundle_silhouetteicon);
            data.Add(abundle_attributeicon);
            data.Add(abundle_banner);
            data.Add(eventdata);
            data.Add(localize);
            data.Add(media_movie);
            data.Add(app);
            data.Add(os);
            data.Add(session_id);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public virtual void Unpack(object[] obj, ref int count)
        {
            // Reads 20 entries starting at obj[count], in the order Pack writes them, and leaves
            // count just past them so a derived Unpack can continue; for example, count goes in at
            // 0 and comes out at 20. An array with fewer than count + 20 entries throws
            // IndexOutOfRangeException, and fields read before that point stay assigned. Convert
            // accepts other numeric or numeric-string forms and throws OverflowException when a
            // value does not fit, such as -1 for a uint field.
            debug = Convert.ToInt32(obj[count++]);
            player_id = Convert.ToInt32(obj[count++]);
            param_game = Convert.ToUInt32(obj[count++]);
            param_other = Convert.ToUInt32(obj[count++]);
            abundle_card = Convert.ToUInt32(obj[count++]);
            abundle_map = Convert.ToUInt32(obj[count++]);
            abundle_itemicon = Convert.ToUInt32(obj[count++]);
            abundle_model = Convert.ToUInt32(obj[count++]);
            abundle_battleeffect = Convert.ToUInt32(obj[count++]);
            abundle_chara = Convert.ToUInt32(obj[count++]);
            abundle_charaicon = Convert.ToUInt32(obj[count++]);
            abundle_silhouetteicon = Convert.ToUInt32(obj[count++]);
            abundle_attributeicon = Convert.ToUInt32(obj[count++]);
            abundle_banner = Convert.ToUInt32(obj[count++]);
            eventdata = Convert.ToUInt32(obj[count++]);
            localize = Convert.ToUInt32(obj[count++]);
            media_movie = Convert.ToUInt32(obj[count++]);
            app = Convert.ToUInt32(obj[count++]);
            os = Convert.ToInt32(obj[count++]);
            session_id = Convert.ToInt32(obj[count++]);
        }

        /// <summary>
        /// コマンドを返す.
        /// </summary>
        public virtual String ApiName
        {
            get
            {
                // Empty in the base. Each concrete request overrides it with its command name.
                return String.Empty;
            }
        }

        /// <summary>
        /// 通信情報のみ操作する場合かどうかのフラグ.
        /// </summary>
        public virtual bool IsSync
        {
            get
            {
                // The base default is true, and the campaign requests override it to return false.
                return true;
            }
        }

        /// <summary>
        /// 送信する情報が暗号化されるべきかどうかのフラグ.
        /// </summary>
        public virtual bool IsSecure
        {
            get
            {
                // Defaults to true. The campaign request types keep this default.
                return true;
            }
        }

        /// <summary>
        /// コマンドを設定.
        /// </summary>
        public NetCommand Command { get; private set; }

        /// <summary>
        /// 文字列用の検証を行います.
        /// </summary>
        protected bool IsValid_string(string str, bool bRequired)
        {
            // When not required, any value passes, null included. When required, null or "" fails,
            // but a whitespace-only string such as " " passes.
            if (!bRequired)
                return true;

            if (string.IsNullOrEmpty(str))
                return false;

            return true;
        }

        /// <summary>
        /// sbyte用の検証を行います.
        /// </summary>
        protected bool IsValid_sbyte(sbyte value, bool bRequired, sbyte min = sbyte.MinValue, sbyte max = sbyte.MaxValue)
        {
            // The numeric helpers decide only by the inclusive min..max range, and bRequired does
            // not change their result. With the default bounds, every value of the type passes.
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// byte用の検証を行います.
        /// </summary>
        protected bool IsValid_byte(byte value, bool bRequired, byte min = byte.MinValue, byte max = byte.MaxValue)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// char用の検証を行います.
        /// </summary>
        protected bool IsValid_char(char value, bool bRequired, char min = char.MinValue, char max = char.MaxValue)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// short用の検証を行います.
        /// </summary>
        protected bool IsValid_short(short value, bool bRequired, short min = short.MinValue, short max = short.MaxValue)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// ushort用の検証を行います.
        /// </summary>
        protected bool IsValid_ushort(ushort value, bool bRequired, ushort min = ushort.MinValue, ushort max = ushort.MaxValue)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// int用の検証を行います.
        /// </summary>
        protected bool IsValid_int(int value, bool bRequired, int min = int.MinValue, int max = int.MaxValue)
        {
            // Example: IsValid_int(x, true, 0, 100) passes 0 and 100 but fails -1 and 101.
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// uint用の検証を行います.
        /// </summary>
        protected bool IsValid_uint(uint value, bool bRequired, uint min = uint.MinValue, uint max = uint.MaxValue)
        {
            // uint.MinValue is 0, so the lower check can only reject a value when a larger min is
            // passed.
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// long用の検証を行います.
        /// </summary>
        protected bool IsValid_long(long value, bool bRequired, long min = long.MinValue, long max = long.MaxValue)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// ulong用の検証を行います.
        /// </summary>
        protected bool IsValid_ulong(ulong value, bool bRequired, ulong min = ulong.MinValue, ulong max = ulong.MaxValue)
        {
            if (value < min)
                return false;
            if (value > max)
                return false;

            return true;
        }

        /// <summary>
        /// float用の検証を行います.
        /// </summary>
        protected bool IsValid_float(float value, bool bRequired, float min = float.MinValue, float max = float.MaxValue)
        {
            // Written as negated >= and <= so that NaN fails, because every comparison with NaN is
            // false and !(NaN >= min) is therefore true. Positive and negative infinity also fail
            // with the default bounds, since they lie beyond float.MaxValue and float.MinValue.
            if (!(value >= min))
                return false;
            if (!(value <= max))
                return false;

            return true;
        }

        /// <summary>
        /// コマンドをセットする.
        /// </summary>
        public void SetCommand(NetCommand cmd)
        {
            // The only way to assign Command, since its setter is private.
            this.Command = cmd;
        }


        /// <summary>
        /// 日付のリセット時刻を過ぎているかどうか.
        /// </summary>
        public bool IsDailyReset
        {
            get
            {
                // True once the server time is strictly past NextTime, so equal times count as not
                // yet reset. With NextTime 0 (never updated), any positive server time reads as
                // reset.
                return NextTime < ZALDENEXNetManager.SharedInstance.ServerTime;
            }
        }

        /// <summary>
        /// 次のリセット日時(日本時間基準のUnix時間).
        /// </summary>
        public ulong NextTime { get; protected set; }

        /// <summary>
        /// サーバー日付の日本時間22時リセットを計算させるロジック
        /// </summary>
        public void UpdateNextTime()
        {
            // Converts the current server time with UnixTimeHelper.GetDateTimeJST, then moves it
            // to the next 22:00:00 on that converted clock.
            DateTime now = UnixTimeHelper.GetDateTimeJST(ZALDENEXNetManager.SharedInstance.ServerTime);

            // Because 22 <= hour already implies 0 < hour, this branch runs only for hours 22 and
            // 23. It moves the target to the following day, so at exactly 22:00 the next reset is
            // a day ahead.
            if (22 <= now.Hour && 0 < now.Hour)
            {
                now = now.AddDays(1d);
            }
            // Sets the hour to 22 by adding the difference, then removes minutes and seconds. At
            // 10:30:20 it adds 12h to get 22:30:20, then 22:00:20, then 22:00:00 the same day. At
            // 23:15:40 the time first moves to 23:15:40 the next day, then subtracts 1h to
            // 22:15:40, then becomes 22:00:00 the next day.
            now = now.AddHours(22 - now.Hour);
            now = now.AddMinutes(-1 * now.Minute);
            now = now.AddSeconds(-1 * now.Second);

            // Converted back with MCSystem.GetUnixTimeFrom. The value is then kept both on this
            // instance and in the shared table.
            NextTime = MCSystem.GetUnixTimeFrom(now);

            // Storing under the type name lets later instances of this request type pick the value
            // up in their constructor. It overwrites any earlier value for that type.
            m_nextTimeList[GetType().Name] = NextTime;
        }

        /// <summary>
        /// static関連。型名から、更新あり/なしを提供する。
        /// </summary>
        private static bool IsDailyResetByType(System.Type t)
        {
            // Applies the same test as IsDailyReset, but to any type name in the shared table. A
            // type that was never updated counts as 0 and therefore reads as reset.
            ulong nextTime = m_nextTimeList.ContainsKey(t.Name) ? m_nextTimeList[t.Name] : 0;

            return nextTime < ZALDENEXNetManager.SharedInstance.ServerTime;
        }
    }
}
