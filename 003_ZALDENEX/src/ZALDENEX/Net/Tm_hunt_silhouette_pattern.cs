namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_silhouette_pattern (ParamName.Tm_hunt_silhouette_pattern). The file unpacks to an array of rows, each one a
	/// Tm_hunt_silhouette_pattern_list array.
	/// </summary>
	public class Tm_hunt_silhouette_pattern : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_hunt_silhouette_pattern_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_silhouette_pattern_list>(obj);
		}
	}
}
