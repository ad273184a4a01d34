/*
 * MonoBehaviour base whose Dispose destroys the GameObject it sits on.
 */
using UnityEngine;
using System;

public class QUIBase : MonoBehaviour, IDisposable
{
	public virtual void Dispose()
	{
		GameObject.Destroy( this.gameObject );
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
