using UnityEngine;

namespace ElbeRix.Unity.Net
{
	/// <summary>
	/// A finished access handed to MCNetConnectInfo.DidLoadDelegate: the engine's WWW that did
	/// it, and whether it failed.
	/// </summary>
	public class MCNetConnection
	{
		public MCNetConnection(MCNetConnectInfo info, WWW www)
		{
			this.Info = info;
			this.WWW = www;
		}

		/// <summary>The access this connection carried out.</summary>
		public MCNetConnectInfo Info { get; private set; }

		/// <summary>The engine request; WWW.bytes holds the body of the reply.</summary>
		public WWW WWW { get; private set; }

		/// <summary>
		/// True when the access failed (no reply, or an HTTP error status).
		/// </summary>
		public bool IsError
		{
			get
			{
				return this.WWW == null || !string.IsNullOrEmpty(this.WWW.error);
			}
		}

		/// <summary>
		/// Body of the reply; null when the access failed.
		/// </summary>
		public byte[] ResponseData
		{
			get
			{
				return this.IsError ? null : this.WWW.bytes;
			}
		}
	}
}
