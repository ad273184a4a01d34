/// <summary>
/// Adapts a MessageInfo for FriendInfo. Id, icon and name are read from the message, while level is
/// read from the detail info that GameMng.Inst.OtherPlayerMng held when this adapter was built.
/// Dispose drops both references.
/// </summary>
public class FriendInfoFroMsgInfo : IFriendinfoFromItem
{
    public MessageInfo m_Info;
    public PersonalInfo m_Personal;

    public FriendInfoFroMsgInfo(MessageInfo info)
    {
        m_Info = info;
        m_Personal = GameMng.Inst.OtherPlayerMng.DetailInfo;
    }

    public override int PlayerId { get { return m_Info.PlayerId; } }
    /// <summary>
    /// アイコンID
    /// </summary>
    public override int IconId { get { return m_Info.IconId; } }
    /// <summary>
    /// プレイヤー名
    /// </summary>
    public override string PlayerName { get { return m_Info.PlayerName; } }
    /// <summary>
    /// プレイヤーレベル
    /// </summary>
    public override int PlayerLevel { get { return m_Personal.PlayerLevel; } }

    public override void Dispose()
    {
        m_Personal = null;
        m_Info = null;
    }
}
