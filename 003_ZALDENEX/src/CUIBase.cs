/*
 * Gives UI components a Dispose that destroys their own GameObject.
 */
using UnityEngine;
using System;

public class CUIBase : MonoBehaviour, IDisposable
{
    public virtual void Dispose()
    {
        Destroy( gameObject );
    }
}
