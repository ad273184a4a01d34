// Stand-in for UnityEngine.WWW (trace): lets the host see each HTTP request the game starts.
using System;

namespace UnityEngine
{
	public partial class WWW
	{
		/// <summary>Set by the host: called with the URL and whether it is a POST, as each http(s) request starts.</summary>
		public static Action<string, bool> Requested;
	}
}
