/*
 * Base for thrown objects in the hunt scene. Init fetches the current SceneHunt and puts the
 * object in the wait step. Throw detaches the object, sets a target position and enters the throw
 * step. Derived classes drive movement from m_Step in their own Update and implement UpdateThrow
 * and HitCalc. Init resets the step to eWait, so it must run before Throw or it cancels the throw.
 */
using UnityEngine;

/// <summary>
/// 投げる基底
/// </summary>
public abstract class ThrowBase : MonoBehaviour
{
	//============================================================
	//	定義
	//============================================================
	public enum EType
	{
		eThrow,
		eBall,
	}

	// 状態
	protected enum EStep
	{
		eWait,
		eThrow,
		eMissShot,
		eFall,
		eGrounder,
		eHit,
		eHomeRun,
	}


	/// <summary>
	/// Travel speed in world units per second; derived movement multiplies it by Time.deltaTime.
	/// </summary>
	protected const float	SPD			= 10f;
	
	protected SceneHunt		m_SceneHunt;

	protected EType		m_Type;
	protected EStep		m_Step;

	/// <summary>
	/// Countdown in seconds for derived steps, such as the fall timer.
	/// </summary>
	protected float		m_Time;
	

	//============================================================
	//	プロパティ
	//============================================================
	/// <summary>
	/// 種別
	/// </summary>
	public EType Type
	{
		get { return m_Type; }
	}

	//============================================================
    //  Public functions
    //============================================================
	public abstract void HitCalc( Vector3 velocity );

	/// <summary>
	/// 投げる
	/// </summary>
	/// <param name="tgtPos"></param>
	public virtual void Throw( Vector3 tgtPos )
	{
		// Detaching keeps the flight in world space, so the former parent's movement no longer
		// carries the object along.
		transform.parent = null;
		m_TgtPos = tgtPos;
		m_Step = EStep.eThrow;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( EType type )
	{
		m_SceneHunt = GameMng.Inst.ThisScene<SceneHunt>();
		m_Type = type;
		m_Step	= EStep.eWait;
	}

	//-------------------------
	/// <summary>
	/// 待機状態であるか
	/// </summary>
	/// <returns></returns>
	public bool IsWait()
	{
		return ( m_Step == EStep.eWait );
	}

	//============================================================
    //  Protected functions
    //============================================================
	protected Vector3 GetDiff()
	{
		// Unnormalized vector from the current position to the target; its length is the remaining
		// distance.
		return ( m_TgtPos - transform.position );
	}

	//============================================================
    //  Private functions
    //============================================================
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	//============================================================
    //  Protected functions
    //============================================================

	protected abstract void UpdateThrow();

	protected Vector3	m_TgtPos = Vector3.zero;
}
