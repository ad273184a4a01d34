/*
 * Declares the "player_get_sync" request with no fields of its own; IsSync is false.
 */
namespace ZALDENEX.Net
{
	// 要求：プレイヤー情報 同期取得
	public class ReqApiPlayerGetSync : ReqApiBase
	{
		public ReqApiPlayerGetSync()
			: base()
		{
		}

		public override string ApiName { get { return "player_get_sync"; } }
		public override bool IsSync { get { return false; } }

	}
}
