/*
 * Looping shake of the target's position, built from two sines of the timer ratio, one for x and
 * one for y. The timer restarts at its 0.5 s limit, and UpdateTransform always returns true, so
 * the shake continues until the caller stops it.
 */
using UnityEngine;

public class CardActionVibration : ICardAction
{
	//=================================================================================
	//定数
	//=================================================================================
	private const	float		TimeRate	= 180f * 7f*2f;
	
	
	
	//=================================================================================
	//メンバ
	//=================================================================================
	private float		m_fMove;
	private float m_ActionRate = 1f;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	public CardActionVibration( bool isLeft, bool isQuick, Transform target, float actionRate, float move ) : base( isLeft, target )
	{
		TimeLimit		= 0.5f;
		m_ActionRate	= actionRate;
		// The shake amplitude is scaled down to 23.25% of move.
		m_fMove			= move * 0.2325f;
	}

	public override Vector3 Update()
	{
		return Vector3.zero;
	}

	public override bool UpdateTransform()
	{
		TimeUpdate();
		float ratio = TimeRatio;
		float ang1 = 0f;
		float ang2 = 0f;
		// In each half of the cycle the y angle sweeps from -360 to +360 degrees. For example, at
		// ratio 0.25 it is 0, so the y offset is 0.
		if( ratio <= 0.5f )
		{
			float curLimit = 0.25f;
			float curRatio = (curLimit - ratio) / curLimit;
			ang1 = -360f * curRatio * Mathf.Deg2Rad;
		}
		else
		{
			float curLimit = 0.25f;
			float curRatio = (curLimit - (ratio-0.5f)) / curLimit;
			ang1 = -360f * curRatio * Mathf.Deg2Rad;
		}
		
		// At ratio 0.25 the x angle is -270 degrees, so sin is 1 and x is m_fMove * m_ActionRate,
		// mirrored on the right side.
		if( ratio <= 0.5f )
		{
			float curLimit = 0.5f;
			float curRatio = ratio / curLimit;
			ang2 = -540f * curRatio * Mathf.Deg2Rad;
		}
		else
		{
			float curLimit = 0.5f;
			float curRatio = (1f - (ratio-0.5f)) / curLimit;
			ang2 = -540f * curRatio * Mathf.Deg2Rad;
		}
		
		
		
		Vector3 vec = new Vector3( m_fMove * Mathf.Sin(ang2)*m_ActionRate, m_fMove * Mathf.Sin(ang1)*m_ActionRate, 0f );
		// Only the shake is mirrored for the right side; the base position is added after it.
		if( isLeft == false )
		{
			vec.x *= -1f;
		}
		Target.localPosition	= BasePos + vec;

		// Restarts the timer so the shake loops.
		if( isLimit )
		{
			ResetTime();
		}
		
		return true;
	}
}
