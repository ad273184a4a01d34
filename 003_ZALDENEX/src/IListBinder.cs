using System;
using System.Collections.Generic;

/// <summary>
/// A list the server hands out in pages: m_List holds what is loaded, Index is the page shown,
/// and the subclass says the page size and the server's total.
/// </summary>
public abstract class IListBinder<T>
{
	protected List<T> m_List = new List<T>();

	/// <summary>
	/// Page shown now, from 0.
	/// </summary>
	public int Index { get; set; }

	protected abstract int GetListParIndex();
	protected abstract int GetTotalCount();

	/// <summary>
	/// Number of entries loaded.
	/// </summary>
	public int Count { get { return m_List.Count; } }

	public bool isNext { get { return (Index + 1) * GetListParIndex() < GetTotalCount(); } }
	public bool isPrev { get { return Index > 0; } }

	/// <summary>
	/// The entries of the page shown (none when it is past the loaded entries), or all loaded entries.
	/// </summary>
	public T[] GetList(bool isAll)
	{
		if (isAll) return m_List.ToArray();
		int begin = Index * GetListParIndex();
		if (begin >= m_List.Count) return new T[0];
		int count = Math.Min(GetListParIndex(), m_List.Count - begin);
		return m_List.GetRange(begin, count).ToArray();
	}
}
