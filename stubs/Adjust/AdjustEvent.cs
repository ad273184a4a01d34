// Stand-in for com.adjust.sdk.AdjustEvent of the Adjust SDK: one event IAdjust.trackEvent takes.

namespace com.adjust.sdk
{
	/// <summary>
	/// An event to track, named by its token.
	/// </summary>
	public class AdjustEvent
	{
		public AdjustEvent(string eventToken)
		{
			EventToken = eventToken;
		}

		/// <summary>The event's token.</summary>
		public string EventToken { get; private set; }
	}
}
