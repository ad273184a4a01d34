/*
 * Declares the "recent_get_list" request, adding no fields and sending with IsSync false.
 */
namespace ZALDENEX.Net
{
	// 要求：最近取得リスト
	public class ReqApiRecentGetList : ReqApiBase
	{
		public ReqApiRecentGetList()
			: base()
		{
		}

		public override string ApiName { get { return "recent_get_list"; } }
		public override bool IsSync { get { return false; } }

	}
}
