using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_webview_host の1行.
	/// Columns of the row array, by index: 0 host (string).
	/// </summary>
	public class Tm_webview_host_list : IMsgPack
	{
		public string host;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			host = Encoding.UTF8.GetString(obj[0] as byte[]);
		}
	}
}
