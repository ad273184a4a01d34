using ZALDENEX.Net;

/// <summary>
/// Battle log entry of the events that have no class of their own (repeat, poison, constant
/// heal/regenerate, pressure, deform, tolerance, drain, death ...), read from the values with the
/// layout these events share: [0] player, [1] result / ability / remaining count / first value,
/// then the changed cards (HP/MP before and after) or further values.
/// </summary>
public class BattleLogData : IBattleLogData
{
	/// <summary>Event code of a save (guard) result.</summary>
	private const int BATTLE_EVENT_SAVE = (int)ServerDefine.BATTLE_EVENT_RESULT_SAVE;

	/// <summary>
	/// An empty entry (used as the lookup key of GetEventResultInfo).
	/// </summary>
	public BattleLogData() : base( BattleDefine.EBattleEventTrriger.eResult, 0 )
	{
	}

	public BattleLogData( RocBattleLog log ) : base( log )
	{
	}

	/// <summary>
	/// Two-value entries carry the outcome at [1] (1 = success); every other entry succeeded.
	/// </summary>
	public override bool isSuccess
	{
		get { return ( Values.Length == 2 ) ? GetValue( 1 ) == 1 : true; }
	}

	public BattleDefine.EAttackResultType Attack_Result
	{
		get { return (BattleDefine.EAttackResultType)GetValue( 1 ); }
	}

	/// <summary>The other card of a two-card change (drain, predator): HP/MP after the target's.</summary>
	public BattleLogCard Card_Other
	{
		get { return ( Values.Length >= 8 ) ? new BattleLogCard( GetValue( 4 ), GetValue( 5 ), GetValue( 6 ), GetValue( 7 ) )
			: ( Values.Length >= 6 ) ? new BattleLogCard( GetValue( 4 ), GetValue( 5 ) ) : null; }
	}

	public override BattleLogCard GetDamageCard()
	{
		return Card_Target;
	}

	/// <summary>The change hit MP harder than HP.</summary>
	public bool IsDamageMP()
	{
		BattleLogCard card = Card_Target;
		return card != null && card.GetDiffMP() > card.GetDiffHP();
	}

	/// <summary>Pressure: MP cost before [1] and after [2].</summary>
	public int Prev_UseMp { get { return GetValue( 1 ); } }
	public int New_UseMp { get { return GetValue( 2 ); } }

	/// <summary>Turns left of a constant effect.</summary>
	public int Remaining_Count { get { return GetValue( 1 ); } }

	/// <summary>Card a deform turns the fighter into.</summary>
	public int Card_TemplateId { get { return GetValue( 1 ); } }

	/// <summary>Repeat: how many attacks ([1] is the ability).</summary>
	public int Attack_Count { get { return GetValue( 2 ); } }

	/// <summary>Tolerances after the change, [1] burn .. [8] leech.</summary>
	public int New_Burn { get { return GetValue( 1 ); } }
	public int New_Chill { get { return GetValue( 2 ); } }
	public int New_Slash { get { return GetValue( 3 ); } }
	public int New_Shock { get { return GetValue( 4 ); } }
	public int New_Scream { get { return GetValue( 5 ); } }
	public int New_Spit { get { return GetValue( 6 ); } }
	public int New_Charm { get { return GetValue( 7 ); } }
	public int New_Leech { get { return GetValue( 8 ); } }

	public bool IsSave()
	{
		return BattleEvent == BATTLE_EVENT_SAVE;
	}

	public BattleDefine.EBattlePlayer PlayerIdx
	{
		get { return Player_Index; }
	}

	public BattleDefine.EBattlePlayer AttackPlayerIdx
	{
		get { return Player_Index; }
	}

	/// <summary>The side the entry's player acts on (the other one).</summary>
	public BattleDefine.EBattlePlayer TargetPlayerIdx
	{
		get { return ( Player_Index == BattleDefine.EBattlePlayer.ePlayer1 ) ? BattleDefine.EBattlePlayer.ePlayer2 : BattleDefine.EBattlePlayer.ePlayer1; }
	}

	public BattleDefine.EBattlePlayer TargetIdx
	{
		get { return TargetPlayerIdx; }
	}

	public BattleDefine.EBattlePlayer TargetPlayerIndex
	{
		get { return TargetPlayerIdx; }
	}

	public AbilityInfo AbilityInfo
	{
		get { return new AbilityInfo( Ability_TemplateId ); }
	}

	public AbilityInfo abilityInfo
	{
		get { return AbilityInfo; }
	}

	public int AbilityEffectID1
	{
		get { return AbilityInfo.EffectId1; }
	}

	public int AttackCount
	{
		get { return Attack_Count; }
	}

	public ServerDefine AbilityType
	{
		get { return (ServerDefine)AbilityInfo.Type; }
	}

	public bool IsAbilityType( ServerDefine type )
	{
		return AbilityType == type;
	}
}
