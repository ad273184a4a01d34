namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_logincampaign_bonus (ParamName.Tm_logincampaign_bonus). The file unpacks to an array of rows, each one a
	/// Tm_logincampaign_bonus_list array.
	/// </summary>
	public class Tm_logincampaign_bonus : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_logincampaign_bonus_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_logincampaign_bonus_list>(obj);
		}
	}
}
