using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// バージョン情報の1行.
	/// Columns of the row array, by index: 0 app (int), 1 android_store_url (string), then from
	/// 2 one version (int) per VersionType in the enum's order (2 param_game ... 16 media_movie).
	/// </summary>
	public class Tm_version_list_list : IMsgPack
	{
		// バージョンの先頭カラム
		private const int VERSION_COLUMN = 2;

		public int app;
		public string android_store_url;
		private int[] m_versions;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			app = Convert.ToInt32(obj[0]);
			android_store_url = Encoding.UTF8.GetString(obj[1] as byte[]);
			m_versions = new int[obj.Length - VERSION_COLUMN];
			for (int i = 0; i < m_versions.Length; ++i)
			{
				m_versions[i] = Convert.ToInt32(obj[VERSION_COLUMN + i]);
			}
		}

		/// <summary>
		/// 指定種別のバージョン.
		/// </summary>
		public int GetVersion(VersionType type)
		{
			return m_versions[(int)type];
		}
	}
}
