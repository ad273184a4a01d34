namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_tier_text (ParamName.Tm_colosseum_tier_text). The file unpacks to an array of rows, each one a
	/// Tm_colosseum_tier_text_list array.
	/// </summary>
	public class Tm_colosseum_tier_text : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_colosseum_tier_text_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_tier_text_list>(obj);
		}
	}
}
