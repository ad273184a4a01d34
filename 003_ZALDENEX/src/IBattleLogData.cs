using ZALDENEX.Net;

/// <summary>
/// One entry of a battle log as the server sent it (RocBattleLog: turn, event code and value
/// list) or as built from values for a scripted battle. It is itself an item of the log infos
/// (item type LogData). Subclasses read the values of their own event; the accessors here read
/// the layout the events share: [0] the player, then the event's values.
/// </summary>
public abstract class IBattleLogData : IBattleLogInfoItem
{
	private static readonly int[] NO_VALUES = new int[0];

	/// <summary>Server event code (BATTLE_EVENT_*).</summary>
	public int BattleEvent { get; private set; }

	/// <summary>When the event fires (attack, ability timing, result ...).</summary>
	public BattleDefine.EBattleEventTrriger Trriger { get; protected set; }

	public int TurnCount { get; private set; }

	/// <summary>The raw values of the entry (empty when built from values).</summary>
	protected int[] Values { get; private set; }

	protected IBattleLogData( RocBattleLog log ) : base( BattleDefine.EBattleLogInfoItemType.LogData, true )
	{
		BattleEvent	= log.Event;
		TurnCount	= log.TurnCount;
		Values		= ( log.Values != null ) ? log.Values : NO_VALUES;
		Trriger		= BattleDefine.EBattleEventTrriger.eResult;
	}

	protected IBattleLogData( BattleDefine.EBattleEventTrriger trriger, int battleEvent ) : base( BattleDefine.EBattleLogInfoItemType.LogData, true )
	{
		BattleEvent	= battleEvent;
		Trriger		= trriger;
		Values		= NO_VALUES;
	}

	/// <summary>
	/// The entry of a server log line, of the class its event code (BATTLE_EVENT_*) is read by.
	/// Result lines are BattleLogData: the replay looks its results up as that class.
	/// </summary>
	public static IBattleLogData Create( RocBattleLog log )
	{
		switch( (ServerDefine)log.Event )
		{
		case ServerDefine.BATTLE_EVENT_NONE:				return new BattleLogDataNone( log );
		case ServerDefine.BATTLE_EVENT_SET_FIELD:			return new BattleLogDataSetField( log );
		case ServerDefine.BATTLE_EVENT_ATTACK:				return new BattleLogDataAttack( log );
		case ServerDefine.BATTLE_EVENT_ABILITY:				return new BattleLogDataAbility( log );
		case ServerDefine.BATTLE_EVENT_RESULT_TURNOVER:		return new BattleLogDataTurnOver( log );
		}
		return new BattleLogData( log );
	}

	/// <summary>
	/// Every ability effect the entries of a log play (each once), for loading them before the
	/// battle.
	/// </summary>
	public static int[] GetEffectIdArray( IBattleLogData[] logs )
	{
		System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
		if( logs == null )
		{
			return ids.ToArray();
		}
		foreach( IBattleLogData log in logs )
		{
			if( log is BattleLogDataAttack )
			{
				// A plain attack plays the bash or slash effect of the attacking card.
				foreach( int id in new int[] { (int)BattleDefine.EBattleType.eBash, (int)BattleDefine.EBattleType.eSlash } )
				{
					if( !ids.Contains( id ) )
					{
						ids.Add( id );
					}
				}
				continue;
			}
			BattleLogDataAbility ability = log as BattleLogDataAbility;
			if( ability == null )
			{
				continue;
			}
			AbilityInfo info = new AbilityInfo( ability.AbilityId );
			foreach( int id in new int[] { info.EffectId1, info.EffectId2 } )
			{
				if( id != 0 && !ids.Contains( id ) )
				{
					ids.Add( id );
				}
			}
		}
		return ids.ToArray();
	}

	/// <summary>
	/// Only an entry of the same class (or a subclass) matches a lookup by type.
	/// </summary>
	public override bool IsMatch( IBattleLogInfoItem other )
	{
		return base.IsMatch( other ) && other.GetType().IsInstanceOfType( this );
	}

	/// <summary>
	/// Side of a server player number: 0 is player 1 (this client), anything else player 2.
	/// </summary>
	protected BattleDefine.EBattlePlayer GetTargetPlayer( int serverPlayer )
	{
		return ( serverPlayer == 0 ) ? BattleDefine.EBattlePlayer.ePlayer1 : BattleDefine.EBattlePlayer.ePlayer2;
	}

	protected int GetValue( int index )
	{
		return ( index < Values.Length ) ? Values[index] : 0;
	}

	public bool IsEvent( ServerDefine battleEvent )
	{
		return BattleEvent == (int)battleEvent;
	}

	/// <summary>The entry is a result of an action.</summary>
	public bool IsResult()
	{
		return Trriger == BattleDefine.EBattleEventTrriger.eResult;
	}

	public BattleDefine.EBattlePlayer Player_Index
	{
		get { return GetTargetPlayer( GetValue( 0 ) ); }
	}

	/// <summary>Card of a card-in entry.</summary>
	public int Card_Index
	{
		get { return GetValue( 1 ); }
	}

	/// <summary>Ability of an ability or repeat entry.</summary>
	public int Ability_TemplateId
	{
		get { return GetValue( 1 ); }
	}

	/// <summary>
	/// HP/MP change of the target: four values (HP before/after, MP before/after) from [2], HP
	/// before/after from [2] after a result kind at [1], or HP before/after from [1].
	/// </summary>
	public virtual BattleLogCard Card_Target
	{
		get
		{
			if( Values.Length >= 6 )
			{
				return new BattleLogCard( GetValue( 2 ), GetValue( 3 ), GetValue( 4 ), GetValue( 5 ) );
			}
			if( Values.Length >= 4 )
			{
				return new BattleLogCard( GetValue( 2 ), GetValue( 3 ) );
			}
			if( Values.Length >= 3 )
			{
				return new BattleLogCard( GetValue( 1 ), GetValue( 2 ) );
			}
			return null;
		}
	}

	/// <summary>Status changes: [1] ATK, [2] DEF, [3] SPD, [4] INT.</summary>
	public int New_Atk { get { return GetValue( 1 ); } }
	public int New_Def { get { return GetValue( 2 ); } }
	public int New_Spd { get { return GetValue( 3 ); } }
	public int New_Int { get { return GetValue( 4 ); } }

	/// <summary>Index (0 ATK .. 3 INT) of the one status a single-status change names at [5].</summary>
	public int Status_Index
	{
		get { return GetValue( 5 ); }
	}

	/// <summary>The change names one status (the entry carries a status index).</summary>
	public bool isStatusIndexed
	{
		get { return Values.Length >= 6; }
	}

	/// <summary>New value of the status named by Status_Index.</summary>
	public int New_Status
	{
		get { return GetValue( 1 + UnityEngine.Mathf.Clamp( Status_Index, 0, 3 ) ); }
	}

	/// <summary>Whether the action worked; entries without an outcome count as success.</summary>
	public virtual bool isSuccess
	{
		get { return true; }
	}

	public virtual void Dump()
	{
		UnityEngine.Debug.Log( DumpStr() );
	}

	public virtual string DumpStr()
	{
		return GetDumpHeader();
	}

	protected string GetDumpHeader()
	{
		string header = GetLogLine( "[" + GetType().Name + "] turn:" + TurnCount + " event:" + BattleEvent + " trigger:" + Trriger );
		if( Values.Length > 0 )
		{
			header += GetLogLine( "values:" + string.Join( ",", System.Array.ConvertAll( Values, v => v.ToString() ) ) );
		}
		return header;
	}

	protected string GetLogLine( string text )
	{
		return text + "\n";
	}
}
