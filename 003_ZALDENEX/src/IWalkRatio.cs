using UnityEngine;


/// <summary>
/// Splits the walk into four quarters. The base GetMoveRatio maps the ratio into its quarter q,
/// so GetSubRange gives range*(q + 0.25*(ratio - q)/0.25); at ratio 0.3 that is range*(0.25 + 0.05).
/// </summary>
public class DefaultWaker : IWalkRatio
{
	public DefaultWaker()
	{
	}
	
	public override float GetMoveRatio( float progressRatio )
	{
		if( progressRatio < 0.25f ){
			return GetMoveRatio( progressRatio, 0.25f, 0.0f );
		} else if( progressRatio < 0.5f ){
			return GetMoveRatio( progressRatio, 0.25f, 0.25f );
		} else if( progressRatio < 0.75f ){
			return GetMoveRatio( progressRatio, 0.25f, 0.5f );
		} else {
			return GetMoveRatio( progressRatio, 0.25f, 0.75f );
		}
	}
	
	public override float GetSubRange( float progressRatio )
	{
		if( progressRatio < 0.25f ){
			return GetSubRange( progressRatio, 0.25f, 0.0f );
		} else if( progressRatio < 0.5f ){
			return GetSubRange( progressRatio, 0.25f, 0.25f );
		} else if( progressRatio < 0.75f ){
			return GetSubRange( progressRatio, 0.25f, 0.5f );
		} else {
			return GetSubRange( progressRatio, 0.25f, 0.75f );
		}
	}
	
	/// <summary>
	/// This walker never asks for footstep sounds.
	/// </summary>
	public override bool IsPlayWalkSe( float progressRatio ) {return false;}
}

/// <summary>
/// Maps walk progress (0..1) to a move ratio and to a distance within the range set by Init. Init
/// must run first or distances are 0.
/// </summary>
public abstract class IWalkRatio
{
	public abstract float GetMoveRatio( float progressRatio );
	public abstract float GetSubRange( float progressRatio );
	public virtual bool IsPlayWalkSe( float progressRatio ) {return false;}
	
	
	float m_MoveRange = 0f;
	protected int m_SEStepCounter = 0;
	
	public void Init( float moveRange )
	{
		m_MoveRange = moveRange;
	}
	
	/// <summary>
	/// Call at the start of each walk, otherwise IsPlayWalkSe keeps counting from the previous walk
	/// and stays silent.
	/// </summary>
	public void ResetPlaySeCounter(){
		m_SEStepCounter = 0;
	}
	
	protected float GetMoveRatio( float ratio, float baseRatio, float progress )
	{
		return ( ratio - progress ) / baseRatio;
	}
	
	protected float GetSubRange( float ratio, float baseRatio, float progress )
	{
		// Distance = range*progress + range*baseRatio*(ratio - progress)/baseRatio. With base 1 and progress 0, a range
		// of 10 at ratio 0.5 gives 5.
		return m_MoveRange * progress + m_MoveRange * baseRatio * GetMoveRatio( ratio, baseRatio, progress );
	}
}

public class Step3Walker : IWalkRatio
{
	public Step3Walker()
	{
	}
	
	public override float GetMoveRatio( float progressRatio )
	{
		// Single linear step over the whole range, so distance = range * progressRatio.
		return GetMoveRatio( progressRatio, 1f, 0f );
	}
	
	public override float GetSubRange( float progressRatio )
	{
		return GetSubRange( progressRatio, 1f, 0f );
	}
	
	public override bool IsPlayWalkSe( float progressRatio )
	{
		// One step sound each time progress passes another 0.227, which gives four sounds in a
		// full walk (past 0.227, 0.454, 0.681 and 0.908).
		if( progressRatio / 0.227f > m_SEStepCounter+1 ){
			m_SEStepCounter++;
			return true;
		}
		return false;
	}
}
