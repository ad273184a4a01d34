/*
 * Base for code-driven card motions. It keeps the target, the side and a Timer. It records the
 * target's local position and scale at construction so subclasses can move relative to them and
 * restore them. Subclasses set TimeLimit, call TimeUpdate each frame and read TimeRatio or
 * TimeCount. UpdateTransform reports whether the motion should continue.
 */
using UnityEngine;

public abstract class ICardAction
{
	//=================================================================================
	//定数
	//=================================================================================
	protected const float	hRadDeg	= 90f;
	protected const float	Rad		= 180f;
	protected const float	DegCircle	= 360f;
	
	//=================================================================================
	//メンバ
	//=================================================================================
	private Timer			m_Timer = new Timer(false);
	
	private bool			m_isLeft;
	private Transform		m_Target;
	
	private Vector3			m_vecBase		= Vector3.zero;
	private Vector3			m_vecBaseScl	= Vector3.one;
	
	public float TimeCount 	{get{return m_Timer.Past;}}
	/// <summary>
	/// Setting TimeLimit passes the new maximum to the timer.
	/// </summary>
	public float TimeLimit 	{get{return m_Timer.Max;}protected set{m_Timer.Set( value );}}
	public float TimeRatio 	{get{return m_Timer.PastRate;}}

	public float TimePast	{get{ return m_Timer.Past; }}
	
	public bool	 isLimit	{get{return m_Timer.End;}}
	protected bool isLeft	{get{return m_isLeft;}}
	
	protected Vector3 BasePos	{get{return m_vecBase;}}
	protected Vector3 BaseScl	{get{return m_vecBaseScl;}}
	protected Transform Target	{get{return m_Target;}}
	
	/// <summary>
	/// Advances the timer and passes on its result. Subclasses use true to mean the time has ended.
	/// </summary>
	protected bool		TimeUpdate()
	{
		return m_Timer.Update();
	}
	public void ResetTime()
	{
		m_Timer.Reset();
	}
	//=================================================================================
	//メソッド
	//=================================================================================
	public ICardAction( bool isLeft, Transform target )
	{
		m_isLeft		= isLeft;
		m_Target		= target;
		// The base transform is taken when the action is constructed, so later motions restore
		// this pose.
		m_vecBase		= m_Target.localPosition;
		m_vecBaseScl	= m_Target.localScale;
	}
	public virtual Vector3 Update()
	{
		return Vector3.zero;
	}
	
	public virtual bool UpdateTransform()
	{
		return false;
	}
}
