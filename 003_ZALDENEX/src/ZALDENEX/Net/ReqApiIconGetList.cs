namespace ZALDENEX.Net
{
	/// <summary>
	/// [icon]
	/// アイコンの一覧取得
	/// </summary>
	public class ReqApiIconGetList : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiIconGetList()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			// No parameters of its own, so only the base fields are sent.
			get { return "icon_get_list"; }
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
