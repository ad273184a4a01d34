/// <summary>
/// Adapts a PersonalInfo for FriendInfo, reading id, icon, name and level straight from it; Dispose
/// also clears any server result held by the base.
/// </summary>
public class FriendInfoFromPersonal :IFriendinfoFromItem
{
    private PersonalInfo m_Info;


    public FriendInfoFromPersonal(PersonalInfo info)
    {
        m_Info = info;
    }

    public override int PlayerId
    {
        get { return m_Info.PlayerId; }
    }

    public override int IconId
    {
        get { return m_Info.IconId; }
    }

    public override string  PlayerName
    {
        get { return m_Info.Name; }
    }

    public override int PlayerLevel
    {
        get { return m_Info.PlayerLevel; }

    }

    public override void Dispose()
    {

        base.Dispose();
        m_Info = null;
    }
}
