namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_bonus_coin_android (ParamName.Tm_bonus_coin_android). The file unpacks to an array of rows, each one a
	/// Tm_bonus_coin_android_list array.
	/// </summary>
	public class Tm_bonus_coin_android : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_bonus_coin_android_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_bonus_coin_android_list>(obj);
		}
	}
}
