/*
 * Holds the parameters shared by the webview request classes and turns them into three forms: a
 * URL query of the version and session fields, a POST body carrying only encode_secret, and a flat
 * object array through Pack and Unpack. Each derived class shown overrides ApiName and IsSync.
 * Those that add fields also override IsValid, ToURLQuery, Pack and Unpack, call the base version
 * first and then append their own fields, so the base fields always lead. Unpack reads the array
 * through one shared index, so the field order in Pack and Unpack must match. SetCommand stores a
 * command object that Command then exposes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    /// <summary>
    /// Defaults are ApiName empty and IsSync true; every derived request here returns its own name
    /// and false instead.
    /// </summary>
    public class ReqWebviewBase
    {
        // コンストラクタ
        public ReqWebviewBase()
        {
        }

        // API固有名
        public virtual string ApiName { get { return string.Empty; } }

        // コマンド種別
        public virtual bool IsSync { get { return true; } }

		/// <summary>
		/// 非同期要求時に経由させるコマンド
		/// </summary>
		public NetCommandWebview Command { get; private set; }

        // 文字列システム用チェック
        protected bool IsValid_string(string str, bool isRequired)
        {
            // When not required, any string passes, null and empty included. When required, only
            // null and "" fail, so a string of spaces still passes.
            if (!isRequired)
            {
                // 必須でないならOK
                return true;
            }
            if (string.IsNullOrEmpty(str))
            {
                // 空文字ならOUT
                return false;
            }
            return true;
        }

        // sbyte用
        protected bool IsValid_sbyte(sbyte value, bool bRequired, sbyte min = sbyte.MinValue, sbyte max = sbyte.MaxValue)
        {
            // Inclusive range test: a value equal to min or max passes. With the default bounds
            // every sbyte passes.
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // byte用
        protected bool IsValid_byte(byte value, bool bRequired, byte min = byte.MinValue, byte max = byte.MaxValue)
        {
            // Same inclusive test; with the default bounds 0 to 255 no byte can fail.
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // char用
        protected bool IsValid_char(char value, bool bRequired, char min = char.MinValue, char max = char.MaxValue)
        {
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // short用
        protected bool IsValid_short(short value, bool bRequired, short min = short.MinValue, short max = short.MaxValue)
        {
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // ushort用
        protected bool IsValid_ushort(ushort value, bool bRequired, ushort min = ushort.MinValue, ushort max = ushort.MaxValue)
        {
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // int用
        protected bool IsValid_int(int value, bool isRequired, int min = int.MinValue, int max = int.MaxValue)
        {
            // Inclusive bounds, for example IsValid_int(4, true, 1, 3) is false and IsValid_int(3,
            // true, 1, 3) is true. With int.MinValue and int.MaxValue as bounds, as most callers
            // pass, any int passes.
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // uint用
        protected bool IsValid_uint(uint value, bool bRequired, uint min = uint.MinValue, uint max = uint.MaxValue)
        {
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // long用
        protected bool IsValid_long(long value, bool bRequired, long min = long.MinValue, long max = long.MaxValue)
        {
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // ulong用
        protected bool IsValid_ulong(ulong value, bool bRequired, ulong min = ulong.MinValue, ulong max = ulong.MaxValue)
        {
            if ((value < min) || (value > max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

        // float用
        protected bool IsValid_float(float value, bool bRequired, float min = float.MinValue, float max = float.MaxValue)
        {
            // Written as negated comparisons so that NaN fails: every comparison with NaN is
            // false, so !(NaN >= min) is true and the method returns false. Positive and negative
            // infinity lie outside float.MinValue..float.MaxValue and fail too.
            if (!(value >= min) || !(value <= max))
            {
                // 最小値以下OR最大値以上ならOUT
                return false;
            }
            return true;
        }

		/// <summary>
		/// 非同期送信時にはこのコマンドを経由して投げるためのセットメソッド
		/// </summary>
		public void SetCommand( NetCommandWebview cmd )
		{
			// Replaces any earlier command. Command has a private setter, so this method is how
			// code outside the class changes it.
			this.Command = cmd;
		}

        // プレイヤーID。
        public int player_id { get; set; }
        // ゲームデータ利用バージョン情報。
        public uint param_game { get; set; }
        // ゲームデータ以外利用バージョン情報。
        public uint param_other { get; set; }
        // カードアセットバンドル利用バージョン情報。
        public uint abundle_card { get; set; }
        // マップアセットバンドル利用バージョン情報。
        public uint abundle_map { get; set; }
        // アイテムアイコンのアセットバンドル利用バージョン情報。
        public uint abundle_itemicon { get; set; }
        // モデルアセットバンドル利用バージョン情報。
        public uint abundle_model { get; set; }
        // バトルエフェクトアセットバンドル利用バージョン情報。
        public uint abundle_battleeffect { get; set; }
        // キャラアセットバンドル利用バージョン情報。
        public uint abundle_chara { get; set; }
        // キャラアイコンアセットバンドル利用バージョン情報。
        public uint abundle_charaicon { get; set; }
        // キャラ影アイコンアセットバンドル利用バージョン情報。
        public uint abundle_silhouetteicon { get; set; }
        // 属性アイコンアセットバンドル利用バージョン情報。
        public uint abundle_attributeicon { get; set; }
        // バナーアセットバンドル利用バージョン情報。
        public uint abundle_banner { get; set; }
        // 進化可動ギミックデータ利用バージョン情報。
        public uint eventdata { get; set; }
        // ローカライズ関連リソース利用バージョン情報。
        public uint localize { get; set; }
        /// <summary>
        /// Version field like its neighbours. It sits between localize and app in the query, in
        /// Pack and in Unpack, and all three orders must stay aligned.
        /// </summary>
        public uint media_movie { get; set; }
        // アプリケーション利用バージョン情報。
        public uint app { get; set; }
        // OS種別。
        public int os { get; set; }
        // セッションID。
        public int session_id { get; set; }
        // SecretKey適用前データ。
        public string encode_secret { get; set; }
        
        // パラメータが不正じゃないかチェック
        public virtual bool IsValid()
        {
            // プレイヤーID。
            if (!IsValid_int(player_id, true, int.MinValue, int.MaxValue)) return false;

            // ゲームデータ利用バージョン情報。
            if (!IsValid_uint(param_game, true, uint.MinValue, uint.MaxValue)) return false;

            // ゲームデータ以外利用バージョン情報。
            if (!IsValid_uint(param_other, true, uint.MinValue, uint.MaxValue)) return false;

            // カードアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_card, true, uint.MinValue, uint.MaxValue)) return false;

            // マップアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_map, true, uint.MinValue, uint.MaxValue)) return false;

            // アイテムアイコンのアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_itemicon, true, uint.MinValue, uint.MaxValue)) return false;

            // モデルアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_model, true, uint.MinValue, uint.MaxValue)) return false;

            // バトルエフェクトアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_battleeffect, true, uint.MinValue, uint.MaxValue)) return false;

            // キャラアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_chara, true, uint.MinValue, uint.MaxValue)) return false;

            // キャラアイコンアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_charaicon, true, uint.MinValue, uint.MaxValue)) return false;

            // キャラ影アイコンアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_silhouetteicon, true, uint.MinValue, uint.MaxValue)) return false;

            // 属性アイコンアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_attributeicon, true, uint.MinValue, uint.MaxValue)) return false;

            // バナーアセットバンドル利用バージョン情報。
            if (!IsValid_uint(abundle_banner, true, uint.MinValue, uint.MaxValue)) return false;

            // 進化可動ギミックデータ利用バージョン情報。
            if (!IsValid_uint(eventdata, true, uint.MinValue, uint.MaxValue)) return false;

            // ローカライズ関連リソース利用バージョン情報。
            if (!IsValid_uint(localize, true, uint.MinValue, uint.MaxValue)) return false;

            // Every uint check here and the player_id and session_id checks use the full type
            // range, so they pass whatever the value. Only os, checked against 1..3, can make the
            // base validation fail.
            if (!IsValid_uint(media_movie, true, uint.MinValue, uint.MaxValue)) return false;

            // アプリケーション利用バージョン情報。
            if (!IsValid_uint(app, true, uint.MinValue, uint.MaxValue)) return false;

            // OS種別。
            if (!IsValid_int(os, true, 1, 3)) return false;

            // セッションID。
            if (!IsValid_int(session_id, true, int.MinValue, int.MaxValue)) return false;

            // Reached only when os is 1, 2 or 3; os = 0 or os = 4 has already returned false
            // above.
            return true;
        }

        // URLクエリ変換
        public virtual string ToURLQuery()
        {
            // Field order here is the query order. Values are appended with their default string
            // form, for example "player_id=5&param_game=0&...".
            StringBuilder sb = new StringBuilder();
            // プレイヤーID。
            sb.Append("player_id=" + player_id);
            // ゲームデータ利用バージョン情報。
            sb.Append("&param_game=" + param_game);
            // ゲームデータ以外利用バージョン情報。
            sb.Append("&param_other=" + param_other);
            // カードアセットバンドル利用バージョン情報。
            sb.Append("&abundle_card=" + abundle_card);
            // マップアセットバンドル利用バージョン情報。
            sb.Append("&abundle_map=" + abundle_map);
            // アイテムアイコンのアセットバンドル利用バージョン情報。
            sb.Append("&abundle_itemicon=" + abundle_itemicon);
            // モデルアセットバンドル利用バージョン情報。
            sb.Append("&abundle_model=" + abundle_model);
            // バトルエフェクトアセットバンドル利用バージョン情報。
            sb.Append("&abundle_battleeffect=" + abundle_battleeffect);
            // キャラアセットバンドル利用バージョン情報。
            sb.Append("&abundle_chara=" + abundle_chara);
            // キャラアイコンアセットバンドル利用バージョン情報。
            sb.Append("&abundle_charaicon=" + abundle_charaicon);
            // キャラ影アイコンアセットバンドル利用バージョン情報。
            sb.Append("&abundle_silhouetteicon=" + abundle_silhouetteicon);
            // 属性アイコンアセットバンドル利用バージョン情報。
            sb.Append("&abundle_attributeicon=" + abundle_attributeicon);
            // バナーアセットバンドル利用バージョン情報。
            sb.Append("&abundle_banner=" + abundle_banner);
            // 進化可動ギミックデータ利用バージョン情報。
            sb.Append("&eventdata=" + eventdata);
            // ローカライズ関連リソース利用バージョン情報。
            sb.Append("&localize=" + localize);
            sb.Append("&media_movie=" + media_movie);
            // アプリケーション利用バージョン情報。
            sb.Append("&app=" + app);
            // OS種別。
            sb.Append("&os=" + os);
            // セッションID。
            sb.Append("&session_id=" + session_id);
            // Returns the bare query with no leading '?'. encode_secret is absent here; it travels
            // only in ToPostData and Pack.
            return sb.ToString();
        }

        // POSTデータに変換
        public virtual string ToPostData()
        {
            // Builds a body of exactly one pair. A null encode_secret concatenates as empty,
            // giving "encode_secret=".
            StringBuilder sb = new StringBuilder();
            // SecretKey適用前データ。
            sb.Append("encode_secret=" + encode_secret);
            return sb.ToString();
        }

        // バイナリにパッキング
        public virtual object[] Pack()
        {
            // Fills 20 entries in a fixed order: the 19 query fields, then encode_secret at index
            // 19. Derived classes append after these, so their first field lands at index 20.
            List<object> list = new List<object>();
            // プレイヤーID。
            list.Add(player_id);
            // ゲームデータ利用バージョン情報。
            list.Add(param_game);
            // ゲームデータ以外利用バージョン情報。
            list.Add(param_other);
            // カードアセットバンドル利用バージョン情報。
            list.Add(abundle_card);
            // マップアセットバンドル利用バージョン情報。
            list.Add(abundle_map);
            // アイテムアイコンのアセットバンドル利用バージョン情報。
            list.Add(abundle_itemicon);
            // モデルアセットバンドル利用バージョン情報。
            list.Add(abundle_model);
            // バトルエフェクトアセットバンドル利用バージョン情報。
            list.Add(abundle_battleeffect);
            // キャラアセットバンドル利用バージョン情報。
            list.Add(abundle_chara);
            // キャラアイコンアセットバンドル利用バージョン情報。
            list.Add(abundle_charaicon);
            // キャラ影アイコンアセットバンドル利用バージョン情報。
            list.Add(abundle_silhouetteicon);
            // 属性アイコンアセットバンドル利用バージョン情報。
            list.Add(abundle_attributeicon);
            // バナーアセットバンドル利用バージョン情報。
            list.Add(abundle_banner);
            // 進化可動ギミックデータ利用バージョン情報。
            list.Add(eventdata);
            // ローカライズ関連リソース利用バージョン情報。
            list.Add(localize);
            list.Add(media_movie);
            // アプリケーション利用バージョン情報。
            list.Add(app);
            // OS種別。
            list.Add(os);
            // セッションID。
            list.Add(session_id);
            // SecretKey適用前データ。
            list.Add(encode_secret);
            // Returns a new array on each call. The ints and uints are boxed, and encode_secret is
            // stored as the string reference itself, which may be null.
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public virtual void Unpack(object[] obj, ref int count)
        {
            // プレイヤーID。
            player_id = Convert.ToInt32(obj[count++]);
            // ゲームデータ利用バージョン情報。
            param_game = Convert.ToUInt32(obj[count++]);
            // ゲームデータ以外利用バージョン情報。
            param_other = Convert.ToUInt32(obj[count++]);
            // カードアセットバンドル利用バージョン情報。
            abundle_card = Convert.ToUInt32(obj[count++]);
            // マップアセットバンドル利用バージョン情報。
            abundle_map = Convert.ToUInt32(obj[count++]);
            // アイテムアイコンのアセットバンドル利用バージョン情報。
            abundle_itemicon = Convert.ToUInt32(obj[count++]);
            // モデルアセットバンドル利用バージョン情報。
            abundle_model = Convert.ToUInt32(obj[count++]);
            // バトルエフェクトアセットバンドル利用バージョン情報。
            abundle_battleeffect = Convert.ToUInt32(obj[count++]);
            // キャラアセットバンドル利用バージョン情報。
            abundle_chara = Convert.ToUInt32(obj[count++]);
            // キャラアイコンアセットバンドル利用バージョン情報。
            abundle_charaicon = Convert.ToUInt32(obj[count++]);
            // キャラ影アイコンアセットバンドル利用バージョン情報。
            abundle_silhouetteicon = Convert.ToUInt32(obj[count++]);
            // 属性アイコンアセットバンドル利用バージョン情報。
            abundle_attributeicon = Convert.ToUInt32(obj[count++]);
            // バナーアセットバンドル利用バージョン情報。
            abundle_banner = Convert.ToUInt32(obj[count++]);
            // 進化可動ギミックデータ利用バージョン情報。
            eventdata = Convert.ToUInt32(obj[count++]);
            // ローカライズ関連リソース利用バージョン情報。
            localize = Convert.ToUInt32(obj[count++]);
            // Unpack reads from obj starting at count and leaves count just past the last field it
            // consumed, so a derived class continues from the same index. Starting at 0, the base
            // consumes indices 0 to 19 and count ends at 20. Convert.ToUInt32 throws on a negative
            // or too large value. A string field must arrive as a byte[]: any other element
            // becomes null through the as-cast, and GetString then throws.
            media_movie = Convert.ToUInt32(obj[count++]);
            // アプリケーション利用バージョン情報。
            app = Convert.ToUInt32(obj[count++]);
            // OS種別。
            os = Convert.ToInt32(obj[count++]);
            // セッションID。
            session_id = Convert.ToInt32(obj[count++]);
            // SecretKey適用前データ。
            encode_secret = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

    }
}
