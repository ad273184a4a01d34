/*
 * Declares the "multiplay_token_generate" request, which adds no fields and sends with IsSync
 * false.
 */
namespace ZALDENEX.Net
{
	// 要求：マルチプレイように自分のCryptTokenを生成
	public class ReqApiMultiplayTokenGenerate : ReqApiBase
	{
		public ReqApiMultiplayTokenGenerate()
			: base()
		{
		}

		public override string ApiName { get { return "multiplay_token_generate"; } }
		public override bool IsSync { get { return false; } }

	}
}
