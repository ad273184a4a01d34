namespace ZALDENEX.Net
{
	/// <summary>
	/// [logincampaign]
	/// ログインキャンペーン報酬を取得する
	/// </summary>
	public class ReqApiLogincampaignGain : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiLogincampaignGain()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			// No parameters beyond the base, so the base data alone identifies the request.
			get { return "logincampaign_gain"; }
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
