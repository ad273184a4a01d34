/*
 * Moves a hammer straight toward its target at a fixed speed. On arrival it plays a sound,
 * triggers a damage shake through the hunt scene and destroys itself. A fire hit or an external
 * HitCalc call instead gives it a Rigidbody and knocks it away with a random explosion force. It
 * then falls for three seconds before it is destroyed. The eThrow guard in both HitCalc methods
 * lets only the first hit take effect, because the trigger callbacks fire repeatedly.
 */
using UnityEngine;

/// <summary>
/// 投石ハンマー管理
/// </summary>
public class ThrowObj : ThrowBase
{
	private const float MAGNITUDE = 25f;
	private const float FALL_TIME = 3f;

	//============================================================
    //  Public functions
    //============================================================
	public override void HitCalc(Vector3 velocity)
	{
		// 空のフレーム送りで非アクティブ状態になると倒れたハンマーを取得するためブロック
		if( m_Step != EStep.eThrow )
		{
			return;
		}

		// 物理変化
		gameObject.AddComponent<Rigidbody>();
		gameObject.GetComponent<Rigidbody>().useGravity = true;

		Vector3 direction = velocity;
		direction.Normalize();
		direction = transform.position - direction * 0.1f;

		// Force ranges from 25*8=200 to 25*15=375. The explosion centre sits 0.1 units behind the
		// hammer, opposite the velocity, so the push points along the hit direction.
		float power = MAGNITUDE * Random.Range( 8f, 15f );
		gameObject.GetComponent<Rigidbody>().AddExplosionForce( power, direction, Random.Range( 0f, Mathf.PI * 2f ) );

		Collider col = gameObject.GetComponent<Collider>();
		// As a trigger, the collider no longer blocks physics contacts, so the hammer falls
		// through the scene until the timer destroys it.
		col.isTrigger = true;

		// 処理
		m_Time = FALL_TIME;
		m_Step = EStep.eFall;
	}

	//============================================================
    //  Private functions
    //============================================================
	// Use this for initialization
	private void Start()
	{
		Init( EType.eThrow );
	}
	
	// Update is called once per frame
	private void Update()
	{
		switch( m_Step )
		{
		case EStep.eWait:		break;
		case EStep.eThrow:		UpdateThrow();	break;
		case EStep.eFall:		UpdateFall();	break;
		}
	}

	protected override void UpdateThrow()
	{		
		Vector3 diff = m_TgtPos - transform.position;
		float spd = SPD * Time.deltaTime;
		// 指定の座標付近に到達したので、終わり
		if( spd >= diff.magnitude )
		{
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND4002, false );
			m_SceneHunt.Attack( SceneHunt.EShake.eDamageL );
			m_Step = EStep.eWait;
			Destroy( gameObject );
			return;
		}

		diff.Normalize();
		Vector3 dir = diff * spd;
		transform.position += dir;
	}

	private void UpdateFall()
	{
		m_Time -= Time.deltaTime;
		if( m_Time < 0f )
		{
			Destroy( gameObject );
		}
	}

	//------------------------------------------
	/// <summary>
	/// 衝突判定
	/// </summary>
	/// <param name="other"></param>
	private void HitCalc( Collider other )
	{
		// 空のフレーム送りで非アクティブ状態になると倒れたハンマーを取得するためブロック
		if( m_Step != EStep.eThrow )
		{
			return;
		}

		if( other.tag.Equals( "ShotBullet" ) == true ) 
		{
			// 当たってもスルーする
		}
		else if( other.tag.Equals( "ShotFire" ) == true )
		{
			// 物理変化
			Flamethrower fire = other.gameObject.GetComponent<Flamethrower>();
			gameObject.AddComponent<Rigidbody>();
			gameObject.GetComponent<Rigidbody>().useGravity = true;

			Vector3 direction = fire.GetComponent<Rigidbody>().velocity;
			direction.Normalize();
			direction = transform.position - direction * 0.1f;

			// Power scales with the flame's speed instead of the fixed MAGNITUDE used by the
			// public HitCalc.
			float power = fire.GetComponent<Rigidbody>().velocity.magnitude * Random.Range( 8f, 15f );
			gameObject.GetComponent<Rigidbody>().AddExplosionForce( power, direction, Random.Range( 0f, Mathf.PI * 2f ) );

			Collider col = gameObject.GetComponent<Collider>();
			col.isTrigger = true;

			// 処理
			m_Time = FALL_TIME;
			m_Step = EStep.eFall;
		}
	}

	//----------------------------------------------
	void OnTriggerEnter( Collider other )
	{
		// Enter, stay and exit all route to the same check; after the first fire hit the step is
		// eFall, so later calls return at once.
		HitCalc( other );
	}

	void OnTriggerStay( Collider other )
	{
		HitCalc( other );
	}

	void OnTriggerExit( Collider other )
	{
		HitCalc( other );
	}
}
