namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_quest_text (ParamName.Tm_campaign_quest_text). The file unpacks to an array of rows, each one a
	/// Tm_campaign_quest_text_list array.
	/// </summary>
	public class Tm_campaign_quest_text : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_campaign_quest_text_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_campaign_quest_text_list>(obj);
		}
	}
}
