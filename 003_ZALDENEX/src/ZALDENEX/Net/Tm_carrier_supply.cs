namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_carrier_supply (ParamName.Tm_carrier_supply). The file unpacks to an array of rows, each one a
	/// Tm_carrier_supply_list array.
	/// </summary>
	public class Tm_carrier_supply : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_carrier_supply_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_carrier_supply_list>(obj);
		}
	}
}
