/*
 * Holds the per-frame card motions that CBUICardAction runs. Each constructor sets TimeLimit and
 * its movement size. UpdateTransform, called every frame, moves Target relative to the base
 * position or scale, using the elapsed time and ratio from ICardAction. Every Update override
 * returns Vector3.zero. BCActionDefine shares the rush and parry timings.
 */
using UnityEngine;

public class BCActionDefine
{
	public const float RushAttackTime	= 0.4f;		//!< ラッシュの攻撃が移動する時間.
	public const float RushAttackTimeQ	= 0.3f;		//!< ラッシュの攻撃が移動する時間（早送り）.
	/// <summary>
	/// 0.125 of a rush is the charge, leaving 0.875 for the return.
	/// </summary>
	public const float RushAttackAnimTime = 0.25f * 0.5f;
	public const float RushTurnAnimTime = 1f - RushAttackAnimTime;
	public const float ParryTotalTime = 0.4f;
	/// <summary>
	/// The parry flip and shrink take 0.26 of the 0.4 seconds.
	/// </summary>
	public const float ParryActionTime = ParryTotalTime * 0.65f;
}


public class CardActionAtk : ICardAction
{
	private float m_fMove;
	private float m_fActionRate;
	public CardActionAtk(bool isLeft, bool isQuick, Transform target, float move, float actionRate)
		:base(isLeft, target)
	{
		// Both branches give 0.2 seconds.
		TimeLimit = isQuick ? 0.2f * 1f : 0.2f ;
		m_fMove = move;
		m_fActionRate = actionRate;
		
	}

	public override Vector3 Update()
	{
		return Vector3.zero;
	}
	
	public override bool UpdateTransform()
	{
		if (TimeUpdate()) {
			Target.localPosition = BasePos;
			return false;
		}
		
		//0.5fで必要な動きは終了.
		float ratio = (0.5f - TimeRatio) / 0.5f;
		Vector3 angle = Vector3.zero;
		if (Mathf.Sign(ratio) > 0f) {
			ratio = 1f - ratio;
			// Out phase: the offset grows as 1 - e^(-3r); at the midpoint, with rate 1, it is
			// about 0.95 of move.
			angle = new Vector3(m_fMove * (1f - Mathf.Exp(-3f * ratio)) * m_fActionRate * 1f, 0, 0);
		}
		else {
			ratio = ratio * -1f;
			// Back phase: the offset falls from move to about 0.05 of move at the end, with rate
			// 1.
			angle = new Vector3(m_fMove - (m_fMove * (1f - Mathf.Exp(-3f * ratio)) * m_fActionRate * 1f), 0, 0);
		}
		if (isLeft) {
			angle *= -1f;
		}
		// Subtracting means a positive offset moves the right card toward -x; the flip above moves
		// the left card toward +x.
		Target.localPosition = BasePos - angle;
		return true;
	}


}

public class CardActionBlink : ICardAction
{
	private const float _AnimTime = 0.5f;

	private float m_fMoveScale;

	public CardActionBlink(bool isLeft, Transform target, float move) : base(isLeft, target)
	{
		TimeLimit = _AnimTime;

		m_fMoveScale = move;
		if (isLeft == false)
		{
			m_fMoveScale *= -1f;
		}
	}
	
	public override bool UpdateTransform()
	{
		if (TimeUpdate())
		{
			Target.localPosition = BasePos;
			return false;
		}

		// Ratio falls from 1 to 0, slowing at the end, and the sine spans Ratio * 1460 degrees, so
		// the card shakes about four times.
		float offsetX = Mathf.Sin(Ratio() * 4f * 365f * Mathf.Deg2Rad) * m_fMoveScale;
		Vector3 loc = new Vector3(offsetX, 0f, 0f);
		Target.localPosition = BasePos + loc;
		return true;
	}

	private float Ratio()
	{
		return 1f - Mathf.Pow(TimeRatio, 3f);
	}

	public override Vector3 Update()
	{
		return Vector3.zero;
	}
}
public class CardActionDef : ICardAction
{
	public enum EDefType
	{
		eNormal,
		eBloclk,
		eCritical
	}

	private const float _TotalAnimTime = 0.24f;
	private const float _XAnimTime = 0.08f;
	private const float _YAnimTime = 0.12f;

	private float m_fActionScale = 1f;
	private Vector2 m_MoveScale = Vector2.zero;



	public CardActionDef(bool isLeft, bool isQuick, Transform target, EDefType type, float move) : base(isLeft, target)
	{
		switch (type)
		{
		case EDefType.eBloclk:
			// Blocked hits do not move the card; critical hits move it 1.125 times as far.
			m_fActionScale = 0;
			break;
		case EDefType.eCritical:
			m_fActionScale = 9 / 8f;
			break;
		case EDefType.eNormal:
			m_fActionScale = 1f;
			break;
		}

		TimeLimit = _TotalAnimTime;

		if (isLeft)
		{
			// move is the sprite's y scale from SetDef, so a height of 300 gives a 15 unit shake.
			m_MoveScale = new Vector2(-move * 0.05f, move * 0.05f);
		}
		else
		{
			m_MoveScale = new Vector2(move * 0.05f, move * 0.05f);
		}
	}

	public override bool UpdateTransform()
	{
		bool end = TimeUpdate();

		// Triangle waves: each is 0 at the start of its period and 1 halfway. For x at 0.04
		// seconds, 1 - |0.5 - 0.5| / 0.5 = 1. The 0.24 seconds hold three x periods and two y
		// periods.
		float xEase = 1f - Mathf.Abs(0.5f - ((TimePast % _XAnimTime) / _XAnimTime)) / 0.5f;
		float yEase = 1f - Mathf.Abs(0.5f - ((TimePast % _YAnimTime) / _YAnimTime)) / 0.5f;

		Vector3 pos = BasePos + new Vector3(m_MoveScale.x * xEase, m_MoveScale.y * yEase, 0f) * m_fActionScale;

		Target.localPosition = pos;

		return end;
	}

	public override Vector3 Update()
	{
		return Vector3.zero;
	}

	private float EaseOut(float timeRatio)
	{
		return 3f * timeRatio * timeRatio - 2f * timeRatio * timeRatio * timeRatio;
	}
}
public class CardActionDodge : ICardAction
{
	private const float _RotTime = BCActionDefine.ParryActionTime;
	private const float _SclTime = _RotTime * 0.5f;
	private const float _MinScale = 0.625f;

	private UISprite m_Sprite;

	public CardActionDodge(bool isLeft, Transform target, UISprite cardSprite)
		: base(isLeft, target)
	{
		TimeLimit = BCActionDefine.ParryTotalTime;
		m_Sprite = cardSprite;
	}

	public override bool UpdateTransform()
	{
		bool end = TimeUpdate();
		if (end)
		{
			Target.localRotation = Quaternion.AngleAxis(0f, Vector3.up);
			Target.localScale = BaseScl;
			return true;
		}

		bool enableCardSprite = true;

		// 回転.
		float rotRate = TimePast / _RotTime;
		// The card turns from 0 to 180 degrees about y during the first 0.26 seconds, and the card
		// sprite is hidden meanwhile.
		if (rotRate < 1f)
		{
			enableCardSprite = false;
			Target.localRotation = Quaternion.AngleAxis(180f * rotRate, Vector3.up);
		}
		else
		{
			Target.localRotation = Quaternion.AngleAxis(0f, Vector3.up);
		}

		float sclRate = TimePast / _RotTime;
		if (sclRate < 1f)
		{
			enableCardSprite = false;
			// The scale dips from 1 to 0.625 at the halfway mark and back: sclRate 0.5 gives
			// offsetScale 1 and scl 0.625.
			float offsetScale = (1f - Mathf.Abs( 0.5f - sclRate ) / 0.5f );
			float scl = (1.0f - offsetScale) + _MinScale * offsetScale;

			Target.localScale = Vector3.one * scl;
		}
		else
		{
			Target.localScale = BaseScl;
		}

		// The sprite is shown again only once both the turn and the shrink are done.
		m_Sprite.enabled = enableCardSprite;

		return false;
	}
}
public class CardActionRush : ICardAction
{
	private enum Emit
	{
		eStart = 0,
		eAtk1,
		eAtk2,
		eTurn,
		eMax,
	};

	private float m_fMove;
	private int m_EmitNum = (int)Emit.eStart;
	
	public CardActionRush(bool isLeft, Transform target, float move, bool isQuick) : base(isLeft, target)
	{
		TimeLimit = isQuick ? BCActionDefine.RushAttackTimeQ : BCActionDefine.RushAttackTime;
		m_fMove = move;
	}

	public override Vector3 Update()
	{
		return Vector3.zero;
	}
	
	public override bool UpdateTransform()
	{
		if (TimeUpdate()) {
			Target.localPosition = BasePos;
			return false;
		}
		
		//カードを突撃させてから折り返すのに使える割合は総時間の0.25
		//よってそこまでの割合を突撃時間の割合と考える
		float ratio = TimeRatio;
		
		// The first 12.5 percent of the time is the charge: 0.0375 seconds of a quick 0.3 second
		// rush.
		if (ratio <= BCActionDefine.RushAttackAnimTime)
		{
			float moveRatio = ratio / BCActionDefine.RushAttackAnimTime;
			AtkMove(moveRatio);

			// The checks run from the latest stage first, so a frame that jumps past 0.7 skips the
			// 0.4 flash. Reaching 0.7 only advances the stage, with no flash.
			if (moveRatio >= 0.7f && m_EmitNum <= (int)Emit.eAtk2)
			{
				m_EmitNum = (int)Emit.eTurn;
			}
			else if (moveRatio >= 0.4 && m_EmitNum <= (int)Emit.eAtk1)
			{
				BFXRushFlash.Create(Target, true);
				m_EmitNum = (int)Emit.eAtk2;
			}
			else if (m_EmitNum == (int)Emit.eStart)
			{
				BFXRushFlash.Create(Target, true);
				m_EmitNum++;
			}
			
			return true;
		}
		
		// turnRatio runs from 0 to 1, so TurnMove goes from sin 90°, the full five-move charge
		// distance, back to the base.
		float turnRatio = (ratio - BCActionDefine.RushAttackAnimTime) / BCActionDefine.RushTurnAnimTime;
		TurnMove(1f - turnRatio);
		
		// One flash with false marks the start of the return, then the stage is pinned at eMax.
		if (m_EmitNum < (int)Emit.eMax)
		{
			BFXRushFlash.Create(Target, false);
			m_EmitNum = (int)Emit.eMax;
		}
		return true;
	}

	private void AtkMove(float moveRatio)
	{
		// At the end of the charge, the card is five move units from base.
		Vector3 angle = new Vector3(moveRatio * m_fMove * 5, 0, 0);
		if (isLeft) {
			angle.x *= -1f;
		}
		Target.localPosition = BasePos - angle;
	}

	private void TurnMove(float moveRatio)
	{
		float rad = 90f * moveRatio * Mathf.Deg2Rad;
		Vector3 angle = new Vector3(Mathf.Sin(rad) * m_fMove * 5, 0, 0);
		if (isLeft) {
			angle.x *= -1f;
		}
		Target.localPosition = BasePos - angle;
	}


}
