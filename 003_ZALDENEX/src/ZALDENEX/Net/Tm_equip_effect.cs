namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_equip_effect (ParamName.Tm_equip_effect). The file unpacks to an array of rows, each one a
	/// Tm_equip_effect_list array.
	/// </summary>
	public class Tm_equip_effect : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_equip_effect_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_equip_effect_list>(obj);
		}
	}
}
