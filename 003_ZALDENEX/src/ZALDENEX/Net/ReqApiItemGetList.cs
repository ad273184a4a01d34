namespace ZALDENEX.Net
{
	/// <summary>
	/// [item]
	/// ユーザが所有する消費タイプのアイテム一覧を取得する
	/// </summary>
	public class ReqApiItemGetList : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiItemGetList()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			// No parameters beyond the base, so the base serialization is used unchanged.
			get { return "item_get_list"; }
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
