namespace ZALDENEX
{
	/// <summary>
	/// Clients version.
	/// </summary>
	public static class ClientVersion
	{
		/// <summary>
		/// クライアントバージョン
		/// </summary>
		public static readonly uint[] CurrentVersion = new uint[]
		{
			10020001u, 10030002u
		};

		/// <summary>
		/// iOS最新版のバージョン
		/// </summary>
		public static readonly uint[] iOSVersion = new uint[2];

		/// <summary>
		/// Android最新版のバージョン
		/// </summary>
		public static readonly uint[] AndroidVersion = new uint[2];
	}
}
