using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// バージョン情報ファイル (/data/common/version.dat). The file unpacks to an array of rows,
	/// each one a Tm_version_list_list array, one row per client version.
	/// </summary>
	public class Tm_version_list : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_version_list_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_version_list_list>(obj);
		}

		/// <summary>
		/// The row of this client: the one whose app is the client version of the boot server,
		/// or null when the list has none (the app must then be updated).
		/// </summary>
		public Tm_version_list_list GetData()
		{
			int app = (int)ZALDENEXServerHelper.ClientVersions(ZALDENEXNetManager.SharedInstance.BootAccessServer);
			return Array.Find(items, i => i.app == app);
		}
	}
}
