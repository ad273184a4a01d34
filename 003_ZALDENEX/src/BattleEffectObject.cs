using System;
using UnityEngine;

/// <summary>
/// The loaded prefabs of one battle effect: the normal one and, when the effect has its own,
/// the quick (skip) one. didLoad is called once for every file as it arrives.
/// </summary>
public class BattleEffectObject
{
	private GameObject m_ObjectN;
	private GameObject m_ObjectQ;

	public int EffectId { get; private set; }

	public EffectConfigInfo Config { get; private set; }

	public BattleEffectObject( EffectConfigInfo config, Action didLoad )
	{
		Config		= config;
		EffectId	= config.EffectId;
		ZALDENEXApp.SharedInstance.BattleEffectAssets.LoadAsset( config.FileN, ( GameObject obj ) =>
		{
			m_ObjectN = obj;
			if( didLoad != null )
			{
				didLoad();
			}
		});
		if( config.LoadFileNum > 1 )
		{
			ZALDENEXApp.SharedInstance.BattleEffectAssets.LoadAsset( config.FileQ, ( GameObject obj ) =>
			{
				m_ObjectQ = obj;
				if( didLoad != null )
				{
					didLoad();
				}
			});
		}
	}

	/// <summary>
	/// The prefab to play: the quick one in skip mode when there is one.
	/// </summary>
	public GameObject GetObject( bool isSkip )
	{
		if( isSkip && m_ObjectQ != null )
		{
			return m_ObjectQ;
		}
		return m_ObjectN;
	}
}
