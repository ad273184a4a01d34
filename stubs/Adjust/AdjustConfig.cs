// Stand-in for com.adjust.sdk.AdjustConfig of the Adjust SDK: the settings IAdjust.start takes.

namespace com.adjust.sdk
{
	/// <summary>
	/// Settings for starting the tracker: the app's token.
	/// </summary>
	public class AdjustConfig
	{
		public AdjustConfig(string appToken)
		{
			AppToken = appToken;
		}

		/// <summary>The app's token.</summary>
		public string AppToken { get; private set; }
	}
}
