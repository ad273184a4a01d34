namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_wave_patern (ParamName.Tm_multiplay_wave_patern). The file unpacks to an array of rows, each one a
	/// Tm_multiplay_wave_patern_list array.
	/// </summary>
	public class Tm_multiplay_wave_patern : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_multiplay_wave_patern_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_multiplay_wave_patern_list>(obj);
		}
	}
}
