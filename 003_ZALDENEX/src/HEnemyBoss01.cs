/*
 * Controls a boss with two modes switched by damage. In far mode it idles, walks, picks up an
 * object into its right hand and throws it, with break points set through BraekPointValidID(
 * FAR_MODE_BREAK_POINT_ID ). A hit that does not kill it plays damage and switches to near mode,
 * which passes 3 to BraekPointValidNum and tackles toward the target to attack in a loop. When
 * damage ends with no valid break point left it returns to far mode, first jumping along a
 * half-circle arc back to m_FirstPos if it is beyond MoveRange. Update dispatches on m_State, then
 * calls UpdateBase.
 */
using UnityEngine;

public class HEnemyBoss01 : HEnemyBase
{
	#region 数値定義
	const float ATTACK_1_HIT_WAIT_TIME = 0.8f;
	const float ATTACK_2_HIT_WAIT_TIME = 1.0f;
	const float THROW_ATTACK_TIME = 1.4f;
	const float PICK_UP_TIME = 1.7f;
	const float JUMP_TIME = 0.5f;
	const float JUMP_AIR_TIME = 0.8f;

	/// <summary>
	/// Break-point hits multiply the base damage: 60 times a collider scale of 1 is 60, or 300 on a
	/// break point.
	/// </summary>
	const float BREAK_POINT_DAMAGE_SCALE = 5.0f;

	const int FAR_MODE_BREAK_POINT_ID = 1;
	const int NEAR_MODE_BREAK_POINT_NUM = 3;
	#endregion

	/// <summary>
	/// Prefab spawned at the right hand each time an object is attached there.
	/// </summary>
	public GameObject PICK_UP_EFFECT;

	static string[] BRAEK_POINT_PATH = 
	{
		"Root/tall/body/hip/Rleg/core",
		"Root/tall/body/waist/chest/core 1",
		"Root/tall/body/hip/Lleg/Lknee/core 2",
		"Root/tall/body/waist/chest/Lcolor/Lshoulder/core 3",
		"Root/tall/body/waist/chest/Rcolor/Rshoulder/core 4",
		"Root/tall/body/waist/chest/neck/head/core 5",

	};

	/// <summary>
	/// Bone that the picked-up object is attached to and where the pick-up effect appears.
	/// </summary>
	static string  RIGHT_HAND_PATH = "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand";

	/// <summary>
	/// False while picking up and throwing, true while tackling and attacking up close.
	/// </summary>
	bool m_NearMode;
	GameObject m_RightHandObj;


	/// <summary>
	/// Explosion damage is ignored once HP is 0 and while airborne; a surviving hit closes the
	/// break points and plays damage with a force pointing from the boss toward expPos.
	/// </summary>
	public override void ExpCalc( int damageValue, Vector3 expPos )
	{
		if( HP == 0 )  return;
        if (m_State == EState.eAir) return;

		HP -= damageValue;
		Vector3 forceVec = expPos - transform.position;
		if( HP == 0 )
		{
			SetDead( forceVec );
		}
		else
		{
			InvalidBreakPoint();	//ダメージを受けるとブレークポイントは閉じる
             SetDamage( forceVec );
		}
	}
	
	/// <summary>
	/// When the idle timer ends a held object is thrown; otherwise the boss starts walking.
	/// </summary>
	protected override void Idle()
	{
		if( m_Timer.Update() )
		{
			if( m_ThrowObj )
			{
				SetThrow();
			}
			else
			{
				SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax );
			}
		}
	}
	
	/// <summary>
	/// When the move timer ends the boss throws if it already holds something, otherwise it starts
	/// a pick-up.
	/// </summary>
	protected override void Move()
	{
		MoveCalc();
		Rotate(BaseParam.RotSpd);
		if( m_Timer.Update() )
		{
			if( m_ThrowObj )
			{
				SetThrow();
			}
			else
			{
				SetPickUp();
			}
		}
	}
	
	/// <summary>
	/// CheckPickUp attaches the object partway through; once the pick-up animation ends the boss
	/// throws.
	/// </summary>
	protected override void PickUp()
	{
		CheckPickUp();
		if( !Anim.IsPickUp() )
		{
			SetThrow();
		}
	}
	
	/// <summary>
	/// Ends the throw when the attack animation stops, switching the collider off before idling.
	/// </summary>
	protected override void Throw()
	{
		CheckThrow();
		if( !Anim.IsPlayAttack() )
		{
			SetCollider( false );
			SetIdle();
		}
	}

	/// <summary>
	/// Direct hits are ignored while airborne; only break-point hits start a damage reaction, other
	/// hits just lower HP unless it reaches 0.
	/// </summary>
	protected override void CheckHitCalc2(Collider other, Vector3 hitPos, bool breakPoint,int breakPointIdx, GameObject hitColi)
	{
        if (m_State == EState.eAir ) return;

		HEnemyColi coliObj = hitColi.GetComponent<HEnemyColi>();

		HitEffect( HIT_EFFECT, m_Camera.transform.position );
		m_SceneHunt.HitUI( true );

		// Base damage is 60 scaled by the hit collider's damage scale, truncated to an int: scale
		// 1.5 gives 90.
		int	damageValue = (int)( 60.0f * coliObj.GetDamageScale() );

		if( breakPoint )
		{
			// A break point that was hit is marked invalid, so it counts toward ending near mode.
			if( BreakPoint[breakPointIdx].IsValid() )
			{
				BreakPoint[breakPointIdx].Valid( false );
			}
			damageValue = (int)( damageValue * BREAK_POINT_DAMAGE_SCALE );
		}
		
		HP -= damageValue;
		 // The reaction force points back along the camera's view.
		 Vector3 forceVec = -m_Camera.transform.forward;

		if( HP == 0 )
		{
			SetDead( forceVec );
		}
		else if( breakPoint )
		{
			SetDamage( forceVec );
		}
	}

	// Use this for initialization
	void Start()
	{
		// The neck and waist objects go where HEnemy10 passes its HP gauge and shadow, and the
		// whole Root is the mesh with an empty material name.
		Init( 
			HuntDefine.EEnemy.eHEnemyBoss01,
			this.gameObject,
			this.transform.FindChild( "Root/tall/body/waist/chest/neck" ).gameObject,
			this.transform.FindChild( "Root/tall/body/waist" ).gameObject,
			new MeshInfo(this.transform.FindChild("Root").gameObject,""),
			new HEnemyBossAnim01(),
			new ColiInfo[]
			{
			},
            new LostPartInfo[]
            {
            },
			true
		);
		// All six cores are created before far mode chooses which are valid.
		CreateBreakPointAll( BRAEK_POINT_PATH );
		
		BreakState.LockBreak();
		
		m_NearMode = false;

		// Cached so CheckPickUp and PickUpEffect can use the hand without searching each time.
		m_RightHandObj = this.transform.FindChild( RIGHT_HAND_PATH ).gameObject;

		BraekPointValidID( FAR_MODE_BREAK_POINT_ID );

		SetIdle();
	}
	
	// Update is called once per frame
	void Update()
	{
		switch( m_State )
		{
		case EState.eIdle:
			Idle();
			break;

		case EState.eMove:
			Move();
			break;
		
		case EState.ePickUp:
			PickUp();
			break;

		case EState.eThrow:
			Throw();
			break;
		
		case EState.eDamage:
			Damage();
			break;

		case EState.eAttackMove:
			AttackMove();
			break;
		
		case EState.eAttack:
			Attack();
			break;

		case EState.eAttackIdle:
			AttackIdle();
			break;

		case EState.eJump:
			Jump();
			break;
		
		case EState.eAir:
			Air();
			break;

		case EState.eLand:
			Land();
			break;

		case EState.eDead:
			Dead();
			break;
		}
		UpdateBase();
	}

	void Damage()
	{
		if( !Anim.IsPlayDamage() )
		{
			// In near mode, remaining break points keep the boss fighting: it waits if the target
			// is within AtkRange, otherwise tackles toward it.
			if( m_NearMode )
			{
				if( GetValidBreakPointNum() != 0 )
				{
					if( TgtDist() < BaseParam.AtkRange )
					{
						SetAttackIdle();
					}
					else
					{
						SetAttackMove();
					}
				}
				else
				{
					// With MoveRange 10, being 6 units from m_FirstPos switches to far mode in
					// place, while 15 units first jumps back.
					if( TgtDist( m_FirstPos ) < BaseParam.MoveRange )
					{
						SetFarMode();
					}
					else
					{
						SetJump();
					}
				}
			}
			else
			{
				// The first damage in far mode only switches to near mode and starts the tackle.
				m_NearMode = true;

				BraekPointValidNum( NEAR_MODE_BREAK_POINT_NUM );
				SetAttackMove();
			}
		}
	}

	void AttackMove()
	{
		// Moves at the AtkWalkSpd set by SetAttackMove, turning toward the target, and attacks
		// once within AtkRange.
		MoveCalc();

		TgtRot();
		Rotate();

		if( TgtDist() < BaseParam.AtkRange )
		{
			SetAttack();
		}
	}

	void Attack()
	{
		if( IsAttack() )
		{
			AttackBase();
		}

		// When the swing animation ends the collider is switched off and the AtkInterval wait
		// begins.
		if( !Anim.IsPlayAttack() )
		{
			SetCollider( false );
			SetAttackIdle();
		}

	}

	void AttackIdle()
	{
		// Each time the wait expires the wind-up sound plays and a new random attack starts,
		// looping until damage changes state.
		if( m_Timer.Update() )
		{
            SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009, false );
			SetAttack();
		}
	}

	/// <summary>
	/// After JUMP_TIME the boss leaves the ground and the arc begins.
	/// </summary>
	void Jump()
	{
		if( m_Timer.Update() )
		{
			SetAir();
		}
	}
	
	/// <summary>
	/// Arc data set by SetAir: midpoint between start and current position, half the offset between
	/// them, and the axis the offset turns about.
	/// </summary>
	Vector3 m_MPos = new Vector3();
	Vector3 m_Dir = new Vector3();
	Vector3 m_Axis = new Vector3();
	void Air()
	{
		if( m_Timer.Update() )
		{
			// Ground checks, locked for the arc by SetAir, are released before the landing
			// animation.
			LockCheckGround( false );
			Anim.PlayJump( HEnemyAnim.EJump.eLand );
			m_State = EState.eLand;
		}
		else
		{
			// Turns the half-offset by 180 degrees scaled by PastRate around m_Axis and adds the
			// midpoint: at 0 this is the take-off point, at 1 it is m_FirstPos, tracing a half
			// circle through the vertical plane of both points.
			Vector3 pos = Quaternion.AngleAxis( 180.0f * m_Timer.PastRate, m_Axis ) * m_Dir;
			ModelObj.transform.position = pos + m_MPos;
		}
	}
	
	/// <summary>
	/// Far mode resumes as soon as the landing clip stops.
	/// </summary>
	void Land()
	{
		if( !Anim.IsJump( HEnemyAnim.EJump.eLand) )
		{
			SetFarMode();
		}
	}
	

	void CheckPickUp()
	{
		// Returns early once m_ThrowObj is set, so the object and effect are attached only once
		// per pick-up.
		if( m_ThrowObj )
		{
			return;
		}
		
		// The attach happens when the PICK_UP_TIME timer started in SetPickUp expires.
		if( m_Timer.Update() )
		{	
			AttachThrowObj( m_RightHandObj );
			PickUpEffect();
		}
	}

    void SetIdle()
    {
        Anim.PlayIdle();
        m_Timer.Set(UnityEngine.Random.Range(BaseParam.IdleTimeMin, BaseParam.IdleTimeMax));
        m_State = EState.eIdle;
    }
    
	void SetPickUp()
	{
		Anim.PlayPickUp();
		m_Timer.Set( PICK_UP_TIME );
		m_State = EState.ePickUp;
	}
	
	void SetThrow()
	{
		DirectTgtRot();
		Anim.PlayThrow();
		m_Timer.Set( THROW_ATTACK_TIME );
		m_State = EState.eThrow;
	}
	

    void SetDamage(Vector3 forceVec)
    {
		// Damage speed is 0 and the collider name empty; the boss animation treats every hit as
		// EPos.eOther.
		Anim.PlayDamage( transform.forward, forceVec, 0.0f, string.Empty );
       m_State = EState.eDamage;
    }

	void SetAttackMove()
	{
		DirectTgtRot();
		
		m_MoveSpeed = BaseParam.AtkWalkSpd;
		Anim.PlayMove( HEnemyAnim.EMove.eTackle, m_MoveSpeed );

		m_State = EState.eAttackMove;
	}
	
	void SetAttack()
	{
		float hitTime = ATTACK_1_HIT_WAIT_TIME;
		HEnemyAnim.EAtk atkType = HEnemyAnim.EAtk.eAtk1;
		// Even odds between two attacks, each with its own hit delay given to EntryAttack.
		if( Random.value < 0.5f )
		{
			hitTime = ATTACK_2_HIT_WAIT_TIME;
			atkType = HEnemyAnim.EAtk.eAtk2;
		}
		EntryAttack( hitTime );
		Anim.PlayAttack( atkType );
		m_State = EState.eAttack;
	}
		
	void SetAttackIdle()
	{
		Anim.PlayIdle();
		m_Timer.Set( BaseParam.AtkInterval );
		m_State = EState.eAttackIdle;
	}	

	void SetJump()
	{
		Anim.PlayJump( HEnemyAnim.EJump.eJump );
		m_Timer.Set( JUMP_TIME );
		m_State = EState.eJump;
	}
	
	void SetAir()
	{
		LockCheckGround( true );
		// Take-off 10 units from m_FirstPos gives a midpoint 5 units from each and an arc radius
		// of 5.
		m_MPos = ( m_FirstPos + ModelObj.transform.position ) * 0.5f;
		m_Dir = ( ModelObj.transform.position - m_FirstPos ) * 0.5f;
		Vector3 normDir = m_Dir;
		normDir.Normalize();
		// The axis is perpendicular to the flat direction and up, so the arc rises and falls in a
		// vertical plane; when both points share x and z the offset has no direction and the axis
		// is zero.
		m_Axis = Vector3.Cross( normDir, Vector3.up );
		m_Timer.Set( JUMP_AIR_TIME );
		m_State = EState.eAir;
	}
	
	void SetFarMode()
	{
		m_NearMode = false;
		
		BraekPointValidID( FAR_MODE_BREAK_POINT_ID );
		SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax );
	}
	
    void SetDead(Vector3 forceVec)
	{
		// Break points are closed and CardGet runs before the death animation, which is chosen by
		// facing against the force.
		InvalidBreakPoint();
		CardGet();
		Anim.PlayDead( this.transform.forward, forceVec );
		m_State = EState.eDead;
	}
		

	void PickUpEffect()
	{
		GameObject effect = Instantiate( PICK_UP_EFFECT ) as GameObject;
		effect.GetComponent<PickUpEffect>().Init( m_RightHandObj.transform.position );
	}
}
