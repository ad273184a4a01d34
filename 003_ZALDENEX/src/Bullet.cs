/*
 * Launches a round from the camera's shot point and stretches its trigger collider to its
 * per-frame travel. A shot bullet, made by Init(BulletMng), dies on hitting Ground or after
 * DEAD_TIME and reports the hit to its BulletMng. An ultra-rare bullet, made by Init(Vector3),
 * gets a speed scaled by distance and is neither timed out nor hit-checked here.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	private bool m_Init = false;
	private BulletMng m_BulletMng;
	private CapsuleCollider m_CapsuleCollider;
	private float m_Time;
	[SerializeField]
	private float SHOT_VELOCITY = 72.0f;
	[SerializeField]
	private float ULTRARARE_VELOCITY = 10.0f;
	[SerializeField]
	private float DEAD_TIME = 1.5f;

	private enum EMode
	{
		eUltraRare = 0,
		eShotEffect = 1,
	};

	private EMode m_Mode = EMode.eShotEffect;

	private float m_BulletScale = 1.0f;

	private float m_Velocity = 1.0f;

	public void Init( BulletMng bulletMng )
	{
		m_Mode = EMode.eShotEffect;

		m_BulletMng = bulletMng;
		InitBase( Vector3.zero );
	}

	/// <summary>
	/// No manager is stored here; hitCalc returns before using one in this mode.
	/// </summary>
	public void Init( Vector3 enemyPos )
	{
		m_Mode = EMode.eUltraRare;
		InitBase( enemyPos );
	}

	void Start()
	{

	}

	void Update()
	{
		if( m_Init == false )
		{
			return;
		}

		// Height is twice the distance moved this frame, divided by the x scale because collider
		// height is in local units: 72 * 0.02 / 1 * 2 = 2.88.
		m_CapsuleCollider.height = ( m_Velocity * AppMng.DeltaTime ) / m_BulletScale * 2.0f;

		if( m_Mode != EMode.eShotEffect )
		{
			return;
		}

		m_Time += AppMng.DeltaTime;
		if( m_Time > DEAD_TIME )
		{
			Destroy( gameObject );
		}
	}

	/// <summary>
	/// Called from all three trigger callbacks, so a Ground contact is handled in whichever phase
	/// reports it first. DeleteBullet runs before Destroy so the manager drops its reference.
	/// </summary>
	private void hitCalc( Collider other )
	{
		if( m_Mode != EMode.eShotEffect )
		{
			return;
		}

		if( other.tag.Equals( "Ground" ) )
		{
			m_BulletMng.CreateHitEffect( transform.position );
			m_BulletMng.DeleteBullet( this );
			Destroy( gameObject );
		}
	}

	void OnTriggerEnter( Collider other )
	{
		hitCalc( other );
	}
	void OnTriggerStay( Collider other )
	{
		hitCalc( other );
	}

	void OnTriggerExit( Collider other )
	{
		hitCalc( other );
	}

	void InitBase( Vector3 enemyPos )
	{
		m_Time = 0;

		GameObject objMainCamera = GameObject.Find( "Main Camera" );
		Transform shotPos = ( objMainCamera != null ) ? objMainCamera.transform.FindChild("BulletShotPos") : null;
		GameObject objBulletShotPos = ( shotPos != null ) ? shotPos.gameObject : null;
		// Without the camera or its shot point the bullet removes itself before m_Init is set, so
		// Update stays idle.
		if((objMainCamera == null ) ||
		   (objBulletShotPos == null))
		{
			Destroy( gameObject );
			return;
		}

		this.gameObject.transform.position = objBulletShotPos.transform.position;

		switch( m_Mode )
		{
			case EMode.eShotEffect:
				m_Velocity = SHOT_VELOCITY;
				break;

			case EMode.eUltraRare:
				// Distance is measured after the move to the shot point: an enemy 18 units away
				// gives 10 * 18 / 9 = 20.
				m_Velocity = ULTRARARE_VELOCITY * ( Vector3.Distance( enemyPos, this.gameObject.transform.position ) / 9.0f );
				break;
		}

		Vector3 dir = objBulletShotPos.transform.position - objMainCamera.transform.position;
		dir.Normalize();
		this.gameObject.transform.forward = dir;

		//弾の速さ

		dir *= m_Velocity;
	
		this.gameObject.GetComponent<Rigidbody>().velocity = dir;

		m_CapsuleCollider = GetComponent<CapsuleCollider>();
		m_BulletScale = transform.localScale.x;

		m_Init = true;
	}
}
