using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps list rows for reuse: a row given back is hidden and handed out again by the next Create
/// of the same prefab instead of building a new one.
/// </summary>
public class UIListItemPool : MonoBehaviour
{
	private readonly Dictionary<GameObject, Stack<IListItemPool>> m_Pool = new Dictionary<GameObject, Stack<IListItemPool>>();
	private readonly Dictionary<IListItemPool, GameObject> m_PrefabOf = new Dictionary<IListItemPool, GameObject>();

	/// <summary>
	/// A row of the prefab under the parent: a pooled one when there is one, else a new instance.
	/// </summary>
	public IListItemPool Create(GameObject prefab, GameObject parent)
	{
		IListItemPool item = null;
		Stack<IListItemPool> stack;
		if (m_Pool.TryGetValue(prefab, out stack))
		{
			while (item == null && stack.Count > 0)
			{
				item = stack.Pop();
			}
		}
		if (item == null)
		{
			GameObject obj = Instantiate(prefab) as GameObject;
			item = obj.GetComponent<IListItemPool>();
			m_PrefabOf[item] = prefab;
		}
		ParentChild.MakeParentChild(parent, item.gameObject);
		item.gameObject.SetActive(true);
		item.CreateFromPool();
		return item;
	}

	/// <summary>
	/// Gives a row back: it is hidden and kept for the next Create of its prefab.
	/// </summary>
	public void Dispose(IListItemPool item)
	{
		item.DisposeFromPool();
		item.gameObject.SetActive(false);
		GameObject prefab = m_PrefabOf[item];
		Stack<IListItemPool> stack;
		if (!m_Pool.TryGetValue(prefab, out stack))
		{
			stack = new Stack<IListItemPool>();
			m_Pool.Add(prefab, stack);
		}
		stack.Push(item);
	}
}
