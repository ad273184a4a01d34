/*
 * Converts between the numeric result codes the server sends and the ServerResultCode enum, and
 * from the enum to a numeric code, a debug message, a localization key and a ServerDefine value.
 * Four static arrays run in parallel, so position n in each one describes the same result, and n
 * is the underlying integer of a ServerResultCode. ToResult goes from a received integer to the
 * enum by searching HEX_CODE_TBL. The extension methods go back from the enum to the number, text
 * or ServerDefine value by indexing the arrays directly. The shown code only reads the arrays
 * after static initialization, so the calls can be made in any order.
 */
using System;

namespace ZALDENEX.Net
{
    /// <summary>
    /// Every extension method here casts the enum to int and uses it directly as an array index. An
    /// enum value outside an array's range therefore throws IndexOutOfRangeException rather than
    /// returning any fallback, and ToResult is the only method with a default result.
    /// </summary>
    public static class ServerResultCodeHelper
    {
        /// <summary>
        /// Numeric result codes in enum order. The values are neither unique nor sorted: 0x8000
        /// sits at positions 3 and 4, and 0x1000, 0xf000 and 0x1001 come before the 0x8xxx block.
        /// ToResult returns the first match, so a received 0x8000 always becomes position 3, and
        /// position 4 can come only from an enum value, never from ToResult. Inserting or removing
        /// an entry shifts every later position, so the same change must be made at the same place
        /// in the other three tables.
        /// </summary>
        static readonly uint[] HEX_CODE_TBL =
        {
            0x1000, 0xf000, 0x1001,

            0x8000, 0x8000, 0x8100, 0x8101, 0x8102, 0x8103, 0x8200, 0x8201,
            0x8202, 0x8203, 0x8204, 0x8205, 0x8206, 0x8300, 0x8301, 0x8302,

            0x8f00, 0x8f01, 0x8f02, 0x8f03, 0x8f04, 0x8f05, 0x8f06, 0x8f07,
            0x8f08, 0x8f09, 0x8f0a, 0x8f0b, 0x8f0c, 0x8f0d, 0x8f0e, 0x8f0f,
            0x8f10, 0x8f11, 0x8f12, 0x8f13, 0x8f14, 0x8f15, 0x8f16, 0x8f17,
            0x8f18, 0x8f19, 0x8f1a, 0x8f1b, 0x8f1c, 0x8f1d, 0x8f1e, 0x8f1f,

            0x8001, 0x8002, 0x8003, 0x8004, 0x8005, 0x8006, 0x8007, 0x8008,
            0x8009, 0x800a, 0x800b, 0x800c, 0x800d, 0x800e, 0x800f, 0x8010,
            0x8011, 0x8012, 0x8013, 0x8014, 0x8015, 0x8016, 0x8017, 0x8018,
            0x8019, 0x801a, 0x801b, 0x801c, 0x801d, 0x801e, 0x801f, 0x8020,
            0x8021, 0x8022, 0x8023, 0x8024, 0x8025, 0x8026, 0x8027, 0x8028,
            0x8029, 0x802a, 0x802b, 0x802c, 0x802d, 0x802e, 0x802f, 0x8030,
            0x8031, 0x8032, 0x8033, 0x8034, 0x8035, 0x8036, 0x8037, 0x8038,
            0x8039, 0x803a, 0x803b, 0x803c, 0x803d, 0x803e, 0x803f, 0x8040,
            0x8041, 0x8042, 0x8043, 0x8044, 0x8045, 0x8046, 0x8047, 0x8048,
            0x8049, 0x804a, 0x804b, 0x804c, 0x804d, 0x804e, 0x804f, 0x8050,
            0x8051, 0x8052, 0x8053, 0x8054, 0x8055, 0x8056, 0x8057, 0x8058,
            0x8059, 0x805a, 0x805b, 0x805c, 0x805d, 0x805e, 0x805f, 0x8060,
            0x8061, 0x8062, 0x8063, 0x8064, 0x8065, 0x8066, 0x8067, 0x8068,
            0x8069, 0x806a, 0x806b, 0x806c, 0x806d, 0x806e, 0x806f, 0x8070,
            0x8071, 0x8072, 0x8073, 0x8074, 0x8075, 0x8076, 0x8077, 0x8078,
            0x8079, 0x807a, 0x807b, 0x807c, 0x807d, 0x807e, 0x807f, 0x8080,
            0x8081, 0x8082, 0x8083, 0x8084, 0x8085, 0x8086, 0x8087, 0x8088,
            0x8089, 0x808a, 0x808b, 0x808c, 0x808d, 0x808e, 0x808f, 0x8090,
            0x8091, 0x8092, 0x8093, 0x8094, 0x8095, 0x8096, 0x8097, 0x8098,
            0x8099, 0x809a, 0x809b, 0x809c, 0x809d, 0x809e, 0x809f, 0x80a0,
            0x80a1, 0x80a2, 0x80a3, 0x80a4, 0x80a5, 0x80a6, 0x80a7, 0x80a8,
            0x80a9, 0x80aa, 0x80ab, 0x80ac, 0x80ad, 0x80ae, 0x80af, 0x80b0,
            0x80b1, 0x80b2, 0x80b3
        };



        /// <summary>
        /// Developer-facing Japanese messages, one per position, read only by ToDebugString.
        /// Several texts repeat across positions; for example, the generic invalid-request message
        /// closes many groups. A debug string alone therefore does not identify which code
        /// occurred, while the number from ToDecimal does.
        /// </summary>
        static readonly string[] DEBUG_STRING_TBL =
        {
            "基本的な成功", "MASK値", "招待者への付与は回数制限オーバーで失敗",

            "致命的な失敗", "失敗（DBアクセスエラーなど無条件エラー）", "MySQLに接続できませんでした", "MySQLの構文エラー", "メンテナンス中です", "サービスが終了しています",
            "PHPのTemplateデータに接続できませんでした", "memcache接続エラー", "memcacheセッション取得エラー", "セッションエラー", "memcache更新エラー", "シークレットキー認証エラー", "memcache取得エラー",

            "APIバージョンが不正です", "OSの値が不正です", "その他バージョンが不正です", "リクエスト値が正常ではありません api_base 00", "リクエスト値が正常ではありません api_base 01", "リクエスト値が正常ではありません api_base 02",
            "リクエスト値が正常ではありません api_base 03", "リクエスト値が正常ではありません api_base 04", "リクエスト値が正常ではありません api_base 05", "リクエスト値が正常ではありません api_base 06", "リクエスト値が正常ではありません api_base 07", "リクエスト値が正常ではありません api_base 08",
            "リクエスト値が正常ではありません api_base 09", "リクエスト値が正常ではありません api_base 0a", "リクエスト値が正常ではありません api_base 0b", "リクエスト値が正常ではありません 専用POST 00", "リクエスト値が正常ではありません 専用POST 01", "リクエスト値が正常ではありません 専用POST 02", "リクエスト値が正常ではありません 専用POST 03",
            "リクエスト値が正常ではありません 専用POST 04", "リクエスト値が正常ではありません 専用POST 05", "リクエスト値が正常ではありません 専用POST 06", "リクエスト値が正常ではありません 専用POST 07", "リクエスト値が正常ではありません 専用POST 08", "リクエスト値が正常ではありません 専用POST 09", "リクエスト値が正常ではありません 専用POST 0a",
            "リクエスト値が正常ではありません 専用POST 0b", "リクエスト値が正常ではありません 専用POST 0c", "リクエスト値が正常ではありません 専用POST 0d", "リクエスト値が正常ではありません 専用POST 0e", "リクエスト値が正常ではありません 専用POST 0f", "リクエスト値が正常ではありません 専用POST 10", "リクエスト値が正常ではありません 専用POST 11", "リクエスト値が正常ではありません 専用POST 12", "リクエスト値が正常ではありません 専用POST 13",

            "アカウント作成失敗", "アカウント情報の取得失敗", "アカウント情報の更新失敗", "アカウント停止", "アカウント ログイン", "アカウント ログインが存在します", "アカウント変更 更新失敗",
            "アカウント変更処理 申請中です", "プレイヤーデータ引き継ぎによって破棄されている",

            "プレイヤー作成失敗", "プレイヤーデータの取得失敗", "プレイヤーデータの更新失敗", "すでに存在するので作成できない",
            "チケット持ちきれませんでした", "GP持ちきれませんでした", "GP足りません", "コイン持ちきれませんでした", "コイン足りません", "リクエストが不正", "そのプレイヤー名は既に使用されている",
            "データ引き継ぎ用のプレイヤー名、またはパスワードが違う", "応援ポイント足りません",

            "ログイン情報の取得失敗", "ログイン情報の更新失敗", "キャッシュのログイン日数が不正",

            "プレゼントの情報の枠追加失敗", "プレゼントの情報の取得失敗（期間切れ含む）", "プレゼントの情報の取得失敗（期間切れ含む）", "プレゼントタイプが不正", "リクエストが不正",

            "一日の送信回数制限", "アイテムの情報の枠追加失敗", "アイテムの情報の取得失敗", "アイテムの情報の更新失敗", "アイテムが使えるタイプと違いました。", "アイテムの使用制限数を超えています", "アイテムを使うことができませんでした", "持ちきれませんでした",

            "ショップ購入 そのアイテムは存在しません", "ショップ購入 非表示アイテムです", "ショップ購入 期間が過ぎている商品です", "ショップ購入 YCが足りません", "ショップ購入 更新失敗", "ショップ購入 購入制限にひっかかりました。",

            "リクエストが不正", "致命的エラー",

            "カード枠が一杯です", "売却できないカードを売却しようとしています", "カード情報の取得に失敗", "合成費用、転生費用が不足", "リクエストが不正",

            "デッキ情報の取得に失敗",

            "リクエストが不正", "ログインボーナス情報の取得に失敗",

            "ハント終了：獲得カードのインデクスが不正", "チケットが無い", "フリーハント既に実行済", "リクエストが不正", "ハント情報の取得に失敗",

            "リクエストが不正", "図鑑情報の取得に失敗",

            "リクエストが不正", "クエスト情報の取得に失敗", "受注処理：発生期間外", "受注処理：その他条件が不足", "報酬発行：既に発行済", "報酬発行：くりあしてねええ",

            "リクエストが不正", "ミッション情報の取得に失敗",

            "体力が足りない", "GPが足りない", "致命的エラー", "リクエストが不正",
            "コロシアム情報の取得に失敗", "開催中のイベントは無い", "集計中", "チケットが無い", "前回のイベントが終了してない", "対象となるイベントは無い", "リクエストが不正",

            "シリアルナンバー情報の取得に失敗", "開催中のイベントは無い", "シリアルナンバーが不正", "既に報酬発行済", "リクエストが不正",

            "致命的なエラー", "課金情報取得失敗", "既に課金処理終了済", "リクエストが不正",

            "致命的なエラー", "トレード枠が一杯", "一日5回のトレード制限", "そのユーザとは既にトレードが進行中", "そのユーザとのトレードは存在しないか、既に完了している", "トレード時間切れ", "リクエストが不正",

            "致命的なエラー", "一日30回のメッセージ制限", "そのメッセージは既に削除されている", "リクエストが不正",

            "致命的なエラー", "フレンド枠が一杯", "そのユーザとは既にフレンド", "そのユーザは既にやり取りが進行中", "そのユーザとのやり取りは存在しないか、既に破棄されている", "文字列に不適切な単語が含まれている", "検証失敗", "投稿失敗",

            "検証失敗", "投稿失敗", "リクエストが不正",

            "チーム枠追加エラー", "キャンペーン情報の取得に失敗", "開催中のイベントは無い", "このクエストは既に達成済", "このクエストは制限時間切れ", "前回のイベントが終了してない(サーバー専用エラー)", "対象となるイベントは無い(サーバー専用エラー)",
            "リクエストが不正",

            "ショップ情報の取得に失敗", "購入制限", "期間が過ぎている商品", "リクエストが不正",
            
            "アイコン情報の取得に失敗", "リクエストが不正",
            
            "招待コード情報の取得に失敗", "開催中のイベントは無い", "招待コードが不正", "既に報酬発行済", "リクエストが不正",
            
            "WebView情報の取得に失敗", "問い合わせコードが不正",
            "情報の取得に失敗", "キュー状態が不正", "コントローラは既に起動中", "コントローラは起動していない",
            "情報の取得に失敗", "キュー状態が不正", "コントローラは既に起動中", "コントローラは起動していない",
            
            "報酬発行回数制限", "期間限定ハント期間外",

            "致命的なエラー", "チケットが壊れている",

            "Ciper Informationが壊れている", "チケットが不正",
            
            "バッファ不足", "パスフレーズが不正",

            "Ciper Informationがバージョン違い", "シングルサインイン不正",
            
            "メダル足りません", "メダル持ちきれませんでした", 
            
            "コイン足りません(Vita用)", "再生可能な動画がありません", 
            
            "リクエストが不正", "致命的エラー", 
            
            "デッドマンギア枠が一杯です", "廃棄できないデッドマンギアです", "デッドマンギア情報の取得に失敗", 
            
            "強化費用が不足", 
            "強化キットが不足", 
            "使用できないデッドマンギアが素材に指定されています", 
            "デッドマンギアのレベルが最大です", 
            "使用できないデッドマンギアがベースに指定されています", 
            
            "ハント場のプレイ回数が上限に達した", "ハント再開の期限が切れた",

            "リクエストが不正",
            
            "マルチプレイ情報の取得に失敗", 
            
            "マルチプレイメンテナンス中", 
            "Photonサーバーがクローズした", 
            "ルームは参加人数MAX", 
            "ルームは作戦開始済み", 
            "ルームは解散済み", 
            "作戦は開催期間外",
            "弾薬不足", 
            "ステータスが不適切",
            "パスワードが不正",
            "ホストプレイヤーはフレンドではない",
            "作戦が開始されていない"
        };

        /// <summary>
        /// Localization keys, one per position. Most keys are "CONNECTION_ERROR_" followed by the
        /// lowercase hex of the code at the same position, e.g. position 5 holds 0x8100 and
        /// "CONNECTION_ERROR_8100". The positions that hold codes 0x8082 through 0x808c are
        /// different: they reuse "CONNECTION_ERROR_806e", "CONNECTION_ERROR_8070" or
        /// "CONNECTION_ERROR_8005". Those codes therefore show another code's localized text,
        /// although ToDescription still formats it with their own number.
        /// </summary>
        static readonly string[] LOCALIZE_KEY_TBL =
        {
            "CONNECTION_ERROR_1000", "CONNECTION_ERROR_f000", "CONNECTION_ERROR_1001",

            "CONNECTION_ERROR_8000", "CONNECTION_ERROR_8000", "CONNECTION_ERROR_8100", "CONNECTION_ERROR_8101", "CONNECTION_ERROR_8102", "CONNECTION_ERROR_8103", "CONNECTION_ERROR_8200", "CONNECTION_ERROR_8201",
            "CONNECTION_ERROR_8202", "CONNECTION_ERROR_8203", "CONNECTION_ERROR_8204", "CONNECTION_ERROR_8205", "CONNECTION_ERROR_8206", "CONNECTION_ERROR_8300", "CONNECTION_ERROR_8301", "CONNECTION_ERROR_8302",

            "CONNECTION_ERROR_8f00", "CONNECTION_ERROR_8f01", "CONNECTION_ERROR_8f02", "CONNECTION_ERROR_8f03", "CONNECTION_ERROR_8f04", "CONNECTION_ERROR_8f05", "CONNECTION_ERROR_8f06", "CONNECTION_ERROR_8f07",
            "CONNECTION_ERROR_8f08", "CONNECTION_ERROR_8f09", "CONNECTION_ERROR_8f0a", "CONNECTION_ERROR_8f0b", "CONNECTION_ERROR_8f0c", "CONNECTION_ERROR_8f0d", "CONNECTION_ERROR_8f0e", "CONNECTION_ERROR_8f0f",
            "CONNECTION_ERROR_8f10", "CONNECTION_ERROR_8f11", "CONNECTION_ERROR_8f12", "CONNECTION_ERROR_8f13", "CONNECTION_ERROR_8f14", "CONNECTION_ERROR_8f15", "CONNECTION_ERROR_8f16", "CONNECTION_ERROR_8f17",
            "CONNECTION_ERROR_8f18", "CONNECTION_ERROR_8f19", "CONNECTION_ERROR_8f1a", "CONNECTION_ERROR_8f1b", "CONNECTION_ERROR_8f1c", "CONNECTION_ERROR_8f1d", "CONNECTION_ERROR_8f1e", "CONNECTION_ERROR_8f1f",

            "CONNECTION_ERROR_8001", "CONNECTION_ERROR_8002", "CONNECTION_ERROR_8003", "CONNECTION_ERROR_8004", "CONNECTION_ERROR_8005", "CONNECTION_ERROR_8006", "CONNECTION_ERROR_8007", "CONNECTION_ERROR_8008",
            "CONNECTION_ERROR_8009", "CONNECTION_ERROR_800a", "CONNECTION_ERROR_800b", "CONNECTION_ERROR_800c", "CONNECTION_ERROR_800d", "CONNECTION_ERROR_800e", "CONNECTION_ERROR_800f", "CONNECTION_ERROR_8010",
            "CONNECTION_ERROR_8011", "CONNECTION_ERROR_8012", "CONNECTION_ERROR_8013", "CONNECTION_ERROR_8014", "CONNECTION_ERROR_8015", "CONNECTION_ERROR_8016", "CONNECTION_ERROR_8017", "CONNECTION_ERROR_8018",
            "CONNECTION_ERROR_8019", "CONNECTION_ERROR_801a", "CONNECTION_ERROR_801b", "CONNECTION_ERROR_801c", "CONNECTION_ERROR_801d", "CONNECTION_ERROR_801e", "CONNECTION_ERROR_801f", "CONNECTION_ERROR_8020",
            "CONNECTION_ERROR_8021", "CONNECTION_ERROR_8022", "CONNECTION_ERROR_8023", "CONNECTION_ERROR_8024", "CONNECTION_ERROR_8025", "CONNECTION_ERROR_8026", "CONNECTION_ERROR_8027", "CONNECTION_ERROR_8028",
            "CONNECTION_ERROR_8029", "CONNECTION_ERROR_802a", "CONNECTION_ERROR_802b", "CONNECTION_ERROR_802c", "CONNECTION_ERROR_802d", "CONNECTION_ERROR_802e", "CONNECTION_ERROR_802f", "CONNECTION_ERROR_8030",
            "CONNECTION_ERROR_8031", "CONNECTION_ERROR_8032", "CONNECTION_ERROR_8033", "CONNECTION_ERROR_8034", "CONNECTION_ERROR_8035", "CONNECTION_ERROR_8036", "CONNECTION_ERROR_8037", "CONNECTION_ERROR_8038",
            "CONNECTION_ERROR_8039", "CONNECTION_ERROR_803a", "CONNECTION_ERROR_803b", "CONNECTION_ERROR_803c", "CONNECTION_ERROR_803d", "CONNECTION_ERROR_803e", "CONNECTION_ERROR_803f", "CONNECTION_ERROR_8040",
            "CONNECTION_ERROR_8041", "CONNECTION_ERROR_8042", "CONNECTION_ERROR_8043", "CONNECTION_ERROR_8044", "CONNECTION_ERROR_8045", "CONNECTION_ERROR_8046", "CONNECTION_ERROR_8047", "CONNECTION_ERROR_8048",
            "CONNECTION_ERROR_8049", "CONNECTION_ERROR_804a", "CONNECTION_ERROR_804b", "CONNECTION_ERROR_804c", "CONNECTION_ERROR_804d", "CONNECTION_ERROR_804e", "CONNECTION_ERROR_804f", "CONNECTION_ERROR_8050",
            "CONNECTION_ERROR_8051", "CONNECTION_ERROR_8052", "CONNECTION_ERROR_8053", "CONNECTION_ERROR_8054", "CONNECTION_ERROR_8055", "CONNECTION_ERROR_8056", "CONNECTION_ERROR_8057", "CONNECTION_ERROR_8058",
            "CONNECTION_ERROR_8059", "CONNECTION_ERROR_805a", "CONNECTION_ERROR_805b", "CONNECTION_ERROR_805c", "CONNECTION_ERROR_805d", "CONNECTION_ERROR_805e", "CONNECTION_ERROR_805f", "CONNECTION_ERROR_8060",
            "CONNECTION_ERROR_8061", "CONNECTION_ERROR_8062", "CONNECTION_ERROR_8063", "CONNECTION_ERROR_8064", "CONNECTION_ERROR_8065", "CONNECTION_ERROR_8066", "CONNECTION_ERROR_8067", "CONNECTION_ERROR_8068",
            "CONNECTION_ERROR_8069", "CONNECTION_ERROR_806a", "CONNECTION_ERROR_806b", "CONNECTION_ERROR_806c", "CONNECTION_ERROR_806d", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806f", "CONNECTION_ERROR_8070",
            "CONNECTION_ERROR_8071", "CONNECTION_ERROR_8072", "CONNECTION_ERROR_8073", "CONNECTION_ERROR_8074", "CONNECTION_ERROR_8075", "CONNECTION_ERROR_8076", "CONNECTION_ERROR_8077", "CONNECTION_ERROR_8078",
            "CONNECTION_ERROR_8079", "CONNECTION_ERROR_807a", "CONNECTION_ERROR_807b", "CONNECTION_ERROR_807c", "CONNECTION_ERROR_807d", "CONNECTION_ERROR_807e", "CONNECTION_ERROR_807f", "CONNECTION_ERROR_8080",
            "CONNECTION_ERROR_8081", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_8070", "CONNECTION_ERROR_8005", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806e",
            "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_806e", "CONNECTION_ERROR_808d", "CONNECTION_ERROR_808e", "CONNECTION_ERROR_808f", "CONNECTION_ERROR_8090",
            "CONNECTION_ERROR_8091", "CONNECTION_ERROR_8092", "CONNECTION_ERROR_8093", "CONNECTION_ERROR_8094", "CONNECTION_ERROR_8095", "CONNECTION_ERROR_8096", "CONNECTION_ERROR_8097", "CONNECTION_ERROR_8098",
            "CONNECTION_ERROR_8099", "CONNECTION_ERROR_809a", "CONNECTION_ERROR_809b", "CONNECTION_ERROR_809c", "CONNECTION_ERROR_809d", "CONNECTION_ERROR_809e", "CONNECTION_ERROR_809f", "CONNECTION_ERROR_80a0",
            "CONNECTION_ERROR_80a1", "CONNECTION_ERROR_80a2", "CONNECTION_ERROR_80a3", "CONNECTION_ERROR_80a4", "CONNECTION_ERROR_80a5", "CONNECTION_ERROR_80a6", "CONNECTION_ERROR_80a7", "CONNECTION_ERROR_80a8",
            "CONNECTION_ERROR_80a9", "CONNECTION_ERROR_80aa", "CONNECTION_ERROR_80ab", "CONNECTION_ERROR_80ac", "CONNECTION_ERROR_80ad", "CONNECTION_ERROR_80ae", "CONNECTION_ERROR_80af", "CONNECTION_ERROR_80b0",
            "CONNECTION_ERROR_80b1", "CONNECTION_ERROR_80b2", "CONNECTION_ERROR_80b3"
        };

        /// <summary>
        /// ServerDefine value per position, returned by ToRecoverType. Nearly every entry is
        /// ACCOUNT_STATUS_TRANSFER or ACCOUNT_STATUS_DENIED. There are two exceptions. Positions 7
        /// and 8 (codes 0x8102 and 0x8103) hold DLG_MAINTENANCE. Positions 11 and 12 (codes 0x8202
        /// and 0x8203) hold NODLG_BOOT. The first three positions and the final group of entries
        /// are all ACCOUNT_STATUS_DENIED.
        /// </summary>
        static readonly ServerDefine[] TYPE_TBL =
        {
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED,

            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.DLG_MAINTENANCE, ServerDefine.DLG_MAINTENANCE, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.NODLG_BOOT, ServerDefine.NODLG_BOOT, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,

            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,

            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_TRANSFER, ServerDefine.ACCOUNT_STATUS_TRANSFER,
            
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED,
            ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED, ServerDefine.ACCOUNT_STATUS_DENIED
        };

        /// <summary>
        /// Returns the numeric code stored at the enum's position as a plain uint. It shows up in
        /// decimal only because default number formatting is decimal, e.g. the code 0x8101 prints
        /// as 33025.
        /// </summary>
        public static uint ToDecimal(this ServerResultCode e)
        {
            return HEX_CODE_TBL[(int)e];
        }
        /// <summary>
        /// Reads the ServerDefine value at the enum's position in TYPE_TBL. For example, position 0
        /// (code 0x1000) gives ACCOUNT_STATUS_DENIED and position 11 (code 0x8202) gives
        /// NODLG_BOOT.
        /// </summary>
        public static ServerDefine ToRecoverType(this ServerResultCode e)
        {
            return TYPE_TBL[(int)e];
        }

        /// <summary>
        /// Produces log text by putting the literal prefix "debug:" before the table entry. No
        /// localization step is involved, so the output is always the Japanese text exactly as
        /// stored, whatever language Localization is set to.
        /// </summary>
        public static string ToDebugString(this ServerResultCode e)
        {
            return "debug:" + DEBUG_STRING_TBL[(int)e];
        }

        /// <summary>
        /// Builds the user-facing message in two steps. First it resolves this position's key
        /// through Localization.instance. Then it uses the returned text as the format string for
        /// string.Format, with the numeric code as argument 0. A localized text containing "{0}"
        /// gets the code in decimal, e.g. "{0}" with code 0x8101 becomes "33025", while "{0:X}"
        /// would give "8101". Text without placeholders comes back unchanged. Braces that do not
        /// form a valid format item, or an item such as "{1}", make string.Format throw
        /// FormatException.
        /// </summary>
        public static string ToDescription(this ServerResultCode e)
        {
            // Both lookups index different tables with the same position, so LOCALIZE_KEY_TBL and
            // HEX_CODE_TBL must each have an entry at that index. The uint from ToDecimal is boxed
            // into the params argument array, and a null format string from Get would make
            // string.Format throw ArgumentNullException.
            return string.Format(Localization.instance.Get(LOCALIZE_KEY_TBL[(int)e]), e.ToDecimal());
        }
        /// <summary>
        /// Returns the raw key without resolving it through Localization, so for codes 0x8082
        /// through 0x808c it yields the borrowed key of another code. Being private, it can be
        /// called only from inside this class.
        /// </summary>
        private static string ToDescriptionKey(this ServerResultCode e)
        {
            return LOCALIZE_KEY_TBL[(int)e];
        }

        /// <summary>
        /// Converts a code received from the server into the enum with a linear search of
        /// HEX_CODE_TBL, so the cost grows with the table's length. The position found is cast
        /// straight to ServerResultCode. That cast gives the right member only while the enum's
        /// underlying values run 0, 1, 2 and so on in the same order as the tables.
        /// </summary>
        public static ServerResultCode ToResult(int res)
        {
            // Each stored uint is cast to int before comparing. Every table value is below
            // 0x10000, so the cast keeps it intact, and a negative res can never match. FindIndex
            // stops at the first hit, so res = 0x8000 (32768) yields position 3, never 4.
            var index = Array.FindIndex(ZALDENEX.Net.ServerResultCodeHelper.HEX_CODE_TBL, (i) => (int)i == res);
            // A code not in the table makes FindIndex return -1, e.g. res = 0x1234. It then falls
            // back to RESULT_ERROR_HIGHT_PRIORITY instead of throwing, so the returned value alone
            // does not show whether res was found.
            return index >= 0 ? (ServerResultCode)index : ServerResultCode.RESULT_ERROR_HIGHT_PRIORITY;
        }
    }
}
