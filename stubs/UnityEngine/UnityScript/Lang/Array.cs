// Stand-in for UnityScript.Lang.Array: the dynamic array of UnityScript (JavaScript-era Unity), used from C#.
using System.Collections;

namespace UnityScript.Lang
{
	/// <summary>A growable array of any objects; enumerates in order.</summary>
	public partial class Array : IEnumerable
	{
		private readonly ArrayList m_Items = new ArrayList();

		public Array()
		{
		}

		public Array(params object[] items)
		{
			m_Items.AddRange(items);
		}

		public int length
		{
			get { return m_Items.Count; }
		}

		public object this[int index]
		{
			get { return m_Items[index]; }
			set { m_Items[index] = value; }
		}

		/// <summary>Appends an item; returns the new length.</summary>
		public int Push(object value)
		{
			m_Items.Add(value);
			return m_Items.Count;
		}

		public void Add(object value)
		{
			m_Items.Add(value);
		}

		public void Clear()
		{
			m_Items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}
}
