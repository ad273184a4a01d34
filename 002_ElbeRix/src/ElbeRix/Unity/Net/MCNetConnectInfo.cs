using System;

namespace ElbeRix.Unity.Net
{
	/// <summary>
	/// One queued HTTP access for MCNetManager: where to go, how urgent it is, which group it
	/// belongs to (Tag, DataType) and whom to call when it ends. A plain GET by default;
	/// subclasses turn it into a POST by overriding IsPost and GetPostData.
	/// </summary>
	public class MCNetConnectInfo
	{
		public MCNetConnectInfo()
		{
			this.Url = string.Empty;
			this.Tag = string.Empty;
			this.DataType = string.Empty;
		}

		/// <summary>Address to access.</summary>
		public string Url { get; set; }

		/// <summary>Group name; MCNetManager.StopForTag stops every access of the tag.</summary>
		public string Tag { get; set; }

		/// <summary>Queue priority (MCDownloadDataType.GetNetPriority): higher starts first.</summary>
		public int Priority { get; set; }

		/// <summary>Name of the MCDownloadDataType; MCNetManager.StopForDataType stops by it.</summary>
		public string DataType { get; set; }

		/// <summary>Called once with the finished connection, unless the access was stopped.</summary>
		public Action<MCNetConnection> DidLoadDelegate { get; set; }

		/// <summary>
		/// Whether the access is sent as a POST of GetPostData().
		/// </summary>
		public virtual bool IsPost
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Body of a POST; read when the access starts, not when it is queued.
		/// </summary>
		public virtual byte[] GetPostData()
		{
			return null;
		}
	}
}
