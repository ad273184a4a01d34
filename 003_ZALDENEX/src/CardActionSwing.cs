/*
 * Endless z-rotation wobble. It has its own timer and never ends by itself.
 */
using UnityEngine;

public class CardActionSwing : ICardAction
{
	//=================================================================================
	//定数
	//=================================================================================
	private const float		TimeRate	= 180f * 7f*2f;
	
	
	
	//=================================================================================
	//メンバ
	//=================================================================================
	private float m_fTimer = 0f;
	
	private float m_ActionRate = 1f;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	public CardActionSwing( bool isLeft, bool isQuick, Transform target, float actionRate ) : base( isLeft, target )
	{
		m_ActionRate = actionRate;
	}
	public override Vector3 Update()
	{
		return Vector3.zero;
	}
	public override bool UpdateTransform()
	{
		m_fTimer += Time.deltaTime;
		// 2520 degrees per second is 7 cycles per second. The peak angle equals m_ActionRate in
		// degrees, because 4 * 0.25 = 1.
		float curAng	= m_fTimer * TimeRate;
		Vector3 vec		= new Vector3( Mathf.Sin(Mathf.PI*curAng/180f)*4f *m_ActionRate*0.25f, 0f, 0f );
		
		Target.localRotation	= Quaternion.AngleAxis( vec.x, Vector3.forward );

		return true;
	}
}
