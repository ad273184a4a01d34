/*
 * Declares the "player_transfer_finish" request, which adds no fields and sends only what the base
 * class supplies.
 */
namespace ZALDENEX.Net
{
	// 要求：プレイヤー情報データの引き継ぎ確定
	public class ReqApiPlayerTransferFinish : ReqApiBase
	{
		public ReqApiPlayerTransferFinish()
			: base()
		{
		}

		public override string ApiName { get { return "player_transfer_finish"; } }
		public override bool IsSync { get { return false; } }

	}
}
