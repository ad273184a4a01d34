using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps track of the system dialogs that are open, on the app root.
/// </summary>
public class DialogControl : MonoBehaviour
{
	readonly List<MonoBehaviour> m_Dialogs = new List<MonoBehaviour>();

	public void Entry(MonoBehaviour dialog)
	{
		if (!m_Dialogs.Contains(dialog)) m_Dialogs.Add(dialog);
	}

	public void Remove(MonoBehaviour dialog)
	{
		m_Dialogs.Remove(dialog);
	}

	/// <summary>
	/// True while a dialog of type T is open.
	/// </summary>
	public bool Exists<T>() where T : MonoBehaviour
	{
		m_Dialogs.RemoveAll(d => d == null);
		return m_Dialogs.Exists(d => d is T);
	}
}
