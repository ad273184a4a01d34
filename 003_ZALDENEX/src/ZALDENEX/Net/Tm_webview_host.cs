namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_webview_host (ParamName.Tm_webview_host). The file unpacks to an array of rows, each one a
	/// Tm_webview_host_list array.
	/// </summary>
	public class Tm_webview_host : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_webview_host_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_webview_host_list>(obj);
		}
	}
}
