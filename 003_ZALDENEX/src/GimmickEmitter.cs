using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the places where gimmicks of the hunt appear: the GimmickEmitPos objects under this
/// emitter (under the child named after the stage when there is one).
/// </summary>
public class GimmickEmitter : MonoBehaviour
{
	private List<GimmickEmitPos> m_PosList = new List<GimmickEmitPos>();

	public int Stage { get; private set; }

	public void Init( HuntDefine.EStage stage )
	{
		Init( (int)stage );
	}

	public void Init( int stage )
	{
		Stage = stage;
		m_PosList.Clear();
		Transform root = transform.Find( "Stage" + stage );
		if( root == null )
		{
			root = transform;
		}
		foreach( Transform child in root.GetComponentsInChildren<Transform>( true ) )
		{
			if( child == transform )
			{
				continue;
			}
			GimmickEmitPos pos = child.GetComponent<GimmickEmitPos>();
			if( pos == null )
			{
				pos = child.gameObject.AddComponent<GimmickEmitPos>();
			}
			m_PosList.Add( pos );
		}
	}

	/// <summary>
	/// A free place picked at random, or null when every place is in use.
	/// </summary>
	public GimmickEmitPos GetGimmickPosition()
	{
		List<GimmickEmitPos> free = m_PosList.FindAll( pos => pos != null && pos.IsValid );
		if( free.Count == 0 )
		{
			return null;
		}
		return free[Random.Range( 0, free.Count )];
	}
}
