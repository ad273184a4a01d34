/*
 * Keeps a toggled set of selected integers, either unbounded in sell mode or capped at a limit
 * where a new value overwrites the last slot once the list is full.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZMEDeleteList{
	public const int InvalidData = -1;

	private List<int> m_List = new List<int>();
	private int m_ListLimit = InvalidData;

	///////////////////////////////////////////////////////////////////////////////
	public bool isSell { get { return (m_ListLimit == InvalidData); } }
	public int ValueNum {
		get{ return m_List.Count; }
		set{}
	}
	public int[] List {
		// Returns a new array, so changes to it do not reach the stored list.
		get{ return m_List.ToArray(); }
	}

	///////////////////////////////////////////////////////////////////////////////
	public ZMEDeleteList(int listMax, bool isSell)
	{
		if(!isSell)
		{
			// A negative max is clamped to 0, and with a limit of 0 Set never adds anything.
			m_ListLimit = Mathf.Max(0, listMax);
		}
	}

	///////////////////////////////////////////////////////////////////////////////
	public void Set(int val)
	{
		// val がすでに有る.
		int i = m_List.IndexOf(val);
		// List.IndexOf returns -1 when the value is absent, which equals InvalidData. A value
		// already present is removed, so Set toggles it.
		if(i != InvalidData)
		{
			m_List.Remove(val);
		}
		else
		{
			if(isSell)
			{
				m_List.Add(val);
			}
			else
			{
				// 登録されているリストに空きがあるかどうか調べる
				// あるならば登録
				if(m_List.Count < m_ListLimit)
				{
					m_List.Add(val);
				}
				else
				{
					// limit == 0ならリスト登録をしない.
					if(m_ListLimit == 0)
					{
						return;
					}

					// 無いならば最後の要素を交換する
					m_List[m_ListLimit - 1] = val;
				}
			}
		}
	}
	public bool IsFind(int val)
	{
		return (SeekIndex(val) == InvalidData) ? false : true;
	}
	public int SeekIndex(int val)
	{
		return m_List.IndexOf(val);
	}
	public void Reset()
	{
		m_List.Clear();
	}
	public void Dump()
	{
	}

	public void setList(List<int> m_l){
		// Stores the given list object itself, so later changes made through either reference are
		// shared.
		m_List = m_l;
	}
}
