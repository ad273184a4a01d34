namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_ngword_text (ParamName.Tm_ngword_text). The file unpacks to an array of rows, each one a
	/// Tm_ngword_text_list array.
	/// </summary>
	public class Tm_ngword_text : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_ngword_text_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_ngword_text_list>(obj);
		}
	}
}
