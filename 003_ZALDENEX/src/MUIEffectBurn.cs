using System;
using UnityEngine;

/// <summary>
/// Burning effect of a defused mine: plays for a fixed time, then calls didEnd (the opener
/// destroys the object).
/// </summary>
public class MUIEffectBurn : MonoBehaviour
{
	private const float BURN_TIME = 1.5f;

	public event Action didEnd;

	private float m_Time = 0f;
	private bool m_IsEnd = false;

	public static MUIEffectBurn Open()
	{
		return PrefabView.Open<MUIEffectBurn>( "Mission/Effect/EffectBurn" );
	}

	private void Update()
	{
		if( m_IsEnd )
		{
			return;
		}
		m_Time += AppMng.DeltaTime;
		if( m_Time < BURN_TIME )
		{
			return;
		}
		m_IsEnd = true;
		if( didEnd != null )
		{
			didEnd();
		}
	}
}
