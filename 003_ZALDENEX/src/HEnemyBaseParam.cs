/// <summary>
/// Holds one enemy's tuning values: hit points, idle and attack timing, walk, attack and run-away
/// speeds, antenna and break-point blink times, and display scales. Each value sits in a private
/// field with a default and is exposed through a property with a private setter, so callers can
/// only read it once construction is done. The parameterless constructor keeps every default. The
/// long constructor overwrites all values except the four blink times, which keep their
/// initializers. Enemy code such as HEnemyBird reads these values to pick speeds, ranges and attack
/// odds.
/// </summary>
public class HEnemyBaseParam
{
    /// <summary>
    /// Has no initializer, so the parameterless constructor leaves it at 0, while IdleTimeMax
    /// defaults to 5.
    /// </summary>
    float m_IdleTimeMin;
    //ATK
	float m_AtkReduceTime = 3.0f;
    /// <summary>
    /// Bounds of a hit-point range, 90 and 450 by default; the properties return them as stored,
    /// with no ordering check.
    /// </summary>
    int m_HPMin = 90;
    int m_HPMax = 450;
    /// <summary>
    /// Chance of fighting back when hit. HEnemyBird.Damage attacks when Random.value is below it,
    /// so the default 0.75 attacks on about three hits in four and otherwise runs away.
    /// </summary>
    float m_DamageAtkRatio = 0.75f;

	float m_IdleTimeMax = 5.0f;

    //移動
	float m_WalkRange = 2.0f;
	float m_WalkDirRatio = 0.6f;
	/// <summary>
	/// HEnemyBird.SetMove draws each leg's speed with Random.Range between these bounds (0.5 to 3.0
	/// by default) and times the leg as distance divided by that speed.
	/// </summary>
	float m_WalkSpdMin = 0.5f;
	float m_WalkSpdMax = 3.0f;
    float m_WalkAnimSpd = 1.0f;

	float m_MoveRange = 5.0f;
	float m_RotSpd = 0.5f;
	float m_AnimBlendTime = 0.5f;

    //攻撃
	float m_AtkRange = 2.0f;
	float m_AtkDirRatio = 0.75f;
	float m_AtkInterval = 1.0f;
	float m_AtkWaitTimeMin = 1.0f;
	float m_AtkWaitTimeMax = 3.0f;

	/// <summary>
	/// HEnemyBird.SetAttack scales its dive speed by this value, which fixes the dive time at 20 /
	/// AtkWalkSpd seconds (6.67 s at 3.0). HEnemyBirdFly pitches the body over 0.5 / AtkWalkSpd
	/// seconds.
	/// </summary>
	float m_AtkWalkSpd = 3.0f;
	float m_AtkAnimSpd = 1.0f;

    //離脱
	float m_RunAwayRange = 4.0f;
	float m_RunAwayDirRatio = 0.6f;
	/// <summary>
	/// Used as a fixed run-away speed, without the random draw that walk legs get.
	/// </summary>
	float m_RunAwaySpd = 3.0f;
    float m_RunAwayAnimSpd = 1.0f;

	//通常時アンテナ点滅
	float m_NormalTimeMin = 12f;
	/// <summary>
	/// No constructor argument sets the normal and break times, so every instance uses 12–16 and
	/// 4–8.
	/// </summary>
	float m_NormalTimeMax = 16f;
	float m_BreakTimeMin = 4f;
	float m_BreakTimeMax = 8f;

	//Break点滅
    float m_BreakPointDispRate = 0.3f;
    float m_BreakPointScale = 1.0f;

	//Scale
	float m_ShadowScale = 1.0f;
	int m_BreakPointNum = 1;
	float m_Scale = 1.0f;

    /// <summary>
    /// Keeps every field initializer, giving the default tuning.
    /// </summary>
    public HEnemyBaseParam()
    {
		
    }

	/// <summary>
	/// Assigns through the private setters in the same grouping as the fields. Callers must match
	/// the parameter order exactly, since most arguments are floats and a swapped pair still
	/// compiles.
	/// </summary>
	public HEnemyBaseParam(
		float atkReduceTime,
        int hpMin, int hpMax,
        float damageAtkRatio,
        float	idleTimeMin,
		float	idleTimeMax,

        //移動
		float	walkRange,
		float	walkDirRatio,
		float	walkSpdMin,
		float	walkSpdMax,
        float   walkAnimSpd,

		float	moveRange,
		float	rotSpd,
		float	animBlendTime,

        //攻撃
		float	atkRange,
		float	atkDirRatio,
		float	atkInterval,
		float	atkWaitTimeMin,
		float	atkWaitTimeMax,

		float	atkWalkSpd,
		float	atkAnimSpd,

        //離脱
		float	runAwayRange,
		float	runAwayDirRatio,
		float	runAwaySpd,
        float   runAwayAnimSpd,


        //Break点滅
		float	breakPointDispRate,
		float	breakPointScale,

		//Scale
		float	shadowScale,
		int	breakPointNum,
		float	scale)
	{ 
		AtkReduceTime	= atkReduceTime;
        HPMin           = hpMin;
        HPMax           = hpMax;
        DamageAtkRatio  = damageAtkRatio;
		IdleTimeMin	= idleTimeMin;
		IdleTimeMax	= idleTimeMax;

		WalkRange	= walkRange;
		WalkDirRatio	= walkDirRatio;
		WalkSpdMin	= walkSpdMin;
		WalkSpdMax	= walkSpdMax;
		WalkAnimSpd	= walkAnimSpd;

		MoveRange	= moveRange;
		RotSpd		= rotSpd;
		AnimBlendTime	= animBlendTime;

		AtkRange		= atkRange;
		AtkDirRatio		= atkDirRatio;
		AtkInterval		= atkInterval;
		AtkWaitTimeMin	= atkWaitTimeMin;
		AtkWaitTimeMax	= atkWaitTimeMax;

		AtkWalkSpd	= atkWalkSpd;
		AtkAnimSpd	= atkAnimSpd;

		RunAwayRange	= runAwayRange;
		RunAwayDirRatio	= runAwayDirRatio;
		RunAwaySpd	= runAwaySpd;
		RunAwayAnimSpd	= runAwayAnimSpd;


		BreakPointDispRate	= breakPointDispRate;
		BreakPointScale		= breakPointScale;

		//Scale
		ShadowScale		= shadowScale;
		BreakPointNum	= breakPointNum;
		Scale			= scale;
    }

	//ATK
	public float AtkReduceTime { get { return m_AtkReduceTime; } private set{ m_AtkReduceTime = value; } }
	public int HPMin { get { return m_HPMin; } private set { m_HPMin = value; } }
	public int HPMax { get { return m_HPMax; } private set { m_HPMax = value; } }
    public float DamageAtkRatio { get { return m_DamageAtkRatio; } private set { m_DamageAtkRatio = value; } }

	//Idle
	public float   IdleTimeMin        { get { return m_IdleTimeMin; } private set { m_IdleTimeMin = value; } }
    public float   IdleTimeMax		 { get { return m_IdleTimeMax; } private set { m_IdleTimeMax = value; } }

    //Move
    public float WalkRange		{ get { return m_WalkRange; } private set { m_WalkRange = value; } }
    public float WalkDirRatio	{ get { return m_WalkDirRatio; } private set { m_WalkDirRatio = value; } }
	public float WalkSpdMin		{ get { return m_WalkSpdMin; } private set { m_WalkSpdMin = value; } }
	public float WalkSpdMax		{ get { return m_WalkSpdMax; } private set { m_WalkSpdMax = value; } }
	public float WalkAnimSpd	{ get { return m_WalkAnimSpd; } private set { m_WalkAnimSpd = value; } }

	public float MoveRange	{ get { return m_MoveRange; }  private set { m_MoveRange = value; } }
	public float RotSpd		{ get { return m_RotSpd; }  private set { m_RotSpd = value; } }
	public float AnimBlendTime	{ get { return m_AnimBlendTime; }  private set { m_AnimBlendTime = value; } }

    //Atk
	public float AtkRange		{ get { return m_AtkRange; }  private set { m_AtkRange = value; } }
	public float AtkDirRatio	{ get { return m_AtkDirRatio; }  private set { m_AtkDirRatio = value; } }
	public float AtkInterval	{ get { return m_AtkInterval; }  private set { m_AtkInterval = value; } }
	public float AtkWaitTimeMin	{ get { return m_AtkWaitTimeMin; }  private set { m_AtkWaitTimeMin = value; } }
	public float AtkWaitTimeMax	{ get { return m_AtkWaitTimeMax; }  private set { m_AtkWaitTimeMax = value; } }
	public float AtkWalkSpd	{ get { return m_AtkWalkSpd; }  private set { m_AtkWalkSpd = value; } }
	public float AtkAnimSpd	{ get { return m_AtkAnimSpd; }  private set { m_AtkAnimSpd = value; } }

    //Run
	public float RunAwayRange	{ get { return m_RunAwayRange; } private set { m_RunAwayRange = value; } }
	public float RunAwayDirRatio	{ get { return m_RunAwayDirRatio; } private set { m_RunAwayDirRatio = value; } }
	public float RunAwaySpd	{ get { return m_RunAwaySpd; } private set { m_RunAwaySpd = value; } }
    public float RunAwayAnimSpd { get { return m_RunAwayAnimSpd; } private set { m_RunAwayAnimSpd = value; } }

	public float NormalTimeMin	{ get { return m_NormalTimeMin; } private set { m_NormalTimeMin = value; } }
	public float NormalTimeMax	{ get { return m_NormalTimeMax; } private set { m_NormalTimeMax = value; } }
	public float BreakTimeMin	{ get { return m_BreakTimeMin; } private set { m_BreakTimeMin = value; } }
	public float BreakTimeMax	{ get { return m_BreakTimeMax; } private set { m_BreakTimeMax = value; } }

	public float BreakPointDispRate	{ get { return m_BreakPointDispRate; } private set { m_BreakPointDispRate = value; } }
	public float BreakPointScale	{ get { return m_BreakPointScale; } private set { m_BreakPointScale = value; } }

	//Scale
	public float ShadowScale	{ get { return m_ShadowScale; } private set { m_ShadowScale = value; } }
    public int BreakPointNum    { get { return m_BreakPointNum; } private set { m_BreakPointNum = value; } }
	public float Scale        { get { return m_Scale; } private set { m_Scale = value; } }
}
