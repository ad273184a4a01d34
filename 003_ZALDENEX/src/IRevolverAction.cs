using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One slot of a revolver (a ring of items turned by UIRevolverRootView): it animates itself one
/// step forwards or backwards, and keeps its colliders off while it moves.
/// </summary>
public abstract class IRevolverAction : MonoBehaviour
{
	private readonly Dictionary<Collider, bool> m_SavedColliders = new Dictionary<Collider, bool>();

	/// <summary>
	/// Moves one step forwards over the given seconds; with recusive, the slots chained after it too.
	/// </summary>
	public abstract void MoveNext(float time, bool recusive = false);

	/// <summary>
	/// Moves one step backwards over the given seconds; with recusive, the slots chained before it too.
	/// </summary>
	public abstract void MovePrev(float time, bool recusive = false);

	/// <summary>
	/// Remembers whether each collider of the slot (and its children) is enabled.
	/// </summary>
	protected void SaveCollider()
	{
		m_SavedColliders.Clear();
		foreach (Collider collider in GetComponentsInChildren<Collider>(true))
		{
			m_SavedColliders[collider] = collider.enabled;
		}
	}

	/// <summary>
	/// Turns every collider of the slot off, so that it cannot be tapped while it moves.
	/// </summary>
	protected void DisableCollider()
	{
		foreach (Collider collider in GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = false;
		}
	}

	/// <summary>
	/// Puts back the collider states that SaveCollider remembered.
	/// </summary>
	protected void UndoCollider()
	{
		foreach (KeyValuePair<Collider, bool> pair in m_SavedColliders)
		{
			if (pair.Key != null)
			{
				pair.Key.enabled = pair.Value;
			}
		}
	}
}
