namespace ElbeRix.Unity.Net
{
	/// <summary>
	/// Queue priority of each download type for MCNetManager: a higher value starts first.
	/// Server API requests come before version/info lists, which come before bulk data.
	/// </summary>
	public static class MCDownloadDataTypeExtension
	{
		/// <summary>Priority of server API requests.</summary>
		public const int PRIORITY_REQUEST = 100;
		/// <summary>Priority of version lists and other small info files.</summary>
		public const int PRIORITY_INFO = 50;
		/// <summary>Priority of pack data, asset bundles and raw files.</summary>
		public const int PRIORITY_DATA = 10;
		/// <summary>Priority of anything else (banners and the like).</summary>
		public const int PRIORITY_OTHER = 0;

		/// <summary>
		/// Returns the queue priority of the type.
		/// </summary>
		public static int GetNetPriority(this MCDownloadDataType type)
		{
			switch (type)
			{
				case MCDownloadDataType.NetCommand:
				case MCDownloadDataType.REQUEST:
					return PRIORITY_REQUEST;
				case MCDownloadDataType.INFO:
				case MCDownloadDataType.Info:
				case MCDownloadDataType.AttributeVersionList:
				case MCDownloadDataType.JsonFile:
					return PRIORITY_INFO;
				case MCDownloadDataType.Binary:
				case MCDownloadDataType.BINARY:
				case MCDownloadDataType.AssetBundle:
				case MCDownloadDataType.ImgFile:
				case MCDownloadDataType.RAW:
				case MCDownloadDataType.Data:
				case MCDownloadDataType.ItemIconPack:
					return PRIORITY_DATA;
				default:
					return PRIORITY_OTHER;
			}
		}
	}
}
