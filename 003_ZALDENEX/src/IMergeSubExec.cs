/*
 * Base for merge sub-steps: Dispose fires the end callback, then resets shared merge info and
 * destroys the object.
 */
using System;
using UnityEngine;
using ZALDENEX;

public class IMergeSubExec : MonoBehaviour, IDisposable
{
	protected Action DidEnd;

	public void Dispose()
	{
		if (this.DidEnd != null)
		{
			this.DidEnd();
		}
		this.DidEnd = null;
		GameMng.Inst.ZombieMergeInfo.Reset();

		UnityEngine.Object.Destroy(this.gameObject);
	}

	protected virtual void Init()
	{
	}
}
