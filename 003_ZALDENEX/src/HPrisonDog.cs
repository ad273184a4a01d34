using UnityEngine;

/// <summary>
/// Dog of the prison gimmick: starts just in front of the hunt camera, walks and then runs to the
/// stunned enemy (speeds and phase times from UIGimmickPrison), bites it (a gimmick kill), then
/// hands the hunt back: unlocks the UI, resumes the timer, turns the dog button on again and
/// removes itself.
/// </summary>
public class HPrisonDog : MonoBehaviour
{
	private enum EState
	{
		eWalk,
		eRun,
		eBite,
		eEnd,
	}

	/// <summary>Distance from the enemy at which the dog bites.</summary>
	private const float BITE_DISTANCE = 1.0f;
	/// <summary>Time the bite takes before the hunt goes on.</summary>
	private const float BITE_TIME = 0.5f;
	/// <summary>Longest run; the dog bites anyway after it.</summary>
	private const float MAX_RUN_TIME = 5.0f;

	private UIGimmickPrison m_Prison;
	private HEnemyEmitter m_Emitter;
	private HEnemyBase m_Target;
	private EState m_State;
	private float m_Time;
	private Animation m_Anim;

	public void Init( UIGimmickPrison prison, Camera mainCamera, HEnemyEmitter emitter, HEnemyBase target )
	{
		m_Prison	= prison;
		m_Emitter	= emitter;
		m_Target	= target;
		m_Anim		= GetComponentInChildren<Animation>();

		if( mainCamera != null )
		{
			Transform cam = mainCamera.transform;
			transform.position = cam.position + cam.forward * 2.0f;
		}
		FaceTarget();
		SetState( EState.eWalk );
	}

	private void SetState( EState state )
	{
		m_State = state;
		m_Time = 0f;
		if( m_Anim == null )
		{
			return;
		}
		switch( state )
		{
		case EState.eWalk:	m_Anim.Play( "walk" ); break;
		case EState.eRun:	m_Anim.Play( "run" ); break;
		case EState.eBite:	m_Anim.Play( "attack" ); break;
		}
	}

	private void FaceTarget()
	{
		if( m_Target == null )
		{
			return;
		}
		Vector3 dir = m_Target.transform.position - transform.position;
		dir.y = 0f;
		if( dir.sqrMagnitude > 0.0001f )
		{
			transform.rotation = Quaternion.LookRotation( dir );
		}
	}

	private void Update()
	{
		m_Time += Time.deltaTime;
		switch( m_State )
		{
		case EState.eWalk:
			Move( m_Prison != null ? m_Prison.ANIM_WALK_SPEED : 1f );
			if( m_Time >= ( m_Prison != null ? m_Prison.BASE_WALK_TIME : 0.1f ) )
			{
				SetState( EState.eRun );
			}
			break;
		case EState.eRun:
			Move( m_Prison != null ? m_Prison.ANIM_TOP_SPEED : 2f );
			if( IsNearTarget() || m_Time >= MAX_RUN_TIME )
			{
				Bite();
			}
			break;
		case EState.eBite:
			if( m_Time >= BITE_TIME )
			{
				Finish();
			}
			break;
		}
	}

	/// <summary>Moves toward the enemy; speed is in units per BASE_TOP_TIME.</summary>
	private void Move( float speed )
	{
		if( m_Target == null )
		{
			return;
		}
		FaceTarget();
		float unit = ( m_Prison != null && m_Prison.BASE_TOP_TIME > 0f ) ? m_Prison.BASE_TOP_TIME : 0.5f;
		transform.position = Vector3.MoveTowards( transform.position, m_Target.transform.position, speed / unit * Time.deltaTime );
	}

	private bool IsNearTarget()
	{
		return m_Target == null || Vector3.Distance( transform.position, m_Target.transform.position ) <= BITE_DISTANCE;
	}

	private void Bite()
	{
		if( m_Target != null && !m_Target.IsDead() )
		{
			m_Target.ExpCalc( m_Target.HPMax, transform.position, HuntDefine.EResType.eGimmick );
		}
		SetState( EState.eBite );
	}

	private void Finish()
	{
		m_State = EState.eEnd;

		UIMng uiMng = Object.FindObjectOfType( typeof( UIMng ) ) as UIMng;
		if( uiMng != null )
		{
			uiMng.Locked = false;
			if( uiMng.Timer != null )
			{
				uiMng.Timer.Resume();
			}
		}

		if( m_Prison != null )
		{
			m_Prison.SetLockCreateDog( false );
			UIPrisonGetDogEffect effect = m_Prison.GetComponentInChildren<UIPrisonGetDogEffect>();
			if( effect != null && effect.Button != null && effect.Counter != null && !effect.Counter.IsEnd() )
			{
				effect.Button.SetDogButton( true );
			}
		}

		Destroy( gameObject );
	}
}
