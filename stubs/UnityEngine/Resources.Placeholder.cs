// Stand-in for UnityEngine.Resources (placeholders): the host may supply a blank placeholder for a prefab that no file backs.
using System;

namespace UnityEngine
{
	public partial class Resources
	{
		/// <summary>
		/// Set by the host: the placeholder asset for a Resources path that no file backs, or null when it has none.
		/// </summary>
		public static Func<string, Object> PlaceholderLoader;

		/// <summary>The host's placeholder for path; null when there is no loader or no placeholder.</summary>
		private static Object LoadPlaceholder(string path)
		{
			return PlaceholderLoader != null ? PlaceholderLoader(path) : null;
		}
	}
}
