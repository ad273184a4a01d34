using ZALDENEX.Net;

/// <summary>
/// One mail: a received message (RocMessage) or a new mail to a player (built from that player's
/// friend record). Messages from the administration have no sender (player ID 0).
/// </summary>
public class MessageInfo
{
	private bool m_IsFriend;
	private bool m_IsNew;

	public int PlayerId { get; private set; }
	public int IconId { get; private set; }
	public string PlayerName { get; private set; }
	public ulong RegisterDate { get; private set; }
	public string Subject { get; private set; }
	public string Message { get; private set; }

	public MessageInfo( RocMessage roc )
	{
		PlayerId		= roc.TargetPlayerId;
		IconId			= roc.TargetPlayerIcon;
		PlayerName		= ( roc.TargetPlayerName != null ) ? roc.TargetPlayerName : string.Empty;
		RegisterDate	= roc.RegisterDate;
		Subject			= ( roc.Title != null ) ? roc.Title : string.Empty;
		Message			= ( roc.Text != null ) ? roc.Text : string.Empty;
		m_IsNew			= roc.IsNew > 0;
		m_IsFriend		= PlayerId != 0 && GameMng.Inst.FriendMng.IsFriend( PlayerId );
	}

	/// <summary>
	/// A new mail to the player of this friend record.
	/// </summary>
	public MessageInfo( ZALDENEX.FriendInfo friend )
	{
		PlayerId		= friend.PlayerId;
		IconId			= friend.IconId;
		PlayerName		= friend.PlayerName;
		RegisterDate	= 0;
		Subject			= string.Empty;
		Message			= string.Empty;
		m_IsNew			= false;
		m_IsFriend		= friend.isFriend;
	}

	/// <summary>Sent by the administration, not by a player.</summary>
	public bool isAdmin
	{
		get { return PlayerId == 0; }
	}

	public bool isFriend
	{
		get { return m_IsFriend; }
	}

	public bool isNew
	{
		get { return m_IsNew; }
	}

	public void SetRead()
	{
		m_IsNew = false;
	}
}
