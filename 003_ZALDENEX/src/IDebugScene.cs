/*
 * Disposing destroys this view's GameObject, then asks the shared app to reboot.
 */
using UnityEngine;
using System;

public class IDebugScene : MCView, IDisposable
{
	public void Dispose()
	{
		GameObject.Destroy( this.gameObject );
		ZALDENEXApp.SharedInstance.Reboot();
	}
}
