using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// How one battle effect is played, from a row of the effect configuration file: its asset files
/// (normal and quick version), delay and end-call times, play rates, mirroring, sound effects with
/// their times, and the parts played separately in quick mode. Values ending in N are for normal
/// speed, in Q for quick (skip) speed.
/// </summary>
public class EffectConfigInfo
{
	private Dictionary<string, string> m_Values;
	private Queue<EffectSplitAnimInfo> m_Split = new Queue<EffectSplitAnimInfo>();

	public int EffectId { get; private set; }

	/// <summary>Asset file of the normal effect.</summary>
	public string FileN { get; private set; }

	/// <summary>Asset file of the quick effect (empty: the normal one is used).</summary>
	public string FileQ { get; private set; }

	/// <param name="values">The row, by column name (effect_id, file_n, file_q, delay_n ...).</param>
	public EffectConfigInfo( Dictionary<string, string> values )
	{
		m_Values	= values;
		EffectId	= GetInt( "effect_id" );
		FileN		= GetString( "file_n" );
		FileQ		= GetString( "file_q" );
		foreach( string part in GetString( "split" ).Split( ';' ) )
		{
			string[] frames = part.Split( '-' );
			int start, end;
			if( frames.Length == 2 && int.TryParse( frames[0], out start ) && int.TryParse( frames[1], out end ) )
			{
				m_Split.Enqueue( new EffectSplitAnimInfo( start, end ) );
			}
		}
	}

	/// <summary>A fresh copy (its split queue is consumed while it plays).</summary>
	public EffectConfigInfo Clone()
	{
		return new EffectConfigInfo( m_Values );
	}

	private string GetString( string name )
	{
		string value;
		return ( m_Values.TryGetValue( name, out value ) && value != null ) ? value : string.Empty;
	}

	private int GetInt( string name )
	{
		int value;
		return int.TryParse( GetString( name ), NumberStyles.Integer, CultureInfo.InvariantCulture, out value ) ? value : 0;
	}

	private float GetFloat( string name, float defaultValue )
	{
		float value;
		return float.TryParse( GetString( name ), NumberStyles.Float, CultureInfo.InvariantCulture, out value ) ? value : defaultValue;
	}

	/// <summary>Number of asset files the effect needs (normal, and quick when it has its own).</summary>
	public int LoadFileNum
	{
		get { return string.IsNullOrEmpty( FileQ ) ? 1 : 2; }
	}

	public bool IsDelayTime( bool isSkip )
	{
		return GetDelayTime( isSkip ) > 0f;
	}

	public float GetDelayTime( bool isSkip )
	{
		return GetFloat( isSkip ? "delay_q" : "delay_n", 0f );
	}

	/// <summary>The end of the effect is reported at a set time instead of when its animation ends.</summary>
	public bool isCallTimeN { get { return GetEndCallTime( false ) > 0f; } }
	public bool isCallTimeQ { get { return GetEndCallTime( true ) > 0f; } }

	public float GetEndCallTime( bool isSkip )
	{
		return GetFloat( isSkip ? "end_call_q" : "end_call_n", 0f );
	}

	public float EffectPlayRateN { get { return GetFloat( "effect_rate_n", 1f ); } }
	public float EffectPlayRateQ { get { return GetFloat( "effect_rate_q", 1f ); } }
	public float AtkActPlayRateN { get { return GetFloat( "atk_act_rate_n", 1f ); } }
	public float AtkActPlayRateQ { get { return GetFloat( "atk_act_rate_q", 1f ); } }

	/// <summary>Colour of the card mask while the effect plays.</summary>
	public int MaskColorIdx { get { return GetInt( "mask_color" ); } }

	/// <summary>Mirrored when the other player uses it.</summary>
	public bool isReversal { get { return GetInt( "reversal" ) != 0; } }

	/// <summary>Mirrored again when it is played back for the other side.</summary>
	public bool isReplayReversal { get { return GetInt( "replay_reversal" ) != 0; } }

	public string PlaySELabelN1 { get { return GetString( "se_n1" ); } }
	public string PlaySELabelN2 { get { return GetString( "se_n2" ); } }
	public string PlaySELabelQ1 { get { return GetString( "se_q1" ); } }
	public string PlaySELabelQ2 { get { return GetString( "se_q2" ); } }
	public float PlaySETimeN1 { get { return GetFloat( "se_time_n1", 0f ); } }
	public float PlaySETimeN2 { get { return GetFloat( "se_time_n2", 0f ); } }
	public float PlaySETimeQ1 { get { return GetFloat( "se_time_q1", 0f ); } }
	public float PlaySETimeQ2 { get { return GetFloat( "se_time_q2", 0f ); } }

	/// <summary>The sound effects come from this configuration (it names at least one).</summary>
	public bool isPlayfromConfN { get { return PlaySELabelN1.Length > 0 || PlaySELabelN2.Length > 0; } }
	public bool isPlayfromConfQ { get { return PlaySELabelQ1.Length > 0 || PlaySELabelQ2.Length > 0; } }

	public bool isSplitAnim
	{
		get { return GetString( "split" ).Length > 0; }
	}

	public int RestSplit
	{
		get { return m_Split.Count; }
	}

	public EffectSplitAnimInfo DequeueSplitAnim()
	{
		return ( m_Split.Count > 0 ) ? m_Split.Dequeue() : null;
	}
}
