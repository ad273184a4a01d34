using ZALDENEX.Net;

/// <summary>
/// Another player found by a search: name, icon, level and friend count.
/// </summary>
public class OtherPlayerInfo
{
	public int PlayerId { get; private set; }
	public string PlayerName { get; private set; }
	public int PlayerIcon { get; private set; }
	public int Level { get; private set; }
	public int FriendNum { get; private set; }

	public OtherPlayerInfo(RocOtherPlayer roc)
	{
		PlayerId = roc.PlayerId;
		PlayerName = roc.PlayerName;
		PlayerIcon = roc.PlayerIcon;
		Level = roc.Level;
		FriendNum = roc.NowFriend;
	}
}
