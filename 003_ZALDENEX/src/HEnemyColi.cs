/*
 * Relays hits on an enemy collider to its HEnemyBase, tagging each hit with whether the collider
 * is a break point and with its index. It also forwards lost-part damage to an optional
 * HEnemyLostPart. Trigger enter, stay and exit all funnel into one check that forwards only
 * colliders tagged "ShotFire".
 */
using System;
using UnityEngine;

public class HEnemyColi : MonoBehaviour
{
	private HEnemyBase m_EnemyBase;

	private HEnemyLostPart m_EnemyLostPart;

	private bool m_BreakPoint;

	private int m_BreakPointIdx;

	/// <summary>
	/// Stays 1 unless the damage-scale Init overload sets it; the other overloads leave it
	/// unchanged, and they leave the break-point fields unchanged too.
	/// </summary>
	private float m_DamageScale = 1f;

	public void Init(HEnemyBase enemyBase)
	{
		this.m_EnemyBase = enemyBase;
	}

	public void Init(HEnemyBase enemyBase, float damageScale)
	{
		this.m_EnemyBase = enemyBase;
		this.m_DamageScale = damageScale;
	}

	public void Init(HEnemyBase enemyBase, bool breakPoint, int breakPointIdx)
	{
		this.m_EnemyBase = enemyBase;
		this.m_BreakPoint = breakPoint;
		this.m_BreakPointIdx = breakPointIdx;
	}

	public void AssigneLostPart(HEnemyLostPart enemyLostPart)
	{
		this.m_EnemyLostPart = enemyLostPart;
	}

	public void CalcLostPart(int damageValue, Vector3 expPos, float hpRate, bool hitPosCalc, Vector3 hitPos)
	{
		if (this.m_EnemyLostPart != null)
		{
			// Adds this collider's world position as the last argument; nothing happens until
			// AssigneLostPart has been called.
			this.m_EnemyLostPart.JudgeLost(damageValue, expPos, hpRate, hitPosCalc, hitPos, base.transform.position);
		}
	}

	public float GetDamageScale()
	{
		return this.m_DamageScale;
	}

	public bool GetBreakPoint()
	{
		return this.m_BreakPoint;
	}

	public bool IsBreakPointOpen()
	{
		return this.m_EnemyBase.BreakPointOpen;
	}

	public void Valid(bool valid)
	{
		base.GetComponent<Collider>().enabled = valid;
	}

	public void HitCalc(Collider other, Vector3 hitPos)
	{
		if (this.m_EnemyBase != null)
		{
			this.m_EnemyBase.HitCalc(other, hitPos, this.m_BreakPoint, this.m_BreakPointIdx, base.gameObject);
		}
	}

	public void HitCalc(string tagName, Vector3 hitPos)
	{
		if (this.m_EnemyBase != null)
		{
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		this.HitCalc(other);
	}

	private void OnTriggerStay(Collider other)
	{
		this.HitCalc(other);
	}

	private void OnTriggerExit(Collider other)
	{
		this.HitCalc(other);
	}

	private void HitCalc(Collider other)
	{
		if (other.tag.Equals("ShotFire") && this.m_EnemyBase != null)
		{
			// Trigger hits carry Vector3.zero as the hit position, unlike the public overload,
			// which takes the position from the caller.
			this.m_EnemyBase.HitCalc(other, Vector3.zero, this.m_BreakPoint, this.m_BreakPointIdx, base.gameObject);
		}
	}
}
