/*
 * Read-only view over one casino drum record from the server, together with the drum's index. Each
 * slot getter returns 0 when no record was given. EffectID first consults a debug override and
 * returns it whenever it is non-zero, ahead of the record.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// HuntCasinoInfo class.
/// </summary>
public class	HuntCasinoInfo
{
	ZALDENEX.Net.RocCasinoDrum		m_RocCasinoDrum;	//!< RocCasinoDrum
	//-------------------------------------------
	public HuntCasinoInfo( int drumIndex, ZALDENEX.Net.RocCasinoDrum rocCasinoDrum )
	{
		DrumIndex			= drumIndex;
		m_RocCasinoDrum		= rocCasinoDrum;
	}
	//-------------------------------------------
	public int		DrumIndex
	{
		get; private set;
	}
	//-------------------------------------------
	public int		SlotType
	{
		get
		{
			if( m_RocCasinoDrum == null )
			{
				return 0;
			}
			return m_RocCasinoDrum.Type;
		}
	}
	//-------------------------------------------
	public int		EffectID
	{
		get
		{
            // A zero override means none is set, so the record's effect ID, or 0 without a record,
            // is used.
            if ((int)PSP2DebugControl.GetForceSetCasinoEffect() != 0)
			{
				return (int)PSP2DebugControl.GetForceSetCasinoEffect();
			}
			if( m_RocCasinoDrum == null )
			{
				return 0;
			}
			return m_RocCasinoDrum.EffectId;
		}
	}
	//-------------------------------------------
	public int		SlotValue0
	{
		get
		{
			if( m_RocCasinoDrum == null )
			{
				return 0;
			}
			// Value0 to Value2 are passed through from the record as they stand. Without a record,
			// all three read 0.
			return m_RocCasinoDrum.Value0;
		}
	}
	//-------------------------------------------
	public int		SlotValue1
	{
		get
		{
			if( m_RocCasinoDrum == null )
			{
				return 0;
			}
			return m_RocCasinoDrum.Value1;
		}
	}
	//-------------------------------------------
	public int		SlotValue2
	{
		get
		{
			if( m_RocCasinoDrum == null )
			{
				return 0;
			}
			return m_RocCasinoDrum.Value2;
		}
	}
}
