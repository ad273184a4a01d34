/// <summary>
/// One line of the rewards of a mission battle: a present (Type = PRESENT_TYPE_*, template, amount;
/// IsOver when it went past the holding limit) or the experience of the step (built from the
/// mission step reply).
/// </summary>
public class BattleReward
{
	/// <summary>Type of the experience line (no present type uses it).</summary>
	public const int TYPE_EXP = 100;

	/// <summary>PRESENT_TYPE_GP: money.</summary>
	private const int TYPE_MONEY = 3;

	private ZALDENEX.Net.RocMissionStep m_Step;

	public int Type { get; private set; }
	public int Value { get; private set; }
	public int TemplateId { get; private set; }
	public bool IsOver { get; private set; }

	public BattleReward( int type, int value, int templateId, bool isOver )
	{
		Type		= type;
		Value		= value;
		TemplateId	= templateId;
		IsOver		= isOver;
	}

	/// <summary>
	/// The experience the step gave.
	/// </summary>
	public BattleReward( ZALDENEX.Net.RocMissionStep step )
	{
		m_Step		= step;
		Type		= TYPE_EXP;
		Value		= step.AddExp;
		TemplateId	= 0;
		IsOver		= false;
	}

	public bool isExp
	{
		get { return Type == TYPE_EXP; }
	}

	public bool isMoney
	{
		get { return Type == TYPE_MONEY; }
	}

	public void AddValue( int value )
	{
		Value += value;
	}

	public bool IsLevelUp()
	{
		return m_Step != null && m_Step.NowLevel > m_Step.OldLevel;
	}

	/// <summary>
	/// Experience still needed for the next level (0 at the top level).
	/// </summary>
	public int GetNextExp()
	{
		if( m_Step == null )
		{
			return 0;
		}
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		if( m_Step.NowLevel >= param.GetPlayerMaxLevel() )
		{
			return 0;
		}
		return UnityEngine.Mathf.Max( 0, param.GetPlayerTotalExp( m_Step.NowLevel + 1 ) - m_Step.NowExp );
	}
}
