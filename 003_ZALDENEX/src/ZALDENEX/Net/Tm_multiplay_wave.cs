namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_wave (ParamName.Tm_multiplay_wave). The file unpacks to an array of rows, each one a
	/// Tm_multiplay_wave_list array.
	/// </summary>
	public class Tm_multiplay_wave : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_multiplay_wave_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_multiplay_wave_list>(obj);
		}
	}
}
