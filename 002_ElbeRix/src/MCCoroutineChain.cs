using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs pushed coroutines one after another, each after the previous one ended, inside the
/// coroutine of whoever runs Run (stopping that coroutine stops the chain).
/// </summary>
public class MCCoroutineChain : MonoBehaviour
{
	private readonly Queue<IEnumerator> m_chain = new Queue<IEnumerator>();

	/// <summary>
	/// Adds a step at the end.
	/// </summary>
	public void Push(IEnumerator routine)
	{
		m_chain.Enqueue(routine);
	}

	/// <summary>
	/// Drops the steps that have not started.
	/// </summary>
	public void Reset()
	{
		m_chain.Clear();
	}

	/// <summary>
	/// Runs the steps in order, including steps pushed while it runs.
	/// </summary>
	public IEnumerator Run()
	{
		while (m_chain.Count > 0)
		{
			yield return m_chain.Dequeue();
		}
	}

	/// <summary>
	/// Runs the steps in order, then calls didEnd.
	/// </summary>
	public IEnumerator Run(Action didEnd)
	{
		yield return Run();

		if (didEnd != null)
		{
			didEnd();
		}
	}
}
