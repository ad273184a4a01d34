/// <summary>
/// How the player is playing a hunt: online (results sent to the server as the hunt goes) or
/// offline (kept on the device). PlayerInfo.CurrentPlayMode holds the current one.
/// </summary>
public class PlayerStatus
{
	public enum ePlayMode
	{
		eOnlineHunt,
		eOfflineHunt,
	}
}
