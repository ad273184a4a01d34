namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_casino_drum (ParamName.Tm_casino_drum). The file unpacks to an array of rows, each one a
	/// Tm_casino_drum_list array.
	/// </summary>
	public class Tm_casino_drum : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_casino_drum_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_casino_drum_list>(obj);
		}
	}
}
