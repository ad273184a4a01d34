namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_extension_effect (ParamName.Tm_hunt_extension_effect). The file unpacks to an array of rows, each one a
	/// Tm_hunt_extension_effect_list array.
	/// </summary>
	public class Tm_hunt_extension_effect : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_hunt_extension_effect_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_extension_effect_list>(obj);
		}
	}
}
