namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_cheer_gacha (ParamName.Tm_cheer_gacha). The file unpacks to an array of rows, each one a
	/// Tm_cheer_gacha_list array.
	/// </summary>
	public class Tm_cheer_gacha : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_cheer_gacha_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_cheer_gacha_list>(obj);
		}
	}
}
