/// <summary>
/// Adapts a TradeListInfo for FriendInfo. Id, icon and name come from the trade list entry, and
/// level comes from the detail info that GameMng.Inst.OtherPlayerMng held at construction. Dispose
/// clears the base's server result, then both references.
/// </summary>
public class FriendInfoFromTradeListInfo : IFriendinfoFromItem
{
    private TradeListInfo m_Info;

    public PersonalInfo m_Personal;

    public FriendInfoFromTradeListInfo(TradeListInfo info)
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
        base.Dispose();

        m_Personal = null;
        m_Info = null;
    }
}
