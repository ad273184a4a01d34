using ZALDENEX.Net;

/// <summary>
/// Battle log entry of the events that have no class of their own (repeat, poison, constant
/// heal/regenerate, pressure, deform, tolerance, drain, death ...), read from the values with the
/// layout these events share: [0] player, [1] result / ability / remaining count / first value,
/// then the changed cards (HP/MP before and after) or further values. Drain, death, reraise and
/// mega magic lines keep the layouts of the older result classes (BattleLogDataResultDrain,
/// BattleLogDataResultDeath, BattleLogDataReraise, BattleLogDataResultAttack).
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
	/// Death: the outcome at [2] (1 = success); reraise: at [1]; mega magic: hit when [4] is above
	/// 0. Other two-value entries carry the outcome at [1]; every other entry succeeded.
	/// </summary>
	public override bool isSuccess
	{
		get
		{
			if( IsDeath() )
			{
				return GetValue( 2 ) == 1;
			}
			if( IsEvent( ServerDefine.BATTLE_EVENT_RESULT_RERAISE ) )
			{
				return GetValue( 1 ) == 1;
			}
			if( IsEvent( ServerDefine.BATTLE_EVENT_RESULT_MEGAMAGICK ) )
			{
				return GetValue( 4 ) > 0;
			}
			return ( Values.Length == 2 ) ? GetValue( 1 ) == 1 : true;
		}
	}

	/// <summary>
	/// Drain: the hit card before/after at [2]/[3]; death: before/after at [3]/[4] ([2] is the
	/// outcome); sword/black-magic damage: the MP before/after at [2]/[3].
	/// </summary>
	public override BattleLogCard Card_Target
	{
		get
		{
			if( IsDeath() )
			{
				return GetPair( 3 );
			}
			if( IsDrain() || IsMpPair() )
			{
				return GetPair( 2 );
			}
			return base.Card_Target;
		}
	}

	public BattleDefine.EAttackResultType Attack_Result
	{
		get { return (BattleDefine.EAttackResultType)GetValue( 1 ); }
	}

	/// <summary>The other card of a two-card change (drain, predator): HP/MP after the target's.</summary>
	public BattleLogCard Card_Other
	{
		get { return IsDrain() ? GetPair( 4 )
			: ( Values.Length >= 8 ) ? new BattleLogCard( GetValue( 4 ), GetValue( 5 ), GetValue( 6 ), GetValue( 7 ) )
			: ( Values.Length >= 6 ) ? new BattleLogCard( GetValue( 4 ), GetValue( 5 ) ) : null; }
	}

	public override BattleLogCard GetDamageCard()
	{
		return Card_Target;
	}

	/// <summary>The change is to MP (an MP event, or MP hit harder than HP).</summary>
	public bool IsDamageMP()
	{
		BattleLogCard card = Card_Target;
		return IsMpPair() || ( card != null && card.GetDiffMP() > card.GetDiffHP() );
	}

	/// <summary>Death, medicine (MP), dead attack and repeat death: [1] result, [2] outcome, [3]/[4] before/after.</summary>
	private bool IsDeath()
	{
		return IsEvent( ServerDefine.BATTLE_EVENT_RESULT_DEATH ) || IsEvent( ServerDefine.BATTLE_EVENT_RESULT_MEATH )
			|| IsEvent( ServerDefine.BATTLE_EVENT_RESULT_DEATH_ATK ) || IsEvent( ServerDefine.BATTLE_EVENT_RESULT_REPEAT_DEATH );
	}

	/// <summary>Drain (HP) and aspirate (MP): [1] result, [2]/[3] the hit card, [4]/[5] the draining card.</summary>
	private bool IsDrain()
	{
		return IsEvent( ServerDefine.BATTLE_EVENT_RESULT_DRAIN ) || IsEvent( ServerDefine.BATTLE_EVENT_RESULT_ASPIRATE );
	}

	/// <summary>Events whose before/after values are MP, not HP.</summary>
	private bool IsMpPair()
	{
		return IsEvent( ServerDefine.BATTLE_EVENT_RESULT_M_SLASH ) || IsEvent( ServerDefine.BATTLE_EVENT_RESULT_M_MAGICK )
			|| IsEvent( ServerDefine.BATTLE_EVENT_RESULT_ASPIRATE ) || IsEvent( ServerDefine.BATTLE_EVENT_RESULT_MEATH );
	}

	/// <summary>
	/// The before/after pair at index: HP, or MP with the HP left at 100 as the older result
	/// classes build it.
	/// </summary>
	private BattleLogCard GetPair( int index )
	{
		return IsMpPair() ? new BattleLogCard( 100, 100, GetValue( index ), GetValue( index + 1 ) )
			: new BattleLogCard( GetValue( index ), GetValue( index + 1 ) );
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
