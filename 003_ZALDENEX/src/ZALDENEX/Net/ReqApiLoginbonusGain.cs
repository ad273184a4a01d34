namespace ZALDENEX.Net
{
	/// <summary>
	/// [loginbonus]
	/// ログインボーナス取得
	/// </summary>
	public class ReqApiLoginbonusGain : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiLoginbonusGain()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			// No parameters beyond the base, so only the base data is sent.
			get { return "loginbonus_gain"; }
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
