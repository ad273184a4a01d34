/*
 * Holds the shared life cycle of a hunt enemy: hit points and counted hits, break points, ground
 * snapping, facing and wandering, stun, death and the card reward. The public Init stores the card
 * info, index, hit count and enemy type. The protected Init then reads those values through
 * Silhouette, m_MaxDamageCount and m_EnemyType to build colliders, shadow, HP gauge, model config
 * and effects. Shots come in through HitCalc, which leads to CollisionDetection, then DamageCalc,
 * and ends in CardGet when HP reaches zero. Explosions take the same route through ExpCalc.
 * m_State, m_MoveState, m_DamageState and the single m_Timer are shared by the idle, move, stun
 * and throw steps, so starting one of them overwrites the countdown of another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HEnemyBase : MonoBehaviour
{
	protected const int ENEMY_MOVE_MAX = 4;
	protected const int ENEMY_RUNAWAY_MAX = 3;
	/// <summary>
	/// Turning speed in degrees per second; Rotate multiplies it by Time.deltaTime, so at 60 fps
	/// one frame turns about 5 degrees.
	/// </summary>
	protected const float ENEMY_MOVE_ROTATE = 300.0f;
	/// <summary>
	/// Damage of one counted hit. Explosion damage is divided by this same 60 in DamageCalc to turn
	/// it back into a hit count, and CollisionDetection multiplies it by the hits left to deal a
	/// killing blow.
	/// </summary>
	protected const float BULLET_DAMAGE = 60.0f;
	private const float VALID_ANGLE = 30.0f;
	/// <summary>
	/// The ground ray starts this far above the enemy's root so that a root sitting exactly on the
	/// floor still hits the floor below it.
	/// </summary>
	private const float CHECK_GROUND_OFS_Y = 0.5f;
	private const float KNOCK_BACK_TIME = 0.2f;
	private const float KNOCK_BACK_MOVE_RATIO = 1.0f / 30.0f;
	private const float KNOCK_BACK_DEC_RATIO = 0.95f;
	private const float KNOCK_BACK_ANGLE = 120.0f;
	private const float BONUS_BLINK_RATE = 2.5f;
	private const float ENEMY_AREA_MAX = 10.0f;
	private const float ENEMY_ATTACK_RATIO = 0.13f;
	private const float ENEMY_ATTACK_MOVE_MAX = 2.0f;
	/// <summary>
	/// Length of each downward probe in CheckStrMoveRange; a sample point with no ground within
	/// this distance does not extend the straight-move range.
	/// </summary>
	private const float CHECK_ENEMY_GROUND = 1.5f;

	/// <summary>
	/// Behaviour mode that sits on top of EState: wandering, closing in to attack, or fleeing. It
	/// picks the leg count in Move, the direction-flip odds in GetTgtPosInMoveCir and whether a hit
	/// knocks the enemy back.
	/// </summary>
	public enum EDamageState
	{
		eIdle,
		eAttack,
		eRunAway,
		eTackle,
	}

	protected enum EDir
	{
		eRight,
		eLeft,
	}

	protected enum EMoveState
	{
		eRotate,
		eMove,
	}

	/// <summary>
	/// Main per-frame state. m_PreState keeps the state that was active before a stun so that Stun
	/// can return to it.
	/// </summary>
	protected enum EState
	{
		eIdle,
		eStop,
		eMove,
		eDamage,
		eDead,
		eAttackMove,
		eAttackIdle,
		eAttack,
		ePickUp,
		eThrow,
		eThrowAttack,
		eThrowAttackIdle,
		eJump,
		eAir,
		eLand,
		eStun,
	}

	private HuntCardInfo m_HuntCardInfo;
	private HEnemyEmitter m_EnemyEmitter;
	private UIHPGauge m_HPGauge;
	/// <summary>
	/// Per-silhouette tuning looked up in the protected Init; ranges, speeds, ratios, scales and
	/// HPMin are all read from here.
	/// </summary>
	private HEnemyBaseParam m_BaseParam;
	/// <summary>
	/// Holds up to three collider objects named Coli_Body, Coli_ArmR1 or Coli_LegL1. Fire smoke is
	/// attached to them and the air-support spark is placed on the body.
	/// </summary>
	private GameObject[] m_ColiObj;
	private HEnemyColi[] m_EnemyColi;
	/// <summary>
	/// Number of counted hits this enemy can take, passed into the public Init. HPMax is HPMin
	/// times this value.
	/// </summary>
	private int m_MaxDamageCount;
	/// <summary>
	/// Counted hits taken so far. DamageCalc raises it, and CollisionDetection uses the remainder
	/// to size a killing blow.
	/// </summary>
	private int m_DamageCount;
	private bool m_Bonus;
	/// <summary>
	/// Countdown used by EntryAttack and IsAttack, in seconds.
	/// </summary>
	private float m_AttackWaitTime;
	private HEnemyShadow m_Shadow;
	private HEnemyBreakPoint[] m_BreakPoint;
	private int m_Index;
	private GameObject m_GaugePosObj;
	private GameObject m_ShadowPosObj;
	private HEnemyAnim m_EnemyAnim;
	private bool m_Viewing;
	private bool m_BulletFront;
	private bool m_Invisible;
	private int m_BreakPointNum;
	private bool m_BreakPointOpen;
	/// <summary>
	/// Set by LockCheckGround; while true, CheckGround leaves the position and the shadow alone.
	/// </summary>
	private bool m_LockCheckGround;
	/// <summary>
	/// Cosines of the half-angles of the camera cones (60, 15 and 10 degrees). They are compared
	/// directly against dot products of unit vectors.
	/// </summary>
	private float m_CameraViewDot;
	private float m_CameraAtkEnemyDot;
	private float m_CameraInScoopDot;
	private BulletMng m_BulletMng;
	private float m_BulletFrontDot;
	/// <summary>
	/// Latched when a straight mover passes m_MaxDist, or when CheckGround finds a height jump of
	/// one unit or more. While it is set, GetTgtPosInMoveStr heads back toward m_FirstPos.
	/// </summary>
	private bool m_IsOverRange;
	/// <summary>
	/// Seconds gathered by AirSupportHit since its last spark.
	/// </summary>
	private float m_Time;
	/// <summary>
	/// Set by SetAirSupport and cleared by CriticalCalc or by the random kill in AirSupportHit.
	/// </summary>
	private bool m_IsAirSupport;
	private HEnemyEffect m_Effect;
	/// <summary>
	/// Becomes true only at the end of the protected Init. Before that, CheckGround snaps
	/// unconditionally and skips its one-unit height check.
	/// </summary>
	protected bool m_Init;
	private GameObject HIT_EFFECT_NORMAL;
	private GameObject HIT_EFFECT_CRITICAL;
	protected GameObject SMOKE_EFFECT;
	protected GameObject SHADOW;
	protected GameObject BREAK_POINT;
	protected GameObject THROW_OBJ;
	protected SceneHunt m_Scene;
	protected HEnemyModelConfig m_ModelConfig;
	protected float m_MoveSpeed;
	protected EState m_State;
	protected EState m_PreState;
	protected bool m_HitCalc;
	protected bool m_DamageInAtkRange;
	/// <summary>
	/// Target yaw in degrees from 0 to 360, in the same convention as transform.eulerAngles.y;
	/// TgtRot writes it and Rotate turns toward it.
	/// </summary>
	protected float m_TgtRotY;
	protected float m_RightWidth;
	protected GameObject m_FPC;
	protected Camera m_Camera;
	protected GameObject m_ThrowObj;
	protected EDir m_Direction;
	protected EDamageState m_DamageState;
	protected int m_MoveCount;
	/// <summary>
	/// Polar angle in degrees from 0 to 360 of the enemy's XZ position around the world origin,
	/// computed by SetAngle.
	/// </summary>
	protected float m_Angle;
	/// <summary>
	/// Radius of the circle that wandering follows. It is first the horizontal distance to the
	/// player at spawn, and the radius overload of SetMove replaces it.
	/// </summary>
	protected float m_BaseRadius;
	protected float m_Radius;
	protected HuntDefine.EEnemyType m_EnemyType;
	protected HEnemyParachute m_Parachute;
	private int m_HP = 1;
	private int m_HPMax = 1;
	/// <summary>
	/// Position at the last ground check; once m_Init is set, CheckGround skips the raycast while
	/// the enemy has not moved from it.
	/// </summary>
	private Vector3 m_CheckGroundPosition = new Vector3(0.0f, 0.0f, 0.0f);
	private bool m_Attack = true;
	private float m_HPRatio = 1.0f;
	/// <summary>
	/// Half-length of the line a straight mover may walk from m_FirstPos, found by
	/// CheckStrMoveRange; it stays 1 for other types.
	/// </summary>
	private float m_MaxDist = 1.0f;
	/// <summary>
	/// Single countdown shared by idle waits, move legs, stun and throwing.
	/// </summary>
	protected Timer m_Timer = new Timer(false);
	/// <summary>
	/// Spawn position. It is the centre for straight movement, and its y is the height of circle
	/// targets.
	/// </summary>
	protected Vector3 m_FirstPos = default(Vector3);
	protected EMoveState m_MoveState = EMoveState.eMove;

	public HEnemyBaseParam BaseParam {
		get {
			return m_BaseParam;
		}
	}
	public int HP {
		get {
			return m_HP;
		}
		// Clamped at zero, so overkill damage leaves HP at exactly 0, which the death checks
		// compare against. The ratio is refreshed on every write, for example HP 120 of 180 gives
		// about 0.667.
		protected set {
			m_HP = Mathf.Clamp(value, 0, int.MaxValue);
			HPRatio = (float)HP / (float)HPMax;
		}
	}
	public int HPMax {
		get {
			return m_HPMax;
		}
		// Kept at 1 or more, so the HPRatio division never divides by zero.
		protected set {
			m_HPMax = Mathf.Clamp(value, 1, int.MaxValue);
			HPRatio = (float)HP / (float)HPMax;
		}
	}
	public float HPRatio {
		get {
			return m_HPRatio;
		}
		private set {
			m_HPRatio = Mathf.Clamp(value, 0.0f, 1.0f);
		}
	}
	public HEnemyColi[] EnemyColi {
		get {
			return m_EnemyColi;
		}
	}
	public int BaseCardID {
		get {
			return m_HuntCardInfo.BaseCardID;
		}
	}
	public GameObject GaugePosObj {
		get {
			return m_GaugePosObj;
		}
	}
	public UIHPGauge HPGauge {
		get {
			return m_HPGauge;
		}
	}
	public bool Bonus {
		get {
			return m_Bonus;
		}
	}
	public HEnemyShadow Shadow {
		get {
			return m_Shadow;
		}
	}
	public int Index {
		get {
			return m_Index;
		}
	}
	public HEnemyAnim Anim {
		get {
			return m_EnemyAnim;
		}
	}
	public HEnemyBreakPoint[] BreakPoint {
		get {
			return m_BreakPoint;
		}
	}
	public bool BreakPointOpen {
		get {
			return m_BreakPointOpen;
		}
	}
	public bool Invisible {
		get {
			return m_Invisible;
		}
		set {
			m_Invisible = value;
		}
	}
	public bool Viewing {
		get {
			return m_Viewing;
		}
	}
	public bool ViewingInScoop {
		get;
		private set;
	}
	public bool BulletFront {
		get {
			return m_BulletFront;
		}
	}
	public CardDefine.ESilhouette Silhouette {
		get {
			return m_HuntCardInfo.Silhouette;
		}
	}
	public HuntDefine.EEnemyType EnemyType {
		get {
			return m_EnemyType;
		}
	}

	/// <summary>
	/// Must run before the protected Init, because that method reads Silhouette, BaseCardID,
	/// m_MaxDamageCount and m_EnemyType from what is stored here.
	/// </summary>
	public void Init(int index, HuntCardInfo huntCardInfo, int damageCount, HuntDefine.EEnemyType enemyType)
	{
        m_HuntCardInfo = huntCardInfo;
        m_Index = index;
        m_MaxDamageCount = damageCount;
        m_EnemyType = enemyType;
	}

	public bool IsBreak()
	{
		// A bonus enemy only counts as broken when its config is always-break; otherwise the
		// regular break flag is ignored for it.
		if (Bonus && !m_ModelConfig.IsAlwaysBreak())
			return false;

		if(m_ModelConfig == null)
			return false;

		// A broken enemy dies in one hit: ExpCalc sets HP to 0, and CollisionDetection deals the
		// damage of every remaining counted hit.
		return m_ModelConfig.IsBreak() || m_ModelConfig.IsAlwaysBreak();
	}

	public bool IsDead()
	{
		return m_State == EState.eDead;
	}

	public Vector3 GetPos()
	{
        // The HP gauge anchor doubles as the enemy's aim position; without it the result is the
        // zero vector.
        if(m_GaugePosObj != null)
            return m_GaugePosObj.transform.position;

        return new Vector3();
	}

	public bool IsEnemyTarget()
	{
        if(IsDead())
            return false;

		return true;
	}

	public bool IsEnemyTargetAttack()
	{
        if(IsDead())
            return false;

		// Only enemies in attack mode are reported, and dead ones never are.
		return m_DamageState == EDamageState.eAttack;
	}

	public void SetBreak()
	{
		// Forces always-break on the model config, which makes IsBreak true even for bonus
		// enemies, and resets the gauge's bonus display.
		m_ModelConfig.AlwaysLockBreak();
		m_HPGauge.ResetBonus();
	}

	public void SetStun(float fTimer, bool isNotSetStunStatus = false)
	{
		// The stun length goes into the shared m_Timer, replacing any idle, move or throw
		// countdown; Stun restores behaviour when it runs out.
		m_Timer.Set(fTimer);
		Anim.PlayIdle();
		SetCollider(false);
		// The previous state is saved only on the first stun, so a second stun does not overwrite
		// the state to return to with eStun.
		if (m_State != EState.eStun)
			m_PreState = m_State;
		m_State = EState.eStun;
		if (!isNotSetStunStatus)
			m_ModelConfig.SetStatusStun(true);
	}

	/// <summary>
	/// Hits on an enemy already at zero HP are ignored; after processing, the scene's hit flag is
	/// cleared.
	/// </summary>
	public virtual void HitCalc(Collider other, Vector3 hitPos, bool breakPoint, int breakPointIdx, GameObject hitColi)
	{
        if(HP <= 0)
            return;

        CollisionDetection(other, hitPos, hitColi);
        m_Scene.IsHit = false;
	}

    /// <summary>
    /// The knockback direction points from the explosion to the enemy.
    /// </summary>
    /// <summary>Explosion without a named source (bomb); enemies of the older hunt override this one.</summary>
    public virtual void ExpCalc(int damageValue, Vector3 expPos)
    {
        ExpCalc(damageValue, expPos, HuntDefine.EResType.eBom);
    }

    public virtual void ExpCalc(int damageValue, Vector3 expPos, HuntDefine.EResType resType)
    {
		// An enemy already at zero HP is not damaged or killed a second time.
		if (HP == 0)
			return;

		if(IsBreak())
		{
			HP = 0;
		}
		else
		{
			// The explosion flag makes DamageCalc count damage divided by 60 as hits, for example
			// 120 damage adds 2.
			DamageCalc(damageValue, true);
		}
		// Points from the enemy to the explosion. The death animation receives it as is, and the
		// knockback receives it negated, so the push runs away from the blast.
		Vector3 expVec = expPos - this.transform.position;
		if (HP == 0)
		{
			HitFireEffect(SMOKE_EFFECT, null);
			Anim.PlayDead(this.transform.forward, expVec);
			InvalidBreakPoint();
			CardGet(resType, HEnemyAnim.EDead.eLand, Vector3.zero);
			m_State = EState.eDead;
		}
		else
		{
			if(m_DamageState == EDamageState.eAttack)
				KnockBack(-expVec, damageValue);
			CheckBreakPointValid();
			m_State = EState.eDamage;
		}
    }

	public void SetAirSupport()
	{
		// Locks the break state and arms AirSupportHit, which sparks about once a second while the
		// enemy is in view.
		m_ModelConfig.LockBreak();
		m_IsAirSupport = true;
	}

	public void CriticalCalc(HEnemyAnim.EDead dead, HuntDefine.EResType resType, bool isCritical = false, bool isHitEffect = false)
	{
		// Resets the air-support timer and flag so that AirSupportHit cannot fire after this kill.
		m_Time = 0.0f;
		m_IsAirSupport = false;
		// In eStop the air-support death has already zeroed the gauge and played its animation, so
		// neither is repeated.
		if (m_State != EState.eStop)
		{
			HPGauge.SetGaugeAnim(0);
			Anim.PlayDead(dead);
		}

		if(isHitEffect)
		{
			foreach(HEnemyColi coli in m_EnemyColi)
			{
				// The spark is spawned only at the collider named Coli_Body; whether it is
				// critical picks the prefab.
				if (coli.name.Equals("Coli_Body") == true)
				{
					if(isCritical)
						HitEffect(HIT_EFFECT_CRITICAL, coli.gameObject.transform.position);
					else
						HitEffect(HIT_EFFECT_NORMAL, coli.gameObject.transform.position);
				}
			}
		}

		InvalidBreakPoint();
		m_State = EState.eDead;

		// Every kill through here counts as a gimmick kill for the hunt quest, regardless of
		// resType.
		GameMng.Inst.QuestMng.HuntQuestMng.Add_Gimmick((int)Silhouette);
		CardGet(resType, HEnemyAnim.EDead.eNone, Vector3.zero);
	}

	public bool IsEnableAttacker()
	{
		// Returns true when the enemy lies outside a 15 degree cone around the camera's forward
		// direction. For example, an enemy 20 degrees off-axis gives a dot product of about 0.94,
		// below cos 15 of about 0.966, so the result is true.
		Vector3 lookForwardVec = m_Camera.transform.forward;
		lookForwardVec.Normalize();

		Vector3 enemyCamVec = gameObject.transform.position - m_Camera.transform.position;
		enemyCamVec.Normalize();
		if (Vector3.Dot(lookForwardVec, enemyCamVec) < m_CameraAtkEnemyDot)
			return true;
		return false;
	}

	/// <summary>
	/// Needs the public Init first, because Silhouette, m_MaxDamageCount and m_EnemyType are read
	/// here.
	/// </summary>
	// ---- Members the older hunt enemies (HEnemy01..11, HEnemyBoss01, HEnemyFly08) use ----

	/// <summary>Model object and material name of an older enemy (its "Root" child and texture material).</summary>
	public class MeshInfo
	{
		public GameObject Obj { get; private set; }
		public string MatName { get; private set; }

		public MeshInfo(GameObject obj, string matName)
		{
			Obj = obj;
			MatName = matName;
		}
	}

	/// <summary>Which older enemy this is (set by the older Init).</summary>
	public HuntDefine.EEnemy EnemyKind { get; private set; }

	/// <summary>The model (MeshInfo object) the older enemies move inside their root.</summary>
	public GameObject ModelObj { get; protected set; }

	/// <summary>
	/// Alias of m_Scene for the older enemies; it is null until the protected Init has run.
	/// </summary>
	protected SceneHunt m_SceneHunt { get { return m_Scene; } }

	/// <summary>The break state (break points open or locked).</summary>
	protected HEnemyModelConfig BreakState { get { return m_ModelConfig; } }

	/// <summary>Hit spark the older enemies play.</summary>
	protected GameObject HIT_EFFECT { get { return HIT_EFFECT_NORMAL; } }

	/// <summary>
	/// Init of the older enemies: the gauge and shadow are found by name as for the others, so
	/// only the kind and the model are kept from the extra arguments.
	/// </summary>
	protected void Init(HuntDefine.EEnemy eEnemy, GameObject main, GameObject hpGauge, GameObject shadow, MeshInfo meshInfo,
		HEnemyAnim anim, ColiInfo[] coliInfo, LostPartInfo[] lostPartInfo, bool isAttacker)
	{
		// The model falls back to the main object when meshInfo or its object is missing. Passing
		// false for bonusBan keeps the card's own bonus flag.
		EnemyKind = eEnemy;
		ModelObj = (meshInfo != null && meshInfo.Obj != null) ? meshInfo.Obj : main;
		Init(anim, coliInfo, lostPartInfo, false);
	}

	/// <summary>Normal body colour (true) or the warning tint of an enemy about to strike (false).</summary>
	protected void SetBodyColor(bool isNormal)
	{
		// Tints every renderer under the model, or under this object when no model is set.
		// Renderer.material gives each renderer its own material instance before the colour is
		// written.
		GameObject model = ModelObj != null ? ModelObj : gameObject;
		Color color = isNormal ? Color.white : new Color(1f, 0.5f, 0.5f, 1f);
		foreach (Renderer r in model.GetComponentsInChildren<Renderer>())
		{
			if (r.material != null)
				r.material.color = color;
		}
	}

	/// <summary>Card of an enemy killed by a shot (older enemies).</summary>
	protected void CardGet()
	{
		CardGet(HuntDefine.EResType.eShot, HEnemyAnim.EDead.eNone, Vector3.zero);
	}

	protected void Init(HEnemyAnim enemyAnim, ColiInfo[] coliInfo, LostPartInfo[] lostPartInfo, bool bonusBan)
    {
        // The scene and emitter are fetched first because AttachEffect and CreateHPGauge both read
        // from the emitter.
        m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
        m_EnemyEmitter = m_Scene.EnemyEmitter;

        m_BaseParam = GameMng.Inst.HuntInfo.GetEnemyParam((int)Silhouette);
        // Children named HP_Gauge, and kage for everything but birds, must exist. Birds have no
        // kage, and their shadow follows the root instead.
        m_GaugePosObj = transform.FindChild("HP_Gauge").gameObject;
        if (Silhouette != CardDefine.ESilhouette.eBird)
            m_ShadowPosObj = transform.FindChild("kage").gameObject;
        m_EnemyAnim = enemyAnim;
        // Straight movers on top and roof are drawn at twice the tuned scale.
        if (m_EnemyType == HuntDefine.EEnemyType.eStrTop || m_EnemyType == HuntDefine.EEnemyType.eStrRoof)
            transform.localScale = Vector3.one * (m_BaseParam.Scale * 2);
        else
            transform.localScale = Vector3.one * m_BaseParam.Scale;

        AttachEffect();

        // Every child tagged EnemyColi gets an HEnemyColi. The collider objects named body, right
        // arm or left leg are also kept in m_ColiObj, which has room for three.
        Transform[] objChild = gameObject.GetComponentsInChildren<Transform>();
        m_ColiObj   = new GameObject[3];
        m_EnemyColi = new HEnemyColi[objChild.Length];
        int i = 0, idx = 0;
        foreach (Transform child in objChild)
        {
            if (child.gameObject.tag.Equals("EnemyColi"))
            {
                if (child.name.Equals("Coli_Body") || child.name.Equals("Coli_ArmR1") || child.name.Equals("Coli_LegL1"))
                    m_ColiObj[idx++] = child.gameObject;
                child.gameObject.AddComponent<HEnemyColi>();
            }
        }

        m_EnemyColi = GetComponentsInChildren<HEnemyColi>();
        // Each collider takes the damage scale of the ColiInfo entry with the same object name.
        // Colliders without an entry use HEnemyColi's default Init.
        for(i = 0; i < m_EnemyColi.Length; i++)
        {
            bool tempFlg = false;
            int j;
            for(j = 0; j < coliInfo.Length; j++)
            {
                if(m_EnemyColi[i].gameObject.name.Equals(coliInfo[j].ColiName))
                {
                    tempFlg = true;
                    break;
                }
            }

            if(tempFlg)
            {
                m_EnemyColi[i].Init(this, coliInfo[j].DamageScale);
            }
            else
            {
                m_EnemyColi[i].Init(this);
            }
        }

        int stage = GameMng.Inst.HuntInfo.Stage;
        // bonusBan overrides the card's bonus flag, so a banned enemy is never a bonus one.
        if (bonusBan)
            m_Bonus = false;
        else
            m_Bonus = m_HuntCardInfo.IsBonus;
        if (SHADOW != null)
        {
            GameObject shadowObj = Instantiate(SHADOW) as GameObject;
            m_Shadow = shadowObj.AddComponent<HEnemyShadow>();
            if (Silhouette == CardDefine.ESilhouette.eBird)
                m_Shadow.Init(gameObject, BaseParam.ShadowScale);
            else
                m_Shadow.Init(m_ShadowPosObj, BaseParam.ShadowScale);
        }

        // The player root is the First Person Controller, or a Main Camera object if that is
        // absent. Either way it needs a child named Main Camera that carries the Camera.
        m_FPC = GameObject.Find("First Person Controller");
        if (m_FPC == null)
        {
            m_FPC = GameObject.Find("Main Camera");
        }
        m_Camera = m_FPC.transform.FindChild("Main Camera").GetComponent<Camera>();
        // cos 60 is 0.5, so an enemy counts as viewed when its direction from the player is within
        // 60 degrees of the camera's forward direction.
        m_CameraAtkEnemyDot = Mathf.Cos( Mathf.Deg2Rad * 15.0f);
        m_CameraInScoopDot  = Mathf.Cos( Mathf.Deg2Rad * 10.0f);
        m_CameraViewDot     = Mathf.Cos( Mathf.Deg2Rad * 60.0f);

        // Full HP covers the allowed number of counted hits; for example, HPMin 60 with 3 hits
        // gives 180.
        HPMax = BaseParam.HPMin * m_MaxDamageCount;
        HP = HPMax;
        m_DamageCount = 0;
		m_State = EState.eIdle;
		// Parachute enemies get no idle countdown here.
		if (m_EnemyType != HuntDefine.EEnemyType.eParachute)
			m_Timer.Set(Random.Range(BaseParam.IdleTimeMin, BaseParam.IdleTimeMax));
        m_MoveSpeed = BaseParam.WalkSpdMax;
        m_FirstPos = gameObject.transform.position;
        // The wander radius and the polar angle both come from the spawn position, so wandering
        // circles the world origin at the spawn distance.
        m_BaseRadius = TgtDist();
        m_Radius = m_BaseRadius;
        // The integer Random.Range excludes its upper bound, so this picks 0 or 1, meaning right
        // or left.
        m_Direction = (EDir)Random.Range(0, 2);
        SetAngle();
        m_DamageState = EDamageState.eIdle;

        m_HPGauge = CreateHPGauge();

        if (Anim != null)
        {
            Anim.Init(gameObject, BaseParam.AnimBlendTime);
            Anim.PlayIdle();
            SetCollider(false);
        }

        // Needs m_FirstPos, which was set above, because the range is probed outward from it.
        if (m_EnemyType == HuntDefine.EEnemyType.eStrTop || m_EnemyType == HuntDefine.EEnemyType.eStrRoof)
            CheckStrMoveRange();

		// The model config is created this late, so IsBreak and CardGet only work on a fully
		// initialised enemy.
		m_ModelConfig = gameObject.AddComponent<HEnemyModelConfig>();
		m_ModelConfig.Init(stage, m_HuntCardInfo);

		m_Effect = gameObject.AddComponent<HEnemyEffect>();
		m_Effect.Init(m_Scene.UIManager, Anim, m_EnemyEmitter, m_HuntCardInfo.Rank);

        m_BulletMng = m_Scene.BulletMng;
        m_BulletFrontDot = m_CameraViewDot;

		// Runs while m_Init is still false, so the first check snaps the enemy to the ground even
		// across a large height gap.
		CheckGround();

        m_Init = true;
    }

    protected void UpdateBase()
    {
        // Colliders are switched back on each frame; the state changes below switch them off, so
        // they stay off until the next UpdateBase.
        SetCollider(true);
        UpdateKnockBack();
        // View flags are refreshed before CheckUpdateAnim and AirSupportHit, which both read
        // m_Viewing in this same frame.
        CheckCameraView();
        CheckGround();
        CheckUpdateAnim();
		AirSupportHit();
		// Clearing the flag lets CheckHitCalc1 accept one new hit in the next frame.
		m_HitCalc = false;
	}

	protected void CardGet(HuntDefine.EResType type, HEnemyAnim.EDead anim, Vector3 hitPos)
	{
        // The status and the get-info are captured now, before the effect callback runs, so later
        // changes to the config do not alter the reward.
        int buff = m_ModelConfig.GetStatus();
        HuntCardGetInfo getInfo = new HuntCardGetInfo(m_HuntCardInfo, type, buff);

        // The enemy is marked dead at once; the gauge, death animation and card hand-off wait for
        // the ultra-rare effect's callback.
        m_State = EState.eDead;
        m_Effect.GetUltraRareEffect(type, hitPos, () =>{
            m_Scene.HitUI(true);
            m_HPGauge.SetGaugeAnim(m_HPRatio);
            // Plain or landing deaths fall in the direction away from the camera's view; the other
            // death kinds use their own animation.
            if(anim == HEnemyAnim.EDead.eNone || anim == HEnemyAnim.EDead.eLand)
                Anim.PlayDead(transform.forward, -m_Camera.transform.forward);
            else
                Anim.PlayDead(anim);
            if (m_Parachute != null)
                m_Parachute.DeadAnim();
            m_Scene.SetCardGet(getInfo, m_ModelConfig.IsBonus(), m_ModelConfig.IsBreak(), transform.position);
        });
	}

    protected virtual void Idle()
    {
		// When the idle wait ends, straight movers pick a line target and all other enemies pick a
		// circle target.
		if (m_Timer.Update())
		{
			switch (m_EnemyType)
			{
				case HuntDefine.EEnemyType.eStrTop:
				case HuntDefine.EEnemyType.eStrRoof:
					SetMoveStraight(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
					break;
				default:
					SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
					break;
			}
		}
    }

    protected virtual void Move()
    {
        // During eRotate the enemy only turns. During eMove it walks forward while still turning,
        // so the path curves toward the target.
        switch (m_MoveState)
        {
            case EMoveState.eRotate:
                Rotate(ENEMY_MOVE_ROTATE);
                break;
            case EMoveState.eMove:
                MoveCalc();
                Rotate(ENEMY_MOVE_ROTATE);
                // The timer holds the travel time of the current leg. When it runs out, another
                // leg is started until the leg limit is reached. For example, WalkRange 3 gives
                // the first leg plus three more before idling.
                if (m_Timer.Update())
                {
                    if (m_DamageState == EDamageState.eRunAway)
                    {
                        // Run-away legs are capped by RunAwayRange instead of WalkRange, and on
                        // reaching the cap the enemy drops back to idle mode.
                        if (m_MoveCount < (int)BaseParam.RunAwayRange)
                        {
                            SetRunAway();
                            m_MoveCount++;
                        }
                        else
                        {
                            Anim.PlayIdle();
                            SetCollider(false);
                            m_Timer.Set(Random.Range(BaseParam.IdleTimeMin, BaseParam.IdleTimeMax));
                            m_DamageState = EDamageState.eIdle;
                            m_MoveCount = 0;
                            m_State = EState.eIdle;
                        }
                    }
                    else
                    {
                        if (m_MoveCount < (int)BaseParam.WalkRange)
                        {
                            SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
                            m_MoveCount++;
                        }
                        else
                        {
                            Anim.PlayIdle();
                            SetCollider(false);
                            m_Timer.Set(Random.Range(BaseParam.IdleTimeMin, BaseParam.IdleTimeMax));
                            m_DamageState = EDamageState.eIdle;
                            m_MoveCount = 0;
                            m_State = EState.eIdle;
                        }
                    }
                }
                break;
        }
    }

    protected virtual void MoveStraight()
    {
        // Unlike Move, a straight mover does not steer while walking; it only turns in the eRotate
        // phase.
        switch (m_MoveState)
        {
            case EMoveState.eRotate:
                Rotate(ENEMY_MOVE_ROTATE);
                break;
            case EMoveState.eMove:
                MoveCalc();
                if (m_Timer.Update())
                {
                    Anim.PlayIdle();
                    SetCollider(false);
                    m_Timer.Set(Random.Range(BaseParam.IdleTimeMin, BaseParam.IdleTimeMax));
                    m_State = EState.eIdle;
                }

                // Range latch: once the enemy has passed m_MaxDist, further checks are skipped
                // until it is back inside, so the turn or stop happens once per excursion.
                float dist = Vector3.Distance(m_FirstPos, gameObject.transform.position);
                if (m_IsOverRange)
                {
                    if (dist < m_MaxDist)
                        m_IsOverRange = false;
                    else
                        break;
                }
                if (dist >= m_MaxDist)
                {
                    m_IsOverRange = true;
                    // At the range edge there is an even chance of stopping to idle or of turning
                    // around.
                    if (Random.value < 0.5f)
                    {
                        Anim.PlayIdle();
                        SetCollider(false);
                        m_Timer.Set(Random.Range(BaseParam.IdleTimeMin, BaseParam.IdleTimeMax));
                        m_State = EState.eIdle;
                    }
                    else
                    {
                        // A point one unit behind the enemy, so the target yaw is the reverse of
                        // the current facing.
                        Vector3 backDir = gameObject.transform.position - gameObject.transform.forward;
                        TgtRot(backDir);
                        m_MoveState = EMoveState.eRotate;
                    }
                }
                break;
        }
    }

    protected virtual void PickUp()
    {
    }

    protected virtual void Throw()
    {
    }
    protected virtual void Stun()
    {
        // When the stun ends, attack states resume attacking, throw states wait to throw again,
        // and every other state goes back to wandering. The stun status is cleared in each case.
        if (m_Timer.Update())
        {
            switch (m_PreState)
            {
                case EState.eAttackIdle:
                case EState.eAttack:
                    SetAttack();
					// SetAttack sets eAttackMove, and this line overrides it so that an enemy
					// stunned while attacking resumes in attack-idle.
					m_State = EState.eAttackIdle;
					break;
                case EState.eAttackMove:
                    SetAttack();
                    break;
                case EState.eThrow:
                case EState.eThrowAttack:
                case EState.eThrowAttackIdle:
                    m_State = EState.eThrowAttackIdle;
                    break;
                default:
                    switch (m_EnemyType)
                    {
                        case HuntDefine.EEnemyType.eStrTop:
                        case HuntDefine.EEnemyType.eStrRoof:
                            SetMoveStraight(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
                            break;
                        default:
                            SetMove(BaseParam.WalkSpdMin, BaseParam.WalkSpdMax);
                            break;
                    }
                    break;
            }
            m_ModelConfig.SetStatusStun(false);
        }
    }
    
    protected void AttackBase()
    {
        m_Scene.Attack(SceneHunt.EShake.eDamageS);
    }

	protected void HitEffect(GameObject hit, Vector3 pos)
	{
		// Each hit spawns a free-standing prefab at the world position, not parented to the enemy.
		GameObject HitToEnemy = Instantiate(hit) as GameObject;
		HitToEnemy.transform.position = pos;
	}

    protected void HitFireEffect(GameObject hit, GameObject parent)
    {
        // Smoke is attached at half scale to every stored collider object. A non-null parent only
        // works as a flag to leave out the body, and the object it refers to is not used.
        for (int i = 0; i < m_ColiObj.Length; i++)
        {
            if (m_ColiObj[i] != null)
            {
                if (parent != null && m_ColiObj[i].name.Equals("Coli_Body"))
                {
                    continue;
                }
                GameObject HitFileEffect = Instantiate(hit) as GameObject;
                HitFileEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                ParentChild.MakeParentChild(m_ColiObj[i], HitFileEffect);
            }
        }
    }

    protected void CheckGround()
    {
        // Ground checks are skipped while locked, and after Init also whenever the enemy has not
        // moved since the last check.
        if (m_LockCheckGround)
            return;

        if (m_Init && m_CheckGroundPosition.Equals(gameObject.transform.position))
            return;
        m_CheckGroundPosition = gameObject.transform.position;

        GameObject enemyObj = gameObject;
        Vector3 position = new Vector3();
        position = enemyObj.transform.position;
		position.y += CHECK_GROUND_OFS_Y;

        Ray ray = new Ray(position, Vector3.down);
        RaycastHit hit;

        // The ray reaches 100 units down and tests only layer 8. When nothing is hit, hit.collider
        // stays null and nothing changes.
        Physics.Raycast(ray, out hit, 100, 1 << 8);
        if (hit.collider != null)
        {
			position = enemyObj.transform.position;
			// For parachute enemies only the local y is set to the ground, which is used for the
			// shadow; the enemy itself keeps falling.
			if (m_EnemyType == HuntDefine.EEnemyType.eParachute)
			{
				position.y = hit.point.y;
			}
			else if (Silhouette != CardDefine.ESilhouette.eBird)
			{
                if (m_Init)
                {
                    // After Init, a ground step of one unit or more leaves the enemy where it is
                    // and latches m_IsOverRange, so straight movers head back; the shadow is not
                    // updated in that frame.
                    if (Mathf.Abs(hit.point.y - position.y) >= 1f)
                    {                        
                        m_IsOverRange = true;
                        return;
                    }
                }
				position.y = hit.point.y;
				enemyObj.transform.position = position;
			}

			if (m_Shadow != null)
			{
				// Birds are never moved, but their shadow is placed on the ground under them.
				// Hunters always draw their shadow at height 0.5.
				if (Silhouette == CardDefine.ESilhouette.eBird)
					position.y = hit.point.y;
				if(m_EnemyType == HuntDefine.EEnemyType.eHunter)
					position.y = 0.5f;
				m_Shadow.Exec(position.y);
			}
        }
    }

    protected void PlayAnim(string name, bool loop)
    {
        // The named clip must exist on the Animation component; its wrap mode is set before the
        // cross-fade so that the fade uses it.
        if (loop)
        {
            gameObject.GetComponent<Animation>()[name].wrapMode = WrapMode.Loop;
        }
        else
        {
            gameObject.GetComponent<Animation>()[name].wrapMode = WrapMode.Once;
        }
        gameObject.GetComponent<Animation>().CrossFade(name);
    }

    protected void KnockBack(Vector3 frcVec, float dmgVal)
    {
    }

    protected void KnockBack(Vector3 fowardVec, Vector3 frcVec, float dmgVal)
    {
    }

    protected void UpdateKnockBack()
    {
    }

    protected void EntryAttack(float time)
    {
        // Arms a one-shot countdown read by IsAttack.
        m_AttackWaitTime = time;
        m_Attack = true;
        SetCollider(false);
    }

    protected bool IsAttack()
    {
        // Returns true exactly once when the wait has elapsed, then false until EntryAttack arms
        // it again. For example, EntryAttack(1.5) at 60 fps fires on about the 90th call. Since
        // m_Attack starts true with a zero wait, the first call ever returns true.
        if (m_Attack)
        {
            m_AttackWaitTime -= Time.deltaTime;
            if (m_AttackWaitTime <= 0)
            {
                m_Attack = false;
                return true;
            }
        }
        return false;
    }

    protected void CreateBreakPointAll(string[] BRAEK_POINT_PATH)
    {
        // Uses every path, so every listed part gets a break point.
        CreateBreakPoint(BRAEK_POINT_PATH, BRAEK_POINT_PATH.Length);
    }

    protected void CreateBreakPoint(string[] BRAEK_POINT_PATH)
    {
        // The number of break points comes from the tuning and is clamped to the path count below.
        CreateBreakPoint(BRAEK_POINT_PATH, BaseParam.BreakPointNum);
    }

    protected void CreateBreakPoint(string[] BRAEK_POINT_PATH, int num)
    {
        // Needs the break-point prefab from AttachEffect; without it, or without paths,
        // m_BreakPoint stays null, and the damage code then takes its no-break-point branch.
        if (BREAK_POINT == null)
            return;

        if (BRAEK_POINT_PATH == null)
            return;
        
        m_BreakPointOpen = false;
        m_BreakPointNum = num;
        // The count is clamped to the number of paths; zero or less creates no array.
        if (m_BreakPointNum > BRAEK_POINT_PATH.Length)
            m_BreakPointNum = BRAEK_POINT_PATH.Length;
        if (m_BreakPointNum <= 0)
            return;

        m_BreakPoint = new HEnemyBreakPoint[m_BreakPointNum];
        // Picks paths at random without repeats by removing each chosen index from the pool. For
        // example, 5 paths with num 2 might give slots 0 and 1 the paths 3 and 0.
        ArrayList list = new ArrayList();
        for(int i = 0; i < BRAEK_POINT_PATH.Length; i++)
        {
            list.Add(i);
        }
        int index = 0;
        object value = null;
        int nm = 0;
        for (int i = 0; i < m_BreakPointNum; i++)
        {
            index = Random.Range(0, list.Count);
            value = list[index];
            list.Remove(value);
            nm = (int)value;
            // i is the slot in m_BreakPoint, and nm is the path index that becomes the break
            // point's id.
            CreateBreakPoint(i, nm, BRAEK_POINT_PATH[nm]);
        }
    }

    protected void CreateBreakPoint(int idx, int id, string path)
    {
        if (BREAK_POINT == null)
            return;

        GameObject breakPointObj = Instantiate(BREAK_POINT) as GameObject;
		// The path is resolved under this enemy's transform and must name an existing child.
		GameObject target = transform.FindChild(path).gameObject;
        m_BreakPoint[idx] = breakPointObj.AddComponent<HEnemyBreakPoint>();
		m_BreakPoint[idx].Init(target, this, idx, id, BaseParam.BreakPointScale);
    }

    protected bool CheckBreakPointRatio(bool breakPoint)
    {
        if (m_BreakPoint == null)
            return false;

        // Once every counted hit has been used, only a break-point hit may still do damage;
        // CheckHitCalc2 returns early when this is true.
        if (m_DamageCount == m_MaxDamageCount
        &&  breakPoint == false)
            return true;

        return false;
    }

    protected void InvalidBreakPoint()
    {
        if (m_BreakPoint == null)
            return;
        foreach (HEnemyBreakPoint point in BreakPoint)
            point.Valid(false);
    }

    protected void CheckBreakPointValid()
    {
    }

    protected void BraekPointValidNum(int num)
    {
        // Turns on num randomly chosen break points with no repeats. num must not exceed
        // BreakPoint.Length, or the index pool runs out.
        ArrayList list = new ArrayList();
        for (int i = 0; i < BreakPoint.Length; i++)
            list.Add(i);
        int index = 0;
        object value = null;
        for (int i = 0; i < num; i++)
        {
            index = Random.Range(0, list.Count);
            value = list[index];
            list.Remove(value);
            BreakPoint[(int)value].Valid(true);
        }
    }
    protected void BraekPointValidID(int id)
    {
        // Only the first break point with a matching id is turned on.
        foreach(HEnemyBreakPoint point in BreakPoint)
        {
            if(point.IsID(id))
            {
                point.Valid(true);
                break;
            }
        }
    }

    protected int GetValidBreakPointNum()
    {
        int num = 0;
        foreach(HEnemyBreakPoint point in BreakPoint)
        {
            if(point.IsValid())
                num++;
        }
        return num;
    }

    protected void DamageCalc(int damageValue, bool exp)
    {
		// With break points, explosions count damage divided by 60 with integer division, so 90
		// damage counts as 1 hit. Shots count one hit but stop at the maximum. Without break
		// points every call counts one hit, and HP never drops below zero.
		if (m_BreakPoint != null)
		{
			HP -= damageValue;
			if (exp)
				m_DamageCount += damageValue / 60;
			else if (m_DamageCount != m_MaxDamageCount)
				m_DamageCount++;
		}
		else
		{
			HP -= damageValue;
			m_DamageCount++;
		}
    }

    protected void MoveCalc()
    {
        // Forward direction flattened to the ground plane, so a tilted model still walks level at
        // m_MoveSpeed units per second.
        Vector3 direction = gameObject.transform.TransformDirection(Vector3.forward);
        direction.y = 0;
        direction.Normalize();
        MoveCalc(direction * m_MoveSpeed * Time.deltaTime);
    }

    protected void MoveCalc(Vector3 moveVec)
    {
        gameObject.transform.position += moveVec;
    }

    protected void Rotate()
    {
        Rotate(ENEMY_MOVE_ROTATE);
    }

    protected void Rotate(float rotSpd)
    {
        // The yaw steps toward m_TgtRotY by at most rotSpd times deltaTime per frame, taking the
        // shorter way around. For example, at 350 with a target of 10 the gap is 340, at least
        // 180, so it turns positive and wraps past 360. When the remaining gap is smaller than one
        // step it snaps onto the target and switches the move state to eMove.
        rotSpd *= Time.deltaTime;
        float nowRotY = gameObject.transform.eulerAngles.y;   
        float rotAdd = 0;
        if (m_TgtRotY > nowRotY)
        {
            float sabun = m_TgtRotY - nowRotY;
            if (sabun < rotSpd)
            {
                rotAdd = sabun;
                m_MoveState = EMoveState.eMove;
            }
            else if (sabun < 180)
            {
                rotAdd = rotSpd;
            }
            else
            {
                rotAdd = -rotSpd;
            }
        }
        else if (m_TgtRotY < nowRotY)
        {
            float sabun = nowRotY - m_TgtRotY;
            if (sabun < rotSpd)
            {
                rotAdd = -sabun;
                m_MoveState = EMoveState.eMove;
            }
            else if (sabun < 180)
            {
                rotAdd = -rotSpd;
            }
            else
            {
                rotAdd = rotSpd;
            }
        }
        else
        {
            m_MoveState = EMoveState.eMove;
        }
        nowRotY = Mathf.Clamp(nowRotY, 0, 360);
        gameObject.transform.Rotate(new Vector3(0, 1, 0), rotAdd);
    }

    protected void TgtRot()
    {
        TgtRot(m_FPC.transform.position);
    }

    protected void TgtRot(bool isRotate)
    {
        TgtRot(m_FPC.transform.position, isRotate);
    }
    protected void TgtRot(Vector3 tgtPos)
    {
        TgtRot(tgtPos, true);
    }

    protected void TgtRot(Vector3 tgtPos, bool isRotate)
    {
        Vector3 tgtVec = tgtPos - gameObject.transform.position;
        tgtVec.y = 0;
        tgtVec.Normalize();

        // Vector3.Angle is unsigned, from 0 to 180. A target on the negative-X side is folded to
        // 360 minus the angle. For example, a direction of (-1,0,0) gives 90, which becomes 270,
        // the eulerAngles.y of facing -X.
        float tgtRotY = Vector3.Angle(Vector3.forward, tgtVec);
        // When isRotate is true, the enemy enters the turn-only phase whenever the target yaw
        // changes. With false, the yaw is recorded but the current move state is kept.
        if (isRotate && m_TgtRotY != tgtRotY)
            m_MoveState = EMoveState.eRotate;
        m_TgtRotY = tgtRotY;

        float dot = Vector3.Dot(tgtVec, Vector3.right);
        if (dot < 0)
            m_TgtRotY = 360 - m_TgtRotY;
    }

    protected void MoveTgtRot(Vector3 tgtPos)
    {
        Vector3 moveVec = tgtPos - gameObject.transform.position;
        moveVec.y = 0;
        moveVec.Normalize();
        // Snaps the facing at once, with no turning phase; the height difference is ignored.
        gameObject.transform.forward = moveVec;
    }

    protected void DirectTgtRot()
    {
        Vector3 tgtVec = m_FPC.transform.position - gameObject.transform.position;
        tgtVec.y = 0;
        tgtVec.Normalize();
        gameObject.transform.forward = tgtVec;
    }

    protected float TgtDist()
    {
        return TgtDist(m_FPC.transform.position);
    }

    protected float TgtDist(Vector3 tgtPos)
    {
        // Distance on the ground plane only, so height differences never count toward ranges or
        // travel times.
        Vector3 tgtVec = tgtPos - gameObject.transform.position;
        tgtVec.y = 0;
        return tgtVec.magnitude;
    }

    protected Vector3 TgtDir()
    {
        Vector3 tgtVec = m_FPC.transform.position - gameObject.transform.position;
        tgtVec.y = 0;
        tgtVec.Normalize();
        return tgtVec;
    }

    protected bool CheckHitCalc1(Collider other, Vector3 hitPos, bool breakPoint)
    {
        // Returning true tells the caller to stop processing. While break points are open, a body
        // hit that is not on a break point only sparks, plus a knockback if the enemy is
        // attacking; hunters are excluded from this.
        if (other.tag.Equals("EnemyColi") == true &&
            m_BreakPointOpen == true &&
            breakPoint == false &&
            m_EnemyType != HuntDefine.EEnemyType.eHunter)
        {
            HitEffect(HIT_EFFECT_NORMAL, hitPos);
            Vector3 bltFrc = -m_Camera.transform.forward;

            if (Silhouette != CardDefine.ESilhouette.eBird &&
                    m_DamageState == EDamageState.eAttack)
            {
                KnockBack(transform.forward, -bltFrc, BULLET_DAMAGE);
                m_State = EState.eDamage;
            }
            return true;
        }

        // Only one hit per frame is accepted; UpdateBase clears the flag.
        if(m_HitCalc == true)
            return true;
        m_HitCalc = true;

        if (HP <= 0)
            return true;
        return false;
    }

    protected virtual void CollisionDetection(Collider other, Vector3 hitPos, GameObject hitColi)
	{
		int damageVal = 0;
        bool exp = false;
        HuntDefine.EResType resType = HuntDefine.EResType.eNone;
        HEnemyAnim.EDead animety = HEnemyAnim.EDead.eNone;

        if (other.tag.Equals("ShotFire"))
        {
            // Fire deals the damage of every remaining counted hit. For example, with a maximum of
            // 3 and 1 taken it deals 120, and the explosion flag turns that back into 2 more
            // counted hits.
            damageVal   = (int)BULLET_DAMAGE * (m_MaxDamageCount - m_DamageCount);
            resType     = HuntDefine.EResType.eGimmick;
			animety     = HEnemyAnim.EDead.eFlame;
			exp			= true;
			HitFireEffect(SMOKE_EFFECT, hitColi);
			GameMng.Inst.QuestMng.HuntQuestMng.Add_Gimmick((int)Silhouette);
        }
        else 
        {
            resType     = HuntDefine.EResType.eShot;
            animety     = HEnemyAnim.EDead.eLand;
            if(m_EnemyType == HuntDefine.EEnemyType.eParachute)
                animety = HEnemyAnim.EDead.ePara;
            if(IsBreak())
            {
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2005);
                // A broken enemy takes all remaining counted hits at once.
                damageVal = (int)BULLET_DAMAGE * (m_MaxDamageCount - m_DamageCount);
            }
            else
            {
                HEnemyColi enemyColi = hitColi.GetComponent<HEnemyColi>();
                // A normal hit is scaled by the HEnemyColi that was struck; its hit effect plays
                // only while at least two counted hits remain.
                damageVal = (int)(BULLET_DAMAGE * enemyColi.GetDamageScale());

                if(m_MaxDamageCount - 1 > m_DamageCount)
                    m_Effect.HitEffect(hitPos);
            }
        }
		DamageCalc(damageVal, exp);

		if (HP == 0)
        {
            CardGet(resType, animety, hitPos);
        }
		else
		{
			m_Scene.HitUI(true);
			m_HPGauge.SetGaugeAnim(m_HPRatio);
			m_MoveCount = 0;
            // Hunters and stunned enemies keep their state on a non-lethal hit; other enemies
            // switch to the damage state.
            if(m_EnemyType != HuntDefine.EEnemyType.eHunter
            && m_State != EState.eStun)
                m_State = EState.eDamage;
        }
		// Colliders stay off until the next UpdateBase turns them back on.
		SetCollider(false);
    }

    [System.Obsolete("Obsoleted in ver.1.9.3. replace to the Collisiondetection.")]
    protected virtual void CheckHitCalc2(Collider other, Vector3 hitPos, bool breakPoint, int breakPointIdx, GameObject hitColi)
    {
        // Fire path: a broken enemy dies, a break-point hit removes that break point, and any
        // other fire hit deals the full HPMax, so the enemy dies unless HP was above HPMax.
        if (other.tag.Equals("ShotFire"))
        {
            HitFireEffect(SMOKE_EFFECT, hitColi);
            m_Scene.HitUI(true);

            if (IsBreak())
            {
                HP = 0;
            }
            else
            {
                if(breakPoint)
                    BerakPointCalc(breakPointIdx);
                else
                    DamageCalc(HPMax, true);
            }

            Vector3 bltFrc = m_Camera.transform.forward;
            bltFrc.Normalize();
            bltFrc = hitColi.transform.position - bltFrc;

            GameMng.Inst.QuestMng.HuntQuestMng.Add_Gimmick((int)Silhouette);

            if (HP == 0)
            {
                InvalidBreakPoint();
                CardGet(HuntDefine.EResType.eGimmick, HEnemyAnim.EDead.eFlame, hitPos);
                m_State = EState.eDead;
            }
            else
            {
                m_State = EState.eDamage;
            }
        }
        else
        {
            HEnemyColi enemyColi = hitColi.GetComponent<HEnemyColi>();

            HitEffect(HIT_EFFECT_NORMAL, hitPos);
            m_Scene.HitUI(true);

            // Shot path: once the counted hits are used up, only break-point hits go on to deal
            // damage.
            if (CheckBreakPointRatio(breakPoint))
                return;

            int damageValue = (int)(BULLET_DAMAGE * enemyColi.GetDamageScale());
            if(IsBreak())
            {
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2005);
                HP = 0;
            }
            else
            {
                if (breakPoint)
                    BerakPointCalc(breakPointIdx);
                else
                    DamageCalc(damageValue, false);
            }

            Vector3 bltFrc = m_Camera.transform.forward;
            bltFrc.Normalize();
            bltFrc = hitColi.transform.position - bltFrc;
            Vector3 bltFrc2 = -m_Camera.transform.forward;

            if (HP == 0)
            {
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2010);
                InvalidBreakPoint();
                m_State = EState.eDead;
                CardGet(HuntDefine.EResType.eShot, HEnemyAnim.EDead.eLand, hitPos);
            }
            else
            {
                if (Silhouette != CardDefine.ESilhouette.eBird &&
                    m_EnemyType != HuntDefine.EEnemyType.eHunter &&
                    m_DamageState == EDamageState.eAttack)
                {
                    // Knockback is only for non-bird, non-hunter enemies that are attacking, and
                    // it pushes along the camera's view direction.
                    KnockBack(transform.forward, -bltFrc2, damageValue);
                }
                CheckBreakPointValid();
                m_MoveCount = 0;
                if(m_EnemyType != HuntDefine.EEnemyType.eHunter
                && m_State != EState.eStun)
                    m_State = EState.eDamage;
            }
        }
        SetCollider(false);
	}

    protected virtual void Dead()
    {
        // Waits until the death animation has finished. The first pass spawns the gimmick at the
        // gauge height above the root, deactivates the model and removes the enemy from the
        // emitter. Later passes destroy the object once no card get is in progress.
        if (!Anim.IsPlayDead())
		{
			if (!m_ModelConfig.IsActiveObject())
			{
				if(!m_Scene.IsCardGet)
				{
					Destroy(this.gameObject);
					m_State = EState.eStop;
				}
				return;
			}

			m_Scene.SetGimmick(this.transform.position, m_GaugePosObj.transform.position.y - this.gameObject.transform.position.y);
			m_ModelConfig.SetActiveObject(false);
			m_EnemyEmitter.DeleteEnemy(this.gameObject, false);
        }
    }

    protected void BerakPointCalc(int breakPointIdx)
    {
        // Only a still-valid break point counts; breaking the last one kills the enemy.
        // breakPointIdx must be within the array.
        if(BreakPoint != null && BreakPoint[breakPointIdx].IsValid())
        {
            BreakPoint[breakPointIdx].Valid(false);
            m_BreakPointNum--;
            if(m_BreakPointNum <= 0)
                HP = 0;
        }
    }

    protected void AttachThrowObj(GameObject parent)
    {
        m_ThrowObj = Instantiate(THROW_OBJ) as GameObject;
        Vector3 position = m_ThrowObj.transform.localPosition;
        Vector3 scale = m_ThrowObj.transform.localScale;
        Quaternion rotation = m_ThrowObj.transform.localRotation;
        // Assigning a parent keeps the world pose, so the prefab's own local position, scale and
        // rotation are written again afterwards to place it relative to the hand.
        m_ThrowObj.transform.parent = parent.transform;
        m_ThrowObj.transform.localPosition = position;
        m_ThrowObj.transform.localScale = scale;
        m_ThrowObj.transform.localRotation = rotation;
    }

    protected void ThrowObj()
    {
        // Throws at the player's position at this moment and drops the reference, so CheckThrow
        // stops after one throw.
        m_ThrowObj.GetComponent<ThrowBase>().Throw(m_FPC.transform.position);
        m_ThrowObj = null;
    }

    protected void CheckThrow()
    {
        if (m_ThrowObj != null)
        {
            // Shares m_Timer with the other states, so the throw fires when the current countdown
            // ends.
            if (m_Timer.Update())
            {
                ThrowObj();
            }
        }
    }

    protected void LockCheckGround(bool lockFlg)
    {
        m_LockCheckGround = lockFlg;
    }

    protected Vector3 GetTgtPosInMoveCir(float radius, float moveDist)
    {
        bool isChgDir = false;
        // Birds never flip direction. Walkers and fleers may flip only on the middle leg, with the
        // WalkDirRatio odds. Attackers may flip on any call, with the AtkDirRatio odds.
        if (Silhouette != CardDefine.ESilhouette.eBird)
        {
            switch (m_DamageState)
            {
                case EDamageState.eIdle:
                    isChgDir = m_MoveCount == (int)(BaseParam.WalkRange / 2) && Random.value < BaseParam.WalkDirRatio;
                    break;
                case EDamageState.eRunAway:
                    isChgDir = m_MoveCount == (int)(BaseParam.RunAwayRange / 2) && Random.value < BaseParam.WalkDirRatio;
                    break;
                case EDamageState.eAttack:
                    isChgDir = Random.value < BaseParam.AtkDirRatio;
                    break;
            }
        }

        if (isChgDir)
        {
            if (m_Direction == EDir.eLeft)
                m_Direction = EDir.eRight;
            else
                m_Direction = EDir.eLeft;
        }

        SetAngle();
        // Point on the wander circle at the current polar angle, at the height of m_FirstPos,
        // nudged one unit along the tangent. For example, at (5,y,0) with radius 5, left gives
        // (5,y,-1) and right gives (5,y,1).
        float tgtPosX = radius * Mathf.Cos(Mathf.PI * m_Angle / 180.0f);
        float tgtPosY = radius * Mathf.Sin(Mathf.PI * m_Angle / 180.0f);
        Vector3 cirTgt = new Vector3(tgtPosX, m_FirstPos.y, tgtPosY);
        Vector3 leftRightVec;
        if (m_Direction == EDir.eLeft)
            leftRightVec = Vector3.Cross(Vector3.up, cirTgt);
        else
            leftRightVec = Vector3.Cross(cirTgt, Vector3.up);
        leftRightVec.Normalize();
        Vector3 tgtPos = cirTgt + leftRightVec;
        return tgtPos;
    }

    protected Vector3 GetTgtPosInAtk()
    {
        Vector3 tgtPos = gameObject.transform.position;
        Vector3 right = Random.value < 0.5f ? gameObject.transform.right : -gameObject.transform.right;
        // Inside attack range the enemy steps diagonally back and to one side. In attack mode it
        // steps one unit toward the player. Otherwise it steps one unit toward the player and one
        // to a side chosen with the AtkDirRatio odds.
        if (TgtDist() < BaseParam.AtkRange)
        {
            Vector3 back = -gameObject.transform.forward;
            tgtPos += back + right;
        }
        else if (m_DamageState == EDamageState.eAttack)
        {
            tgtPos += TgtDir();
        }
        else
        {
            Vector3 tgtDir = m_FPC.transform.position - gameObject.transform.position;
            tgtDir.y = 0;
            tgtDir.Normalize();
            Vector3 tgtCross = Vector3.Cross(tgtDir, Vector3.up);
            tgtCross.y = 0;
            tgtCross.Normalize();
            if (Random.value < BaseParam.AtkDirRatio)
                tgtPos += tgtDir - tgtCross;
            else
                tgtPos += tgtDir + tgtCross;
        }
        return tgtPos;
    }

    protected Vector3 GetTgtPosInMoveStr()
    {
        Vector3 moveDir;
        // Once over range, the enemy heads back toward its spawn; otherwise it goes forward or
        // backward with even odds, for 3 to 5 units.
        if (m_IsOverRange)
        {
            moveDir = m_FirstPos - gameObject.transform.position;
            moveDir.y = 0;
            moveDir.Normalize();
        }
        else
            moveDir = Random.value < 0.5f ? gameObject.transform.forward : -gameObject.transform.forward;

        float addDist = Random.Range(3.0f, 5.0f);
        Vector3 tgtPos = gameObject.transform.position + moveDir * addDist;
        return tgtPos;
    }

    protected void SetMove(float moveSpdMin, float moveSpdMax)
    {
        MoveVoice();

        Vector3 tgtPos = GetTgtPosInMoveCir(m_BaseRadius, BaseParam.WalkRange);
        TgtRot(tgtPos);

        // The timer is set to the travel time of the leg. For example, a target 4 units away at 2
        // units per second gives 2 seconds; the time spent turning is counted in it as well.
        m_MoveSpeed = Random.Range(moveSpdMin, moveSpdMax);
        m_Timer.Set(TgtDist(tgtPos) / m_MoveSpeed);
        Anim.PlayMove(HEnemyAnim.EMove.eNormal, BaseParam.WalkAnimSpd);
        SetCollider(false);
        m_State = EState.eMove;
    }

	protected virtual void SetMove(float moveSpdMin, float moveSpdMax, float radius)
	{
		MoveVoice();

		// Replaces the wander radius for later legs too, and always walks at the attack walk speed
		// with the attack animation.
		m_BaseRadius = radius;
		Vector3 tgtPos = GetTgtPosInMoveCir(radius, BaseParam.MoveRange);
		TgtRot(tgtPos);

		m_MoveSpeed = BaseParam.AtkWalkSpd;
		m_Timer.Set(TgtDist(tgtPos) / m_MoveSpeed);
		Anim.PlayMove(HEnemyAnim.EMove.eAttack, BaseParam.AtkAnimSpd);
		SetCollider(false);
		m_State = EState.eMove;
	}

	protected void SetMoveStraight(float moveSpdMin, float moveSpdMax)
    {
        MoveVoice();

        Vector3 tgtPos = GetTgtPosInMoveStr();
        TgtRot(tgtPos);

        m_MoveSpeed = Random.Range(moveSpdMin, moveSpdMax);
        m_Timer.Set(TgtDist(tgtPos) / m_MoveSpeed);
        Anim.PlayMove(HEnemyAnim.EMove.eNormal, BaseParam.WalkAnimSpd);
        SetCollider(false);
        m_MoveState = EMoveState.eRotate;
        m_State = EState.eMove;
    }

    protected virtual void SetAttack()
    {
        // While m_DamageInAtkRange is set, the target yaw is left as it is. Otherwise only an
        // enemy already attacking enters the turn phase; the first switch into attack just records
        // the yaw.
        if(m_DamageInAtkRange == false)
        {
            Vector3 tgtPos = GetTgtPosInAtk();
            if (m_DamageState == EDamageState.eAttack)
                TgtRot(tgtPos);
            else
                TgtRot(tgtPos, false);
        }
        m_MoveSpeed = BaseParam.AtkWalkSpd;
        // Hunters keep their current animation and colliders when they start attacking.
        if (m_EnemyType != HuntDefine.EEnemyType.eHunter)
        {
            if (Silhouette == CardDefine.ESilhouette.eGiant)
                Anim.PlayMove(HEnemyAnim.EMove.eTackle, BaseParam.AtkAnimSpd);
            else
                Anim.PlayMove(HEnemyAnim.EMove.eAttack, BaseParam.AtkAnimSpd);
            SetCollider(false);
        }
        m_State = EState.eAttackMove;
        m_DamageState = EDamageState.eAttack;
    }

    protected virtual void SetRunAway()
    {
        Vector3 tgtPos = GetTgtPosInMoveCir(m_BaseRadius, BaseParam.RunAwayRange);
        TgtRot(tgtPos);

        m_MoveSpeed = BaseParam.RunAwaySpd;
        m_Timer.Set(TgtDist(tgtPos) / m_MoveSpeed);
        Anim.PlayMove(HEnemyAnim.EMove.eRunAway, BaseParam.RunAwayAnimSpd);
        SetCollider(false);
        m_State = EState.eMove;
        m_MoveState = EMoveState.eRotate;
        m_DamageState = EDamageState.eRunAway;
    }

    protected void SetRunAwayStr()
    {
        // In the turn phase no new target is picked; a fixed 4 second leg at double run-away speed
        // is used instead.
        if(m_MoveState == EMoveState.eRotate)
        {
            m_MoveSpeed = BaseParam.RunAwaySpd * 2;
            m_Timer.Set(4);
        }
        else
        {
            Vector3 tgtPos = GetTgtPosInMoveStr();
            TgtRot(tgtPos);
            m_MoveSpeed = BaseParam.RunAwaySpd * 2;
            m_Timer.Set(TgtDist(tgtPos) / m_MoveSpeed);
        }
        Anim.PlayMove(HEnemyAnim.EMove.eRunAway, BaseParam.RunAwayAnimSpd);
        SetCollider(false);
        m_State = EState.eMove;
        m_MoveState = EMoveState.eRotate;
        m_DamageState = EDamageState.eRunAway;
    }

    protected void SetAngle()
    {
        float x = gameObject.transform.position.x;
        float y = gameObject.transform.position.z;
        // Atan2(z, x) is mapped from radians to 0 to 360 degrees. For example, a position at
        // (0,?,5) gives 90.
        m_Angle = Mathf.Atan2(y, x);
        if (m_Angle < 0)
            m_Angle += 2 * Mathf.PI;
        m_Angle = m_Angle * 360 / (2 * Mathf.PI);
    }

    protected bool JudgeAttack()
    {
        // True when closing the gap beyond attack range would take under 2 seconds. For example, a
        // distance of 10, range 4 and speed 2 give 3 seconds, so the result is false.
        if ((TgtDist() - BaseParam.AtkRange) / BaseParam.AtkWalkSpd < 2)
        {
            return true;
        }
        return false;
    }

	protected void AirSupportHit()
	{
		// Sparks only while the enemy is in view and flagged. About once a second it sparks on the
		// body and has an even chance of killing the enemy with the air-support death, which
		// leaves it in eStop.
		if (m_Viewing == false)
			return;
		if (m_IsAirSupport == false)
			return;
		m_Time += Time.deltaTime;
		if (m_Time >= 1.0f)
		{
            for(int i = 0; i < m_ColiObj.Length; i++)
            {
                if(m_ColiObj[i] != null && m_ColiObj[i].name.Equals("Coli_Body"))
                {
					HitEffect(HIT_EFFECT_NORMAL, m_ColiObj[i].transform.position);
					// The timer is reset only when a body collider is stored; without one, a spark
					// roll happens every frame after the first second.
					m_Time = 0.0f;
				}
            }
			
			if(Random.Range(0, 2) == 0)
			{
				HPGauge.SetGaugeAnim(0);
				Anim.PlayDead(HEnemyAnim.EDead.eAirSupport);
				m_IsAirSupport = false;
				m_State = EState.eStop;
			}
		}
	}

	private UIHPGauge CreateHPGauge()
    {
        GameObject HP_GAUGE = Instantiate(m_EnemyEmitter.HP_GAUGE) as GameObject;
        GameObject HP_GAUGE_PARENT = m_EnemyEmitter.HP_GAUGE_PARENT;
        // The gauge is named by index and starts from the current HP ratio and bonus flag, under
        // the emitter's shared gauge parent.
        HP_GAUGE.name = "HPGauge_" + m_Index;
        UIHPGauge hpGauge = HP_GAUGE.GetComponent<UIHPGauge>();
        hpGauge.Init(m_Index, gameObject, m_HPRatio, m_HPRatio, m_Bonus);
        ParentChild.MakeParentChild(HP_GAUGE_PARENT, hpGauge.gameObject);
        return hpGauge;
    }

    private void AttachEffect()
    {
        HIT_EFFECT_NORMAL   = m_EnemyEmitter.HIT_EFFECT_NORMAL;
        HIT_EFFECT_CRITICAL = m_EnemyEmitter.HIT_EFFECT_CRITICAL;
        SMOKE_EFFECT        = m_EnemyEmitter.SMOKE_EFFECT;
        SHADOW              = m_EnemyEmitter.SHADOW;
        BREAK_POINT         = m_EnemyEmitter.BREAK_POINT;
        // Only human, woman and giant silhouettes get a throw prefab; AttachThrowObj needs a
        // non-null THROW_OBJ.
        switch (Silhouette)
        {
            case CardDefine.ESilhouette.eHuman:
            case CardDefine.ESilhouette.eWoman:
                THROW_OBJ = m_EnemyEmitter.THROW_LUMP;
                break;
            case CardDefine.ESilhouette.eGiant:
                THROW_OBJ = m_EnemyEmitter.THROW_STICK;
                break;
            default:
                THROW_OBJ = null;
                break;
        }
    }

    private void CheckCameraView()
    {
        // The direction is measured from the player root, but the view direction comes from
        // Camera.main. Viewing uses the 60 degree cone and ViewingInScoop the 10 degree cone.
        Vector3 tgtVec = gameObject.transform.position - m_FPC.transform.position;
        tgtVec.Normalize();
        float dot = Vector3.Dot(Camera.main.transform.forward, tgtVec);
        m_Viewing = dot > m_CameraViewDot;

        ViewingInScoop = dot > m_CameraInScoopDot;
    }

    private void CheckBulletFront()
    {
        if (m_BulletMng != null &&
            m_BulletMng.Bullet != null)
        {
            float bltAddCheckLen = 2;
            Vector3 bltAddCheck = m_BulletMng.Bullet.gameObject.transform.forward * bltAddCheckLen;
            Vector3 enemyBltVec = gameObject.transform.position - (m_BulletMng.Bullet.gameObject.transform.position - bltAddCheck);
            enemyBltVec.Normalize();
            float dot = Vector3.Dot(m_BulletMng.Bullet.gameObject.transform.forward, enemyBltVec);
            m_BulletFront = dot > m_BulletFrontDot;
        }
        else
        {
            m_BulletFront = false;
        }
    }

    private float Dot(Vector3 vec1, Vector3 vec2)
    {
        vec1.y = 0;
        vec1.Normalize();

        vec2.y = 0;
        vec2.Normalize();

        return Vector3.Dot(vec1, vec2);
    }

    private void CheckUpdateAnim()
    {
        if (m_EnemyAnim == null)
            return;
        // Attack and throw states always keep the animator on. Otherwise it runs only while the
        // enemy is viewed or in front of the bullet, and is paused when neither holds.
        if (m_State == EState.eAttack
        ||  m_State == EState.eAttackIdle
        ||  m_State == EState.eAttackMove
        ||  m_State == EState.eThrowAttackIdle
        ||  m_State == EState.eThrowAttack)
        {
            if (m_EnemyAnim.Anim.enabled == false)
                m_EnemyAnim.Anim.enabled = true;
            return;
        }
        if (m_Viewing == true
        ||  m_BulletFront == true)
        {
            if (m_EnemyAnim.Anim.enabled == false)
                m_EnemyAnim.Anim.enabled = true;
        }
        else
        {
            if (m_EnemyAnim.Anim.enabled == true)
                m_EnemyAnim.Anim.enabled = false;
        }
    }
    private void CheckStrMoveRange()
    {
        // Probes each whole unit forward from the spawn, then each backward, up to MoveRange. The
        // farthest sample with layer-8 ground within 1.5 units is kept on each side, and the
        // shorter side wins. For example, ground up to 3 forward and up to 4 back gives 3. The
        // mask 256 equals 1 << 8, as in CheckGround.
        float tgtDist1 = 1.0f;
        float tgtDist2 = 1.0f;
		int moveRange = (int)m_BaseParam.MoveRange;
		for (int i = 0; i < moveRange; i++)
		{
			Vector3 tgtPos = m_FirstPos + gameObject.transform.forward * i;

			Ray ray = new Ray(tgtPos, Vector3.down);
			RaycastHit hit;
			int layer_number = 256;
			Physics.Raycast(ray, out hit, CHECK_ENEMY_GROUND, layer_number);

			if (hit.collider != null)
			{
				tgtDist1 = Vector3.Distance(m_FirstPos, tgtPos);
			}
		}

        for (int i = 0; i < moveRange; i++)
        {
			Vector3 tgtPos = m_FirstPos - gameObject.transform.forward * i;

			Ray ray = new Ray(tgtPos, Vector3.down);
			RaycastHit hit;
			int layer_number = 256;
            Physics.Raycast(ray, out hit, CHECK_ENEMY_GROUND, layer_number);

            if (hit.collider != null)
            {
				tgtDist2 = Vector3.Distance(m_FirstPos, tgtPos);
			}
        }
        m_MaxDist = Mathf.Min(tgtDist1, tgtDist2);
    }

    protected void SetCollider(bool disp)
    {
        for (int i = 0; i < m_EnemyColi.Length; ++i)
        {
            // Enabling skips colliders that are already on, while disabling always writes false.
            if (disp && m_EnemyColi[i].GetComponent<Collider>().enabled)
                continue;
            m_EnemyColi[i].GetComponent<Collider>().enabled = disp;
        }
    }

    private void MoveVoice()
    {
        // The voice plays only after the game has started, on a viewed enemy, with 30 percent
        // odds, and never over itself.
        if (!m_Scene.IsGameStart)
            return;

        if (m_Viewing && Random.value < 0.3f)
        {
            if (!SoundMng.Inst.SE.IsPlaying(SoundDefine.SE.SND2011))
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2011);
        }
    }

	/// <summary>
	/// Pairs a collider object name with the multiplier applied to BULLET_DAMAGE when that collider
	/// is shot.
	/// </summary>
	protected class ColiInfo
	{
		private string m_ColiName;
		private float m_DamageScale;

		public ColiInfo(string coliName, float damageScale)
		{
			m_ColiName = coliName;
			m_DamageScale = damageScale;
		}
		public string ColiName
		{
			get { return m_ColiName; }
		}
		public float DamageScale
		{
			get { return m_DamageScale; }
		}
	}
	/// <summary>
	/// Read-only record of a collider and part name, an HP rate, an explosion scale and two linked
	/// objects.
	/// </summary>
	protected class LostPartInfo
	{
		private string m_ColiName;
		private string m_PartName;
		private float m_LostHPRate;
		private float m_ExpScale;
		private GameObject m_LinkBody;
		private GameObject m_LinkPosition;

		public LostPartInfo(string coliName, string partName, float lostHPRate, float expScale, GameObject linkBody, GameObject linkPosition)
		{
			m_ColiName = coliName;
			m_PartName = partName;
			m_LostHPRate = lostHPRate;
			m_ExpScale = expScale;
			m_LinkBody = linkBody;
			m_LinkPosition = linkPosition;
		}
		public string ColiName
		{
			get { return m_ColiName; }
		}
		public string PartName
		{
			get { return m_PartName; }
		}
		public float LostHPRate
		{
			get { return m_LostHPRate; }
		}
		public float ExpScale
		{
			get { return m_ExpScale; }
		}
        public GameObject LinkBody
        {
            get { return m_LinkBody; }
        }
        public GameObject LinkPosition
        {
            get { return m_LinkPosition; }
        }
	}
}
