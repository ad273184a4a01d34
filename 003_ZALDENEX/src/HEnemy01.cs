/*
 * Per-frame behavior for one enemy kind. Start registers its model parts with the base class and
 * picks an opening state by enemy type; Update runs a state machine chosen by that type and then
 * calls UpdateBase. Hunter and Attacker types cycle between approaching, melee after a timed wait,
 * and throwing an object held in the right hand when far off and facing the target. Walker and
 * straight-moving types idle, move or flee. m_State, m_Timer and m_ThrowObj carry the cycle from
 * frame to frame.
 */
using UnityEngine;

public class HEnemy01 : HEnemyBase
{
  private const string RIGHT_HAND_PATH  = "Root/tall/body/waist/chest/Rcolor/Rshoulder/Relbow/Rhand";

  public const string HP_GAUGE_PATH     = "Root/tall/body/waist/chest/neck";
  public const string SHADOW_PATH       = "Root/tall/body/waist";
  public const string MESH_PATH         = "Root";
  public const string MAT_NAME          = "en01_tex01";

  public static string[] BRAEK_POINT_PATH = {  "Root/tall/body/waist/chest/core",
                                                        "Root/tall/body/waist/chest/neck/head/core 1",};

  /// <summary>
  /// Passed to EntryAttack each time a melee attack is queued.
  /// </summary>
  public const float ATTACK_HIT_WAIT_TIME   = 0.9f;

  // パーツ別設定
  private const float ATTACK_ROTATE_SPD = 80f;

  // 遠くから石を投げて攻撃
  private const float THROW_RANGE         = 6;            // 遠くから石を投げて攻撃
  private const float THROW_ATTACK_TIME   = 1.4f;         // アニメーションとの調整
  private const float THROW_IDLE_TIME     = 3f;           // 石を投げた後の硬直(アニメーションとの調整)
  private const float ATTACK_MOVE_TIME    = 2f;
  private const float TGT_DIR_DOT         = 0.99f;        // 石を投げる時は前方を見てないと投げない
  
  void Start()
  {
    bool atk  = false;
    if (m_EnemyType == HuntDefine.EEnemyType.eAttacker)
    {
      atk   = true;
    }
    Init(HuntDefine.EEnemy.eHEnemy01,
          gameObject,
          transform.FindChild(HP_GAUGE_PATH).gameObject,
          transform.FindChild(SHADOW_PATH).gameObject,
          new MeshInfo(transform.FindChild(MESH_PATH).gameObject, MAT_NAME),
          new HEnemyAnim01(),
          new ColiInfo[0],
          new LostPartInfo[0], atk);

    CreateBreakPoint(BRAEK_POINT_PATH);

    // A hunter starts holding a throw object, facing the target and waiting in eThrowAttackIdle;
    // an attacker starts approaching. No state is assigned here for other types.
    if (m_EnemyType == HuntDefine.EEnemyType.eHunter)
    {
      DirectTgtRot();
      AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
      m_State   = EState.eThrowAttackIdle;
    }
    else if (m_EnemyType == HuntDefine.EEnemyType.eAttacker)
    {
      m_State = EState.eAttackMove;
    }
  }

  void Update()
  {
    switch (m_EnemyType)
    {
    case HuntDefine.EEnemyType.eWalker:
      Walker();
      break;
    case HuntDefine.EEnemyType.eHunter:
      Hunter();
      break;
    case HuntDefine.EEnemyType.eAttacker:
      Attacker();
      break;
    case HuntDefine.EEnemyType.eStrTop:
    case HuntDefine.EEnemyType.eStrRoof:
      Straight();
      break;
    }

    // UpdateBase runs every frame after the type's state step.
    UpdateBase();
  }

  private void Walker()
  {
    switch (m_State)
    {
    case EState.eIdle:
      Idle();
      break;
    case EState.eMove:
      Move();
      break;
    case EState.eDamage:
      Damage();
      break;
    case EState.eDead:
      Dead();
      break;
    case EState.eAttackMove:
      AttackMove();
      break;
    case EState.eAttackIdle:
      AttackIdle();
      break;
    case EState.eAttack:
      Attack();
      break;
    }
  }

  private void Hunter()
  {
    // While IsGameStart is true, hunters and attackers do nothing, skipping even damage and death
    // handling.
    if (m_SceneHunt.IsGameStart)
    {
      return;
    }
    switch (m_State)
    {
    // 常時処理
    case EState.eDamage:
      Damage();
      break;
    case EState.eDead:
      Dead();
      break;

    // 攻撃状態
    case EState.eAttackMove:
      AttackMove();
      break;
    case EState.eAttackIdle:
      AttackIdle();
      break;
    case EState.eAttack:
      Attack();
      break;
    
    // 遠距離攻撃
    case EState.eThrowAttack:
      ThrowAttack();
      break;
    case EState.eThrowAttackIdle:
      ThrowAttackIdle();
      break;
    }
  }

  private void Attacker()
  {
    if (m_SceneHunt.IsGameStart)
    {
      return;
    }
    switch (m_State)
    {
    // 常時処理
    case EState.eDamage:
      Damage();
      break;
    case EState.eDead:
      Dead();
      break;

    // 攻撃状態
    case EState.eAttackMove:
      AttackMove();
      break;
    case EState.eAttackIdle:
      AttackIdle();
      break;
    case EState.eAttack:
      Attack();
      break;
    
    // 遠距離攻撃
    case EState.eThrowAttack:
      ThrowAttack();
      break;
    case EState.eThrowAttackIdle:
      ThrowAttackIdle();
      break;
    }
  }

  private void Straight()
  {
    switch (m_State)
    {
    case EState.eIdle:
      Idle();
      break;
    case EState.eMove:
      MoveStraight();
      break;
    case EState.eDamage:
      Damage();
      break;
    case EState.eDead:
      Dead();
      break;
    }
  }

  private void Damage()
  {
    // Reacts only after the damage animation has ended, and locks break points before choosing the
    // next action.
    if (Anim.IsPlayDamage() == false)
    {
      BreakState.LockBreak();
      switch (m_EnemyType)
      {
      case HuntDefine.EEnemyType.eWalker:
        // A walker hit during an attack always retaliates. Otherwise it retaliates on the
        // DamageAtkRatio chance or when a break point is open, and runs away in every other case.
        if (m_DamageState == EDamageState.eAttack ||       // 攻撃を受けた場合確実に攻撃する
            UnityEngine.Random.value < BaseParam.DamageAtkRatio ||    
            BreakPointOpen)
        {
          if (JudgeAttack())
          {
            SetAttack();
          }
          else      // 至近距離にいるなら攻撃せず、距離を滅茶苦茶開けるだけ。
          {
            // When JudgeAttack fails, the walker moves over the target distance minus 4 with
            // m_MoveCount 4 instead of attacking.
            float dist  = TgtDist() - 4f;
            SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax, dist);
            m_MoveCount = 4;
          }
        }
        else                                              // 限りなく逃げる
        {
          SetRunAway();
        }
        break;
      case HuntDefine.EEnemyType.eHunter:
        // A hunter that was hit re-arms if its object is gone, faces the target, and waits a
        // random time from 0 to AtkInterval before approaching again.
        if (m_ThrowObj == null)
        {
          AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
        }
        DirectTgtRot();
        m_Timer.Set(UnityEngine.Random.Range(0f, BaseParam.AtkInterval));
        m_State = EState.eThrowAttackIdle;
        break;
      case HuntDefine.EEnemyType.eAttacker:
        SetAttack();
        break;
      case HuntDefine.EEnemyType.eStrTop:
      case HuntDefine.EEnemyType.eStrRoof:
        SetRunAwayStr();
        break;
      }

      // Being hit inside melee range sets m_DamageInAtkRange, which stops AttackMove from queuing
      // melee until the target leaves that range.
      if (TgtDist() < BaseParam.AtkRange)
      {
        m_DamageInAtkRange  = true;
      }
    }
  }

  private void AttackMove()
  {
    // For non-walkers not hit during an attack, a true IsEnableAttacker ends this frame's step;
    // otherwise SetAttack runs before the movement below.
    if (m_EnemyType != HuntDefine.EEnemyType.eWalker && m_DamageState != EDamageState.eAttack)
    {
      if (IsEnableAttacker())
      {
        return;
      }
      else
      {
        SetAttack();
      }
    }
    switch (m_MoveState)
    {
    case EMoveState.eRotate:
      Rotate(ENEMY_MOVE_ROTATE);
			break;
		case EMoveState.eMove:
      // Hunters do not steer or move in eMove; they only check range and throw.
      if (m_EnemyType != HuntDefine.EEnemyType.eHunter)
      {
        TgtRot(false);
        MoveCalc();
        Rotate(ATTACK_ROTATE_SPD);
      }
      float dist = TgtDist();
      if (dist < BaseParam.AtkRange)
      {
        if (m_DamageInAtkRange == false)
        {
          DirectTgtRot();
          EntryAttack(ATTACK_HIT_WAIT_TIME);
          Anim.PlayIdle();
          m_Timer.Set(UnityEngine.Random.Range(BaseParam.AtkWaitTimeMin, BaseParam.AtkWaitTimeMax));
          m_State = EState.eAttackIdle;
        }
      }
      else
      {
        m_DamageInAtkRange = false;
        // The order of these checks matters: the throw timer advances only while an object is
        // held, and facing is tested only after the timer elapses. CheckTgtDir requires the target
        // to be within about 8 degrees (dot 0.99).
        if (m_ThrowObj != null && m_Timer.Update() && CheckTgtDir())
        {
          // Beyond 6 units the enemy throws. Closer in, the object is dropped, so only melee is
          // used until Damage or ThrowAttack attaches a new one.
          if (dist > THROW_RANGE)          // 遠距離なら石を投げて攻撃
          {
            SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
            Anim.PlayThrow();
            m_Timer.Set(THROW_ATTACK_TIME);
            m_State = EState.eThrowAttack;
          }
          else                            // 近距離なら通常攻撃
          {
            m_ThrowObj = null;
          }
        }
      }
      break;
    }
  }

  private void AttackIdle()
  {
    // After the random wait, the attack is entered and the melee animation starts.
    if (m_Timer.Update())
    {
      EntryAttack(ATTACK_HIT_WAIT_TIME);
      SoundMng.Inst.SE.Play( SoundDefine.SE.SND2009 );
      Anim.PlayAttack();
      m_State = EState.eAttack;
    }
  }

  private void Attack()
  {
    // Hits apply only while IsAttack reports the hit window. When the animation ends, the collider
    // is turned off and the next wait is AtkInterval plus a random 0 to 2.
    if (IsAttack())
    {
      SoundMng.Inst.SE.Play( SoundDefine.SE.SND4003 );
      AttackBase();
    }
    if (Anim.IsPlayAttack() == false)
    {
      SetCollider(false);
      m_Timer.Set(BaseParam.AtkInterval + UnityEngine.Random.Range(0f, 2));
      m_State = EState.eAttackIdle;
    }
  }

  private void ThrowAttack()
  {
    // CheckThrow runs on every frame of the throw. After the animation, a new object is attached
    // to the right hand and the enemy holds still for THROW_IDLE_TIME.
    CheckThrow();
    if (!Anim.IsPlayAttack())
    {
      SetCollider(false);
      m_Timer.Set(THROW_IDLE_TIME);
      AttachThrowObj(transform.FindChild(RIGHT_HAND_PATH).gameObject);
      m_State = EState.eThrowAttackIdle;
    }
  }

  private void ThrowAttackIdle()
  {
    if (m_Timer.Update())
    {
      m_State   = EState.eAttackMove;
    }
  }

  private bool CheckTgtDir()
  {
    // The direction is flattened to the horizontal plane before normalizing, so height differences
    // don't affect the facing test.
    Vector3 plDir  = m_FPC.transform.position - ModelObj.transform.position;
    plDir.y = 0;
    plDir.Normalize();
    if (Vector3.Dot(plDir, transform.forward) >= TGT_DIR_DOT)
    {
      return true;
    }
    return false;
  }

  // ダメージ時アニメーション
  private void SetDamageAnim()
  {
    // Speed is WalkSpdMax while a throw object is still held and AtkWalkSpd otherwise; both play
    // the attack move animation.
    if (m_ThrowObj != null)
    {
      m_MoveSpeed = BaseParam.WalkSpdMax;
      Anim.PlayMove(HEnemyAnim.EMove.eAttack, m_MoveSpeed);
    }
    else
    {
      m_MoveSpeed = BaseParam.AtkWalkSpd;
      Anim.PlayMove(HEnemyAnim.EMove.eAttack, m_MoveSpeed);
    }
  }
}
