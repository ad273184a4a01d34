/*
 * Smash motion along x. The target holds still, slides out by m_fMove, then swings along a sine
 * arc that returns to the base position. Left-side targets move in negative x. When the timer
 * ends, position and scale are restored.
 */
using UnityEngine;

public class CardActionSmash : ICardAction
{
	//=================================================================================
	//メンバ
	//=================================================================================
	private float			m_fMove;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	public CardActionSmash( bool isLeft, bool isQuick, Transform target, float actionScale, float move ) : base( isLeft, target )
	{
		// The motion lasts 0.4 s, or 0.3 s in quick mode.
		TimeLimit		= (isQuick == false) ? 0.4f : 0.3f;
		m_fMove			= move;
	}
	public override Vector3 Update()
	{
		return Vector3.zero;
	}
	public override bool UpdateTransform()
	{
		// Returns false only after restoring the base transform when the timer ends.
		if( TimeUpdate() )
		{
			Target.localPosition	= BasePos;
			Target.localScale		= BaseScl;
			return false;
		}
		float ratio = TimeRatio;
		// The first 6.25% of the time is an idle pause.
		if( ratio < 0.0625f )
		{
			return true;
		}
		if( ratio < 0.125f )
		{
			float defStart = 0.0625f;
			float curBegin = 0.0625f;
			float rate = (ratio - defStart) / curBegin;
			DefMove( rate );
			
			return true;
		}
		// The angle runs from 45 to 180 degrees, giving x = 2 * m_fMove * sin. For example, with
		// move 10 x starts at 14.1, peaks at 20 when curRate is one third, and ends at 0.
		float curRate	= (ratio - 0.125f) / (1f - 0.125f);
		float curAng	= (45f + 180f*0.75f * curRate) * Mathf.Deg2Rad;
		Vector3 vec		= new Vector3( Mathf.Sin(curAng), 0f, 0f );
		vec.x			*= m_fMove*2f;
		if( isLeft )
		{
			vec *= -1f;
		}
		Target.localPosition = BasePos + vec;
		return true;
	}
	private void DefMove( float ratio )
	{
		Vector3 vec = new Vector3( ratio * m_fMove, 0f, 0f );
		if( isLeft )
		{
			vec *= -1f;
		}
		Target.localPosition = BasePos + vec;
	}
}
