/// <summary>
/// Friend view built from a searched player. Every field is read straight from that record.
/// </summary>
public class FriendInfoFromOtherPlayerInfo : IFriendinfoFromItem
{
	private OtherPlayerInfo m_Info;

	public FriendInfoFromOtherPlayerInfo(OtherPlayerInfo info)
	{
		m_Info = info;
	}

	public override int PlayerId { get { return m_Info.PlayerId; } }
	public override int IconId { get { return m_Info.PlayerIcon; } }
	public override string PlayerName { get { return m_Info.PlayerName; } }
	public override int PlayerLevel { get { return m_Info.Level; } }
	public override int FriendNum { get { return m_Info.FriendNum; } }

	public override void Dispose()
	{
		base.Dispose();
		m_Info = null;
	}
}
