/// <summary>
/// The opponent of a card battle: name, face (avatar), cards, and whether it is an official (NPC)
/// player or a death-rank player; isSkip tells that its battle may be skipped.
/// </summary>
public class VirtualPlayerInfo
{
	public string Name { get; private set; }
	public int Level { get; private set; }
	public CardInfo[] CardAry { get; private set; }

	/// <summary>Avatar of the opponent (avatar number until FaceNoToID turns it into the icon ID).</summary>
	public int Face { get; private set; }

	public bool IsOfficial { get; private set; }
	public bool IsDeathRank { get; private set; }
	public bool isSkip { get; private set; }

	public VirtualPlayerInfo( string name, int level, CardInfo[] cardAry, int face, bool isSkip )
		: this( name, level, cardAry, false, false, face, isSkip )
	{
	}

	public VirtualPlayerInfo( string name, int level, CardInfo[] cardAry, bool isOfficial, bool isDeathRank, int face, bool isSkip )
	{
		Name		= name;
		Level		= level;
		CardAry		= cardAry;
		IsOfficial	= isOfficial;
		IsDeathRank	= isDeathRank;
		Face		= face;
		this.isSkip	= isSkip;
	}

	/// <summary>
	/// Turns the face from the avatar number into the avatar's icon ID.
	/// </summary>
	public void FaceNoToID()
	{
		Face = AvatarInfo.GetInfoByNo( Face ).ID;
	}
}
