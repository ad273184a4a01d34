using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the multi hunt's enemies: who it is (enemy index), the player camera it goes for, its
/// motion, and the ground movement all enemies share (turning toward a target, walking forward,
/// jumping up or down a height, the time to a waypoint). The master client runs the enemies' AI
/// and attacks; guests replay them. Subclasses give the behaviour (AI, damage, attack, death).
/// </summary>
public abstract class MHEnemyBase : MonoBehaviour
{
	/// <summary>Turning speed while moving, in degrees per second.</summary>
	protected const float ENEMY_MOVE_ROTATE = 300.0f;

	/// <summary>Vertical speed of a jump, in units per second.</summary>
	private const float JUMP_SPEED = 5.0f;

	protected MHEnemyMotion _Motion;
	protected float _MoveSpeed;
	/// <summary>Seconds to the current waypoint at _MoveSpeed (set by SetMoveTime).</summary>
	protected float _MaxTime;
	/// <summary>True while the enemy still turns toward its target yaw.</summary>
	protected bool _IsRotate;
	protected bool _IsMasterClient;
	protected Camera _PlayerCamera;
	protected HEnemyShadow _Shadow;

	protected Action<byte, short> _DidPlayerDamage;
	protected Action _DidEnemyDead;
	protected Action<Transform, int> _DidGetReward;

	private bool m_IsBoss;
	private byte m_EnemyIndex;
	private float m_TargetRotY;

	/// <summary>True for a boss, false for a lesser enemy.</summary>
	public bool IsBoss { get { return m_IsBoss; } }
	public byte EnemyIndex { get { return m_EnemyIndex; } }

	/// <summary>
	/// Sets the enemy up: boss or not, its index, the camera it goes for, and whether this client
	/// runs its AI (master client).
	/// </summary>
	protected void Init(bool isBoss, byte enemyIndex, Camera playerCamera, bool isMasterClient)
	{
		m_IsBoss = isBoss;
		m_EnemyIndex = enemyIndex;
		_PlayerCamera = playerCamera;
		_IsMasterClient = isMasterClient;
		_IsRotate = false;
		_MoveSpeed = 0.0f;
		_MaxTime = 0.0f;
		_Motion = new MHEnemyMotion(GetComponentInChildren<Animation>());
	}

	/// <summary>
	/// Sets who is told of a hit on the player and of a reward dropped at death.
	/// </summary>
	public void EntryCallBack(Action<byte, short> didPlayerDamage, Action<Transform, int> didGetReward)
	{
		_DidPlayerDamage = didPlayerDamage;
		_DidGetReward = didGetReward;
	}

	/// <summary>
	/// Releases what the base holds: coroutines, shadow, callbacks and motion.
	/// </summary>
	public void Dispose()
	{
		StopAllCoroutines();
		if (_Shadow != null)
		{
			Destroy(_Shadow.gameObject);
			_Shadow = null;
		}
		_DidPlayerDamage = null;
		_DidEnemyDead = null;
		_DidGetReward = null;
		_Motion = null;
		_PlayerCamera = null;
	}

	//--- behaviour of each kind of enemy ---
	public abstract void _Dispose();
	public abstract void StartAIAction();
	public abstract void StartAttackForGuest(Action<byte, short> didPlayerDamage);
	public abstract void StartDead(Action didDead);
	public abstract void StopCurrentMove();
	public abstract void StartKnockBack(int regionIndex);
	public abstract void DamageCalculation(int regionIndex, Action<byte, bool> didDead);
	public abstract void DamageAddulationForGuest(int regionIndex);
	public abstract void DamageEffect(GameObject hitObject, int regionIndex);
	protected abstract IEnumerator MoveWalk();
	protected abstract IEnumerator Dead();
	protected abstract IEnumerator AttackForMaster();
	protected abstract IEnumerator AttackForGuest();

	/// <summary>
	/// Turns toward the target yaw by at most rotSpeed degrees a second, the short way round;
	/// _IsRotate turns false once it faces the target.
	/// </summary>
	protected void Rotate(float rotSpeed)
	{
		float step = rotSpeed * Time.deltaTime;
		float gap = Mathf.DeltaAngle(gameObject.transform.eulerAngles.y, m_TargetRotY);
		if (Mathf.Abs(gap) <= step)
		{
			gameObject.transform.Rotate(Vector3.up, gap);
			_IsRotate = false;
			return;
		}
		gameObject.transform.Rotate(Vector3.up, (gap > 0.0f) ? step : -step);
	}

	/// <summary>
	/// Moves forward on the ground plane at _MoveSpeed for this frame.
	/// </summary>
	protected void MoveCalc()
	{
		Vector3 direction = gameObject.transform.TransformDirection(Vector3.forward);
		direction.y = 0.0f;
		direction.Normalize();
		gameObject.transform.position += direction * _MoveSpeed * Time.deltaTime;
	}

	/// <summary>
	/// Sets the height for a jump that started at startY time seconds ago, going along dir (up or
	/// down) toward height. Returns false once the height is reached and landing is allowed.
	/// </summary>
	protected bool JumpCalc(Vector3 dir, float time, float startY, float height, bool isLand)
	{
		float y = startY + dir.y * JUMP_SPEED * time;
		bool isReached = (dir.y >= 0.0f) ? (y >= height) : (y <= height);
		if (isReached)
		{
			y = height;
		}
		Vector3 pos = gameObject.transform.position;
		pos.y = y;
		gameObject.transform.position = pos;
		return !(isReached && isLand);
	}

	/// <summary>
	/// Sets _MaxTime to the time to pos at _MoveSpeed (ground distance).
	/// </summary>
	protected void SetMoveTime(Vector3 pos)
	{
		_MaxTime = (_MoveSpeed > 0.0f) ? GetTagetDistance(pos) / _MoveSpeed : 0.0f;
	}

	/// <summary>
	/// Faces the direction at once.
	/// </summary>
	protected void SetTagetRotate(Vector3 direction)
	{
		direction.y = 0.0f;
		gameObject.transform.rotation = Quaternion.LookRotation(direction.normalized);
		m_TargetRotY = gameObject.transform.eulerAngles.y;
		_IsRotate = false;
	}

	/// <summary>
	/// Sets the yaw toward pos as the target; with isRotate the enemy turns to it by Rotate.
	/// </summary>
	protected void SetTargetRotate(Vector3 pos, bool isRotate)
	{
		Vector3 direction = pos - gameObject.transform.position;
		direction.y = 0.0f;
		if (direction.sqrMagnitude == 0.0f)
		{
			return;
		}
		m_TargetRotY = Quaternion.LookRotation(direction.normalized).eulerAngles.y;
		_IsRotate = isRotate && Mathf.DeltaAngle(gameObject.transform.eulerAngles.y, m_TargetRotY) != 0.0f;
	}

	/// <summary>
	/// Faces the player camera at once.
	/// </summary>
	protected void SetDirectTagetRotate()
	{
		Vector3 direction = _PlayerCamera.transform.position - gameObject.transform.position;
		direction.y = 0.0f;
		gameObject.transform.rotation = Quaternion.LookRotation(direction.normalized);
		m_TargetRotY = gameObject.transform.eulerAngles.y;
		_IsRotate = false;
	}

	/// <summary>
	/// Ground distance to pos.
	/// </summary>
	protected float GetTagetDistance(Vector3 pos)
	{
		Vector3 vec = pos - gameObject.transform.position;
		vec.y = 0.0f;
		return vec.magnitude;
	}
}
