namespace ZALDENEX.Net
{
	/// <summary>
	/// ParamName の拡張.
	/// </summary>
	public static class ParamNameExtension
	{
		/// <summary>
		/// The version that a table belongs to: name and text tables (_name, _text, the NG words
		/// and the web view hosts) are param_other, all the others param_game.
		/// </summary>
		public static VersionType GetVersionType(this ParamName name)
		{
			string str = name.ToString();
			if (str.EndsWith("_name") || str.EndsWith("_text") || name == ParamName.Tm_webview_host)
			{
				return VersionType.param_other;
			}
			return VersionType.param_game;
		}
	}
}
