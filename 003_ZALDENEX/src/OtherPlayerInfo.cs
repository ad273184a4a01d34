using ZALDENEX.Net;

/// <summary>
/// Another player as a search or list returns it (RocOtherPlayer): ID, name, icon, level and
/// number of friends.
/// </summary>
public class OtherPlayerInfo
{
	public int PlayerId { get; private set; }
	public string PlayerName { get; private set; }
	public int PlayerIcon { get; private set; }
	public int Level { get; private set; }
	public int FriendNum { get; private set; }
	public string OnlineId { get; private set; }
	public bool IsChatDisabled { get; private set; }

	public OtherPlayerInfo( RocOtherPlayer roc )
	{
		PlayerId		= roc.PlayerId;
		PlayerName		= ( roc.PlayerName != null ) ? roc.PlayerName : string.Empty;
		PlayerIcon		= roc.PlayerIcon;
		Level			= roc.Level;
		FriendNum		= roc.NowFriend;
		OnlineId		= roc.OnlineId;
		IsChatDisabled	= roc.ChatDisabled != 0;
	}
}
