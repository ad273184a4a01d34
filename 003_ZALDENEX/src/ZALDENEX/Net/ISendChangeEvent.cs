namespace ZALDENEX.Net
{
	/// <summary>
	/// A record that tells its subscribers when it changed; NetCaches calls SendChangeEvent after
	/// applying the records of a reply.
	/// </summary>
	public interface ISendChangeEvent
	{
		void SendChangeEvent();
	}
}
