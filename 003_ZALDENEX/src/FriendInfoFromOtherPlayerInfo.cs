/// <summary>
/// Friend view built from another player's list or search record.
/// </summary>
public class FriendInfoFromOtherPlayerInfo : IFriendinfoFromItem
{
    private OtherPlayerInfo m_Info;

    public FriendInfoFromOtherPlayerInfo(OtherPlayerInfo info)
    {
        m_Info = info;
    }

    public override int PlayerId { get { return m_Info.PlayerId; } }
    /// <summary>
    /// アイコンID
    /// </summary>
    public override int IconId { get { return m_Info.PlayerIcon; } }
    /// <summary>
    /// プレイヤー名
    /// </summary>
    public override string PlayerName { get { return m_Info.PlayerName; } }
    /// <summary>
    /// プレイヤーレベル
    /// </summary>
    public override int PlayerLevel { get { return m_Info.Level; } }
    /// <summary>
    /// フレンド数
    /// </summary>
    public override int FriendNum { get { return m_Info.FriendNum; } }

    public override void Dispose()
    {
        base.Dispose();

        m_Info = null;
    }
}
