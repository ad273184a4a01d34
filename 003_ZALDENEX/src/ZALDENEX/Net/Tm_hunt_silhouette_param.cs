namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_silhouette_param (ParamName.Tm_hunt_silhouette_param). The file unpacks to an array of rows, each one a
	/// Tm_hunt_silhouette_param_list array.
	/// </summary>
	public class Tm_hunt_silhouette_param : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_hunt_silhouette_param_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_silhouette_param_list>(obj);
		}
	}
}
