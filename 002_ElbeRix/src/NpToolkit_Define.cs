/// <summary>
/// Holds only console error codes. The enum is backed by uint because every code has its top bit
/// set, for example 0x80020401 is above int.MaxValue. Codes are grouped by prefix: 0x800204xx for
/// the common dialog, 0x80100Cxx for the network check dialog, 0x80550Fxx for the commerce client
/// and 0x805510xx for commerce server replies. The numbering has gaps, so a code that is not listed
/// still casts to the enum, but ToString then returns the number instead of a name.
/// </summary>
public class NpToolkit_Define
{
	#region Error Codes
	/// <summary>
	/// エラーコードを表す定数です
	/// </summary>
	public enum SCEErrCode : uint
	{
		/// <summary>
		/// 表示しようとしたダイアログが、
		/// すでに別のダイアログで使用されています
		/// dialog-util終了後もOS側の処理のため
		/// しばらくの間status値はRUNNINGのままになり、
		/// このエラーが返される場合がありますので、
		/// 必要に応じてリトライしてください
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_BUSY                     = 0x80020401,

		/// <summary>
		///  引数 param の値が NULL です
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_NULL                     = 0x80020402,

		/// <summary>
		///  引数 param の値が不正な値です
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_INVALID_ARGUMENT         = 0x80020403,

		/// <summary>
		///  共通ダイアログが表示中ではありません
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_NOT_RUNNING              = 0x80020404,


		/// <summary>
		///  共通ダイアログの処理が完了していない状態で
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_NOT_FINISHED             = 0x80020410,

		/// <summary>
		///  引数 dialogMode の値が
		/// ダイアログ初期化関数で指定されているモードと不整合
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_NOT_IN_USE               = 0x80020411,

		/// <summary>
		///  共通インフォバーの設定が範囲外
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_INVALID_INFOBAR_PARAM    = 0x80020433,

		/// <summary>
		///  共通インフォバーの背景の色の指定が不正
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_INVALID_BG_COLOR         = 0x80020434,

		/// <summary>
		///  内部不正エラー
		/// 対処：共通ダイアログの初期化・終了
		/// </summary>
		SCE_COMMON_DIALOG_ERROR_UNEXPECTED_FATAL         = 0x8002047F,

		/// <summary>
		///  SceNetCheckDialogParamのメンバーに不正な値が指定されています
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_PARAM                  = 0x80100C01,

		/// <summary>
		///  SceNetCheckDialogのmodeメンバーに不正な値が指定されています
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_INVALID_MODE           = 0x80100C02,

		/// <summary>
		///  libhttp使用時にhttppoolのサイズが足りない場合
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_LACK_OF_LIBHTTP_POOL_SIZE = 0x80100C03,

		/// <summary>
		///  libssl使用時にsslpoolのサイズが足りない場合
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_LACK_OF_LIBSSL_POOL_SIZE = 0x80100C04,

		/// <summary>
		///  アプリケーションに対して最新のパッチ
		/// リソースが存在するにも関わらず本ダイアログを終了した場合
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_LATEST_PATCH_PKG_EXIST = 0x80100C05,

		/// <summary>
		///  ネットワーク接続必須サービスを利用できないためシステムソフトウェアがサインアウトを実行したが、
		/// そのときのサインアウトに成功していない可能性があるため、
		/// 続行不可能な状態として通知。
		/// （NetCheck用サインアウト検出フローのみ使用。
		/// 通常はシステムソフトウェアのサインアウト開始を
		/// 受けてアプリケーション側が実行する。）
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_SIGN_OUT               = 0x80100C06,

		/// <summary>
		///  本パラメータを指定しない、総IBSS数が0、周辺にIBSSが無い場合
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_INVALID_PSPADHOC_PARAM = 0x80100C07,

		/// <summary>
		///  タイムアウト値が範囲外である場合
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_INVALID_TIMEOUT_PARAM  = 0x80100C08,

		/// <summary>
		///  対象年齢によるアクセス制限がアカウントにかかった場合
		/// </summary>
		SCE_NETCHECK_DIALOG_ERROR_PSN_AGE_RESTRICTION    = 0x80100C09,





		/// <summary>
		///  通信モジュールの初期化が完了していない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_NOT_INITIALIZED 					= 0x80550F01,

		/// <summary>
		///  通信モジュールの初期化済み
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_ALREADY_INITIALIZED 				= 0x80550F02,

		/// <summary>
		///  関数の引数が不正
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_INVALID_ARGUMENT 				= 0x80550F03,

		/// <summary>
		///  指定したネットワークのバージョンがサーバサイドでサポートしていない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_UNSUPPORTED_VERSION 				= 0x80550F04,

		/// <summary>
		///  作成できるコンテキスト数の上限に達している
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_CTX_MAX 							= 0x80550F05,

		/// <summary>
		///  指定した index が有効な範囲ではない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_INVALID_INDEX 					= 0x80550F06,

		/// <summary>
		///  指定した skuId が数値ではない、長さが正しくないなど
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_INVALID_SKUID 					= 0x80550F07,

		/// <summary>
		///  指定した skuId が 0 件、 1001 件以上
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_INVALID_SKU_NUM 					= 0x80550F08,


		/// <summary>
		///  メモリが確保できない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_OUT_OF_MEMORY 					= 0x80550F0B,

		/// <summary>
		///  指定したコンテキストが存在しない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_CTX_NOT_FOUND 					= 0x80550F0C,

		/// <summary>
		///  ライブラリで管理しているコンテキスト ID が無効になった
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_CTXID_NOT_AVAILABLE				= 0x80550F0D,

		/// <summary>
		///  指定したリクエストが存在しない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_REQ_NOT_FOUND 					= 0x80550F0E,

		/// <summary>
		///  ライブラリで管理しているリクエスト ID が無効になった
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_REQID_NOT_AVAILABLE 				= 0x80550F0F,

		/// <summary>
		///  コンテキストが中断させられた 
		/// 各API内の Abort については処理済みなので省略
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_ABORTED 							= 0x80550F10,

		/// <summary>
		///  レスポンスを格納するバッファの容量が小さすぎたため、
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_RESPONSE_BUF_TOO_SMALL 			= 0x80550F12,

		/// <summary>
		///  クライアントがサーバから指定したデータサイズ分を受信できていない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_COULD_NOT_RECV_WHOLE_RESPONSE_DATA = 0x80550F13,

		/// <summary>
		///  レスポンスのサイズがライブラリで定義した最大値を超えている、フォーマットが不正など
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_INVALID_RESULT_DATA 				= 0x80550F14,

		/// <summary>
		///  サーバとのやり取り中に不明なエラーが発生した
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_UNKNOWN 							= 0x80550F15,

		/// <summary>
		///  サーバがメンテナンス中のときに返す
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_SERVER_MAINTENANCE 				= 0x80550F16,

		/// <summary>
		///  サーバがその他のエラーを返してきたときに返す
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_SERVER_UNKNOWN 					= 0x80550F17,

		/// <summary>
		///  内部で使用している各バッファが、レスポンスのデータサイズ分だけ確保できない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_INSUFFICIENT_BUF_SIZE 			= 0x80550F18,

		/// <summary>
		///  同時に発行できるリクエストの最大数を超えた
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_REQ_MAX 							= 0x80550F19,

		/// <summary>
		///  対象となる httppool のサイズが小さい
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_HTTP_POOL_TOO_SHORT 				= 0x80550F70,

		/// <summary>
		///  対象となる sslpool のサイズが小さい
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_SSL_POOL_TOO_SHORT 				= 0x80550F71,

		/// <summary>
		///  サインインしていない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_NOT_SIGNIN 						= 0x80550F72,

		/// <summary>
		///  データが見つからない
		/// </summary>
		SCE_NP_COMMERCE2_ERROR_DATA_NOT_FOUND 					= 0x80550F87,

		/// <summary>
		///  バッファサイズを超えていたか、通信中にバッファを消してしまったか
		/// </summary>
		SCE_NP_COMMERCE2_SM_ERROR_BUF_TOO_SMALL 				= 0x80550FC1,

		/// <summary>
		///  サーバから送られたデータが不正なものかった
		/// </summary>
		SCE_NP_COMMERCE2_SC_ERROR_INVALID_RESPONSE 				= 0x80550FE1,


		// SERVER_ERROR

		/// <summary>
		///  無効な/必須パラメータ
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_BAD_REQUEST 				= 0x80551001,

		/// <summary>
		///  サーバードメイン/サービス未定義
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_UNKNOWN_ERROR 			= 0x80551002,

		/// <summary>
		///  セッションが切断されている
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_SESSION_EXPIRED 			= 0x80551005,

		/// <summary>
		///  アクセス制限
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_ACCESS_PERMISSION_DENIED 	= 0x80551007,

		/// <summary>
		///  指定した cat に応じたカテゴリが存在しない
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_NO_SUCH_CATEGORY 			= 0x80551010,

		/// <summary>
		///  指定した skus に応じたプロダクトが存在しない
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_NO_SUCH_PRODUCT 			= 0x80551011,

		/// <summary>
		///  ユーザーカントリー、ペアレンタルコントロールレベルに合致しません
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_NOT_ELIGIBILITY 			= 0x80551013,


		/// <summary>
		///  指定した skus が期限切れ
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_INVALID_SKU 				= 0x8055101A,

		/// <summary>
		///  アカウント凍結( psn )
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_ACCOUNT_SUSPENDED1 		= 0x8055101B,

		/// <summary>
		///  アカウント凍結( su )
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_ACCOUNT_SUSPENDED2 		= 0x8055101C,

		/// <summary>
		///  購入制限に引っかかった
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_OVER_SPENDING_LIMIT 		= 0x80551020,

		/// <summary>
		///  購入に使用した bitpoint が無効なものだった
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_INVALID_VOUCHER 			= 0x8055102F,

		/// <summary>
		///  購入に使用した bitpoint が使用後のもの
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_VOUCHER_ALREADY_CONSUMED 	= 0x80551030,

		/// <summary>
		///  年齢制限によって表示・購入が出来ない
		/// </summary>
		SCE_NP_COMMERCE2_SERVER_ERROR_EXCEEDS_AGE_LIMIT_IN_BROWSING = 0x80551039,
	}
	#endregion
}
