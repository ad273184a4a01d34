using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Turns a revolver: moves its slots (IRevolverAction) step by step, turns on its own every few
/// seconds until told to stop, and reports the start, the end (with the number of steps) and the
/// finish of each move.
/// </summary>
public class UIRevolverRootView : MonoBehaviour
{
	[SerializeField] private IRevolverAction[] _Actions = new IRevolverAction[0];
	[SerializeField] private float _AnimationTime = 0.3f;
	[SerializeField] private float _AutoMoveInterval = 5f;

	/// <summary>
	/// Called when a move starts.
	/// </summary>
	public Action _DidMove;

	/// <summary>
	/// Called when the slots stopped, with the steps moved (positive: forwards).
	/// </summary>
	public Action<int> _DidMoveEnd;

	/// <summary>
	/// Called when a move is finished and the revolver takes the next one.
	/// </summary>
	public Action _DidMoveProc;

	private bool m_IsMoving;
	private bool m_IsAutoMove = true;
	private float m_AutoTimer;

	/// <summary>
	/// Seconds one step takes.
	/// </summary>
	public float GetDefaultAnimationTime()
	{
		return _AnimationTime;
	}

	/// <summary>
	/// The revolver no longer turns on its own.
	/// </summary>
	public void StopAutoMove()
	{
		m_IsAutoMove = false;
	}

	/// <summary>
	/// Turns the revolver by the given steps (negative: backwards); ignored while a move runs.
	/// </summary>
	public void Move(int steps)
	{
		if (m_IsMoving || steps == 0)
		{
			return;
		}
		StartCoroutine(MoveProc(steps));
	}

	/// <summary>
	/// Finishes the current move: the revolver takes moves again and the auto move starts counting anew.
	/// </summary>
	public void ProcEnd()
	{
		m_IsMoving = false;
		m_AutoTimer = 0f;
		if (_DidMoveProc != null)
		{
			_DidMoveProc();
		}
	}

	private IEnumerator MoveProc(int steps)
	{
		m_IsMoving = true;
		if (_DidMove != null)
		{
			_DidMove();
		}
		int count = Mathf.Abs(steps);
		float stepTime = _AnimationTime / count;
		for (int i = 0; i < count; i++)
		{
			foreach (IRevolverAction action in _Actions)
			{
				if (steps > 0)
				{
					action.MoveNext(stepTime);
				}
				else
				{
					action.MovePrev(stepTime);
				}
			}
			yield return new WaitForSeconds(stepTime);
		}
		if (_DidMoveEnd != null)
		{
			_DidMoveEnd(steps);
		}
		ProcEnd();
	}

	void Update()
	{
		if (!m_IsAutoMove || m_IsMoving || _AutoMoveInterval <= 0f)
		{
			return;
		}
		m_AutoTimer += Time.deltaTime;
		if (m_AutoTimer >= _AutoMoveInterval)
		{
			Move(1);
		}
	}
}
