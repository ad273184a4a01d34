namespace ZALDENEX.Net
{
	/// <summary>
	/// [medal]
	/// メダル交換リストを取得する
	/// </summary>
	public class ReqApiMedalGetMedalShopList : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMedalGetMedalShopList()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			// No parameters beyond the base, so the base serialization is used unchanged.
			get { return "medal_get_medal_shop_list"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
	}
}
