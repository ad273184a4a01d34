/// <summary>
/// Builds a tutorial opponent from plain values instead of a server record, replacing the
/// record-backed getters with stored properties. State is not taken from the state argument. It is
/// eWin when the player ID appears in the tutorial's battle index list, and eNoBattle otherwise.
/// Rank is fixed at 2, and Icon maps the given icon ID to its avatar number.
/// </summary>
public class ColosseumTutorialRivalInfo : ColosseumRivalInfo
{
	public override int PlayerID { get; protected set; }
	public override string Name { get; protected set; }
	public override ColosseumDefine.ERivalState State { get; protected set; }
	public override int Icon
	{
		get
		{
			AvatarInfo avatarInfo = AvatarInfo.GetInfoByID(m_Icon);
			return avatarInfo.No;
		}
	}
	public override int Rank { get; protected set; }
	public override string RankStr { get; protected set; }
	public override int Average { get; protected set; }
	public override string AverageStr { get; protected set; }
	public override int Point { get; protected set; }
	
	private int m_Icon;
	
	public ColosseumTutorialRivalInfo(int playerId, string name, int state, int icon, int average, int point)
	{
		PlayerID = playerId;
		Name = name;
		State = GetState();
		m_Icon = icon;
		Rank = 2;
		RankStr = Rank.ToString();
		Average = average;
		AverageStr = Average.ToString();
		Point = point;
	}
	
	private ColosseumDefine.ERivalState GetState()
	{
		int[] winIdx = TutorialMng.Inst.Colosseum.GetBattleIdx();
		for(int i=0; i<winIdx.Length; i++)
		{
			if(winIdx[i] == PlayerID)
			{
				return ColosseumDefine.ERivalState.eWin;
			}
		}
		return ColosseumDefine.ERivalState.eNoBattle;
	}

}
