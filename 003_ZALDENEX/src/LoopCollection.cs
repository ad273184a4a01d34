using System;
using System.Collections.Generic;

/// <summary>
/// A list read as a ring around a focused item: offsets from the focus wrap round both ends.
/// </summary>
public class LoopCollection<T>
{
	private List<T> m_List = new List<T>();
	private int m_Focus;

	public int Count
	{
		get { return m_List.Count; }
	}

	public T this[int index]
	{
		get { return m_List[index]; }
	}

	/// <summary>
	/// Takes a new list; the focus goes to its first item.
	/// </summary>
	public void SetList(List<T> list)
	{
		m_List = new List<T>(list);
		m_Focus = 0;
	}

	/// <summary>
	/// Moves the focus by the given number of items (negative: backwards).
	/// </summary>
	public void MoveFocus(int move)
	{
		m_Focus = Wrap(m_Focus + move);
	}

	/// <summary>
	/// Focuses the first item that matches; the focus stays when none does.
	/// </summary>
	public void SetFocusIndex(Predicate<T> match)
	{
		int index = m_List.FindIndex(match);
		if (index >= 0)
		{
			m_Focus = index;
		}
	}

	/// <summary>
	/// The item at the given offset from the focus, or the default value when the list is empty.
	/// </summary>
	public T GetInfoByFocus(int offset)
	{
		if (m_List.Count == 0)
		{
			return default(T);
		}
		return m_List[Wrap(m_Focus + offset)];
	}

	/// <summary>
	/// The shortest offset from the focus to the first item that matches (0 when none does or the
	/// focused item matches).
	/// </summary>
	public int GetDestination(Predicate<T> match)
	{
		int index = m_List.FindIndex(match);
		if (index < 0)
		{
			return 0;
		}
		int offset = Wrap(index - m_Focus);
		if (offset > m_List.Count / 2)
		{
			offset -= m_List.Count;
		}
		return offset;
	}

	public List<T> FindAll(Predicate<T> match)
	{
		return m_List.FindAll(match);
	}

	/// <summary>
	/// Empties the collection.
	/// </summary>
	public void Dispose()
	{
		m_List.Clear();
		m_Focus = 0;
	}

	private int Wrap(int index)
	{
		if (m_List.Count == 0)
		{
			return 0;
		}
		int wrapped = index % m_List.Count;
		return (wrapped < 0) ? wrapped + m_List.Count : wrapped;
	}
}
